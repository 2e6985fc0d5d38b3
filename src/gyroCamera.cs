using UnityEngine;

public class gyroCamera : MonoBehaviour {
	void Update () {
        float accelerationX = Mathf.Atan2(Input.acceleration.z, Input.acceleration.y);
        float zx = Mathf.Sqrt(Mathf.Pow(Input.acceleration.y, 2) + Mathf.Pow(Input.acceleration.z, 2));
        float accelerationY = Mathf.Atan2(Input.acceleration.x, zx);
        float xpos = (accelerationX * 57.2957795f) + 180;
        float ypos = (-accelerationY * 57.2957795f);

        float xxx = Mathf.LerpAngle(transform.eulerAngles.z, ypos, Time.deltaTime * 2.5f);

        Vector3 r = new Vector3(transform.eulerAngles.x,  transform.eulerAngles.y, xxx);
        transform.eulerAngles = r;
    }
}

/*
 * Rolls this transform about z to follow sideways device tilt, easing each frame toward an angle
 * taken from the accelerometer's x reading against its y–z magnitude.
 */
using UnityEngine;

public class gyroCamera : MonoBehaviour {
	void Update () {
        float accelerationX = Mathf.Atan2(Input.acceleration.z, Input.acceleration.y);
        float zx = Mathf.Sqrt(Mathf.Pow(Input.acceleration.y, 2) + Mathf.Pow(Input.acceleration.z, 2));
        float accelerationY = Mathf.Atan2(Input.acceleration.x, zx);
        float xpos = (accelerationX * Mathf.Rad2Deg) + 180;
        float ypos = (-accelerationY * Mathf.Rad2Deg);

        // LerpAngle wraps across 360 degrees, and x and y stay unchanged.
        float zAngle = Mathf.LerpAngle(transform.eulerAngles.z, ypos, Time.deltaTime * 2.5f);

        Vector3 r = new Vector3(transform.eulerAngles.x,  transform.eulerAngles.y, zAngle);
        transform.eulerAngles = r;
    }
}

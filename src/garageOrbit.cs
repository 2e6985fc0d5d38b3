using UnityEngine;

/// <summary>
/// Turns the camera rig about its y axis with a horizontal drag while enorbit is set.
/// </summary>
public class garageOrbit : MonoBehaviour
{
	public bool enorbit = true;

	public float speed = 5f;

	private void Update()
	{
		if (this.enorbit && Input.GetMouseButton(0))
		{
			Vector3 angles = base.transform.eulerAngles;
			base.transform.eulerAngles = new Vector3(angles.x, angles.y + Input.GetAxis("Mouse X") * this.speed, angles.z);
		}
	}
}

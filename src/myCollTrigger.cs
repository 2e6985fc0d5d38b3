/*
 * Calls the method named function on target whenever a colliding object carries the tag collTag.
 */
using UnityEngine;

public class myCollTrigger : MonoBehaviour
{
	public GameObject target;

	public string function;

	public string collTag;

	private void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == this.collTag)
		{
			this.target.SendMessage(this.function);
		}
	}
}

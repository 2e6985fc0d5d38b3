/*
 * Keeps the object carrying this component alive across scene loads.
 */
using UnityEngine;

public class dntDestroyed : MonoBehaviour {
	void Awake () {
	    DontDestroyOnLoad(transform.gameObject);
	}
}

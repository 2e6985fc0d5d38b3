/*
 * Restores a material's saved colour at start from the name_R, name_G and name_B keys written by
 * playsetting._SetCarColor; unset channels default to 255, which gives white.
 */
using UnityEngine;

public class materialColorMemory : MonoBehaviour
{
	public Material material;

	private void Start()
	{
		int red = PlayerPrefs.GetInt(this.material.name + "_R", 255);
		int green = PlayerPrefs.GetInt(this.material.name + "_G", 255);
		int blue = PlayerPrefs.GetInt(this.material.name + "_B", 255);
		this.material.SetColor("_Color", new Color32((byte)red, (byte)green, (byte)blue, byte.MaxValue));
	}
}

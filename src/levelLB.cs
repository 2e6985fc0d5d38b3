/*
 * Labels the scene with the saved level ALV as two digits, e.g. "07".
 */
using UnityEngine;

public class levelLB : MonoBehaviour {

	void Awake () {
        GetComponent<UILabel>().text = "关卡 " + PlayerPrefs.GetInt("ALV", 1).ToString("00");
	}
}

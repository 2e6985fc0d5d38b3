/*
 * Dims the button for a quarter second, then looks up targetName afresh and sends it the
 * configured message, so the target must exist at that moment.
 */
using UnityEngine;

public class inplayButtons : MonoBehaviour {
    public string targetName;
    public string function;
    GameObject target;

	void OnClick () {
        

	    onPress();
	}
    void onPress()
    {
        GetComponent<UIWidget>().alpha = .5f;
        Invoke("exitPress", .25f);       
    }
    void exitPress()
    {
        GetComponent<UIWidget>().alpha = 1f;
        target = GameObject.Find(targetName);
        target.SendMessage(function);
    }
}

/*
 * A press dims the button to half alpha; 0.25 s later the alpha is restored and ClickPause is sent
 * to the object named LevelManager.
 */
using UnityEngine;

public class pauseButton : MonoBehaviour
{
	private GameObject LevelManager;

	private void OnClick()
	{
		this.onPress();
	}

	private void onPress()
	{
		base.GetComponent<UIWidget>().alpha = 0.5f;
		base.Invoke("exitPress", 0.25f);
	}

	private void exitPress()
	{
		base.GetComponent<UIWidget>().alpha = 1f;
		this.LevelManager = GameObject.Find("LevelManager");
		this.LevelManager.SendMessage("ClickPause");
	}
}

using UnityEngine;

/// <summary>
/// A theme button: looks locked until its theme's T flag is set or unlockTHM is called; a tap on an
/// unlocked one stores ATM and opens the level select.
/// </summary>
public class thmButton : MonoBehaviour
{
	public int thmNo;

	private bool unlocked;

	private void Start()
	{
		if (PlayerPrefs.GetInt("T" + this.thmNo.ToString(), 0) == 1)
		{
			this.unlockTHM();
		}
		else
		{
			base.GetComponent<UIWidget>().alpha = 0.5f;
		}
	}

	public void unlockTHM()
	{
		this.unlocked = true;
		base.GetComponent<UIWidget>().alpha = 1f;
	}

	private void OnClick()
	{
		if (this.unlocked)
		{
			PlayerPrefs.SetInt("ATM", this.thmNo);
			mainmenu.Instance.Click_Thm(this.thmNo);
		}
	}
}

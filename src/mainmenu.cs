/*
 * Runs the main menu: on load it unlocks themes from saved level progress, counts menu opens for a
 * rating prompt, picks a UI language once, and fills per-theme progress labels. The settings, info
 * and level select panels share one pattern: opening fades the panel in with a 0.3 s alpha tween
 * and records it as open; closing fades it out and deactivates it 0.4 s later, and reopening
 * cancels that pending deactivate. The recorded panel decides what the Escape key does. All
 * progress lives in PlayerPrefs: "T{n}" marks an unlocked theme and "{n}_{level}" holds 1 for a
 * marked level.
 */
using UnityEngine;

public class mainmenu : MonoBehaviour
{
	[Header("GUi panels")]
	public GameObject settingPanel;

	public GameObject infoPanel;

	public GameObject levelSelectPanel;

	public UILabel tm01_info;

	public UILabel tm02_info;

	public UILabel tm03_info;

	public UILabel tm04_info;

	public UILabel tm05_info;

	public UILabel tm06_info;

	public UILabel tm07_info;

	public GameObject ratePopup;

	[Header("Theme Panels")]
	public thmButton thm_02;

	public thmButton thm_03;

	public thmButton thm_04;

	public thmButton thm_05;

	public thmButton thm_06;

	public thmButton thm_07;

	private GameObject LOADER;

	/// <summary>
	/// Which panel is open. It starts at MAIN, the enum's first value, and Update reads it to route
	/// the Escape key.
	/// </summary>
	private OpenPanels openPanels;

	/// <summary>
	/// Awake sets this to the newest instance, so it points at the menu in the current scene.
	/// </summary>
	public static mainmenu Instance;

	public enum OpenPanels
	{
		MAIN,
		SETTING,
		LEVEL_SELECT,
		INFO,
		EXIT_PANEL
	}

	private void Awake()
	{
		mainmenu.Instance = this;
		// Unlocks themes before Start runs. Start calls it again through initInfos, after the
		// theme 1 keys below have been written.
		this.checkThms();
		// The open counter runs only while RATE holds 0; the default of 1 and clickRate both keep
		// it off. When the stored count is 10 the popup shows and the count resets, so starting
		// from 0 the popup appears on every eleventh menu load.
		if (PlayerPrefs.GetInt("RATE", 1) == 0)
		{
			int openCount = PlayerPrefs.GetInt("OPNCOUNT", 0);
			if (openCount == 10)
			{
				PlayerPrefs.SetInt("OPNCOUNT", 0);
				this.ratePopup.SetActive(true);
			}
			else
			{
				PlayerPrefs.SetInt("OPNCOUNT", openCount + 1);
			}
		}
		// Removes an object named DontDestroySound left over from an earlier scene, if one exists.
		if (GameObject.Find("DontDestroySound"))
		{
			Destroy(GameObject.Find("DontDestroySound"));
		}
		// Theme 1 and its first level are always marked open, which gives the counting in
		// checkThms and initInfos a starting point.
		PlayerPrefs.SetInt("T1", 1);
		PlayerPrefs.SetInt("1_1", 1);
		// Found by name. ClickFastStart needs a LOADER object with a loadingCode component in the
		// scene.
		this.LOADER = GameObject.Find("LOADER");
	}

	private void Start()
	{
		this.initInfos();
		// Runs only on first launch. The SETLANGUAGE flag is set before the choice is made, so
		// later runs never overwrite Localization.language. Eight system languages map to
		// themselves, and any other language falls back to English.
		if (PlayerPrefs.GetInt("SETLANGUAGE", 0) == 0)
		{
			PlayerPrefs.SetInt("SETLANGUAGE", 1);
			if (Application.systemLanguage == SystemLanguage.English)
			{
				Localization.language = SystemLanguage.English.ToString();
			}
			else if (Application.systemLanguage == SystemLanguage.Turkish)
			{
				Localization.language = SystemLanguage.Turkish.ToString();
			}
			else if (Application.systemLanguage == SystemLanguage.French)
			{
				Localization.language = SystemLanguage.French.ToString();
			}
			else if (Application.systemLanguage == SystemLanguage.Italian)
			{
				Localization.language = SystemLanguage.Italian.ToString();
			}
			else if (Application.systemLanguage == SystemLanguage.Spanish)
			{
				Localization.language = SystemLanguage.Spanish.ToString();
			}
			else if (Application.systemLanguage == SystemLanguage.German)
			{
				Localization.language = SystemLanguage.German.ToString();
			}
			else if (Application.systemLanguage == SystemLanguage.Portuguese)
			{
				Localization.language = SystemLanguage.Portuguese.ToString();
			}
			else if (Application.systemLanguage == SystemLanguage.Russian)
			{
				Localization.language = SystemLanguage.Russian.ToString();
			}
			else
			{
				Localization.language = SystemLanguage.English.ToString();
			}
		}
	}

	private void Update()
	{
		// Escape works as a back button. It closes whichever panel openPanels names, asks the
		// native side to exit from the main screen, and only logs in EXIT_PANEL.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			Debug.Log(this.openPanels);
			switch (this.openPanels)
			{
			case OpenPanels.MAIN:
				this.clicExit();
				break;
			case OpenPanels.SETTING:
				this.Click_CloseSetting();
				break;
			case OpenPanels.LEVEL_SELECT:
				this.Click_CloseLevelSelect();
				break;
			case OpenPanels.INFO:
				this.Click_CloseInfo();
				break;
			case OpenPanels.EXIT_PANEL:
				Debug.Log("Enteresan");
				break;
			}
		}
	}

	public void Click_OpenSetting()
	{
		// The tween is reset before playing, so it always replays from alpha 0 even if it has run
		// before.
		this.settingPanel.GetComponent<TweenAlpha>().from = 0f;
		this.settingPanel.GetComponent<TweenAlpha>().to = 1f;
		this.settingPanel.GetComponent<TweenAlpha>().duration = 0.3f;
		this.settingPanel.GetComponent<TweenAlpha>().ResetToBeginning();
		this.settingPanel.GetComponent<TweenAlpha>().Play(true);
		this.settingPanel.SetActive(true);
		this.openPanels = OpenPanels.SETTING;
		// Cancels a deactivate still queued by a recent close, which would otherwise hide the
		// panel that was just reopened.
		base.CancelInvoke("InvokeCloseSetting");
		// Shows an interstitial ad through a static Java call made with AndroidJavaClass, passing
		// a placement string.
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.crazy.craft.Ads");
		androidJavaClass.CallStatic("showInterstitial", "intervalmainsetting");
	}

	public void Click_CloseSetting()
	{
		this.settingPanel.GetComponent<TweenAlpha>().from = 1f;
		this.settingPanel.GetComponent<TweenAlpha>().to = 0f;
		this.settingPanel.GetComponent<TweenAlpha>().duration = 0.3f;
		this.settingPanel.GetComponent<TweenAlpha>().ResetToBeginning();
		this.settingPanel.GetComponent<TweenAlpha>().Play(true);
		// The panel is deactivated 0.4 s later, after the 0.3 s fade-out has finished. The state
		// returns to MAIN at once.
		base.Invoke("InvokeCloseSetting", 0.4f);
		this.openPanels = OpenPanels.MAIN;
	}

	private void InvokeCloseSetting()
	{
		this.settingPanel.SetActive(false);
	}

	public void Click_OpenInfo()
	{
		this.infoPanel.GetComponent<TweenAlpha>().from = 0f;
		this.infoPanel.GetComponent<TweenAlpha>().to = 1f;
		this.infoPanel.GetComponent<TweenAlpha>().duration = 0.3f;
		this.infoPanel.GetComponent<TweenAlpha>().ResetToBeginning();
		this.infoPanel.GetComponent<TweenAlpha>().Play(true);
		this.infoPanel.SetActive(true);
		this.openPanels = OpenPanels.INFO;
		base.CancelInvoke("InvokeCloseInfo");
	}

	public void Click_CloseInfo()
	{
		this.infoPanel.GetComponent<TweenAlpha>().from = 1f;
		this.infoPanel.GetComponent<TweenAlpha>().to = 0f;
		this.infoPanel.GetComponent<TweenAlpha>().duration = 0.3f;
		this.infoPanel.GetComponent<TweenAlpha>().ResetToBeginning();
		this.infoPanel.GetComponent<TweenAlpha>().Play(true);
		base.Invoke("InvokeCloseInfo", 0.4f);
		this.openPanels = OpenPanels.MAIN;
	}

	private void InvokeCloseInfo()
	{
		this.infoPanel.SetActive(false);
	}

	public void Click_Thm(int index)
	{
		this.levelSelectPanel.GetComponent<TweenAlpha>().from = 0f;
		this.levelSelectPanel.GetComponent<TweenAlpha>().to = 1f;
		this.levelSelectPanel.GetComponent<TweenAlpha>().duration = 0.3f;
		this.levelSelectPanel.GetComponent<TweenAlpha>().ResetToBeginning();
		this.levelSelectPanel.GetComponent<TweenAlpha>().Play(true);
		this.levelSelectPanel.SetActive(true);
		this.openPanels = OpenPanels.LEVEL_SELECT;
		base.CancelInvoke("InvokeCloseLevels");
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.crazy.craft.Ads");
		androidJavaClass.CallStatic("showInterstitial", "intervallevelselect");
	}

	public void Click_CloseLevelSelect()
	{
		this.levelSelectPanel.GetComponent<TweenAlpha>().from = 1f;
		this.levelSelectPanel.GetComponent<TweenAlpha>().to = 0f;
		this.levelSelectPanel.GetComponent<TweenAlpha>().duration = 0.3f;
		this.levelSelectPanel.GetComponent<TweenAlpha>().ResetToBeginning();
		this.levelSelectPanel.GetComponent<TweenAlpha>().Play(true);
		base.Invoke("InvokeCloseLevels", 0.4f);
		this.openPanels = OpenPanels.MAIN;
	}

	private void InvokeCloseLevels()
	{
		this.levelSelectPanel.SetActive(false);
	}

	public void ClickFastStart()
	{
		// Resumes from the saved theme ATM and level ALV, both defaulting to 1. The level is
		// padded to two digits: ATM 2 and ALV 5 give the scene name T2_L05, and the defaults give
		// T1_L01.
		int themeIndex = PlayerPrefs.GetInt("ATM", 1);
		int levelIndex = PlayerPrefs.GetInt("ALV", 1);
		this.LOADER.GetComponent<loadingCode>().openLevel("T" + themeIndex.ToString() + "_L" + levelIndex.ToString("00"));
	}

	/// <summary>
	/// For each unlocked theme, counts the unbroken run of marked levels starting at level 1 and
	/// stops at the first key that is not 1. For example, with 1_1 to 1_12 set and 1_13 unset, the
	/// label reads 70/12. A locked theme keeps its label unchanged, and so does a theme with every
	/// key from 1 to 71 set.
	/// </summary>
	private void initInfos()
	{
		this.checkThms();
		if (PlayerPrefs.GetInt("T1", 0) == 1)
		{
			int completed = 0;
			for (int i = 1; i != 72; i++)
			{
				if (PlayerPrefs.GetInt("1_" + i.ToString(), 0) == 1)
				{
					completed++;
				}
				else
				{
					this.tm01_info.text = "70/" + completed.ToString();
					break;
				}
			}
		}
		// Themes 2 to 7 repeat the same loop with their own key prefix and label.
		if (PlayerPrefs.GetInt("T2", 0) == 1)
		{
			int completed = 0;
			for (int j = 1; j != 72; j++)
			{
				if (PlayerPrefs.GetInt("2_" + j.ToString(), 0) == 1)
				{
					completed++;
				}
				else
				{
					this.tm02_info.text = "70/" + completed.ToString();
					break;
				}
			}
		}
		if (PlayerPrefs.GetInt("T3", 0) == 1)
		{
			int completed = 0;
			for (int k = 1; k != 72; k++)
			{
				if (PlayerPrefs.GetInt("3_" + k.ToString(), 0) == 1)
				{
					completed++;
				}
				else
				{
					this.tm03_info.text = "70/" + completed.ToString();
					break;
				}
			}
		}
		if (PlayerPrefs.GetInt("T4", 0) == 1)
		{
			int completed = 0;
			for (int l = 1; l != 72; l++)
			{
				if (PlayerPrefs.GetInt("4_" + l.ToString(), 0) == 1)
				{
					completed++;
				}
				else
				{
					this.tm04_info.text = "70/" + completed.ToString();
					break;
				}
			}
		}
		if (PlayerPrefs.GetInt("T5", 0) == 1)
		{
			int completed = 0;
			for (int m = 1; m != 72; m++)
			{
				if (PlayerPrefs.GetInt("5_" + m.ToString(), 0) == 1)
				{
					completed++;
				}
				else
				{
					this.tm05_info.text = "70/" + completed.ToString();
					break;
				}
			}
		}
		if (PlayerPrefs.GetInt("T6", 0) == 1)
		{
			int completed = 0;
			for (int n = 1; n != 72; n++)
			{
				if (PlayerPrefs.GetInt("6_" + n.ToString(), 0) == 1)
				{
					completed++;
				}
				else
				{
					this.tm06_info.text = "70/" + completed.ToString();
					break;
				}
			}
		}
		if (PlayerPrefs.GetInt("T7", 0) == 1)
		{
			int completed = 0;
			for (int level = 1; level != 72; level++)
			{
				if (PlayerPrefs.GetInt("7_" + level.ToString(), 0) == 1)
				{
					completed++;
				}
				else
				{
					this.tm07_info.text = "70/" + completed.ToString();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Unlocks themes 2 to 7 from one running total of marked levels. Each unlocked theme adds its
	/// set keys from 1 to 71 to the total, and the next theme opens once the total passes a
	/// cumulative threshold: 64, 129, 184, 239, 299, then 359. For example, 65 marked levels in
	/// theme 1 give a total of 65, which passes 64 and unlocks theme 2.
	/// </summary>
	private void checkThms()
	{
		int completedLevels = 0;
		if (PlayerPrefs.GetInt("T1", 0) == 1)
		{
			for (int i = 1; i != 72; i++)
			{
				if (PlayerPrefs.GetInt("1_" + i.ToString(), 0) == 1)
				{
					completedLevels++;
				}
			}
		}
		// Unlocking writes T2 and marks 2_1, so the loop below counts at least one theme 2 level.
		// The unlock and the button call repeat on every run; only the analytics event is sent
		// once, guarded by EVENT_T2.
		if (completedLevels > 64)
		{
			PlayerPrefs.SetInt("T2", 1);
			PlayerPrefs.SetInt("2_1", 1);
			this.thm_02.unlockTHM();
			if (PlayerPrefs.GetInt("EVENT_T2", 0) == 0)
			{
				PlayerPrefs.SetInt("EVENT_T2", 1);
				GoogleAnalytics.Client.SendEventHit("OPEN_THEME", "THEME_02", "OPEN", 0, false);
			}
		}
		if (PlayerPrefs.GetInt("T2", 0) == 1)
		{
			for (int j = 1; j != 72; j++)
			{
				if (PlayerPrefs.GetInt("2_" + j.ToString(), 0) == 1)
				{
					completedLevels++;
				}
			}
		}
		// Themes 3 to 7 follow the same pattern, each threshold tested against a total that
		// includes every earlier unlocked theme.
		if (completedLevels > 129)
		{
			PlayerPrefs.SetInt("T3", 1);
			PlayerPrefs.SetInt("3_1", 1);
			this.thm_03.unlockTHM();
			if (PlayerPrefs.GetInt("EVENT_T3", 0) == 0)
			{
				PlayerPrefs.SetInt("EVENT_T3", 1);
				GoogleAnalytics.Client.SendEventHit("OPEN_THEME", "THEME_03", "OPEN", 0, false);
			}
		}
		if (PlayerPrefs.GetInt("T3", 0) == 1)
		{
			for (int k = 1; k != 72; k++)
			{
				if (PlayerPrefs.GetInt("3_" + k.ToString(), 0) == 1)
				{
					completedLevels++;
				}
			}
		}
		if (completedLevels > 184)
		{
			PlayerPrefs.SetInt("T4", 1);
			PlayerPrefs.SetInt("4_1", 1);
			this.thm_04.unlockTHM();
			if (PlayerPrefs.GetInt("EVENT_T4", 0) == 0)
			{
				PlayerPrefs.SetInt("EVENT_T4", 1);
				GoogleAnalytics.Client.SendEventHit("OPEN_THEME", "THEME_04", "OPEN", 0, false);
			}
		}
		if (PlayerPrefs.GetInt("T4", 0) == 1)
		{
			for (int l = 1; l != 72; l++)
			{
				if (PlayerPrefs.GetInt("4_" + l.ToString(), 0) == 1)
				{
					completedLevels++;
				}
			}
		}
		if (completedLevels > 239)
		{
			PlayerPrefs.SetInt("T5", 1);
			PlayerPrefs.SetInt("5_1", 1);
			this.thm_05.unlockTHM();
			if (PlayerPrefs.GetInt("EVENT_T5", 0) == 0)
			{
				PlayerPrefs.SetInt("EVENT_T5", 1);
				GoogleAnalytics.Client.SendEventHit("OPEN_THEME", "THEME_05", "OPEN", 0, false);
			}
		}
		if (PlayerPrefs.GetInt("T5", 0) == 1)
		{
			for (int m = 1; m != 72; m++)
			{
				if (PlayerPrefs.GetInt("5_" + m.ToString(), 0) == 1)
				{
					completedLevels++;
				}
			}
		}
		if (completedLevels > 299)
		{
			PlayerPrefs.SetInt("T6", 1);
			PlayerPrefs.SetInt("6_1", 1);
			this.thm_06.unlockTHM();
			if (PlayerPrefs.GetInt("EVENT_T6", 0) == 0)
			{
				PlayerPrefs.SetInt("EVENT_T6", 1);
				GoogleAnalytics.Client.SendEventHit("OPEN_THEME", "THEME_06", "OPEN", 0, false);
			}
		}
		if (PlayerPrefs.GetInt("T6", 0) == 1)
		{
			for (int n = 1; n != 72; n++)
			{
				if (PlayerPrefs.GetInt("6_" + n.ToString(), 0) == 1)
				{
					completedLevels++;
				}
			}
		}
		if (completedLevels > 359)
		{
			PlayerPrefs.SetInt("T7", 1);
			PlayerPrefs.SetInt("7_1", 1);
			this.thm_07.unlockTHM();
			if (PlayerPrefs.GetInt("EVENT_T7", 0) == 0)
			{
				PlayerPrefs.SetInt("EVENT_T7", 1);
				GoogleAnalytics.Client.SendEventHit("OPEN_THEME", "THEME_07", "OPEN", 0, false);
			}
		}
	}

	public void clickRate()
	{
		// Setting RATE to 1 stops the open counter in Awake, so the popup does not come back.
		PlayerPrefs.SetInt("RATE", 1);
		this.ratePopup.SetActive(false);
		Application.OpenURL("market://details?id=com.examplegames.parking_cardriver4");
	}

	public void clickMoreGame()
	{
		Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
	}

	public void clickRateClose()
	{
		// Hides the popup without changing RATE, so the counter keeps running while RATE holds 0.
		this.ratePopup.SetActive(false);
	}

	public void clicExit()
	{
		// Leaves exiting to a static exitGame method on the Java side; openPanels is not changed
		// here.
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.crazy.craft.Ads");
		androidJavaClass.CallStatic("exitGame");
	}

	public void CloseExitPanel()
	{
		// Resets the state so the next Escape press on the main screen goes to clicExit again.
		this.openPanels = OpenPanels.MAIN;
	}
}

/*
 * End-to-end main menu checks, each starting from given prefs and commands and reading the printed
 * state and final prefs. They cover theme tiles and labels from saved progress and the sound
 * object cleared on returning from a level. They also cover first-run language choice, the rate
 * popup counter, and panel fades with the back key. The rest cover level select, fast start to the
 * saved level, the loading bar, and settings that save and reload on a quality change.
 */
using Xunit;

public class MainMenuTests
{
	[Fact]
	public void StartUnlocksThemesFromProgressAndRemovesTheLeftoverSound()
	{
		// Levels 1..65 unlock thm_02 but not thm_03; tm02 reads 70/1 with no theme-2 progress. The
		// theme-2 event must fire exactly once across going to a level and back. The sound object
		// left by the level must be gone after ClickMain.
		string output = Play.Run(Play.Levels(1, 1, 65), "show thm_01; show thm_02; show thm_03; show tm01; show tm02; call mainmenu ClickFastStart; wait 0.2; call LevelManager ClickMain; wait 0.2; show DontDestroySound");
		Assert.Contains("alpha=1", Play.Shown(output, "thm_01"));
		Assert.Contains("alpha=1", Play.Shown(output, "thm_02"));
		Assert.Contains("alpha=0.5", Play.Shown(output, "thm_03"));
		Assert.Contains("text=70/65", Play.Shown(output, "tm01"));
		Assert.Contains("text=70/1", Play.Shown(output, "tm02"));
		Assert.Equal(1, Play.Count(output, "Analytics event OPEN_THEME THEME_02 OPEN"));
		Assert.Contains("DontDestroySound not found", output);
	}

	[Fact]
	public void FirstRunTakesTheSystemLanguageOnce()
	{
		// An empty temp file works as a first run. Turkish is picked and saved from tr_TR, so the
		// second run with fr_FR prints no language line. A fresh ja_JP run gets English.
		string file = System.IO.Path.GetTempFileName();
		Assert.Contains("Localization language Turkish", Play.RunFile(file, "prefs", "tr_TR.UTF-8", null));
		Assert.DoesNotContain("Localization language", Play.RunFile(file, "prefs", "fr_FR.UTF-8", null));
		Assert.Contains("Localization language English", Play.Run("", "prefs", "ja_JP.UTF-8"));
	}

	[Fact]
	public void RatePopupOnTheCountedLaunch()
	{
		// RATE=0 with OPNCOUNT=10 shows the popup. The close, more-games and rate actions follow,
		// and the expected prefs afterward are RATE=1 and a counter reset to 0.
		string output = Play.Run("RATE=0\nOPNCOUNT=10\n", "show ratePopup; call mainmenu clickRateClose; show ratePopup; call mainmenu clickMoreGame; call mainmenu clickRate");
		Assert.Contains("active=True", Play.Shown(output, "ratePopup"));
		Assert.Contains("active=False", Play.Shown(output, "ratePopup", 1));
		Assert.Contains("OpenURL https://play.google.com/store/apps/dev?id=0000000000000000000", output);
		Assert.Contains("OpenURL market://details?id=com.examplegames.parking_cardriver4", output);
		Assert.Contains("RATE=1\n", output);
		Assert.Contains("OPNCOUNT=0\n", output);
		// Below the trigger, the popup stays hidden and the counter goes 3 to 4; with RATE=1 the
		// counter is not touched.
		string counting = Play.Run("RATE=0\nOPNCOUNT=3\n", "show ratePopup");
		Assert.Contains("active=False", Play.Shown(counting, "ratePopup"));
		Assert.Contains("OPNCOUNT=4\n", counting);
		Assert.Contains("OPNCOUNT=3\n", Play.Run("RATE=1\nOPNCOUNT=3\n", "prefs"));
	}

	[Fact]
	public void PanelsFadeAndTheBackKeyActsOnTheOpenPanel()
	{
		// Settings fade in: partly transparent at 0.1 s and alpha 1 by 0.4 s. After Escape, the
		// panel is still active at 0.2 s and inactive by 0.5 s. A final Escape on main must end
		// the output with MAIN and the exit call.
		string output = Play.Run("", "call mainmenu Click_OpenSetting; wait 0.1; show settingPanel; wait 0.3; show settingPanel; key Escape; wait 0.2; show settingPanel; wait 0.3; show settingPanel; key Escape");
		Assert.Contains("com.crazy.craft.Ads.showInterstitial(intervalmainsetting)", output);
		// The alpha pattern 0.digits accepts only values strictly between 0 and 1, such as 0.5, so
		// the panel must be caught mid-fade.
		Assert.Matches("active=True .*\n  UIWidget: color=RGBA\\(1, 1, 1, 0\\.[0-9]+\\)", Play.Shown(output, "settingPanel"));
		Assert.Contains("alpha=1\n", Play.Shown(output, "settingPanel", 1));
		Assert.Contains("active=True", Play.Shown(output, "settingPanel", 2));
		Assert.Contains("active=False", Play.Shown(output, "settingPanel", 3));
		Assert.EndsWith("MAIN\ncom.crazy.craft.Ads.exitGame()\n", output.Split("==prefs")[0]);
	}

	[Fact]
	public void ThemePickOpensTheLevelSelectAndAnUnlockedLevelLoads()
	{
		// With only 1_2 saved, thm_03 stays locked and opens nothing, while thm_01 opens level
		// select with an ad. Clicking locked level 3 leaves the select open; level 2 loads and
		// saves ALV=2 and ATM=1.
		string output = Play.Run("1_2=1\n", "click thm_03; show levelSelect; click thm_01; wait 0.1; show 1; show 1/Sprite; show 3/Sprite; click 3; wait 0.5; show levelSelect; click 2; wait 0.5");
		Assert.Contains("active=False", Play.Shown(output, "levelSelect"));
		Assert.Contains("active=True", Play.Shown(output, "levelSelect", 1));
		Assert.Contains("com.crazy.craft.Ads.showInterstitial(intervallevelselect)", output);
		Assert.Contains("text=01", Play.Shown(output, "1"));
		// Both Sprite blocks print under the bare name Sprite, so index 0 is level 1's orange and
		// index 1 is level 3's grey.
		Assert.Contains("color=RGBA(1, 0.502, 0, 1)", Play.Shown(output, "Sprite"));
		Assert.Contains("color=RGBA(0.329, 0.329, 0.329, 1)", Play.Shown(output, "Sprite", 1));
		Assert.Contains("LV T1_L02\n", output);
		Assert.Contains("-- scene T1_L02", output);
		Assert.Contains("ALV=2\n", output);
		Assert.Contains("ATM=1\n", output);
	}

	[Fact]
	public void FastStartLoadsTheSavedThemeAndLevel()
	{
		// ATM=2 and ALV=7 map to scene T2_L07, and the label pads the level to two digits.
		string output = Play.Run("ATM=2\nALV=7\n", "call mainmenu ClickFastStart; wait 0.2; show levelLabel");
		Assert.Contains("-- scene T2_L07", output);
		Assert.Contains("text=关卡 07", Play.Shown(output, "levelLabel"));
	}

	[Fact]
	public void LoadingShowsTheLoaderAndFollowsTheProgress()
	{
		// Straight after fast start, the loader is visible with the bar at 0.25; 0.2 s later,
		// LevelManager is active.
		string output = Play.Run("", "call mainmenu ClickFastStart; show loaderBack; show progressBar; wait 0.2; show LevelManager");
		Assert.Contains("active=True", Play.Shown(output, "loaderBack"));
		Assert.Contains("value=0.25", Play.Shown(output, "progressBar"));
		Assert.Contains("active=True", Play.Shown(output, "LevelManager"));
	}

	[Fact]
	public void MainSettingsRestoreSaveAndReloadOnAQualityChange()
	{
		// The saved QUALITY=2, CONTROL=2 and WSIZE=3 show as High, Tilt and the big size selected.
		// Turning rts off, picking size 1 and choosing Medium must save RTS=0, WSIZE=1 and
		// QUALITY=1, set AA_APPLY=1 and reload main.
		string output = Play.Run("QUALITY=2\nRTS=1\nANCHOR=1\nCONTROL=2\nWSIZE=3\n", "call mainmenu Click_OpenSetting; wait 0.5; show quality; show controlSelect; show big; pick rts Off; call settingPanel clickSize1; show small; pick quality Medium; wait 0.1");
		Assert.Contains("value=High", Play.Shown(output, "quality"));
		Assert.Contains("value=Tilt", Play.Shown(output, "controlSelect"));
		Assert.Contains("alpha=1", Play.Shown(output, "big"));
		Assert.Contains("alpha=1", Play.Shown(output, "small"));
		Assert.Contains("Quality level 2", output);
		Assert.Equal(2, Play.Count(output, "-- scene main"));
		Assert.Contains("AA_APPLY=1\n", output);
		Assert.Contains("QUALITY=1\n", output);
		Assert.Contains("RTS=0\n", output);
		Assert.Contains("WSIZE=1\n", output);
	}
}

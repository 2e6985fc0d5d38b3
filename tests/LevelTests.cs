/*
 * Level-scene behaviour, with each test entering a level through Start and reading back the
 * player's printed state and saved prefs. The tests cover settings restored at level start, the
 * success and crash panels, and pause and settings under the back key. They also cover moving
 * between levels, in-level settings saved across a restart, obstacle animation and the tilt
 * camera.
 */
using Xunit;

public class LevelTests
{
	/// <summary>
	/// Fast start followed by a 0.2 s wait, so the level's objects can be shown and called by the
	/// commands that follow.
	/// </summary>
	const string Start = "call mainmenu ClickFastStart; wait 0.2; ";

	[Fact]
	public void LevelStartRestoresItsSettingsAndMakesTheSoundObjectOnce()
	{
		// The prefs give level 3, the SFX and MUSIC flags and a blue body colour of 0,0,255. The
		// restart at the end makes the level scene load a second time.
		string output = Play.Run("ALV=3\nSFX=1\nMUSIC=1\ncarBody_R=0\ncarBody_G=0\ncarBody_B=255\n", Start + "show levelLabel; show LevelManager; show car; show DontDestroySound; call LevelManager ClickRestart; wait 0.2");
		Assert.Contains("com.crazy.craft.Ads.updateAds()", output);
		Assert.Contains("text=关卡 03", Play.Shown(output, "levelLabel"));
		Assert.Contains("sfxEn=False", Play.Shown(output, "LevelManager"));
		// A saved channel of 255 prints as 1, so prefs hold 0 to 255 while colours print as 0 to
		// 1.
		Assert.Contains("material=carBody RGBA(0, 0, 1, 1)", Play.Shown(output, "car"));
		Assert.Contains("mute=True", Play.Shown(output, "DontDestroySound"));
		// One load comes from fast start and one from ClickRestart.
		Assert.Equal(2, Play.Count(output, "-- scene T1_L03"));
		Assert.Contains("Var\n", output);
	}

	[Fact]
	public void FinishShowsSuccessUnlocksTheNextLevelAndTheme()
	{
		// With levels 1..64 done and ALV=64, a finish is expected to mark 1_65, set ALV=65 and T2,
		// and send the theme-2 open event.
		string output = Play.Run(Play.Levels(1, 1, 64) + "ALV=64\n", Start + "hit finish car; show success; show playscreen; wait 1");
		Assert.Contains("active=True", Play.Shown(output, "success"));
		Assert.Contains("active=False", Play.Shown(output, "playscreen"));
		Assert.Contains("com.crazy.craft.Ads.passLevel(1)", output);
		// The interstitial must be printed after the playscreen deactivation line; a missing
		// interstitial gives -1 and fails.
		Assert.True(output.IndexOf("com.crazy.craft.Ads.showInterstitial(intervalgameover)") > output.IndexOf("playscreen active"));
		Assert.Contains("Analytics event OPEN_THEME THEME_02 OPEN", output);
		Assert.Contains("1_65=1\n", output);
		Assert.Contains("ALV=65\n", output);
		Assert.Contains("T2=1\n", output);
	}

	[Fact]
	public void CrashShowsThePanelAndBlinksTheObject()
	{
		// After a crash, obstacle1 takes the blink material and is back to its own by 0.35 s. Two
		// Escape presses must open neither pause nor the play screen.
		string output = Play.Run("", Start + "call LevelManager _OnCrash obstacle1; show crash; show obstacle1; wait 0.35; show obstacle1; key Escape; key Escape; show pause; show playscreen");
		Assert.Contains("active=True", Play.Shown(output, "crash"));
		Assert.Contains("material=blink", Play.Shown(output, "obstacle1"));
		// Index 1 is the second block printed for obstacle1, the one taken after the wait.
		Assert.Contains("material=obstacle", Play.Shown(output, "obstacle1", 1));
		Assert.Contains("active=False", Play.Shown(output, "pause"));
		Assert.Contains("active=False", Play.Shown(output, "playscreen"));
	}

	[Fact]
	public void PauseContinueSettingsAndTheBackKeyStopTheOrbit()
	{
		// A drag while paused must leave center at (0, 0, 0), while the same drag after continuing
		// turns it to 15 degrees about y. Escape closes settings back to pause first, then closes
		// pause.
		string output = Play.Run("", Start + "click pauseButton; wait 0.3; show pause; drag 3; show center; call LevelManager ClickPauseContunie; drag 3; show center; call LevelManager ClickSetting; show setting; key Escape; show setting; key Escape; show pause; key Escape; show pause");
		Assert.Contains("com.crazy.craft.Ads.showInterstitial(intervalpause)", output);
		Assert.Contains("active=True", Play.Shown(output, "pause"));
		Assert.Contains("angles=(0, 0, 0)", Play.Shown(output, "center"));
		Assert.Contains("angles=(0, 15, 0)", Play.Shown(output, "center", 1));
		Assert.Contains("active=True", Play.Shown(output, "setting"));
		Assert.Contains("active=False", Play.Shown(output, "setting", 1));
		Assert.Contains("active=True", Play.Shown(output, "pause", 1));
		Assert.Contains("active=False", Play.Shown(output, "pause", 2));
	}

	[Fact]
	public void NextRestartSkipAndMain()
	{
		// Next loads T1_L02 and restart loads it again, hence the count of 2. Skip then loads
		// T1_L03 with the skip ad and uses one escape, leaving 49. Main, reached through pause,
		// comes last.
		string output = Play.Run("", Start + "hit finish car; click next; wait 0.5; call LevelManager _OnCrash obstacle1; click restart; wait 0.5; call LevelManager _OnCrash obstacle1; click skip; wait 0.5; click pauseButton; wait 0.3; click main; wait 0.5");
		Assert.Equal(2, Play.Count(output, "-- scene T1_L02"));
		Assert.Equal(2, Play.Count(output, "com.crazy.craft.Ads.showBaby()"));
		Assert.Contains("com.crazy.craft.Ads.showInterstitial(intervalskiplevel)", output);
		Assert.Contains("-- scene T1_L03", output);
		// Splitting at the prefs marker keeps only the player's output, so loading main must be
		// the last thing printed.
		Assert.EndsWith("-- scene main\n", output.Split("==prefs")[0]);
		Assert.Contains("ESCAPE=49\n", output);
		Assert.Contains("1_3=1\n", output);
	}

	[Fact]
	public void InLevelSettingsAreSavedAndRestored()
	{
		// Changes size, anchor, control, sound, music and colour from the in-level settings, then
		// restarts. It checks that the level comes back with the same choices.
		string output = Play.Run("", Start + "call LevelManager ClickSetting; call setting clickSize1; pick controlStyle Right; pick controlSelect Tilt; pick sfx Off; pick music Off; call setting _SetCarColor 255,0,0; show smallLabel; show LevelManager; show DontDestroySound; call LevelManager ClickRestart; wait 0.2; call LevelManager ClickSetting; wait 0.1; show sfx; show car");
		// smallLabel must take this colour once size 1 is picked.
		Assert.Contains("color=RGBA(1, 0.922, 0.016, 1)", Play.Shown(output, "smallLabel"));
		Assert.Contains("sfxEn=False", Play.Shown(output, "LevelManager"));
		Assert.Contains("mute=True", Play.Shown(output, "DontDestroySound"));
		Assert.Contains("value=Off", Play.Shown(output, "sfx"));
		Assert.Contains("material=carBody RGBA(1, 0, 0, 1)", Play.Shown(output, "car"));
		// Picking Off for sfx and music is stored as 1, Right as ANCHOR=1 and Tilt as CONTROL=2.
		// The keys must appear as this exact contiguous block.
		Assert.Contains("ANCHOR=1\nCONTROL=2\nMUSIC=1\nSETLANGUAGE=1\nSFX=1\nT1=1\nWSIZE=1\ncarBody_B=0\ncarBody_G=0\ncarBody_R=255\n", output);
	}

	[Fact]
	public void ObstaclesLoopUntilTheCarHitsThem()
	{
		// Obstacles 3 and 4 are hit after 2.5 s. The later shows expect obstacle2 at 270 degrees,
		// obstacle4 at 31 degrees, obstacle3 at y 2 and obstacle1 at the origin, at those points
		// in time.
		string output = Play.Run("", Start + "wait 2.5; hit obstacle3 car; hit obstacle4 car; wait 3; show obstacle2; show obstacle4; wait 3; show obstacle3; wait 5; show obstacle1");
		Assert.Contains("angles=(0, 0, 270)", Play.Shown(output, "obstacle2"));
		Assert.Contains("angles=(0, 0, 31)", Play.Shown(output, "obstacle4"));
		Assert.Contains("pos=(0, 2, 0)", Play.Shown(output, "obstacle3"));
		Assert.Contains("pos=(0, 0, 0)", Play.Shown(output, "obstacle1"));
	}

	[Fact]
	public void TheTiltCameraFollowsTheDevice()
	{
		// Runs without Start: 10 s of tilt input (0.5, -0.5, 0) must leave Main Camera at -45
		// degrees about z.
		Assert.Contains("angles=(0, 0, -45)", Play.Shown(Play.Run("", "tilt 0.5 -0.5 0; wait 10; show Main Camera"), "Main Camera"));
	}
}

/*
 * Main menu rules: theme tiles unlock from completed levels summed across themes, while theme
 * labels count only an unbroken run from level 1. A saved quality value does not reload the menu
 * at startup, and Escape closes whichever panel was recorded as open last.
 */
using Xunit;

public class MainMenuRulesTests
{
	[Fact]
	public void ThemeThresholdsApplyToTheCombinedCount()
	{
		// Theme 1's 64 levels leave thm_02 at half alpha and send no event. In the next run, 70
		// plus 60 levels from two themes make 130, which unlocks thm_03 but not thm_04.
		string below = Play.Run(Play.Levels(1, 1, 64), "show thm_02");
		Assert.Contains("alpha=0.5", Play.Shown(below, "thm_02"));
		Assert.DoesNotContain("Analytics event", below);
		string combined = Play.Run(Play.Levels(1, 1, 70) + Play.Levels(2, 1, 60), "show thm_03; show thm_04");
		Assert.Contains("alpha=1", Play.Shown(combined, "thm_03"));
		Assert.Contains("alpha=0.5", Play.Shown(combined, "thm_04"));
		Assert.Contains("Analytics event OPEN_THEME THEME_03 OPEN", combined);
		// EVENT_T2 and EVENT_T3 already saved suppress both open events for the same progress.
		Assert.DoesNotContain("Analytics event", Play.Run("EVENT_T2=1\nEVENT_T3=1\n" + Play.Levels(1, 1, 70) + Play.Levels(2, 1, 60), "prefs"));
	}

	[Fact]
	public void LabelsCountOnlyConsecutiveLevelsFromOne()
	{
		// With levels 1..3 and 5..9 saved, the run stops at the missing level 4, so the label
		// reads 3 of 70.
		Assert.Contains("text=70/3", Play.Shown(Play.Run(Play.Levels(1, 1, 3) + Play.Levels(1, 5, 9), "show tm01"), "tm01"));
	}

	[Fact]
	public void TheQualityPopupsStartupEventsDoNotReload()
	{
		// QUALITY=1 at startup must leave main loaded once and write no AA_APPLY, even after
		// settings open and a second passes.
		string output = Play.Run("QUALITY=1\n", "call mainmenu Click_OpenSetting; wait 1; show settingPanel");
		Assert.Equal(1, Play.Count(output, "-- scene main"));
		Assert.Contains("active=True", Play.Shown(output, "settingPanel"));
		Assert.DoesNotContain("AA_APPLY", output);
	}

	[Fact]
	public void TheBackKeyFollowsTheRecordedPanel()
	{
		// Escape closes info and leaves settings open. After CloseExitPanel, Escape leads to the
		// exit call even though info was reopened and is still active.
		string output = Play.Run("", "call mainmenu Click_OpenSetting; call mainmenu Click_OpenInfo; key Escape; wait 0.5; show settingPanel; show infoPanel; call mainmenu Click_OpenInfo; call mainmenu CloseExitPanel; key Escape; wait 0.5; show infoPanel");
		Assert.Contains("active=True", Play.Shown(output, "settingPanel"));
		Assert.Contains("active=False", Play.Shown(output, "infoPanel"));
		Assert.Contains("com.crazy.craft.Ads.exitGame()", output);
		Assert.Contains("active=True", Play.Shown(output, "infoPanel", 1));
	}
}

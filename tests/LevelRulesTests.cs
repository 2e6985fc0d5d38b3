/*
 * Edge rules of a level run, each test entering a level through the main menu's fast start. They
 * cover finish and crash excluding each other, theme rollover after level 70, skipping with no
 * escapes left, and theme unlocks counting only an unbroken run of completed levels.
 */
using Xunit;

public class LevelRulesTests
{
	const string Start = "call mainmenu ClickFastStart; wait 0.2; ";

	[Fact]
	public void OnlyTheFirstOfFinishAndCrashCounts()
	{
		// After a finish, a later crash must not show the crash panel, and ALV still advances to
		// 2; in the reverse order, success stays hidden and ALV is never written.
		string finished = Play.Run("", Start + "hit finish car; call LevelManager _OnCrash obstacle1; show crash");
		Assert.Contains("active=False", Play.Shown(finished, "crash"));
		Assert.Contains("ALV=2\n", finished);
		string crashed = Play.Run("", Start + "call LevelManager _OnCrash obstacle1; hit finish car; show success");
		Assert.Contains("active=False", Play.Shown(crashed, "success"));
		Assert.DoesNotContain("ALV=", crashed);
	}

	[Fact]
	public void ThemeRollsOverAfterLevel70AndTheLastLevelLeadsToMain()
	{
		// Finishing level 70 of theme 1 is expected to load T2_L01, mark 2_1 and set ATM=2. With
		// ATM=7, it goes back to main instead, so main loads twice and ALV=70, ATM=7 stay saved.
		string rollover = Play.Run("ATM=1\nALV=70\n", Start + "hit finish car; click next; wait 0.5");
		Assert.Contains("-- scene T2_L01", rollover);
		Assert.Contains("2_1=1\n", rollover);
		Assert.Contains("ATM=2\n", rollover);
		string last = Play.Run("ATM=7\nALV=70\n", Start + "hit finish car; click next; wait 0.5");
		Assert.Equal(2, Play.Count(last, "-- scene main"));
		Assert.Contains("ALV=70\nATM=7\n", last);
	}

	[Fact]
	public void SkipDoesNothingWithoutEscapes()
	{
		// With ESCAPE=0, a skip after a crash reloads nothing (the level scene loads once), shows
		// no skip ad and leaves the count at 0.
		string output = Play.Run("ESCAPE=0\n", Start + "call LevelManager _OnCrash obstacle1; click skip; wait 0.5");
		Assert.Equal(1, Play.Count(output, "-- scene T1_L01"));
		Assert.DoesNotContain("intervalskiplevel", output);
		Assert.Contains("ESCAPE=0\n", output);
	}

	[Fact]
	public void LevelControlCountsConsecutiveLevelsForThemes()
	{
		// Levels 65 and 66 saved beyond a gap don't unlock theme 2. The second run, with 1_64
		// absent before the finish, is expected to report level 65 and set T2.
		string gap = Play.Run(Play.Levels(1, 1, 62) + "1_65=1\n1_66=1\nALV=62\n", Start + "hit finish car");
		Assert.Contains("Open level 63", gap);
		Assert.DoesNotContain("T2=1", gap);
		string enough = Play.Run(Play.Levels(1, 1, 63) + "1_65=1\nALV=63\n", Start + "hit finish car");
		Assert.Contains("Open level 65", enough);
		Assert.Contains("T2=1", enough);
	}
}

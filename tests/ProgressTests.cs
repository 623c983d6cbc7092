/*
 * Checks that passing a level raises the stored maximum to the next level, and that a later, lower
 * pass never reduces it.
 */
using Rooster;
using Xunit;

public class ProgressTests {
	[Fact]
	public void PassingALevelUnlocksTheNextAndNeverLowers ()
	{
		Host.Reset ();
		GameSharedPref.SetMaxLevel ();
		GameSharedPref.SetMaxAdvLevel ();
		GameSharedPref.Passlevel (3);
		GameSharedPref.Passlevel (1);
		GameSharedPref.PassAdvlevel (2);
		GameSharedPref.PassAdvlevel (1);
		// Passing level 3 gives 4, and the later pass of level 1 must leave it at 4.
		Assert.Equal (4, GameSharedPref.GetMaxLevel ());
		Assert.Equal (3, GameSharedPref.GetMaxAdvLevel ());
	}
}

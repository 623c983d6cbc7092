/*
 * Tests the scenes that come before a level: the select scene leading to the two tracks' maps,
 * each map's locked and unlocked level buttons, and the loading scene that starts a level. Every
 * test begins with Host.Reset, with progress set through GameSharedPref.
 */
using Rooster;
using Xunit;

public class MapTests {
	[Fact]
	public void SelectLeadsToEachTrackAndBack ()
	{
		Host.Reset ();
		Host.Load ("SelectScene");
		SelectSceneManager.Instance.OnClickClassic ();
		Assert.Equal (0, MapManager.Instance.mode);
		Host.Load ("SelectScene");
		SelectSceneManager.Instance.OnClickAdventure ();
		Assert.Equal (1, MapManager.Instance.mode);
		Host.Load ("SelectScene");
		SelectSceneManager.Instance.OnClickBack ();
		Assert.True (Host.Until (Host.In<MenuManager>));
	}

	[Theory]
	[InlineData ("MapScene", 0, 11)]
	[InlineData ("AdventureScene", 1, 7)]
	public void MapOpensOnlyUnlockedLevels (string scene, int mode, int count)
	{
		Host.Reset ();
		// Passing level 2 on both tracks unlocks the first three buttons, indexes 0 to 2, on
		// either map.
		GameSharedPref.Passlevel (2);
		GameSharedPref.PassAdvlevel (2);
		Host.Load (scene);
		Host.Run (0.1f);
		Assert.Equal (mode, GameSharedPref.GetMode ());
		Assert.Equal (count, MapManager.Instance.itemList.Count);
		for (int i = 0; i < count; i++) {
			MapItem item = MapManager.Instance.itemList [i];
			Assert.Equal (i >= 3, item.lockSprite.activeSelf);
			Assert.Equal (i < 3, item.txtLevel.gameObject.activeSelf);
			Assert.Equal (i < 3 ? "btn_level" : "btn_disable", item.GetComponent<UISprite> ().spriteName);
		}
		Assert.Equal ("3", MapManager.Instance.itemList [2].txtLevel.text);
		// Clicking a locked button leaves the map in place.
		MapManager.Instance.itemList [3].OnClick ();
		Host.Run (0.2f);
		Assert.True (Host.In<MapManager> ());
		MapManager.Instance.itemList [2].OnClick ();
		Assert.True (Host.Until (Host.In<LoadingManager>));
		// Only the clicked track's current level becomes 3; the other stays 0, since Reset cleared
		// the saved values.
		Assert.Equal (3, mode == 0 ? GameSharedPref.GetCurrentLevel () : GameSharedPref.GetCurrentAdvLevel ());
		Assert.Equal (0, mode == 0 ? GameSharedPref.GetCurrentAdvLevel () : GameSharedPref.GetCurrentLevel ());
		Host.Load (scene);
		MapManager.Instance.OnClickBack ();
		Assert.True (Host.Until (Host.In<SelectSceneManager>));
	}

	[Fact]
	public void LoadingShowsTheLevelThenStartsIt ()
	{
		Host.Reset ();
		GameSharedPref.SetCurrentLevel (4);
		Host.Load ("LoadingScene");
		Assert.Equal ("Level 4", LoadingManager.Instance.txtLevel.text);
		Assert.True (Host.Until (Host.In<GameManager>));
	}
}

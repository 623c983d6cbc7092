/*
 * Tests the menu scene: the first-launch progress and button sprites, the music and sound toggles
 * kept in saved settings, the difficulty popup and the Escape quit prompt. Each test loads
 * MenuScene after Host.Reset. Sounds are checked through the sound manager's AudioSource, which
 * records each clip name instead of playing it.
 */
using Rooster;
using UnityEngine;
using Xunit;

public class MenuTests {
	static AudioSource Audio => SoundManager.Instance.GetComponent<AudioSource> ();

	[Fact]
	public void FirstLaunchSeedsProgressAndPlayLeadsToSelect ()
	{
		Host.Reset ();
		Host.Load ("MenuScene");
		Assert.Equal (1, GameSharedPref.GetMaxLevel ());
		Assert.Equal (1, GameSharedPref.GetMaxAdvLevel ());
		Assert.Equal ("btn_2", MenuManager.Instance.btnMusic.GetComponent<tk2dSprite> ().spriteName);
		Assert.Equal ("btn_2", MenuManager.Instance.btnSound.GetComponent<tk2dSprite> ().spriteName);
		Assert.True (Audio.isPlaying);
		MenuManager.Instance.btnPlay.Press ();
		Assert.True (Host.Until (Host.In<SelectSceneManager>));
	}

	[Fact]
	public void SeedingRunsOnceAndClearDataWipes ()
	{
		Host.Reset ();
		Host.Load ("MenuScene");
		// Passing level 3 gives a maximum of 4, and reloading the menu keeps it, so the
		// first-launch seeding does not run again.
		GameSharedPref.Passlevel (3);
		Host.Load ("MenuScene");
		Assert.Equal (4, GameSharedPref.GetMaxLevel ());
		// LoadScene outside a frame builds the scene at once, so clearData is set before the
		// menu's first frame, which then wipes the progress back to 1.
		UnityEngine.SceneManagement.SceneManager.LoadScene ("MenuScene");
		MenuManager.Instance.clearData = true;
		Engine.Frame (1 / 60f);
		Assert.Equal (1, GameSharedPref.GetMaxLevel ());
	}

	[Fact]
	public void MusicAndSoundToggleAndStaySaved ()
	{
		Host.Reset ();
		Host.Load ("MenuScene");
		MenuManager.Instance.btnRank.Press ();
		// ^1 is the last recorded clip, the button's click.
		Assert.Equal ("click", Audio.played [^1]);
		MenuManager.Instance.btnMusic.Press ();
		MenuManager.Instance.btnSound.Press ();
		Assert.False (Audio.isPlaying);
		Host.Load ("MenuScene");
		Assert.Equal ("btn_disable", MenuManager.Instance.btnMusic.GetComponent<tk2dSprite> ().spriteName);
		Assert.Equal ("btn_disable", MenuManager.Instance.btnSound.GetComponent<tk2dSprite> ().spriteName);
		Assert.False (Audio.isPlaying);
		// With sound off, pressing a button adds no clip.
		int heard = Audio.played.Count;
		MenuManager.Instance.btnRank.Press ();
		Assert.Equal (heard, Audio.played.Count);
		MenuManager.Instance.btnMusic.Press ();
		Assert.Equal ("btn_2", MenuManager.Instance.btnMusic.GetComponent<tk2dSprite> ().spriteName);
		Assert.True (Audio.isPlaying);
		// With sound off the scene change still comes after the click.
		MenuManager.Instance.btnPlay.Press ();
		Assert.True (Host.Until (Host.In<SelectSceneManager>));
	}

	[Fact]
	public void DifficultyIsSavedAtOnceAndSaveCloses ()
	{
		Host.Reset ();
		Host.Load ("MenuScene");
		MenuManager.Instance.btnSet.Press ();
		Assert.True (PopupSet.Instance.popup.gameObject.activeSelf);
		Assert.True (MenuManager.Instance.block.activeSelf);
		// The arrow sits at -145.48 for easy and at 159.58 for hard.
		Assert.Equal (-145.48f, PopupSet.Instance.arrow.localPosition.x);
		PopupSet.Instance.OnClickHard ();
		Assert.False (GameSharedPref.GetEasy ());
		Host.Load ("MenuScene");
		MenuManager.Instance.btnSet.Press ();
		Assert.Equal (159.58f, PopupSet.Instance.arrow.localPosition.x);
		PopupSet.Instance.OnClickEasy ();
		Assert.True (GameSharedPref.GetEasy ());
		Assert.Equal (-145.48f, PopupSet.Instance.arrow.localPosition.x);
		PopupSet.Instance.OnClickSave ();
		Host.Run (0.6f);
		Assert.False (PopupSet.Instance.popup.gameObject.activeSelf);
		Assert.False (MenuManager.Instance.block.activeSelf);
	}

	[Fact]
	public void EscapeAsksBeforeQuitting ()
	{
		Host.Reset ();
		Host.Load ("MenuScene");
		// No comes first and Yes second, so quitRequested is still false after the first pass.
		foreach (bool yes in new [] { false, true }) {
			// Escape held for one frame and released on the next gives a single key-down before
			// the prompt is checked.
			Input.held.Add (KeyCode.Escape);
			Engine.Frame (1 / 60f);
			Input.held.Clear ();
			Engine.Frame (1 / 60f);
			Assert.Equal ("Exit Game", PopupConfirm.Instance.txtMessage.text);
			Assert.True (PopupConfirm.Instance.popup.gameObject.activeSelf);
			Assert.True (MenuManager.Instance.block.activeSelf);
			if (yes)
				PopupConfirm.Instance.OnClickYes ();
			else
				PopupConfirm.Instance.OnClickNo ();
			Host.Run (0.6f);
			Assert.Equal (yes, Application.quitRequested);
			Assert.False (MenuManager.Instance.block.activeSelf);
			Assert.False (PopupConfirm.Instance.popup.gameObject.activeSelf);
		}
	}
}

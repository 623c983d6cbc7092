/*
 * Runs the main menu. Start wires the tk2d buttons to their handlers and, on first run, seeds
 * progress, lives and sound settings. It then sets the music and sound toggle sprites and starts
 * the menu music. Handlers play a click, then open a scene or popup or flip a toggle, and Escape
 * asks before quitting.
 */
using UnityEngine;
using Rooster;
using UnityEngine.SceneManagement;
using SolteVio;

using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class MenuManager : SingletonGame<MenuManager> {

	public tk2dButton btnPlay;
	public tk2dButton btnMusic;
	public tk2dButton btnSound;
	public tk2dButton btnRank;
	public tk2dButton btnSet;
	public GameObject block;
	public bool clearData = false;

	void Start ()
	{
		// When clearData is set, every PlayerPrefs key is deleted before anything else in Start.
		if (clearData)
			PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		btnPlay.ButtonDownEvent += OnClickPlay;
		btnMusic.ButtonDownEvent += OnClickMusic;
		btnSound.ButtonDownEvent += OnClickSound;
		btnRank.ButtonDownEvent += OnClickRank;
		btnSet.ButtonDownEvent += OnClickSet;
		// SetFirst runs last, only after all the defaults have been written.
		if (GameSharedPref.IsFirst ()) {
			GameSharedPref.SetMaxLevel ();
			GameSharedPref.SetMaxAdvLevel ();
			GameSharedPref.SetLife (Constants.NUMBER_LIFE);
			SoundManager.Instance.MusicOn ();
			SoundManager.Instance.SoundOn ();
			GameSharedPref.SetFirst ();
		}

		SoundManager.Instance.StartMusic_ToolKit2D (btnMusic.GetComponent<tk2dSprite> (), "btn_2", "btn_disable");
		SoundManager.Instance.StartSound_Toolkit2D (btnSound.GetComponent<tk2dSprite> (), "btn_2", "btn_disable");
		SoundManager.Instance.PlayMusic ("music");
		AmberAdsManager.Instance.ShowBanner ();
	}

	void OnClickSet (tk2dButton source)
	{
		PopupSet.Instance.Show ();
	}

	public void OnClickPlay (tk2dButton btn)
	{
		SoundManager.Instance.PlaySound ("click", 0.1f, delegate {
			SceneManager.LoadScene ("SelectScene");
		});
	}

	public void OnClickMusic (tk2dButton btn)
	{
		SoundManager.Instance.PlaySound ("click");
		// Flips the music state and its sprite, then calls PlayMusic again for the menu track.
		SoundManager.Instance.ButtonMusic_Toolkit2D (btnMusic.GetComponent<tk2dSprite> (), "btn_2", "btn_disable");
		SoundManager.Instance.PlayMusic ("music");
	}

	public void OnClickSound (tk2dButton btn)
	{
		SoundManager.Instance.PlaySound ("click");
		SoundManager.Instance.ButtonSound_Toolkit2D (btnSound.GetComponent<tk2dSprite> (), "btn_2", "btn_disable");
	}

	public void OnClickRank (tk2dButton btn)
	{
        SoundManager.Instance.PlaySound("click");
    }

	void Update ()
	{
		// block stays active while the confirm popup is open; both the confirm and the cancel
		// callbacks hide it.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			block.SetActive (true);
			PopupConfirm.Instance.Show ("Exit Game", delegate {
				block.SetActive (false);
				Application.Quit ();
			}, delegate {
				block.SetActive (false);
			});

		}
	}

	public void ShowBlock ()
	{
		block.SetActive (true);
	}

	public void HideBlock ()
	{
		block.SetActive (false);
	}
}

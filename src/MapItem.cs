/*
 * One level button. SetLevel labels it and locks or unlocks it; OnClick saves its level for the
 * current mode and loads LoadingScene.
 */
using UnityEngine;
using Rooster;
using UnityEngine.SceneManagement;

using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class MapItem : MonoBase {

	private UISprite spriteMain;
	public UILabel txtLevel;
	public GameObject lockSprite;
	bool isLock = false;
	int level;


	/// <summary>
	/// i is zero-based: i 0 shows "1" and stores level 1. The unlocked branch only hides the lock
	/// icon.
	/// </summary>
	public void SetLevel (int i, bool isLock)
	{
		// Fetched on the first call.
		if (spriteMain == null) {
			spriteMain = GetComponent<UISprite> ();
		}
		txtLevel.text = (i + 1).ToString ();
		this.isLock = isLock;
		level = i + 1;
		if (isLock) {
			txtLevel.gameObject.SetActive (false);
			spriteMain.spriteName = "btn_disable";
			lockSprite.SetActive (true);
		} else {
			lockSprite.SetActive (false);
		}
	}

	public void OnClick ()
	{
		if (!isLock) {
			if (GameSharedPref.GetMode () == 0) {
				GameSharedPref.SetCurrentLevel (level);
			} else {
				GameSharedPref.SetCurrentAdvLevel (level);
			}
			SoundManager.Instance.PlaySound ("click", 0.1f, delegate {
				SceneManager.LoadScene ("LoadingScene");
			});
		}
	}
}

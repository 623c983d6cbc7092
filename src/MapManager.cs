/*
 * Saves this scene's mode and sets the time scale to 1. After 0.02 s, a DOTween sequence locks or
 * unlocks each level button by that mode's saved max level.
 */
using UnityEngine;
using Rooster;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using SolteVio;

using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class MapManager : SingletonGame<MapManager> {

	public GameObject itemLevel;
	public UIGrid gridMain;
	public List<MapItem> itemList;
	public int mode;

	void Start ()
	{
        GameSharedPref.SetMode (mode);
        Time.timeScale = 1;
		DOTween.Sequence ().AppendInterval (0.02f).AppendCallback (delegate {
			for (int i = 0; i < itemList.Count; i++) {
				MapItem item = itemList [i];
				if (mode == 0) {
					// With a max level of 3, items 0 to 2 unlock as levels 1 to 3 and the rest
					// lock. Modes other than 0 and 1 leave items unset.
					if (i < GameSharedPref.GetMaxLevel ()) {
						item.SetLevel (i, false);
					} else {
						item.SetLevel (i, true);
					}
				} else if (mode == 1) {
					if (i < GameSharedPref.GetMaxAdvLevel ()) {
						item.SetLevel (i, false);
					} else {
						item.SetLevel (i, true);
					}
				} 

			}
		});
		AmberAdsManager.Instance.ShowBanner ();
	}

	public void OnClickBack ()
	{
		AmberAdsManager.Instance.Action ("menu");
		SoundManager.Instance.PlaySound ("click", 0.1f, delegate {
			SceneManager.LoadScene ("SelectScene");
		});
	}
}

/*
 * Win popup: Show reports the win, shows the level time, despawns the Bounce and marks the level
 * passed for the current mode. Next moves the current level forward in that mode and reloads
 * through LoadingScene.
 */
using UnityEngine;
using Rooster;
using SolteVio;
using UnityEngine.SceneManagement;

public class PopupWin : SingletonGame<PopupWin>, IPopup {

	public UILabel txtTimer;

	public void Hide () {
	}

	public void Show () {
		AmberAdsManager.Instance.Action("win");
        SoundManager.Instance.PlaySound("level_win");

		// timer
        txtTimer.text = "Timer " + StringUtils.ConvertSecondToTimer(LevelManager.Instance.totalTime) + "S";
        
        PoolUtils.Despawn(Bounce.Instance.transform);

		// Mode 0 uses the normal level counter; any other mode uses the advanced one.
		if (GameSharedPref.GetMode() == 0) {
            GameSharedPref.Passlevel(GameSharedPref.GetCurrentLevel());
        } else {
			GameSharedPref.PassAdvlevel(GameSharedPref.GetCurrentAdvLevel());
        }
    }

	public void OnClickNext () {
		AmberAdsManager.Instance.Action("next");
        SoundManager.Instance.PlaySound("click", 0.1f, () => {
			if (GameSharedPref.GetMode() == 0) {
				// Level numbers are capped at 11 for normal and 7 for advanced. From level 11 the
				// next is 12, which is over the cap, so Next loads nothing.
				if (GameSharedPref.GetCurrentLevel() + 1 <= 11) {
					GameSharedPref.SetCurrentLevel(GameSharedPref.GetCurrentLevel() + 1);
					SceneManager.LoadScene("LoadingScene");
				}
			} else {
				if (GameSharedPref.GetCurrentAdvLevel() + 1 <= 7) {
					GameSharedPref.SetCurrentAdvLevel(GameSharedPref.GetCurrentAdvLevel() + 1);
					SceneManager.LoadScene("LoadingScene");
				}
			}
        });
	}

	public void OnClickReplay () {
		AmberAdsManager.Instance.Action("reload");
        SoundManager.Instance.PlaySound("click", 0.1f, () => {
            SceneManager.LoadScene("LoadingScene");
        });
	}

	public void OnClickMenu () {
		AmberAdsManager.Instance.Action("menu");
        SoundManager.Instance.PlaySound("click", 0.1f, () => {
            SceneManager.LoadScene("MenuScene");
        });
	}
}

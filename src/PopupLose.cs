/*
 * Lose popup: Show reports the loss to the ads manager and plays the fail sound. Each button
 * reports its own action, then loads the map, loading or menu scene from the click sound's
 * callback.
 */
using UnityEngine;
using Rooster;
using SolteVio;
using UnityEngine.SceneManagement;

public class PopupLose : SingletonGame<PopupLose>, IPopup {

	/// <summary>
	/// Hide is empty, so the popup stays until the scene changes.
	/// </summary>
	public void Hide () {
	}

	public void Show () {
		AmberAdsManager.Instance.Action("lose");
        SoundManager.Instance.PlaySound("level_fail");
	}

	public void OnClickMap () {
		AmberAdsManager.Instance.Action("map");
        SoundManager.Instance.PlaySound("click", 0.1f, () => {
            SceneManager.LoadScene("MapScene");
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

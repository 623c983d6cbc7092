/*
 * In-game pause popup: Show plays the tweens and detaches the Bounce button listeners. Hide
 * reattaches them and, 1.5 s after reversing the tweens, has GameUIManager deactivate the popup
 * and the shared root.
 */
using UnityEngine;
using Rooster;
using SolteVio;
using UnityEngine.SceneManagement;

public class PopupSettings : SingletonGame<PopupSettings>, IPopup {
    public TweenPosition tweenPos;
    public TweenAlpha tweenAlpha;

	public void Hide () {
        tweenAlpha.PlayReverse();
        tweenPos.PlayReverse();

        Bounce.Instance.ActiveController();

		// The delay lets the reverse tweens play before the objects are turned off.
		Run.After(1.5f, () => {
			GameUIManager.Instance.HidePopupSettings();
		});
	}

	public void Show () {
        tweenAlpha.PlayForward();
        tweenPos.PlayForward();

        Bounce.Instance.DeActiveController();
	}

	public void OnClickResume () {
		AmberAdsManager.Instance.Action("resume");
        SoundManager.Instance.PlaySound("click", 0.1f, () => {
            Hide();
        });
	}

	public void OnClickReplay () {
		AmberAdsManager.Instance.Action("reload");
        SoundManager.Instance.PlaySound("click", 0.1f, () => {
            SceneManager.LoadScene("LoadingScene");
        });
	}

	public void OnClickExit () {
		AmberAdsManager.Instance.Action("menu");
        SoundManager.Instance.PlaySound("click", 0.1f, () => {
            SceneManager.LoadScene("MenuScene");
        });
	}
}

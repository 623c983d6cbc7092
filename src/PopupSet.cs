/*
 * Difficulty popup on the menu. Show blocks menu input, plays the tweens and places the arrow by
 * the saved difficulty. Easy and Hard move the arrow and save 0 or 1 at once, so Save only closes
 * the popup.
 */
using UnityEngine;
using Rooster;
using UnityEngine.SceneManagement;

public class PopupSet : SingletonGame<PopupSet> {
	/// <summary>
	/// Local positions of the arrow under each option.
	/// </summary>
	private Vector3 easyTrans = new Vector3(-145.48f, -85.01f);
	private Vector3 hardTrans = new Vector3(159.58f, -85.01f);

	public Transform arrow;
    public TweenAlpha fade;
    public TweenPosition popup;

	public void Show () {
		MenuManager.Instance.ShowBlock();
		
        fade.gameObject.SetActive(true);
        fade.PlayForward();
        popup.gameObject.SetActive(true);
        popup.PlayForward();

		if (GameSharedPref.GetEasy()) {
			arrow.localPosition = easyTrans;
		} else {
			arrow.localPosition = hardTrans;
		}
	}

	private void Hide () {
		MenuManager.Instance.HideBlock();

        fade.PlayReverse();
        popup.PlayReverse();

        Run.After(0.5f, () => {
            fade.gameObject.SetActive(false);
            popup.gameObject.SetActive(false);
        });
    }

	public void OnClickSave () {
		Hide();
	}

	public void OnClickEasy () {
		arrow.localPosition = easyTrans;
		GameSharedPref.SaveSet(0);
	}

	public void OnClickHard () {
		arrow.localPosition = hardTrans;
		GameSharedPref.SaveSet(1);
	}
}

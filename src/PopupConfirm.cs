/*
 * Yes/no dialog with fade and slide tweens. Show stores the callbacks and returns this, so calls
 * to hide a button can be chained. A click runs its callback and then hides the dialog, and the
 * objects are deactivated 0.5 s after the reverse tweens start.
 */
using UnityEngine;
using Rooster;
using System;

/// <summary>
/// Reusable yes/no dialog; each show replaces both callbacks.
/// </summary>
public class PopupConfirm : SingletonGame<PopupConfirm> {
	public UILabel txtMessage;
	public GameObject ButtonYes, ButtonNo;
	public UIGrid GridButton;
    public TweenAlpha fade;
    public TweenPosition popup;

	private Action OnActionYes;
	private Action OnActionNo;

	public PopupConfirm Show (string message, Action OnActionYes) {
		return Show(message, OnActionYes, null);
	}

	/// <summary>
	/// Either callback may be null; the overload with one callback passes null for No.
	/// </summary>
	public PopupConfirm Show (string message, Action OnActionYes, Action OnActionNo) {
        fade.gameObject.SetActive(true);
        fade.PlayForward();
        popup.gameObject.SetActive(true);
        popup.PlayForward();

		txtMessage.text = message;

		this.OnActionYes = OnActionYes;
		this.OnActionNo = OnActionNo;

		return this;
	}

	public void HideButtonYes () {
		ButtonYes.SetActive(false);
		// Lays out the grid again for the buttons that remain.
		GridButton.Reposition();
	}

	public void HideButtonNo () {
		ButtonNo.SetActive(false);
		GridButton.Reposition();
	}

	public void HideButton () {
		HideButtonYes();
		HideButtonNo();
	}

	/// <summary>
	/// Runs the stored callback, if any, before the hide tweens start.
	/// </summary>
	public void OnClickYes () {
        if (OnActionYes != null) {
            OnActionYes();
        }

        Hide();
	}

	public void OnClickNo () {
        if (OnActionNo != null) {
            OnActionNo();
        }

        Hide();
	}

    private void Hide () {
        fade.PlayReverse();
        popup.PlayReverse();

        Run.After(0.5f, () => {
            fade.gameObject.SetActive(false);
            popup.gameObject.SetActive(false);
        });
    }
}

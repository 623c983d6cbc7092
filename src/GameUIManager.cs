/*
 * Opens and closes the in-game popups. Each Show method enables the shared UI root and input
 * block, activates the popup object, then calls that popup's own Show. The pause button opens
 * Settings.
 */
using UnityEngine;
using Rooster;

public class GameUIManager : SingletonGame<GameUIManager> {
	public GameObject UIRoot, block;
	
	[Header("Danh sách popup")]
	public GameObject popupWin, popupLose, popupSettings, popupFreeLife;
	public tk2dButton buttonPause;

	void Start () {
		// The handler ignores which button sent the event.
		buttonPause.ButtonDownEvent += OnClickPause;
	}

	private void ShowRoot () {
		UIRoot.SetActive(true);
		block.SetActive(true);
	}

	private void HideRoot () {
		UIRoot.SetActive(false);
		block.SetActive(false);
	}

	public void ShowPopupWin () {
		ShowRoot();
		popupWin.SetActive(true);
		PopupWin.Instance.Show();
	}

	public void ShowPopupLose () {
		ShowRoot();
		popupLose.SetActive(true);
		PopupLose.Instance.Show();
	}

	public void ShowPopupSettings () {
		ShowRoot();
		popupSettings.SetActive(true);
		PopupSettings.Instance.Show();
	}

	public void HidePopupSettings () {
		HideRoot();
		popupSettings.SetActive(false);
	}

	private void OnClickPause (tk2dButton source) {
		ShowPopupSettings();
	}

	public void ShowPopupFreeLife () {
		ShowRoot();
		popupFreeLife.SetActive(true);
		PopupFreeLife.Instance.Show();
	}

	/// <summary>
	/// Hiding also turns off the shared root and block.
	/// </summary>
	public void HidePopupFreeLife () {
		HideRoot();
		popupFreeLife.SetActive(false);
	}
}

/*
 * Free-life popup: one button sends a Facebook invite. The other closes the popup, removes the
 * Bounce from play and reports a loss to LevelManager.
 */
using UnityEngine;
using Rooster;
using SolteVio;
using UnityEngine.SceneManagement;
using Facebook.MiniJSON;
using JsonFx.Json;

public class PopupFreeLife : SingletonGame<PopupFreeLife> {

	public void Show () {
	}

	public void OnClickFreeLife () {
		RoosterFacebookManager.Instance.InviteFB();
	}

	public void OnClickExit () {
		GameUIManager.Instance.HidePopupFreeLife();
        PoolUtils.Despawn(Bounce.Instance.transform);
        LevelManager.Instance.Lose();
	}
}

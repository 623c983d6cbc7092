/*
 * Sets up the play scene. Awake loads the level prefab for the saved mode and level, and Start
 * shows the starting lives and plays the music. UpdateLife keeps the life total and its label in
 * step and ends the level when lives run out.
 */
using UnityEngine;
using Rooster;
using TMPro;
using SolteVio;

public class GameManager : SingletonGame<GameManager> {

	public TextMeshPro txtLife;
	[HideInInspector]
	public int totalLife;
	public UIGrid coinGrid;
	#region implemented abstract members of SingletonGame


	public override void Awake ()
	{
		base.Awake ();
		RoosterFacebookManager.IsFreeLife = false;
		// Mode 0 with level 5 loads "Level5"; any other mode loads "Level_a" plus the adventure
		// level.
		if (GameSharedPref.GetMode () == 0) {
			PrefapUtils.LoadPrefab ("Level" + GameSharedPref.GetCurrentLevel (), true);
		} else {
			PrefapUtils.LoadPrefab ("Level_a" + GameSharedPref.GetCurrentAdvLevel (), true);
		}
		
	}

	#endregion


	void Start ()
	{
		totalLife = Constants.NUMBER_LIFE;
		txtLife.text = totalLife.ToString ();
		SoundManager.Instance.StopAllMusic ();
		SoundManager.Instance.PlayMusic ("play");
		AmberAdsManager.Instance.HideBanner ();
	}

	public void UpdateLife (int life, System.Action callback)
	{
        SoundManager.Instance.PlaySound("life");
		totalLife += life;
		if (totalLife <= 0) {
			// At zero or below, the popup path still updates the label and runs the callback; only
			// the other path loses and returns early.
			if (!RoosterFacebookManager.IsFreeLife) {
				GameUIManager.Instance.ShowPopupFreeLife ();
			} else {
				PoolUtils.Despawn (Bounce.Instance.transform);
				LevelManager.Instance.Lose ();
				txtLife.text = totalLife.ToString ();
				return;
			}
		}
		txtLife.text = totalLife.ToString ();
		if (callback != null) {
			callback ();
		}
	}

	public void SetParentCoinGrid (Transform child)
	{
		child.parent = coinGrid.transform;
		coinGrid.Reposition ();
	}

	public void RepositionGrid ()
	{
		coinGrid.Reposition ();
	}
}

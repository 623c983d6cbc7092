/*
 * Tracks one level's progress. Start spawns one coin icon for each Coin-tagged object, each
 * UpdateCoin removes the first icon, and emptying the list opens the door. A coroutine adds one to
 * totalTime every second until Win or Lose stops all coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Rooster;

using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class LevelManager : SingletonGame<LevelManager> {

	List<Transform> coinList;
	ItemDoor door;

	public int totalTime = 0;

	void Start ()
	{
		coinList = new List<Transform> ();
		door = FindObjectOfType<ItemDoor> ();
		APCamera.Instance.SetClampCamera (GameObject.FindGameObjectWithTag ("Point2").transform.position);
		ShowCoin ();
		StartCoroutine ("StartTimer");
		// On level 7 in easy mode, thorn traps flagged isHard are deactivated.
		if (GameSharedPref.GetCurrentLevel () == 7 && GameSharedPref.GetEasy ()) {
			TrapDyThorn[] t = FindObjectsOfType<TrapDyThorn> ();
			if (t.Length > 0) {
				for (int i = 0; i < t.Length; i++) {
					if (t [i].isHard)
						t [i].gameObject.SetActive (false);
				}
			}
		} 
	}

	IEnumerator StartTimer ()
	{
		while (true) {
			yield return new WaitForSeconds (1);
			totalTime++;
		}
	}

	void ShowCoin ()
	{
		GameObject[] g = GameObject.FindGameObjectsWithTag ("Coin");
		if (g.Length > 0) {
			for (int i = 0; i < g.Length; i++) {
				Transform o = PoolUtils.Spawn ("Coin", transform.position, Quaternion.identity);
				GameManager.Instance.SetParentCoinGrid (o);
				coinList.Add (o);
			}
		}
	}

	public void UpdateCoin ()
	{
        SoundManager.Instance.PlaySound("coin");
		PoolUtils.Despawn (coinList [0]);
		coinList.RemoveAt (0);
		GameManager.Instance.RepositionGrid ();
		// With three coins, the third UpdateCoin empties the list and opens the door. door is the
		// first ItemDoor found in Start.
		if (coinList.Count == 0)
			door.OpenDoor ();
	}

	public void Lose ()
	{
		StopAllCoroutines ();
		GameUIManager.Instance.ShowPopupLose ();
	}

	public void Win ()
	{
		StopAllCoroutines ();
		GameUIManager.Instance.ShowPopupWin ();
	}
}

/*
 * Shows "Level N" for the saved mode's current level, then starts the handheld activity indicator
 * and loads MainGameScene.
 */
using UnityEngine;
using System.Collections;
using Rooster;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class LoadingManager : SingletonGame<LoadingManager> {

	public UILabel txtLevel;

	void Start ()
	{
		txtLevel.text = "Level " + (GameSharedPref.GetMode () == 0 ? GameSharedPref.GetCurrentLevel () : GameSharedPref.GetCurrentAdvLevel ());
		StartCoroutine (NextScene ());
	}

	IEnumerator NextScene ()
	{
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
        // The yield moves the synchronous scene load to a later frame.
        yield return new WaitForSeconds (0);
		SceneManager.LoadScene ("MainGameScene");
	}
}

// The start: does the Unity player's part (loads MenuScene, runs the frames) and plays as a player
// would: Play, Classic, level 1, then the right arrow held until the level is won.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

Scenes.Register ();
foreach (string scene in SceneManager.scenes.Keys.ToArray ()) {
	Action build = SceneManager.scenes [scene];
	SceneManager.scenes [scene] = () => {
		Console.WriteLine ("== " + scene);
		build ();
	};
}

// Runs frames of 1/60 s until done says so, for at most a minute of game time.
void RunUntil (Func<bool> done)
{
	for (int i = 0; i < 3600 && !done (); i++)
		Engine.Frame (1 / 60f);
}

bool In<T> () where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T> () != null;

void ToMap ()
{
	MenuManager.Instance.btnPlay.Press ();
	RunUntil (In<SelectSceneManager>);
	SelectSceneManager.Instance.OnClickClassic ();
	RunUntil (() => In<MapManager> () && MapManager.Instance.itemList [0].txtLevel.text != null);
	Console.WriteLine ("Unlocked: " + string.Join (", ", MapManager.Instance.itemList.Where (item => !item.lockSprite.activeSelf).Select (item => item.txtLevel.text)));
}

SceneManager.LoadScene ("MenuScene");
RunUntil (In<MenuManager>);
Engine.Frame (1 / 60f);
ToMap ();
MapManager.Instance.itemList [0].OnClick ();
RunUntil (In<LoadingManager>);
Engine.Frame (1 / 60f);
Console.WriteLine (LoadingManager.Instance.txtLevel.text);
RunUntil (In<GameManager>);
Engine.Frame (1 / 60f);
int Rings () => Enumerable.Range (0, GameManager.Instance.coinGrid.transform.childCount).Count (i => GameManager.Instance.coinGrid.transform.GetChild (i).gameObject.activeSelf);
Console.WriteLine ($"Lives: {GameManager.Instance.txtLife.text}, rings left: {Rings ()}");
Input.held.Add (KeyCode.RightArrow);
RunUntil (() => GameUIManager.Instance.popupWin.activeInHierarchy);
Input.held.Clear ();
Console.WriteLine ($"Level {Rooster.GameSharedPref.GetCurrentLevel ()} won. Rings left: {Rings ()}, {PopupWin.Instance.txtTimer.text}");
PopupWin.Instance.OnClickMenu ();
RunUntil (In<MenuManager>);
Engine.Frame (1 / 60f);
ToMap ();

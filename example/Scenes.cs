// The Unity player's part: each scene and prefab that the scripts load by name, built in code as
// their files would hold them, with blank placeholder art.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public static class Scenes {
	public static void Register ()
	{
		SceneManager.scenes ["MenuScene"] = Menu;
		SceneManager.scenes ["SelectScene"] = () => New<SelectSceneManager> ("SelectSceneManager");
		SceneManager.scenes ["MapScene"] = () => Map (0, 11);
		SceneManager.scenes ["AdventureScene"] = () => Map (1, 7);
		SceneManager.scenes ["LoadingScene"] = () => {
			LoadingManager loading = New<LoadingManager> ("LoadingManager");
			loading.txtLevel = New<UILabel> ("label", loading);
		};
		SceneManager.scenes ["MainGameScene"] = MainGame;
		Resources.prefabs ["Bounce"] = Ball;
		Resources.prefabs ["Coin"] = Resources.prefabs ["eff"] = () => New<tk2dSprite> ("sprite").gameObject;
		Resources.prefabs ["pick"] = Resources.prefabs ["eff_hit"] = () => {
			Explosion effect = New<Explosion> ("effect");
			effect.timeDestroy = 0.5f;
			return effect.gameObject;
		};
		for (int i = 1; i <= 11; i++)
			Resources.prefabs ["Level" + i] = Level;
		for (int i = 1; i <= 7; i++)
			Resources.prefabs ["Level_a" + i] = Level;
	}

	// A new object under parent holding T, at x, y in its parent.
	public static T New<T> (string name, Component parent = null, bool active = true, float x = 0, float y = 0) where T : Component, new()
	{
		GameObject o = new GameObject (name);
		o.transform.parent = parent?.transform;
		o.transform.localPosition = new Vector3 (x, y);
		o.SetActive (active);
		return o.GetComponent<T> () ?? o.AddComponent<T> ();
	}

	static GameObject Empty (string name, Component parent, bool active = true) => New<Transform> (name, parent, active).gameObject;

	static void Menu ()
	{
		MenuManager menu = New<MenuManager> ("MenuManager");
		tk2dButton Button (string name)
		{
			tk2dButton button = New<tk2dButton> (name, menu);
			button.gameObject.AddComponent<tk2dSprite> ();
			return button;
		}
		menu.btnPlay = Button ("btnPlay");
		menu.btnMusic = Button ("btnMusic");
		menu.btnSound = Button ("btnSound");
		menu.btnRank = Button ("btnRank");
		menu.btnSet = Button ("btnSet");
		menu.block = Empty ("block", menu, false);

		PopupSet set = New<PopupSet> ("PopupSet");
		set.fade = New<TweenAlpha> ("fade", set, false);
		set.popup = New<TweenPosition> ("popup", set, false);
		set.arrow = New<Transform> ("arrow", set.popup);

		PopupConfirm confirm = New<PopupConfirm> ("PopupConfirm");
		confirm.fade = New<TweenAlpha> ("fade", confirm, false);
		confirm.popup = New<TweenPosition> ("popup", confirm, false);
		confirm.txtMessage = New<UILabel> ("message", confirm.popup);
		confirm.GridButton = New<UIGrid> ("grid", confirm.popup);
		confirm.ButtonYes = Empty ("Yes", confirm.GridButton);
		confirm.ButtonNo = Empty ("No", confirm.GridButton);
	}

	static void Map (int mode, int count)
	{
		MapManager map = New<MapManager> ("MapManager");
		map.mode = mode;
		map.gridMain = New<UIGrid> ("grid", map);
		map.itemList = new List<MapItem> ();
		for (int i = 0; i < count; i++) {
			MapItem item = New<MapItem> ("item" + (i + 1), map.gridMain);
			item.gameObject.AddComponent<UISprite> ().spriteName = "btn_level";
			item.txtLevel = New<UILabel> ("label", item);
			item.lockSprite = Empty ("lock", item, false);
			map.itemList.Add (item);
		}
	}

	static void MainGame ()
	{
		foreach (string button in new [] { "ButtonLeft", "ButtonRight", "ButtonJump" }) {
			New<ETCButton> (button);
			New<tk2dSprite> ("_" + button);
		}
		GameManager game = New<GameManager> ("GameManager");
		game.txtLife = New<TextMeshPro> ("life", game);
		game.coinGrid = New<UIGrid> ("coins", game);

		GameUIManager ui = New<GameUIManager> ("GameUIManager");
		ui.UIRoot = Empty ("UIRoot", ui, false);
		ui.block = Empty ("block", ui, false);
		PopupWin win = New<PopupWin> ("popupWin", ui.UIRoot.transform, false);
		win.txtTimer = New<UILabel> ("timer", win);
		ui.popupWin = win.gameObject;
		ui.popupLose = New<PopupLose> ("popupLose", ui.UIRoot.transform, false).gameObject;
		PopupSettings settings = New<PopupSettings> ("popupSettings", ui.UIRoot.transform, false);
		settings.tweenAlpha = New<TweenAlpha> ("fade", settings);
		settings.tweenPos = New<TweenPosition> ("panel", settings);
		ui.popupSettings = settings.gameObject;
		ui.popupFreeLife = New<PopupFreeLife> ("popupFreeLife", ui.UIRoot.transform, false).gameObject;
		ui.buttonPause = New<tk2dButton> ("pause", ui);

		New<LevelManager> ("LevelManager");
		TimerBar bar = New<TimerBar> ("TimerBar");
		bar.gameObject.AddComponent<tk2dClippedSprite> ();
		bar.gameObject.AddComponent<MeshRenderer> ();
		New<APCamera> ("Main Camera");
	}

	static GameObject Ball ()
	{
		Bounce ball = New<Bounce> ("Bounce");
		ball.tag = "Player";
		ball.gameObject.layer = 8;
		ball.gameObject.AddComponent<Rigidbody2D> ();
		ball.gameObject.AddComponent<CircleCollider2D> ();
		ball.rotate = New<Rotate> ("sprite", ball);
		ball.rotate.gameObject.AddComponent<tk2dSprite> ();
		ball.trail = New<GhostSprites> ("trail", ball, false).gameObject;
		ball.bubble = New<ParticleSystem> ("bubble", ball, false);
		ball.groundMask = 1;
		ball.finishMask = 1 << 10;
		ball.waterMask = 1 << 4;
		return ball.gameObject;
	}

	// One placeholder layout for every level: from the begin point, right along the ground, past
	// two rings, to the door.
	static GameObject Level ()
	{
		Transform level = New<Transform> ("Level");
		New<BoxCollider2D> ("ground", level, true, 5, -0.5f).size = new Vector2 (30, 1);
		New<BounceBeginPoint> ("begin", level, true, 0, 0.5f);
		for (int i = 0; i < 2; i++) {
			ItemCoin ring = New<ItemCoin> ("ring", level, true, 2 + 2 * i, 0.5f);
			ring.tag = "Coin";
			ring.gameObject.layer = 9;
			ring.gameObject.AddComponent<BoxCollider2D> ().isTrigger = true;
			ring.gameObject.AddComponent<tk2dSprite> ();
			ring.childSprite = New<tk2dSprite> ("top", ring);
		}
		ItemDoor door = New<ItemDoor> ("door", level, true, 9, 0.5f);
		door.gameObject.AddComponent<BoxCollider2D> ();
		door.gameObject.AddComponent<tk2dSpriteAnimator> ();
		New<Transform> ("Point2", level, true, 6, 1).tag = "Point2";
		return level.gameObject;
	}
}

using Rooster;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in engine's state is global.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Drives the example's scenes the way the player does.</summary>
static class Host {
	/// <summary>A fresh start: no objects, no saved data.</summary>
	public static void Reset ()
	{
		Engine.Reset ();
		Scenes.Register ();
	}

	/// <summary>Loads the scene and runs its first frame.</summary>
	public static void Load (string scene)
	{
		SceneManager.LoadScene (scene);
		Engine.Frame (1 / 60f);
	}

	public static void Run (float seconds)
	{
		for (float t = 0; t < seconds; t += 1 / 60f)
			Engine.Frame (1 / 60f);
	}

	/// <summary>Runs frames until done, for at most the seconds; tells whether it came.</summary>
	public static bool Until (System.Func<bool> done, float seconds = 1)
	{
		for (float t = 0; t < seconds && !done (); t += 1 / 60f)
			Engine.Frame (1 / 60f);
		return done ();
	}

	/// <summary>Loads MainGameScene on the level of the track, before its first frame.</summary>
	public static void Play (int mode = 0, int level = 1)
	{
		Reset ();
		GameSharedPref.SetMode (mode);
		GameSharedPref.SetCurrentLevel (level);
		GameSharedPref.SetCurrentAdvLevel (level);
		SceneManager.LoadScene ("MainGameScene");
	}

	static Transform Level => Object.FindObjectOfType<BounceBeginPoint> ().transform.parent;

	/// <summary>A piece of the loaded level holding T, a box, a sprite and what with adds.</summary>
	public static T Piece<T> (float x, float y, string tag = "Untagged", bool trigger = false, float width = 1, System.Action<GameObject> with = null) where T : Component, new()
	{
		T piece = Scenes.New<T> (typeof (T).Name, Level, false, x, y);
		piece.tag = tag;
		// Triggers lie outside the ball's ground mask, as the rings do.
		piece.gameObject.layer = trigger ? 2 : 0;
		BoxCollider2D box = piece.gameObject.AddComponent<BoxCollider2D> ();
		box.isTrigger = trigger;
		box.size = new Vector2 (width, 1);
		piece.gameObject.AddComponent<tk2dSprite> ();
		piece.gameObject.AddComponent<MeshRenderer> ();
		with?.Invoke (piece.gameObject);
		piece.gameObject.SetActive (true);
		return piece;
	}

	/// <summary>A marker in the loaded level.</summary>
	public static Transform Mark (float x, float y) => Scenes.New<Transform> ("mark", Level, true, x, y);

	public static Bounce Ball => Bounce.Instance;

	public static ETCButton Button (string name) => GameObject.Find (name).GetComponent<ETCButton> ();

	public static bool In<T> () where T : Object => Object.FindObjectOfType<T> () != null;
}

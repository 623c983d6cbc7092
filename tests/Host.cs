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

	public static bool In<T> () where T : Object => Object.FindObjectOfType<T> () != null;
}

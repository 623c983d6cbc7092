using UnityEngine;
using System;
using System.Collections;

namespace Rooster {
	/// <summary>
	/// Delayed actions on game time; they end with the scene that started them.
	/// </summary>
	public static class Run {
		static MonoBase runner;

		public static void After (float seconds, Action action)
		{
			After (seconds, 0, arg => action ());
		}

		public static void After<T> (float seconds, T arg, Action<T> action)
		{
			if (runner == null)
				runner = new GameObject ("Run").AddComponent<MonoBase> ();
			runner.StartCoroutine (Wait (seconds, arg, action));
		}

		static IEnumerator Wait<T> (float seconds, T arg, Action<T> action)
		{
			yield return new WaitForSeconds (seconds);
			action (arg);
		}
	}
}

// Stand-in for DOTween: sequences of intervals and callbacks, and the sprite fade, on game time.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
	public delegate void TweenCallback ();

	public class Sequence {
		readonly List<object> steps = new List<object> ();

		public Sequence AppendInterval (float seconds)
		{
			steps.Add (seconds);
			return this;
		}

		public Sequence AppendCallback (TweenCallback callback)
		{
			steps.Add (callback);
			return this;
		}

		// Starts on the next frame, once the steps are appended.
		internal IEnumerator Play ()
		{
			yield return null;
			foreach (object step in steps)
				if (step is float seconds)
					yield return new WaitForSeconds (seconds);
				else
					((TweenCallback)step) ();
		}
	}

	public static class DOTween {
		static MonoBehaviour runner;

		public static Sequence Sequence ()
		{
			if (runner == null)
				runner = new GameObject ("[DOTween]").AddComponent<MonoBehaviour> ();
			Sequence sequence = new Sequence ();
			runner.StartCoroutine (sequence.Play ());
			return sequence;
		}
	}

	public static class ShortcutExtensions {
		public static void DOFade (this tk2dSprite sprite, float alpha, float duration) => sprite.StartCoroutine (Fade (sprite, alpha, duration));

		static IEnumerator Fade (tk2dSprite sprite, float alpha, float duration)
		{
			float start = sprite.color.a;
			for (float t = 0; t < duration; t += Time.deltaTime) {
				sprite.color.a = start + (alpha - start) * t / duration;
				yield return null;
			}
			sprite.color.a = alpha;
		}
	}
}

// Only named by the scripts' usings.
namespace DG.Tweening.Core { }
namespace DG.Tweening.Plugins.Options { }

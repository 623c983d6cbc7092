/*
 * Single countdown bar shared by the power-ups. StartTimer shows the clipped sprite and runs a
 * coroutine that shrinks it every 0.05 s over 8 s. The coroutine then calls the finish callback
 * and hides the bar.
 */
using UnityEngine;
using System.Collections;
using Rooster;
using System;

public class TimerBar : SingletonGame<TimerBar> {
	private float totalTime = 8f;
	private tk2dClippedSprite clipSprite;
	private Rect rect;
	private float currentTime;
	private MeshRenderer mesh;

	void Start () {
		clipSprite = GetComponent<tk2dClippedSprite>();
		mesh = GetComponent<MeshRenderer>();
		rect = new Rect(0, 0, 1, 1);
		currentTime = totalTime;

		mesh.enabled = false;
	}

	public void StartTimer (Action onFinish) {
		mesh.enabled = true;
		// A restart mid-countdown counts the full time again.
		currentTime = totalTime;

		// Stopping by name ends any earlier run, so only the latest callback stays pending.
		StopCoroutine("UpdateTimer");
		StartCoroutine("UpdateTimer", onFinish);
	}

	IEnumerator UpdateTimer (Action onFinish) {
		while (true) {
			yield return new WaitForSeconds(0.05f);

			currentTime -= 0.05f;
			// The width is the fraction of time left: after one tick it is 7.95/8 = 0.99375, and
			// about 160 ticks empty it.
			rect.width = currentTime/totalTime;
			clipSprite.ClipRect = rect;

			if (currentTime <= 0) {
				if (onFinish != null) {
					onFinish();
				}

				// Resets after a full countdown, ready for the next power-up.
				currentTime = totalTime;
				rect.width = 1;
				clipSprite.ClipRect = rect;
				mesh.enabled = false;

				StopCoroutine("UpdateTimer");
			}
		}
	}
}

// Stand-in for NGUI: labels, sprites, a grid that lays its active children out in a row, and
// tweens that run between from and to over their duration.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
}

public class UISprite : MonoBehaviour {
	public string spriteName;
}

public class UIGrid : MonoBehaviour {
	public float cellWidth = 100;

	public void Reposition ()
	{
		int i = 0;
		foreach (Transform child in transform.children)
			if (child.gameObject.activeSelf)
				child.localPosition = new Vector3 (cellWidth * i++, 0);
	}
}

public abstract class UITweener : MonoBehaviour {
	public float duration = 0.3f;
	float factor;
	int direction;

	public void PlayForward () => direction = 1;
	public void PlayReverse () => direction = -1;

	void Update ()
	{
		factor = Math.Clamp (factor + direction * Time.deltaTime / duration, 0, 1);
		Apply (factor);
	}

	protected abstract void Apply (float f);
}

public class TweenAlpha : UITweener {
	public float from, to = 1, value;
	protected override void Apply (float f) => value = from + (to - from) * f;
}

public class TweenPosition : UITweener {
	public Vector3 from, to;
	protected override void Apply (float f) => transform.localPosition = from + (to - from) * f;
}

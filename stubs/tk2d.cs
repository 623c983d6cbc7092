// Stand-in for 2D Toolkit: sprites keep their name and colour, the animator what it plays, and a
// press on a button raises its event.
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
	public string spriteName;
	public Color color = new Color (1, 1, 1);
	public void SetSprite (string name) => spriteName = name;
}

public class tk2dClippedSprite : tk2dSprite {
	public Rect ClipRect;
}

public class tk2dSpriteAnimator : MonoBehaviour {
	public string clip;
	public bool playing;
	public void Play () => playing = true;
	public void Play (string name)
	{
		clip = name;
		Play ();
	}
}

public class tk2dButton : MonoBehaviour {
	public delegate void ButtonHandlerDelegate (tk2dButton source);
	public event ButtonHandlerDelegate ButtonDownEvent;
	/// <summary>A touch on the button.</summary>
	public void Press () => ButtonDownEvent?.Invoke (this);
}

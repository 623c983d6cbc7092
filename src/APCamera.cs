using UnityEngine;
using Rooster;

/// <summary>
/// Follows the ball; the view never passes the level's Point2 corner.
/// </summary>
public class APCamera : SingletonGame<APCamera> {
	Transform bounce;
	Vector3 clamp = new Vector3 (float.MaxValue, float.MaxValue);

	public void SetBounce (Transform bounce)
	{
		this.bounce = bounce;
	}

	public void SetClampCamera (Vector3 point)
	{
		clamp = point;
	}

	void Update ()
	{
		if (bounce != null) {
			trans.position = new Vector3 (Mathf.Min (bounce.position.x, clamp.x), Mathf.Min (bounce.position.y, clamp.y), trans.position.z);
		}
	}
}

using UnityEngine;
using Rooster;

/// <summary>
/// Thorns that kill on contact; the hard ones are hidden in easy mode.
/// </summary>
public class TrapDyThorn : DAOBase {
	public bool isHard;

	public override void OnCollisionEnter2D (Collision2D col)
	{
		if (col.collider.CompareTag ("Player")) {
			Bounce.Instance.Death ();
		}
	}
}

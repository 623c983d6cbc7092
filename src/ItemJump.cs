/*
 * Calls Bounce.Instance.JumpSupport whenever a Player-tagged collider hits this object.
 */
using UnityEngine;
using Rooster;

public class ItemJump : DAOBase {

	public override void OnCollisionEnter2D (Collision2D col)
	{
		if (col.collider.CompareTag ("Player")) {
			Bounce.Instance.JumpSupport ();
		}
	}
}

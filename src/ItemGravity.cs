/*
 * Calls Bounce.Instance.Gravity whenever a Player-tagged collider hits this object.
 */
using UnityEngine;
using Rooster;

public class ItemGravity : DAOBase {

	public override void OnCollisionEnter2D (Collision2D col)
	{
		if (col.collider.CompareTag ("Player")) {
			Bounce.Instance.Gravity ();
		}
	}
}

/*
 * Each frame, a linecast from begin to end on mask turns the rigidbody dynamic once anything is
 * hit, so the trap falls. It kills the Player and breaks, with an effect, on Untagged colliders.
 */
using UnityEngine;
using Rooster;

public class TrapDrop : DAOBase {

	public LayerMask mask;
	public Transform begin;
	public Transform end;

	private void Update ()
	{
		RaycastHit2D hit = Physics2D.Linecast (begin.position, end.position, mask);
		if (hit.collider != null) {
			DAOrigid.isKinematic = false;
		} 
	}

	public override void OnCollisionEnter2D (Collision2D col)
	{
		if (col.collider.CompareTag ("Player")) {
			Bounce.Instance.Death ();
		} else if (col.collider.CompareTag ("Untagged")) {
			PoolUtils.Spawn ("eff_hit", trans.position, Quaternion.identity);
			Destroy (gameObject);
		}
	}
}

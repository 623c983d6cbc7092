/*
 * On a Player trigger, adds one life with no callback and destroys this pickup.
 */
using UnityEngine;
using Rooster;

public class ItemLife : DAOBase {

	public override void OnTriggerEnter2D (Collider2D col)
	{
		if (col.CompareTag ("Player")) {
			PoolUtils.Spawn ("pick", trans.position, Quaternion.identity);
			GameManager.Instance.UpdateLife (1, null);
			Destroy (gameObject);
		}
	}
}

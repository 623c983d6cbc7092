/*
 * On a Player trigger, moves the Player to doorOut's position, 0.5 units higher.
 */
using UnityEngine;
using Rooster;

public class ItemDichChuyen : DAOBase {

	public Transform doorOut;

	public override void OnTriggerEnter2D (Collider2D col)
	{
		if (col.CompareTag ("Player")) {
			Bounce.Instance.SetPosition (new Vector3 (doorOut.position.x, doorOut.position.y + 0.5f, doorOut.position.z));
		}
	}
}

/*
 * On the first Player trigger only, spawns a pick effect, plays a sound, saves this position as
 * Bounce's checkpoint and swaps the sprite.
 */
using UnityEngine;
using Rooster;

public class ItemCheckPoint : DAOBase {

	private bool hasAction = false;

	public override void OnTriggerEnter2D (Collider2D col)
	{
		if (col.CompareTag ("Player") && !hasAction) {
			PoolUtils.Spawn ("pick", trans.position, Quaternion.identity);
			SoundManager.Instance.PlaySound ("checkpoint");
			hasAction = true;
			Bounce.Instance.SetCheckPoint (trans.position);
			DAOtkSprite.SetSprite ("atlas/3");
		}
	}
}

/*
 * Marks a ring as collected when the Player passes through it, swaps its sprites and reports to
 * LevelManager so one coin icon is removed. hasAction stops a ring from counting twice.
 */
using UnityEngine;
using Rooster;

public class ItemCoin : DAOBase {

	public CoinType coinType;
	public tk2dSprite childSprite;
	private bool hasAction = false;

	public override void OnTriggerEnter2D (Collider2D col)
	{
		if (col.CompareTag ("Player") && !hasAction) {
			PoolUtils.Spawn ("pick", trans.position, Quaternion.identity);
			if (coinType == CoinType.Simple) {
				// While IsPumper is true, a simple ring only becomes a trigger and is not counted,
				// so it can still be collected later.
				if (Bounce.Instance.IsPumper ()) {
					DAOboxCollider.isTrigger = true;
					gameObject.layer = 0;
				} else {
					DAOboxCollider.isTrigger = true;
					gameObject.layer = 9;
					DAOtkSprite.SetSprite ("ring_big_top_disable");
					childSprite.SetSprite ("ring_big_top_disable");
					hasAction = true;
					LevelManager.Instance.UpdateCoin ();
				}
			} else if (coinType == CoinType.Big) {
				DAOboxCollider.isTrigger = true;
				gameObject.layer = 9;
				DAOtkSprite.SetSprite ("ring_big_top_disable_max");
				childSprite.SetSprite ("ring_big_top_disable_max");
				hasAction = true;
				LevelManager.Instance.UpdateCoin ();
			}
		}
	}
}

/*
 * On the first Player trigger, changes the sprite and light colour and acts on every BrickID with
 * this id. Bricks with id 2 are shown; all others fade over 0.4 s and are then deactivated.
 */
using UnityEngine;
using System.Linq;
using Rooster;

using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class ItemSwitch : DAOBase {
	public int id;
	public Image2DLight l;
	private bool isOpen = false;

	public override void OnTriggerEnter2D (Collider2D col)
	{
		if (col.CompareTag ("Player") && !isOpen) {
			isOpen = true;
			DAOtkSprite.SetSprite ("switch_1");
			l.lightColor = new Color32 (40, 255, 0, 0);

			BrickID[] bricks = FindObjectsOfType<BrickID> ().Where (d => d.id == id).ToArray ();
			for (int i = 0; i < bricks.Length; i++) {
				if (id == 2) {
					bricks [i].Show ();
				} else {
					bricks [i].GetComponent<tk2dSprite> ().DOFade (0, 0.4f);
					// i is passed in as index because a for loop shares one variable across all
					// its iterations.
					Run.After (0.4f, i, index =>
                    {
                        bricks [index].gameObject.SetActive (false);
                    });
				}
			}
		}
	}
}

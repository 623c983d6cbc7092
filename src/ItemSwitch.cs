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

	/// <summary>
	/// A switch triggers only once because isOpen is never reset.
	/// </summary>
	public override void OnTriggerEnter2D (Collider2D col)
	{
		if (col.CompareTag ("Player") && !isOpen) {
			isOpen = true;
			DAOtkSprite.SetSprite ("switch_1");
			l.lightColor = new Color32 (40, 255, 0, 0);

			// Every brick sharing this switch's id is affected; with no match the loop does
			// nothing.
			BrickID[] go = FindObjectsOfType<BrickID> ().Where<BrickID> (d => d.id == id).ToArray<BrickID> ();
			for (int i = 0; i < go.Length; i++) {
				if (id == 2) {
					go [i].GetComponent<BrickID> ().Show ();
				} else {
					go [i].GetComponent<tk2dSprite> ().DOFade (0, 0.4f);
					// The brick index is passed in so each delayed callback disables its own brick
					// once the 0.4 s fade ends.
					Run.After (0.4f, i, index =>
                    {
                        go [index].gameObject.SetActive (false);
                    });
				}
			}
		}
	}
}

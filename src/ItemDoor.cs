/*
 * Spawns a hidden effect 0.64 units below the door. OpenDoor shows it and plays the animation, and
 * only after that does Finish win.
 */
using UnityEngine;
using Rooster;

public class ItemDoor : DAOBase {

	public GameObject eff;
	bool isOpen = false;

	private void Start ()
	{
		eff = PoolUtils.Spawn ("eff", new Vector3 (trans.position.x, trans.position.y - 0.64f, trans.position.z), Quaternion.identity).gameObject;
		eff.SetActive (false);
		gameObject.layer = 10;
	}

	public void OpenDoor ()
	{
		isOpen = true;
		eff.SetActive (true);
		DAOanim.Play ();
	}

	public void Finish ()
	{
		if (isOpen) {
			LevelManager.Instance.Win ();
		}
	}
}

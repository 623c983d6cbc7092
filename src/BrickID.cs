/*
 * Bricks with id 2 start hidden and non-colliding until Show turns both back on.
 */
using UnityEngine;

public class BrickID : DAOBase {
	public int id;

	private void Start ()
	{
		if (id == 2) {
			DAOmeshRenderer.enabled = false;
			DAOboxCollider.enabled = false;
		}
	}

	public void Show ()
	{
		DAOmeshRenderer.enabled = true;
		DAOboxCollider.enabled = true;
	}
}

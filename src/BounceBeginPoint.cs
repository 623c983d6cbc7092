/*
 * Spawns the Bounce from the pool at this point, points the camera at it, and switches it to the
 * big form for the Big type.
 */
using UnityEngine;
using Rooster;

public class BounceBeginPoint : DAOBase {
	public BounceBeginType bounceBeginType;

	void Start () {
		Bounce bounce = PoolUtils.Spawn<Bounce>("Bounce", trans.position, Quaternion.identity);
		APCamera.Instance.SetBounce(bounce.transform);

		if (bounceBeginType == BounceBeginType.Big) {
			bounce.Pumper();
		}
	}
}

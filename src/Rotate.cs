using UnityEngine;
using Rooster;

/// <summary>
/// Spins the ball's sprite while it rolls: counter-clockwise to the left, clockwise to the right.
/// </summary>
public class Rotate : MonoBase {
	public float speed = 360f;
	float direction;

	public void Play (DirectionBounce directionBounce)
	{
		direction = directionBounce == DirectionBounce.Left ? 1 : -1;
	}

	public void Stop ()
	{
		direction = 0;
	}

	void Update ()
	{
		trans.localEulerAngles = new Vector3 (0, 0, trans.localEulerAngles.z + direction * speed * Time.deltaTime);
	}
}

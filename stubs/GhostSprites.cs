// Stand-in for GhostSprites, the speed trail: while on, it leaves ghost copies where the object
// passes, and DestroyGostList removes them.
using System.Collections.Generic;
using UnityEngine;

public class GhostSprites : MonoBehaviour {
	public int maxGhosts = 6;
	public float interval = 0.05f;
	readonly List<GameObject> ghosts = new List<GameObject> ();
	float next;

	void Update ()
	{
		if (Time.time < next)
			return;
		next = Time.time + interval;
		GameObject ghost = new GameObject (name + " ghost");
		ghost.transform.position = transform.position;
		ghosts.Add (ghost);
		if (ghosts.Count > maxGhosts) {
			Destroy (ghosts [0]);
			ghosts.RemoveAt (0);
		}
	}

	public void DestroyGostList ()
	{
		ghosts.ForEach (Destroy);
		ghosts.Clear ();
	}
}

using UnityEngine;
using System.Collections.Generic;

namespace Rooster {
	/// <summary>
	/// Reuses despawned instances by prefab name; instances destroyed with their scene are dropped.
	/// </summary>
	public static class PoolUtils {
		static readonly Dictionary<string, List<Transform>> pool = new Dictionary<string, List<Transform>> ();

		public static Transform Spawn (string name, Vector3 position, Quaternion rotation)
		{
			if (!pool.TryGetValue (name, out List<Transform> free))
				pool [name] = free = new List<Transform> ();
			free.RemoveAll (t => t == null);
			if (free.Count == 0) {
				Transform created = Object.Instantiate (Resources.Load<GameObject> (name), position, rotation).transform;
				created.name = name;
				return created;
			}
			Transform o = free [0];
			free.RemoveAt (0);
			o.position = position;
			o.gameObject.SetActive (true);
			return o;
		}

		public static T Spawn<T> (string name, Vector3 position, Quaternion rotation)
		{
			return Spawn (name, position, rotation).GetComponent<T> ();
		}

		public static void Despawn (Transform o)
		{
			o.gameObject.SetActive (false);
			if (!pool.TryGetValue (o.name, out List<Transform> free))
				pool [o.name] = free = new List<Transform> ();
			if (!free.Contains (o))
				free.Add (o);
		}
	}
}

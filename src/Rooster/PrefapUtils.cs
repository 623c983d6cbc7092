using UnityEngine;

namespace Rooster {
	public static class PrefapUtils {
		public static GameObject LoadPrefab (string name, bool active)
		{
			GameObject o = Object.Instantiate (Resources.Load<GameObject> (name));
			o.SetActive (active);
			return o;
		}
	}
}

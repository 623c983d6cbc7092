using UnityEngine;

namespace Rooster {
	/// <summary>
	/// One instance per scene, set in Awake; a subclass that hides Awake is found in the scene
	/// instead.
	/// </summary>
	public class SingletonGame<T> : MonoBase where T : MonoBase {
		static T instance;

		public static T Instance {
			get {
				if (instance == null)
					instance = FindObjectOfType<T> ();
				return instance;
			}
		}

		public override void Awake ()
		{
			base.Awake ();
			instance = this as T;
		}
	}
}

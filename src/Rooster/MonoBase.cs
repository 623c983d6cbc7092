using UnityEngine;

namespace Rooster {
	/// <summary>
	/// Base behaviour of the game's scripts: caches the transform and receives the contact messages
	/// that level items override.
	/// </summary>
	public class MonoBase : MonoBehaviour {
		protected Transform trans;

		public virtual void Awake ()
		{
			trans = transform;
		}

		public virtual void OnTriggerEnter2D (Collider2D col)
		{
		}

		public virtual void OnCollisionEnter2D (Collision2D col)
		{
		}
	}
}

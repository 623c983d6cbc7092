using UnityEngine;

namespace Rooster{
	/// <summary>
	/// A singleton with no members beyond those SingletonGame provides.
	/// </summary>
	public class GPSManager : SingletonGame<GPSManager> {
	}
}

using UnityEngine;

public class Constants {
	/// <summary>
	/// Lives at the start of each level, also saved on first launch.
	/// </summary>
	public const int NUMBER_LIFE = 3;
}

using UnityEngine;

public class Constants {
	/// <summary>
	/// Life count constant; how it is used is not shown here.
	/// </summary>
	public const int NUMBER_LIFE = 3;
}

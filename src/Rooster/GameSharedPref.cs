using UnityEngine;

namespace Rooster {
	/// <summary>
	/// Saved progress and settings: mode 0 is the classic track and 1 the adventure track; the max
	/// levels are the highest unlocked ones.
	/// </summary>
	public static class GameSharedPref {
		public static void SetMode (int mode)
		{
			PlayerPrefs.SetInt ("mode", mode);
		}

		public static int GetMode ()
		{
			return PlayerPrefs.GetInt ("mode");
		}

		public static void SetCurrentLevel (int level)
		{
			PlayerPrefs.SetInt ("level", level);
		}

		public static int GetCurrentLevel ()
		{
			return PlayerPrefs.GetInt ("level");
		}

		public static void SetCurrentAdvLevel (int level)
		{
			PlayerPrefs.SetInt ("adv_level", level);
		}

		public static int GetCurrentAdvLevel ()
		{
			return PlayerPrefs.GetInt ("adv_level");
		}

		public static void SetMaxLevel ()
		{
			PlayerPrefs.SetInt ("max_level", 1);
		}

		public static int GetMaxLevel ()
		{
			return PlayerPrefs.GetInt ("max_level");
		}

		public static void SetMaxAdvLevel ()
		{
			PlayerPrefs.SetInt ("max_adv_level", 1);
		}

		public static int GetMaxAdvLevel ()
		{
			return PlayerPrefs.GetInt ("max_adv_level");
		}

		/// <summary>
		/// Passing level n unlocks n + 1; passing an earlier level lowers nothing.
		/// </summary>
		public static void Passlevel (int level)
		{
			Unlock ("max_level", level + 1);
		}

		public static void PassAdvlevel (int level)
		{
			Unlock ("max_adv_level", level + 1);
		}

		static void Unlock (string key, int level)
		{
			if (level > PlayerPrefs.GetInt (key))
				PlayerPrefs.SetInt (key, level);
		}

		public static void SetLife (int life)
		{
			PlayerPrefs.SetInt ("life", life);
		}

		public static bool IsFirst ()
		{
			return PlayerPrefs.GetInt ("first") == 0;
		}

		public static void SetFirst ()
		{
			PlayerPrefs.SetInt ("first", 1);
		}

		/// <summary>
		/// 0 is easy, 1 is hard.
		/// </summary>
		public static void SaveSet (int set)
		{
			PlayerPrefs.SetInt ("set", set);
		}

		public static bool GetEasy ()
		{
			return PlayerPrefs.GetInt ("set") == 0;
		}
	}
}

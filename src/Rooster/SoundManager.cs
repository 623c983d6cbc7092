using UnityEngine;
using System;

namespace Rooster {
	/// <summary>
	/// One for the whole game, kept across scenes; music and sound are saved as on or off.
	/// </summary>
	public class SoundManager : MonoBase {
		static SoundManager instance;
		AudioSource source;

		public static SoundManager Instance {
			get {
				if (instance == null) {
					GameObject o = new GameObject ("SoundManager");
					DontDestroyOnLoad (o);
					instance = o.AddComponent<SoundManager> ();
				}
				return instance;
			}
		}

		public override void Awake ()
		{
			base.Awake ();
			source = gameObject.AddComponent<AudioSource> ();
		}

		bool IsMusic ()
		{
			return PlayerPrefs.GetInt ("music") == 1;
		}

		bool IsSound ()
		{
			return PlayerPrefs.GetInt ("sound") == 1;
		}

		public void MusicOn ()
		{
			PlayerPrefs.SetInt ("music", 1);
		}

		public void SoundOn ()
		{
			PlayerPrefs.SetInt ("sound", 1);
		}

		public void PlayMusic (string name)
		{
			if (!IsMusic () || source.isPlaying && source.clip.name == name)
				return;
			source.clip = Resources.Load<AudioClip> (name);
			source.loop = true;
			source.Play ();
		}

		public void StopAllMusic ()
		{
			source.Stop ();
		}

		public void PlaySound (string name)
		{
			if (IsSound ())
				source.PlayOneShot (Resources.Load<AudioClip> (name));
		}

		/// <summary>
		/// Runs then after the seconds, with sound on or off.
		/// </summary>
		public void PlaySound (string name, float seconds, Action then)
		{
			PlaySound (name);
			Run.After (seconds, then);
		}

		public void StartMusic_ToolKit2D (tk2dSprite sprite, string on, string off)
		{
			sprite.SetSprite (IsMusic () ? on : off);
		}

		public void StartSound_Toolkit2D (tk2dSprite sprite, string on, string off)
		{
			sprite.SetSprite (IsSound () ? on : off);
		}

		public void ButtonMusic_Toolkit2D (tk2dSprite sprite, string on, string off)
		{
			PlayerPrefs.SetInt ("music", IsMusic () ? 0 : 1);
			if (!IsMusic ())
				StopAllMusic ();
			StartMusic_ToolKit2D (sprite, on, off);
		}

		public void ButtonSound_Toolkit2D (tk2dSprite sprite, string on, string off)
		{
			PlayerPrefs.SetInt ("sound", IsSound () ? 0 : 1);
			StartSound_Toolkit2D (sprite, on, off);
		}
	}
}

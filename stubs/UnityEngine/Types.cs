// Stand-in for the rest of the Unity engine that the scripts call: values, time, input, saved
// settings, resources, scenes, sound (kept, not played), events and the renderers' switches.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => default;
		public static Vector2 one => new Vector2 (1, 1);
		public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2 (a.x + b.x, a.y + b.y);
		public static Vector2 operator - (Vector2 a, Vector2 b) => new Vector2 (a.x - b.x, a.y - b.y);
		public static Vector2 operator * (Vector2 a, float k) => new Vector2 (a.x * k, a.y * k);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => default;
		public static Vector3 one => new Vector3 (1, 1, 1);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float k) => new Vector3 (a.x * k, a.y * k, a.z * k);
	}

	public struct Quaternion {
		/// <summary>
		/// Gives all four parts as zero, whereas Unity's identity has w = 1.
		/// </summary>
		public static Quaternion identity => default;
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Color32 {
		public byte r, g, b, a;
		public Color32 (byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct LayerMask {
		public int value;
		public static implicit operator int (LayerMask m) => m.value;
		public static implicit operator LayerMask (int v) => new LayerMask { value = v };
	}

	public class HideInInspector : Attribute { }

	public class Header : Attribute {
		public Header (string header) { }
	}

	public static class Mathf {
		public static float Min (float a, float b) => Math.Min (a, b);
	}

	public static class Time {
		/// <summary>
		/// These are plain fields the host sets; in Unity deltaTime and time are read-only and
		/// advanced by the engine.
		/// </summary>
		public static float deltaTime, time, timeScale = 1;
	}

	public enum KeyCode { Space, Escape, LeftArrow, RightArrow }

	public static class Input {
		/// <summary>The keys the host holds down.</summary>
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode> ();
		internal static HashSet<KeyCode> previous = new HashSet<KeyCode> ();
		public static bool GetKey (KeyCode key) => held.Contains (key);
		public static bool GetKeyDown (KeyCode key) => held.Contains (key) && !previous.Contains (key);
		public static bool GetKeyUp (KeyCode key) => !held.Contains (key) && previous.Contains (key);
	}

	/// <summary>Saved settings, kept in memory.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key, int defaultValue = 0) => ints.TryGetValue (key, out int v) ? v : defaultValue;
		public static void SetInt (string key, int value) => ints [key] = value;
		public static void DeleteAll () => ints.Clear ();
	}

	public static class Application {
		/// <summary>Set once the game asked to quit.</summary>
		public static bool quitRequested;
		public static void Quit () => quitRequested = true;
	}

	public enum AndroidActivityIndicatorStyle { Large }

	public static class Handheld {
		public static void SetActivityIndicatorStyle (AndroidActivityIndicatorStyle style) { }
		/// <summary>
		/// Does nothing, whereas Unity shows the device's spinner on handheld platforms.
		/// </summary>
		public static void StartActivityIndicator () { }
	}

	public static class Resources {
		/// <summary>The prefabs the host provides, built by name.</summary>
		public static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>> ();
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object> ();

		// Sound clips are blank placeholders that carry their name.
		public static T Load<T> (string path) where T : Object
		{
			if (!loaded.TryGetValue (path, out Object o))
				loaded [path] = o = typeof (T) == typeof (AudioClip) ? new AudioClip { name = path } : new GameObject (path, prefabs [path]);
			return (T)o;
		}
	}

	public class AudioClip : Object { }

	/// <summary>Plays nothing; keeps the looping clip and every clip that would be heard.</summary>
	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop, isPlaying;
		public readonly List<string> played = new List<string> ();
		public void Play () { isPlaying = true; played.Add (clip.name); }
		public void Stop () => isPlaying = false;
		public void PlayOneShot (AudioClip shot) => played.Add (shot.name);
	}

	public class MeshRenderer : Component {
		public bool enabled = true;
	}

	public class ParticleSystem : Component {
		public bool isPlaying;
		public void Play () => isPlaying = true;
	}

	namespace Events {
		public delegate void UnityAction ();

		public class UnityEvent {
			readonly List<UnityAction> listeners = new List<UnityAction> ();
			public void AddListener (UnityAction a) => listeners.Add (a);
			public void RemoveAllListeners () => listeners.Clear ();
			public void Invoke () => new List<UnityAction> (listeners).ForEach (a => a ());
		}
	}

	namespace SceneManagement {
		public static class SceneManager {
			/// <summary>The scenes the host builds, by name.</summary>
			public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
			static string pending;

			// Inside a frame the scene changes once the frame ends, as in Unity.
			public static void LoadScene (string name)
			{
				pending = name;
				if (!Engine.inFrame)
					LoadPending ();
			}

			internal static void LoadPending ()
			{
				if (pending == null)
					return;
				string name = pending;
				pending = null;
				foreach (GameObject g in Engine.objects.ToArray ())
					if (!g.keep && g.transform.parent == null)
						Object.Destroy (g);
				Engine.building++;
				scenes [name] ();
				Engine.building--;
				foreach (GameObject g in Engine.objects.ToArray ())
					if (g.transform.parent == null)
						Engine.Refresh (g);
			}
		}
	}
}

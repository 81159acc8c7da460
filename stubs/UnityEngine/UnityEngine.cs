// Stand-in for the Unity engine, not the engine itself: only the members that the game's scripts
// and the example call, doing their plain work in memory. Nothing is drawn, heard or simulated.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine {
#pragma warning disable 660, 661
	/// <summary>
	/// Base of all engine objects; == and != take a destroyed object for null, as the engine does.
	/// </summary>
	public class Object {
		public string name;
		internal bool destroyed;

		public static Object FindObjectOfType (Type type) {
			return SceneManager.objects.Where (o => o.activeSelf).SelectMany (o => o.components)
				.FirstOrDefault (c => type.IsInstanceOfType (c));
		}

		public static bool operator == (Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}
	}
#pragma warning restore 660, 661

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		/// <summary>
		/// Joins the loaded scene with a Transform.
		/// </summary>
		public GameObject (string name) {
			this.name = name;
			SceneManager.objects.Add (this);
			transform = AddComponent<Transform> ();
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T { name = name, gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		/// <summary>
		/// Calls the method of that name, private or public, on each MonoBehaviour of this object.
		/// </summary>
		public void SendMessage (string methodName, object value) {
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToList ()) {
				SceneManager.Call (behaviour, methodName, value);
			}
		}

		public override string ToString () {
			return name + (tag == "Untagged" ? "" : " [" + tag + "]") + (activeSelf ? "" : " (inactive)") + ": " + string.Join ("; ", components);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		public override string ToString () {
			return GetType ().Name;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;

		public override string ToString () {
			return base.ToString () + (enabled ? "" : " disabled");
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		/// <summary>
		/// Runs the routine up to its first yield at once; the frames go on with it.
		/// </summary>
		public void StartCoroutine (System.Collections.IEnumerator routine) {
			SceneManager.StartCoroutine (routine);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString () {
			return string.Format ("({0:0.#}, {1:0.#}, {2:0.#})", x, y, z);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 eulerAngles;
		public Transform parent;

		/// <summary>
		/// Adds the degrees to the rotation, kept within 0 to 360.
		/// </summary>
		public void Rotate (float x, float y, float z) {
			eulerAngles = new Vector3 ((eulerAngles.x + x) % 360, (eulerAngles.y + y) % 360, (eulerAngles.z + z) % 360);
		}

		/// <summary>
		/// Turns this transform to face the target: yaw about y, pitch about x.
		/// </summary>
		public void LookAt (Transform target) {
			float dx = target.position.x - position.x, dy = target.position.y - position.y, dz = target.position.z - position.z;
			float yaw = (float)(Math.Atan2 (dx, dz) * 180 / Math.PI), pitch = (float)(-Math.Atan2 (dy, Math.Sqrt (dx * dx + dz * dz)) * 180 / Math.PI);
			eulerAngles = new Vector3 ((pitch + 360) % 360, (yaw + 360) % 360, 0);
		}

		public override string ToString () {
			return "position " + position + " rotation " + eulerAngles + (parent == null ? "" : " on " + parent.name);
		}
	}

	public class Canvas : Behaviour {
	}

	public class Sprite : Object {
	}

	public static class Resources {
		/// <summary>
		/// A sprite of that name when the copied Resources folder holds name.png, else null.
		/// </summary>
		public static T Load<T> (string path) where T : Object, new () {
			return File.Exists (Path.Combine (AppContext.BaseDirectory, "Resources", path + ".png")) ? new T { name = path } : null;
		}
	}

	public static class Time {
		public static float timeScale = 1;
		/// <summary>
		/// The frame's length times timeScale.
		/// </summary>
		public static float deltaTime;
		/// <summary>
		/// Scaled time since the start.
		/// </summary>
		public static float time;
	}

	public static class Application {
		public static bool hasQuit;
		public static int loadedLevel { get { return SceneManager.loaded; } }
		public static string loadedLevelName { get { return SceneManager.scenes [SceneManager.loaded].name; } }

		/// <summary>
		/// Loads the scene at the end of the frame; names are matched without case, as the engine does.
		/// </summary>
		public static void LoadLevel (string name) {
			int index = SceneManager.scenes.FindIndex (s => string.Equals (s.name, name, StringComparison.OrdinalIgnoreCase));
			if (index < 0) {
				Debug.LogError ("Scene '" + name + "' is not in the build");
			} else {
				LoadLevel (index);
			}
		}

		public static void LoadLevel (int index) {
			SceneManager.pending = index;
		}

		public static void OpenURL (string url) {
			Debug.Log ("OpenURL " + url);
		}

		public static void Quit () {
			Debug.Log ("Quit");
			hasQuit = true;
		}
	}

	public enum KeyCode {
		Escape
	}

	public static class Input {
		/// <summary>
		/// True for the one frame after the host released that key.
		/// </summary>
		public static bool GetKeyUp (KeyCode key) {
			return SceneManager.releasedKey == key;
		}
	}

	public enum ScreenOrientation {
		Unknown,
		LandscapeLeft
	}

	public static class Screen {
		public static ScreenOrientation orientation;
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs {
		public static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int> ();

		public static int GetInt (string key) {
			int value;
			return values.TryGetValue (key, out value) ? value : 0;
		}

		public static void SetInt (string key, int value) {
			values [key] = value;
		}
	}

	public static class Mathf {
		public static int FloorToInt (float f) {
			return (int)Math.Floor (f);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}

		public static void LogError (object message) {
			Console.WriteLine ("Error: " + message);
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;

		public void Play () {
			Debug.Log ("Play " + clip.name + (loop ? " (loop)" : ""));
		}

		public void PlayOneShot (AudioClip clip, float volumeScale) {
			Debug.Log ("PlayOneShot " + clip.name);
		}

		public override string ToString () {
			return base.ToString () + " " + clip?.name;
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class Animator : Behaviour {
		public string state;

		public void Play (string stateName) {
			Debug.Log ("Animator " + name + " plays " + stateName);
			state = stateName;
		}

		public override string ToString () {
			return base.ToString () + " " + state;
		}
	}

	public enum RigidbodyConstraints {
		None,
		FreezeAll
	}

	public class Rigidbody : Component {
		public RigidbodyConstraints constraints;
		public bool isKinematic;
		public bool detectCollisions = true;

		public override string ToString () {
			return "Rigidbody " + constraints + (isKinematic ? " kinematic" : "") + (detectCollisions ? " collides" : "");
		}
	}

	public class Collision {
		/// <summary>
		/// The other object.
		/// </summary>
		public GameObject gameObject;
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}
}

// Stand-in for the Unity engine's player loop and scene loading, not the engine itself: the scenes
// in build order, each with the code that builds its objects, and frames run on the host's call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>
		/// The scenes in build order.
		/// </summary>
		public static readonly List<(string name, Action build)> scenes = new List<(string name, Action build)> ();
		/// <summary>
		/// The objects of the loaded scene.
		/// </summary>
		public static readonly List<GameObject> objects = new List<GameObject> ();
		internal static int loaded;
		internal static int pending = -1;
		internal static KeyCode? releasedKey;
		static readonly List<(IEnumerator routine, float until)> routines = new List<(IEnumerator routine, float until)> ();

		/// <summary>
		/// Destroys the loaded scene's objects, drops their coroutines and builds the scene at index.
		/// </summary>
		public static void Load (int index) {
			foreach (GameObject o in objects) {
				o.destroyed = true;
				o.components.ForEach (c => c.destroyed = true);
			}
			objects.Clear ();
			routines.Clear ();
			loaded = index;
			pending = -1;
			scenes [index].build ();
		}

		/// <summary>
		/// The key counts as released on the next frame only.
		/// </summary>
		public static void ReleaseKey (KeyCode key) {
			releasedKey = key;
		}

		/// <summary>
		/// Runs Start on each enabled behaviour of an active object that has not started yet, Update on
		/// each, the coroutines whose wait has passed on scaled time, then a pending scene load; true
		/// when it loaded one.
		/// </summary>
		public static bool Frame (float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour behaviour in Behaviours ().Where (b => !b.started)) {
				behaviour.started = true;
				Call (behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in Behaviours ()) {
				Call (behaviour, "Update");
			}
			foreach (var entry in routines.ToList ()) {
				if (Time.time >= entry.until && routines.Remove (entry)) {
					StartCoroutine (entry.routine);
				}
			}
			releasedKey = null;
			if (pending < 0) {
				return false;
			}
			Load (pending);
			return true;
		}

		/// <summary>
		/// Runs the routine up to its next yield and keeps it while it waits.
		/// </summary>
		internal static void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext ()) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				routines.Add ((routine, Time.time + (wait == null ? 0 : wait.seconds)));
			}
		}

		static List<MonoBehaviour> Behaviours () {
			return objects.Where (o => o.activeSelf).SelectMany (o => o.components.OfType<MonoBehaviour> ()).Where (b => b.enabled).ToList ();
		}

		/// <summary>
		/// Calls the behaviour's method of that name, private or public, where it has one.
		/// </summary>
		internal static void Call (MonoBehaviour behaviour, string method, params object[] args) {
			MethodInfo info = behaviour.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info != null) {
				info.Invoke (behaviour, args);
			}
		}
	}
}

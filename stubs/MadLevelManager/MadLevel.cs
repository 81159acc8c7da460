// Small working replacement for the level manager plug-in, written from the game's calls: the
// configuration read from Resources/MadLevelConfiguration.txt, level loading with arguments, groups,
// extensions and completion kept in PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace MadLevelManager {
	public static class MadLevel {
		public enum Type {
			Level,
			Other
		}

		/// <summary>
		/// The arguments of the level loaded last by name.
		/// </summary>
		public static string arguments = "";
		public static string currentLevelName;
		public static string currentGroupName;
		static int extensionScene;
		static MadLevelConfiguration configuration;

		public static MadLevelConfiguration activeConfiguration {
			get { return configuration ?? (configuration = MadLevelConfiguration.Load ()); }
		}

		static MadLevelConfiguration.Level currentLevel {
			get { return activeConfiguration.FindLevelByName (currentLevelName); }
		}

		public static bool hasExtension {
			get { return currentLevel != null && currentLevel.extension.Length > 0; }
		}

		public static bool CanContinue () {
			return hasExtension && extensionScene < currentLevel.extension.Length;
		}

		/// <summary>
		/// Loads the next scene of the current level's extension.
		/// </summary>
		public static void Continue () {
			Application.LoadLevel (currentLevel.extension [extensionScene++]);
		}

		public static bool HasNextInGroup (Type type) {
			return NextInGroup (type) != null;
		}

		public static void LoadNextInGroup (Type type) {
			LoadLevelByName (NextInGroup (type).name);
		}

		static MadLevelConfiguration.Level NextInGroup (Type type) {
			MadLevelConfiguration.Level current = currentLevel;
			return activeConfiguration.levels.Where (l => l.groupId == current.groupId && l.type == type && l.order > current.order)
				.OrderBy (l => l.order).FirstOrDefault ();
		}

		/// <summary>
		/// Takes the level, its group and its arguments from the configuration and loads its scene.
		/// </summary>
		public static void LoadLevelByName (string levelName) {
			MadLevelConfiguration.Level level = activeConfiguration.FindLevelByName (levelName);
			if (level == null) {
				Debug.LogError ("Level '" + levelName + "' is not in the configuration");
				return;
			}
			currentLevelName = level.name;
			currentGroupName = activeConfiguration.groups [level.groupId].name;
			arguments = level.arguments;
			extensionScene = 0;
			Application.LoadLevel (level.scene);
		}
	}

	public class MadLevelConfiguration {
		public class Level {
			public string name;
			public MadLevel.Type type;
			public int groupId;
			public int order;
			public string scene;
			public string arguments;
			public string[] extension;
		}

		public class Group {
			public int id;
			public string name;
		}

		public List<Level> levels = new List<Level> ();
		public List<Group> groups = new List<Group> ();

		public Level FindLevelByName (string levelName) {
			return levels.FirstOrDefault (l => l.name == levelName);
		}

		public Group FindGroupByName (string groupName) {
			return groups.FirstOrDefault (g => g.name == groupName);
		}

		/// <summary>
		/// One level a line, in order: name|type|group|scene|arguments|extension scenes...
		/// </summary>
		internal static MadLevelConfiguration Load () {
			MadLevelConfiguration configuration = new MadLevelConfiguration ();
			string path = Path.Combine (AppContext.BaseDirectory, "Resources", "MadLevelConfiguration.txt");
			foreach (string[] field in File.ReadAllLines (path).Where (l => !l.StartsWith ("#")).Select (l => l.Split ('|'))) {
				Group group = configuration.FindGroupByName (field [2]);
				if (group == null) {
					group = new Group { id = configuration.groups.Count, name = field [2] };
					configuration.groups.Add (group);
				}
				configuration.levels.Add (new Level {
					name = field [0], type = Enum.Parse<MadLevel.Type> (field [1]), groupId = group.id, order = configuration.levels.Count,
					scene = field [3], arguments = field [4], extension = field.Skip (5).ToArray ()
				});
			}
			return configuration;
		}
	}

	public static class MadLevelProfile {
		/// <summary>
		/// Kept in PlayerPrefs as "levelName_completed", 1 or 0.
		/// </summary>
		public static void SetCompleted (string levelName, bool completed) {
			PlayerPrefs.SetInt (levelName + "_completed", completed ? 1 : 0);
		}
	}
}

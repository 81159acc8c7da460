// The start: does the engine's part for the game's scripts. It builds each scene's objects and sets
// the links a scene file would, then runs frames from commands typed one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MadLevelManager;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
	/// <summary>
	/// One frame adds 0.02 seconds times Time.timeScale to the clock, so wait 1 runs 50 frames.
	/// </summary>
	const float FrameLength = 0.02f;
	/// <summary>
	/// The loaded scene's buttons by the script method they are wired to.
	/// </summary>
	public static readonly Dictionary<string, Button> buttons = new Dictionary<string, Button> ();

	/// <summary>
	/// A scene's build index is its place in this list: mainmenu is 0, MadLevel is 1 and Level is
	/// 2. Start loads index 0.
	/// </summary>
	static Program () {
		SceneManager.scenes.Add (("mainmenu", BuildMenu));
		SceneManager.scenes.Add (("MadLevel", () => buttons.Clear ()));  // the plug-in's level select: no script of ours
		SceneManager.scenes.Add (("Level", BuildLevel));
	}

	static void Main () {
		Start ();
		string line;
		while (!Application.hasQuit && (line = Console.ReadLine ()) != null) {
			Run (line);
		}
	}

	/// <summary>
	/// Loads scene 0 and runs its first frame.
	/// </summary>
	public static void Start () {
		SceneManager.Load (0);
		// Load builds the objects without calling them, and this frame runs their Start and first
		// Update.
		SceneManager.Frame (FrameLength);
	}

	/// <summary>
	/// Carries out one command, then runs a frame; show prints the scene after it.
	/// </summary>
	public static void Run (string line) {
		// The limit of 2 keeps the rest of the line whole, so "level Level 3" gives the argument
		// "Level 3".
		string[] words = line.Trim ().Split (' ', 2);
		string arg = words.Length > 1 ? words [1] : "";
		Button button;
		KeyCode key;
		float seconds;
		switch (words [0]) {
		case "click":
			if (!buttons.TryGetValue (arg, out button)) {
				Console.WriteLine ("buttons here: " + string.Join (", ", buttons.Keys));
			} else if (button.enabled) {
				button.onClick ();
			} else {
				Console.WriteLine (arg + " is disabled");
			}
			break;
		case "key":
			if (Enum.TryParse (arg, out key)) {
				// The key counts as released only in the frame that ends this command.
				SceneManager.ReleaseKey (key);
			} else {
				Console.WriteLine ("keys: " + string.Join (", ", Enum.GetNames<KeyCode> ()));
			}
			break;
		case "hit":
			// The truck is the first active GameController. The other object is the first active
			// one with that tag, and it is passed to OnCollisionEnter on each MonoBehaviour of the
			// truck's object.
			GameController truck = UnityEngine.Object.FindObjectOfType (typeof(GameController)) as GameController;
			GameObject other = SceneManager.objects.FirstOrDefault (o => o.activeSelf && o.tag == arg);
			if (truck == null || other == null) {
				Console.WriteLine ("nothing to hit: no truck here or no active object tagged " + arg);
			} else {
				truck.gameObject.SendMessage ("OnCollisionEnter", new Collision { gameObject = other });
			}
			break;
		case "level":
			// This only marks the scene pending, and the frame after the switch loads it.
			MadLevel.LoadLevelByName (arg);
			break;
		// A number that does not parse falls through to the usage line. The loop runs
		// round(seconds / 0.02) - 1 frames, and the frame after the switch makes the last one:
		// wait 1 gives 49 + 1 = 50.
		case "wait" when float.TryParse (arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds):
			for (int frame = 1; frame < Math.Round (seconds / FrameLength); frame++) {
				SceneManager.Frame (FrameLength);
			}
			break;
		case "show":
			break;
		default:
			Console.WriteLine ("commands: click METHOD, key Escape, hit TAG, level NAME, wait SECONDS, show");
			break;
		}
		// Frame loads a pending scene after Update and coroutines, so only the second frame runs
		// the new objects' Start.
		if (SceneManager.Frame (FrameLength)) {
			SceneManager.Frame (FrameLength);  // a newly loaded scene starts before the next command
		}
		if (words [0] == "show") {  // what the frame leaves on screen
			SceneManager.objects.ForEach (o => Console.WriteLine (o));
			Console.WriteLine ("scene " + Application.loadedLevelName + "; prefs " + string.Join (", ", PlayerPrefs.values) + "; timeScale " + Time.timeScale
				+ "; volume " + AudioListener.volume + "; orientation " + Screen.orientation);
		}
	}

	/// <summary>
	/// The GameObject constructor adds the object to SceneManager.objects, so it belongs to the
	/// scene being built and the next Load destroys it.
	/// </summary>
	static GameObject Make (string name, float x = 0, float z = 0, string tag = "Untagged") {
		GameObject gameObject = new GameObject (name) { tag = tag };
		gameObject.transform.position = new Vector3 (x, 0, z);
		return gameObject;
	}

	static T Make<T> (string name) where T : Component, new () {
		return Make (name).AddComponent<T> ();
	}

	/// <summary>
	/// Count objects in a row along x, at z.
	/// </summary>
	static GameObject[] Row (string name, int count, float z, string tag = "Untagged") {
		// Object i goes to x = 10 i, so Row ("Truck spot", 7, 100) puts "Truck spot 3" at (30, 0,
		// 100).
		return Enumerable.Range (0, count).Select (i => Make (name + " " + i, i * 10, z, tag)).ToArray ();
	}

	/// <summary>
	/// A button wired to the script's public method, as the scene's OnClick list sets it.
	/// </summary>
	static Button Wire (MonoBehaviour script, string method) {
		Button button = Make<Button> (method + " button");
		// The method is found by name at each click and invoked with no arguments, so it must be
		// public and take no parameters.
		button.onClick = () => script.GetType ().GetMethod (method).Invoke (script, null);
		return buttons [method] = button;
	}

	static void BuildMenu () {
		// Load leaves this map alone, so each build clears the previous scene's buttons first.
		buttons.Clear ();
		mainmenu menu = Make<mainmenu> ("Main menu");
		menu.gameObject.AddComponent<AudioSource> ().clip = new AudioClip { name = "menu music" };
		menu.sound_touch = new AudioClip { name = "touch" };
		menu.exitwind = Make<Canvas> ("Exit window");
		menu.ratewind = Make<Canvas> ("Rate window");
		menu.playbtn = Wire (menu, "play");
		menu.morebtn = Wire (menu, "moregames");
		menu.ratebtn = Wire (menu, "ratewind1");
		menu.exitbtn = Wire (menu, "exit");
		menu.volumeBtn = Wire (menu, "triggerAudio");
		// Resources.Load gives null unless on.png is in the Resources folder beside the program.
		menu.volumeBtn.gameObject.AddComponent<Image> ().sprite = Resources.Load<Sprite> ("on");
		foreach (string method in new[] { "rateUrl", "later", "yespressed", "Nopressed", "fbLink", "back" }) {
			Wire (menu, method);
		}
		menu.AdsBtn = Make ("Ads button");
		Make<allAds> ("Ads");
	}

	static void BuildLevel () {
		buttons.Clear ();
		GameController game = Make<GameController> ("Truck");
		game.gameObject.AddComponent<Rigidbody> ();
		game.Truck = game.gameObject;
		game.Truck1 = game.transform;
		game.Truckpos = Row ("Truck start", 20, 0);
		game.Truckpark = Row ("Truck spot", 7, 100, "Parking");
		// CarControl and rb share one array, so CarControl[i] and rb[i] are the same car.
		game.CarControl = game.rb = Row ("Car", 7, 0);
		foreach (GameObject car in game.CarControl) {
			// Each car starts with its controller off, a kinematic body that detects no
			// collisions, and the truck as its parent.
			car.AddComponent<RCCCarControllerV2> ().enabled = false;
			Rigidbody body = car.AddComponent<Rigidbody> ();
			body.isKinematic = true;
			body.detectCollisions = false;
			car.transform.parent = game.transform;
		}
		game.cCam = Row ("Car camera", 7, 0);
		game.tCam = Make ("Truck camera");
		game.parkingt = Make ("Unloading disk", 0, 150, "ParkingT");
		// End parking is also tagged Parking but is made after the spots, so "hit Parking" reaches
		// it only while no spot is active.
		game.Endparking = new[] { Make ("End parking", 0, -50, "Parking") };
		game.cpark = new[] { Make ("Car parking") };
		game.bottomanim = Make<Animator> ("Counter");
		game.timeMins = Make<Text> ("Time text");
		game.lifetext = Make<Text> ("Life text");
		game.txtscore = Make<Text> ("Total score text");
		game.successScore = Make<Text> ("Success score text");
		game.successTotalScore = Make<Text> ("Success total score text");
		game.failTextTotalScore = Make<Text> ("Fail total score text");
		game.successCanvas = Make<Canvas> ("Success canvas");
		game.failed = Make<Canvas> ("Fail canvas");
		game.paused = Make<Canvas> ("Pause canvas");
		game.pausebut = Wire (game, "pause");
		foreach (string method in new[] { "Resume", "RestLevel", "mainmenu", "rateus", "NextLevel", "LoadLevelSelectScreen" }) {
			Wire (game, method);
		}
		Make<allAds> ("Ads");
		Make<Trailerposition> ("Trailer");
		Make<Car> ("Car body");
		Make ("Obstacle", 50, 50, "Enemy");
		LookAt pointer = Make<LookAt> ("Pointer");
		// There are nine targets, in this order: the seven spots, the unloading disk, then the end
		// parking.
		pointer.target = game.Truckpark.Append (game.parkingt).Append (game.Endparking [0]).Select (o => o.transform).ToArray ();
	}
}

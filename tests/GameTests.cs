/*
 * Drives the game through Program's commands and checks what the scripts leave behind. Each test's
 * constructor routes console output into a StringWriter, resets the boost flag, the volume and
 * PlayerPrefs, and starts the menu. The test then runs commands and asserts on scene objects,
 * engine statics and how often a line was printed. Other statics, such as Time.time and MadLevel's
 * current level, are not reset here.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using MadLevelManager;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts the game as the example does, then drives it with the example's commands.
/// </summary>
public class GameTests {
	/// <summary>
	/// Debug.Log and Debug.LogError write to the console, so every ad placement, URL and error
	/// since this test began lands here.
	/// </summary>
	readonly StringWriter output = new StringWriter ();

	public GameTests () {
		Console.SetOut (output);
		GameDataExample.IsBoostPurchased = false;
		AudioListener.volume = 1;
		PlayerPrefs.values.Clear ();
		Program.Start ();
	}

	static T Find<T> () where T : UnityEngine.Object {
		return (T)UnityEngine.Object.FindObjectOfType (typeof(T));
	}

	/// <summary>
	/// Escaping makes the text literal. The count covers the whole output since the constructor, so
	/// "Ad placement" counts every placement.
	/// </summary>
	int Count (string text) {
		return Regex.Matches (output.ToString (), Regex.Escape (text)).Count;
	}

	/// <summary>
	/// Chooses the level as the level select does.
	/// </summary>
	static GameController Level (string name) {
		// The load happens at the end of Run's frame and the extra frame starts the new scene, so
		// the returned controller has already run Start.
		Program.Run ("level " + name);
		return Find<GameController> ();
	}

	static void AssertMenuButtons (mainmenu menu, bool enabled) {
		Assert.All (new[] { menu.playbtn, menu.morebtn, menu.ratebtn, menu.exitbtn }, b => Assert.Equal (enabled, b.enabled));
	}

	[Fact]
	public void MenuStartHidesTheWindowsAndAsksForTheEntryAdUnlessTheBoostIsBought () {
		mainmenu menu = Find<mainmenu> ();
		Assert.Equal ("mainmenu", Application.loadedLevelName);
		Assert.False (menu.exitwind.enabled);
		Assert.False (menu.ratewind.enabled);
		Assert.True (menu.AdsBtn.activeSelf);
		Assert.Equal (1, Count ("Ad placement entry"));

		GameDataExample.IsBoostPurchased = true;
		// A second Start rebuilds the menu with the boost set, and the total staying at 1 shows it
		// printed no placement.
		Program.Start ();
		Assert.False (Find<mainmenu> ().AdsBtn.activeSelf);
		Assert.Equal (1, Count ("Ad placement"));
	}

	[Fact]
	public void PlayLoadsTheLevelSelect () {
		Program.Run ("click play");
		Assert.Equal ("MadLevel", Application.loadedLevelName);
	}

	[Fact]
	public void EscapeOpensTheRateWindowWithTheExitAd () {
		Program.Run ("key Escape");
		mainmenu menu = Find<mainmenu> ();
		Assert.True (menu.ratewind.enabled);
		Assert.Equal (1, Count ("Ad placement exit"));
		AssertMenuButtons (menu, false);
	}

	[Fact]
	public void LinksOpenTheirUrls () {
		Program.Run ("click rateUrl");
		Program.Run ("click moregames");
		Program.Run ("click fbLink");
		Assert.Contains ("OpenURL market://details?id=" + allAds.PACKAGE_NAME, output.ToString ());
		Assert.Contains ("OpenURL " + allAds.MORE_APPS_URL, output.ToString ());
		Assert.Contains ("OpenURL https://www.facebook.com/placeholderpage", output.ToString ());
	}

	[Fact]
	public void ExitWindowOpensClosesAndQuits () {
		mainmenu menu = Find<mainmenu> ();
		Program.Run ("click exit");
		Assert.True (menu.exitwind.enabled);
		AssertMenuButtons (menu, false);
		Program.Run ("click Nopressed");
		Assert.False (menu.exitwind.enabled);
		AssertMenuButtons (menu, true);

		Program.Run ("key Escape");
		Program.Run ("click later");
		Assert.False (menu.ratewind.enabled);
		Assert.True (menu.exitwind.enabled);
		AssertMenuButtons (menu, false);

		Program.Run ("click yespressed");
		Assert.Equal (0, Time.timeScale);
		Assert.True (Application.hasQuit);
	}

	[Fact]
	public void VolumeButtonMutesThenRestoresFullVolume () {
		UnityEngine.UI.Image image = Find<mainmenu> ().volumeBtn.GetComponent<UnityEngine.UI.Image> ();
		Program.Run ("click triggerAudio");
		Assert.Equal (0, AudioListener.volume);
		// The sprites come from Resources.Load, so on.png and off.png must be in the copied
		// Resources folder or the sprite is null.
		Assert.Equal ("off", image.sprite.name);
		Program.Run ("click triggerAudio");
		Assert.Equal (1, AudioListener.volume);
		Assert.Equal ("on", image.sprite.name);
	}

	[Fact]
	public void BackReloadsTheMenuWhichRunsItsStartAgain () {
		mainmenu first = Find<mainmenu> ();
		Program.Run ("click back");
		Assert.Equal ("mainmenu", Application.loadedLevelName);
		// Back reloads the same scene, so a new mainmenu exists and its Start asks for the entry
		// ad a second time.
		Assert.NotSame (first, Find<mainmenu> ());
		Assert.Equal (2, Count ("Ad placement entry"));
	}

	[Fact]
	public void LevelStartsAtItsSpotWithItsTimerAndLives () {
		GameController game = Level ("Level 3");
		// Row puts start i at x = 10 i, so x values of 20, 10 and 60 are starts 2, 1 and 6 for
		// levels 3, 2 and 7.
		Assert.Equal ("(20, 0, 0)", game.Truck1.position.ToString ());
		Assert.Equal (180, game.Truck1.eulerAngles.y);
		Assert.Equal ("5", game.lifetext.text);
		Assert.Equal ("284", game.timeMins.text);
		Assert.True (game.Truckpark [3].activeSelf);
		Assert.False (game.Truckpark [1].activeSelf);
		Assert.Equal (1, Count ("Ad placement loading"));
		Assert.Equal ("(10, 0, 0)", Level ("Level 2").Truck1.position.ToString ());
		Assert.Equal ("(60, 0, 0)", Level ("Level 7").Truck1.position.ToString ());
	}

	[Fact]
	public void TimeOutShowsTheFailScreenOnceUnderOneSecond () {
		GameController game = Level ("Level 1");
		// 298.6 seconds is 14930 frames of 0.02 seconds, and the next 0.6 adds 30 more.
		Program.Run ("wait 298.6");
		Assert.False (game.failed.enabled);
		Program.Run ("wait 0.6");
		Assert.Equal ("0", game.timeMins.text);
		Assert.True (game.failed.enabled);
		Assert.Equal (0, Time.timeScale);
		// With timeScale 0 the frames still call Update but scaled time stands still, so this
		// second of frames checks that the fail ad is not printed again.
		Program.Run ("wait 1");
		Assert.Equal (1, Count ("Ad placement fail"));
	}

	static void AssertParkingSequence (GameController game) {
		LookAt pointer = Find<LookAt> ();
		// Precision 1 compares to one decimal. 5.7 matches atan2(10, 100), about 5.71 degrees,
		// which is the yaw from the origin, where Program makes the pointer, to spot 1 at (10, 0,
		// 100).
		Assert.Equal (5.7, pointer.transform.eulerAngles.y, 1);
		// Parking is the spots' tag, so the truck collides with the first active spot.
		Program.Run ("hit Parking");
		Assert.True (game.CarControl [1].activeSelf);
		Assert.True (game.cCam [1].activeSelf);
		Assert.False (game.tCam.activeSelf);
		Assert.Equal (RigidbodyConstraints.FreezeAll, game.Truck.GetComponent<Rigidbody> ().constraints);
		Assert.Equal ("Open", game.bottomanim.state);
		Assert.True (game.cpark [0].activeSelf);
		Assert.True (game.parkingt.activeSelf);
		Assert.Equal (180, pointer.transform.eulerAngles.y);

		Program.Run ("hit ParkingT");
		// rb and CarControl are one array in Program, so this is car 1's own body.
		Rigidbody body = game.rb [1].GetComponent<Rigidbody> ();
		Assert.Null (game.CarControl [1].transform.parent);
		Assert.False (body.isKinematic);
		Assert.True (body.detectCollisions);
		Assert.True (game.CarControl [1].GetComponent<RCCCarControllerV2> ().enabled);
		Assert.True (game.Endparking [0].activeSelf);
		Assert.False (game.parkingt.activeSelf);
	}

	[Fact]
	public void ParkingHandsOverToTheCarThenUnloadsIt () {
		AssertParkingSequence (Level ("Level 1"));
	}

	[Fact]
	public void SecondParkingShowsSuccessAndAddsTheScoreOnce () {
		GameController game = Level ("Level 1");
		AssertParkingSequence (game);
		// The first active Parking object is taken, with the spots ahead of End parking, which the
		// unload has just shown.
		Program.Run ("hit Parking");
		// The success canvas is still off 2.9 seconds after the hit but on after 4.1.
		Program.Run ("wait 2.9");
		Assert.False (game.successCanvas.enabled);
		Program.Run ("wait 0.2");
		Program.Run ("wait 1");
		Assert.True (game.successCanvas.enabled);
		Assert.Equal (1375, PlayerPrefs.GetInt ("Totalscore"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Level 1_completed"));
		Assert.Equal (1, Count ("Ad placement success"));
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void EachEnemyHitCostsALifeAndTheLastFails () {
		GameController game = Level ("Level 1");
		// Four hits leave 1 life, so the level starts with five here, and the fifth hit ends it.
		for (int hit = 0; hit < 4; hit++) {
			Program.Run ("hit Enemy");
		}
		Assert.Equal ("1", game.lifetext.text);
		Assert.False (game.failed.enabled);
		Program.Run ("hit Enemy");
		Assert.Equal ("0", game.lifetext.text);
		Assert.True (game.failed.enabled);
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void PauseAndResume () {
		GameController game = Level ("Level 1");
		Program.Run ("click pause");
		Assert.True (game.paused.enabled);
		Assert.Equal (0, Time.timeScale);
		Program.Run ("click Resume");
		Assert.False (game.paused.enabled);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void LevelButtonsRestartLeaveAndRate () {
		GameController game = Level ("Level 2");
		// RestLevel loads the Level scene again, so the controller found afterwards is a new
		// object.
		Program.Run ("click RestLevel");
		Assert.Equal ("Level", Application.loadedLevelName);
		Assert.NotSame (game, Find<GameController> ());
		Program.Run ("click rateus");
		Assert.Contains ("OpenURL market://details?id=" + allAds.PACKAGE_NAME, output.ToString ());
		Program.Run ("click mainmenu");
		Assert.Equal ("mainmenu", Application.loadedLevelName);
		Level ("Level 2");
		Program.Run ("click NextLevel");
		Assert.Equal ("MadLevel", Application.loadedLevelName);
	}

	[Fact]
	public void LevelSelectScreenIsTheGroupsFirstOtherLevel () {
		Level ("Level 5");
		Program.Run ("click LoadLevelSelectScreen");
		Assert.Equal ("MadLevel", Application.loadedLevelName);
		// LoadLevelSelectScreen loads by name, so MadLevel's current level becomes the
		// configuration entry named MadLevel, whose scene is the level select.
		Assert.Equal ("MadLevel", MadLevel.currentLevelName);
	}

	[Fact]
	public void LevelScoreComesFromLivesAndSecondsLeft () {
		Level ("Level 1");
		// The score is read while the level runs, and the second reading follows four hits and 276
		// seconds in all.
		Program.Run ("wait 120");
		Assert.Equal (1275, PlayerPrefs.GetInt ("Levelscore"));
		for (int hit = 0; hit < 4; hit++) {
			Program.Run ("hit Enemy");
		}
		Program.Run ("wait 156");
		Assert.Equal (450, PlayerPrefs.GetInt ("Levelscore"));
	}
}

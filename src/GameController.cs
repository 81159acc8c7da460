using UnityEngine;
using System.Collections;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives one level of the truck run: level setup from MadLevel arguments, countdown, lives,
/// scoring, the parking sequence and the end screens.
/// </summary>
public class GameController : MonoBehaviour {
	public GameObject[] CarControl;  // Car control script
	public GameObject Truck;  // Use in Rigid body Detected Enviroment in parking mode and etc.
	public Transform Truck1;  // Truck position.
	public GameObject[] Truckpos;  // Truck starting position.
	private Trailerposition Trscript;
	public GameObject tCam;  // Camera set on Truck.
	public GameObject[] cCam;  // Camera set on Car.
	public GameObject[] Truckpark;  // Truck on Parking Mode.
	private bool Isparked;  // Use in "Entry Car camera" once not every runtime.
	private bool Isparked1;	// It's works same as above it only use in "Exit Car camera" once not every runtime.
	public GameObject parkingt;  // Truck Parking permission prefab.
	public GameObject[] Endparking;  // Parking car in starting position.

	/// <summary>
	/// Index shared by Truckpark, CarControl, cCam and rb, so all four arrays must line up per
	/// parking spot; it is reassigned every frame while q is 1.
	/// </summary>
	public int p1;  // Parking Position Selecter.
	public int p2;	// End Parking positon.
	public int p3;	// Not in use.
	/// <summary>
	/// Stage counter: starts at 0, rises by one on each "Parking" collision, shows the counter
	/// animation at 1 and triggers success at 2.
	/// </summary>
	public int p;	// Total number of Car Control.
	/// <summary>
	/// Starts at 1 (driving to the truck spot), drops to 0 after the "Parking" hit (unloading disk
	/// shown), then becomes 5 after "ParkingT" so neither the disk nor the per-level spot selection
	/// comes back.
	/// </summary>
	public int q;	// Enable Truck parking Disk.
	public bool successTrig;	// For "Success Screen".
	public bool FailTrig;	// For "Failed Screen".
	public Animator bottomanim;	// For Counter Animation.
	public GameObject[] cpark;	// Car Parking.
	Car car;
	public GameObject[] rb;	// "RigidBody" Controll over all parking used for detected enviroment.
	public float MyTimer;	// Timer-Game-Time-Limit & Elapsed time.
	private float TimeInSeconds;	// Not in use.
	public Text timeMins;	// Time text.
	public Text lifetext;	// Extra life text.
	public Text txtscore;	// Use while showing totalscore.
	public Canvas successCanvas;	// Success on level complete. 
	public Canvas failed;	// Failed log screen.
	public Canvas paused;	// Pause Menu log screen.
	public Text successScore;	// Success text while showing exact score.
	public Text failTextTotalScore;
	public Text successTotalScore;	// Totalscore.
	private int totalscore;
	private int levelscore;
	private int colscore;
	public static int countpark;
	public Button pausebut;	// Pause Button
	public int count;	// Extra Life count.
	private bool completed;	// In success screen only completed once.
	public bool adsOff;
	public allAds alladsObj;	// Admob Ad location.
	/// <summary>
	/// Shared by success and fail, so only one of the two ads can show per scene load.
	/// </summary>
	public bool adsTrig;	//Used for showing single time adds.
	public float waitTime = 30f;
	/// <summary>
	/// Order matters here: SetTime runs before the level timer is set, so if MyTimer is below 1 at
	/// that point it turns on the failed canvas and sets timeScale to 0. The timeScale reset and
	/// failed.enabled = false below undo that.
	/// </summary>
	void Start () {
		adsOff = GameDataExample.IsBoostPurchased;
		alladsObj = FindObjectOfType(typeof(allAds)) as allAds;
		if(!adsOff)
		{
			alladsObj.showAllAds("loading");
		}
		SetTime ();	//Starts time at the begining of the level.
		Time.timeScale = 1;
		// Counter Animation played at start.
		bottomanim.Play ("Close");	// On awake
		// Inactive some GameObjects at the start of level.
		pausebut = pausebut.GetComponent<Button> ();
		successCanvas = successCanvas.GetComponent<Canvas> ();
		successCanvas.enabled = false;
		failed = failed.GetComponent<Canvas> ();
		failed.enabled = false;
		paused = paused.GetComponent<Canvas> ();
		paused.enabled = false;
		totalscore = PlayerPrefs.GetInt ("Totalscore");
		txtscore.text = totalscore.ToString();
		Trscript = FindObjectOfType (typeof(Trailerposition))as Trailerposition;
		car = FindObjectOfType (typeof(Car)) as Car;
		// Loops over cCam.Length but also indexes CarControl, so CarControl must have at least as
		// many entries as cCam.
		for (int n = 0; n < cCam.Length; n++) {
			CarControl [n].SetActive (false);
			cCam [n].SetActive (false);
		}
		for (int s = 0; s < Truckpark.Length; s++) {
			Truckpark [s].SetActive (false);
		}
		for (int e = 0; e < Endparking.Length; e++) {
			Endparking [e].SetActive (false);
		}
		for (int f = 0; f < cpark.Length; f++) {
			cpark [f].SetActive (false);
		}
		parkingt.SetActive (false);
		// Set each level truck parking at there starting point acording to there level.
		if (MadLevelManager.MadLevel.arguments == "L1") {
			Truck1.position = Truckpos [0].transform.position;
			count = 5; // Set there life no.
			MyTimer = 300f;	// Set there time for particular level.
			q = 1;
			p = 0;
		}
		if(MadLevelManager.MadLevel.arguments == "L2"){
			Truck1.position = Truckpos[1].transform.position;
			Truck1.Rotate(0,270,0);
			count = 5;
			MyTimer = 300f;
			q = 1;
			p = 0;
		}
		if (MadLevelManager.MadLevel.arguments == "L3") {
			Truck1.position = Truckpos [2].transform.position;
			Truck1.Rotate (0, 180, 0);
			count = 5;
			MyTimer = 285f;
			q = 1;
			p = 0;
		}
		if (MadLevelManager.MadLevel.arguments == "L4") {
			Truck1.position = Truckpos [3].transform.position;
			Truck1.Rotate (0, 90, 0);
			count = 5;
			MyTimer = 285f;
			q = 1;
			p = 0;
		}
		if (MadLevelManager.MadLevel.arguments == "L5") {
			Truck1.position = Truckpos [4].transform.position;
			Truck1.Rotate (0, 270, 0);
			count = 5;
			MyTimer = 270f;
			q = 1;
			p = 0;
		}
		if (MadLevelManager.MadLevel.arguments == "L6") {
			Truck1.position = Truckpos [5].transform.position;
			Truck1.Rotate (0, 270, 0);
			count = 5;
			MyTimer = 300f;
			q = 1;
			p = 0;
		}
		if (MadLevelManager.MadLevel.arguments == "L7") {
			Truck1.position = Truckpos [6].transform.position;
			Truck1.Rotate (0, 270, 0);
			count = 5;
			MyTimer = 300f;
			q = 1;
			p = 0;
		}
		if (MadLevelManager.MadLevel.arguments == "L8") {
			Truck1.position = Truckpos [7].transform.position;
			Truck1.Rotate (0, 90, 0);
			count = 5;
			MyTimer = 285f;
			q = 1;
			p = 0;
		}
		if (MadLevelManager.MadLevel.arguments == "L9") {
			Truck1.position = Truckpos [8].transform.position;
			Truck1.Rotate (0, 90, 0);
			count = 5;
			MyTimer = 270f;
			q = 1;
			p = 0;
		}
		if (MadLevelManager.MadLevel.arguments == "L10") {
			Truck1.position = Truckpos [9].transform.position;
			Truck1.Rotate (0, 90, 0);
			count = 5;
			MyTimer = 255f;
			q = 1;
			p = 0;
		}
		if (MadLevelManager.MadLevel.arguments == "L11") {
			Truck1.position = Truckpos [10].transform.position;
			Truck1.Rotate (0, 270, 0);
			count = 5;
			MyTimer = 300f;
			q = 1;
			p = 0;
		}
		if (MadLevelManager.MadLevel.arguments == "L12") {
			Truck1.position = Truckpos [11].transform.position;
			Truck1.Rotate (0, 90, 0);
			count = 5;
			MyTimer = 285f;
			q = 1;
			p = 0;
		}
		if (MadLevelManager.MadLevel.arguments == "L13") {
			Truck1.position = Truckpos [12].transform.position;
			Truck1.Rotate (0, 00, 0);
			count = 5;
			MyTimer = 270f;
			q = 1;
			p = 0;
		}
		if (MadLevelManager.MadLevel.arguments == "L14") {
			Truck1.position = Truckpos [13].transform.position;
			Truck1.Rotate (0, 90, 0);
			count = 5;
			MyTimer = 255f;
			q = 1;
			p = 0;
		}
		if (MadLevelManager.MadLevel.arguments == "L15") {
			Truck1.position = Truckpos [14].transform.position;
			Truck1.Rotate (0, 0, 0);
			count = 5;
			MyTimer = 240f;
			p = 0;
			q = 1;
		}
		if (MadLevelManager.MadLevel.arguments == "L16") {
			Truck1.position = Truckpos [15].transform.position;
			Truck1.Rotate (0, 270, 0);
			count = 5;
			MyTimer = 300f;
			p = 0;
			q = 1;
		}
		if (MadLevelManager.MadLevel.arguments == "L17") {
			Truck1.position = Truckpos [16].transform.position;
			Truck1.Rotate (0, 270, 0);
			count = 5;
			MyTimer = 285f;
			p = 0;
			q = 1;
		}
		if (MadLevelManager.MadLevel.arguments == "L18") {
			Truck1.position = Truckpos [17].transform.position;
			Truck1.Rotate (0, 270, 0);
			count = 5;
			MyTimer = 270f;
			p = 0;
			q = 1;
		}
		if (MadLevelManager.MadLevel.arguments == "L19") {
			Truck1.position = Truckpos [18].transform.position;
			Truck1.Rotate (0, 270, 0);
			count = 5;
			MyTimer = 255f;
			p = 0;
			q = 1;
		}
		if (MadLevelManager.MadLevel.arguments == "L20") {
			Truck1.position = Truckpos [19].transform.position;
			Truck1.Rotate (0, 0, 0);
			count = 5;
			MyTimer = 240f;
			p = 0;
			q = 1;
		}
		lifetext.text = count.ToString ();
	}

	/// <summary>
	/// The ad flags are checked before SetTime, so an ad call fires on the frame after a canvas is
	/// enabled.
	/// </summary>
	void Update() {
			if(successCanvas.enabled == true && adsTrig == false)
			{
				if(!adsOff)
				{
					alladsObj.showAllAds("success");
				}
				adsTrig = true;
			}
			if(failed.enabled == true && adsTrig == false)
			{
				if(!adsOff)
				{
					alladsObj.showAllAds("fail");
				}
				adsTrig = true;
			}
		SetTime (); // Used for after win game Timer setup manually.
		// Runs every frame while p stays 2, so success() is started again each frame until time
		// stops.
		if (p == 2) {	// Success Win! when p == 2
			 Endparking [0].SetActive(false); 	// Deactivate there parking permission disk.
			Truck.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
			StartCoroutine (success ()); // Coroutine Success()
		}
		if (q == 0)	{ // Shows Truck parking disk.
			parkingt.SetActive (true);
		} else { // Hides Truck parking disk.
			parkingt.SetActive (false);
		}

	// Isparked and Isparked1 are one-shot flags from the collisions. Clearing them keeps the
	// animation and the parking prefab from restarting every frame.
	if (Isparked == true && p == 1) // For showing Counter Animation while parking.
			{
	
				bottomanim.Play ("Open");
				cpark [0].SetActive (true); // Used Car Parking 0 as initial single Parking prefab.
				Isparked = false; // Resets Isparked as false using once every runtime.
			}

		if (Isparked1 == true && p == 1) // For showing Counter Animation while parking as same as above.
			{
	
				bottomanim.Play ("Open");
				Endparking [0].SetActive (true);
				Isparked1 = false;
			}


		if (q == 0){ // Shows Truck parking disk all time selected position.
			parkingt.SetActive (true);

		}
		// Applies only while q is 1, so the selected spot and p1 are fixed once the truck reaches
		// it. Truckpark must reach index 6.
		if (MadLevelManager.MadLevel.arguments == "L1" && q == 1)
		{
			Truckpark [1].SetActive (true);
			p1 = 1;

		}
		 if (MadLevelManager.MadLevel.arguments == "L2" && q == 1)
		{
			Truckpark [0].SetActive (true);
			p1 = 0;
		}
		if (MadLevelManager.MadLevel.arguments == "L3" && q == 1)
		{
			Truckpark [3].SetActive (true);
			p1 = 3;
			}
		if (MadLevelManager.MadLevel.arguments == "L4" && q == 1) {
			Truckpark [4].SetActive (true);
			p1 = 4;
			}
		if (MadLevelManager.MadLevel.arguments == "L5" && q == 1) {
			Truckpark [1].SetActive (true);
			p1 = 1;
			}
		if (MadLevelManager.MadLevel.arguments == "L6" && q == 1) {
			Truckpark [2].SetActive (true);
			p1 = 2;
			}
		if (MadLevelManager.MadLevel.arguments == "L7" && q == 1) {
			Truckpark [6].SetActive (true);
			p1 = 6;
			}
		if (MadLevelManager.MadLevel.arguments == "L8" && q == 1) {
			Truckpark [4].SetActive (true);
			p1 = 4;
			}
		if (MadLevelManager.MadLevel.arguments == "L9" && q == 1) {
			Truckpark [1].SetActive (true);
			p1 = 1;
			}
		if (MadLevelManager.MadLevel.arguments == "L10" && q == 1) {
			Truckpark [2].SetActive (true);
			p1 = 2;
			}
		if (MadLevelManager.MadLevel.arguments == "L11" && q == 1) {
			Truckpark [0].SetActive (true);
			p1 = 0;
			}
		if (MadLevelManager.MadLevel.arguments == "L12" && q == 1) {
			Truckpark [1].SetActive (true);
			p1 = 1;
			}
		if (MadLevelManager.MadLevel.arguments == "L13" && q == 1) {
			Truckpark [3].SetActive (true);
			p1 = 3;
			}
		if (MadLevelManager.MadLevel.arguments == "L14" && q == 1) {
			Truckpark [6].SetActive (true);
			p1 = 6;
			}
		if (MadLevelManager.MadLevel.arguments == "L15" && q == 1) {
			Truckpark [1].SetActive (true);
			p1 = 1;
			}
		if (MadLevelManager.MadLevel.arguments == "L16" && q == 1) {
			Truckpark [0].SetActive (true);
			p1 = 0;
			}
		if (MadLevelManager.MadLevel.arguments == "L17" && q == 1) {
			Truckpark [2].SetActive (true);
			p1 = 2;
			}
		if (MadLevelManager.MadLevel.arguments == "L18" && q == 1) {
			Truckpark [3].SetActive (true);
			p1 = 3;
			}
		if (MadLevelManager.MadLevel.arguments == "L19" && q == 1) {
			Truckpark [4].SetActive (true);
			p1 = 4;
			}
		if (MadLevelManager.MadLevel.arguments == "L20" && q == 1) {
			Truckpark [6].SetActive (true);
			p1 = 6;
			}

	// Seting up score according extra life.
			levelscore = PlayerPrefs.GetInt ("Levelscore");
			// Recomputed every frame from lives and remaining time. The field levelscore is read
			// before this frame's write, so the shown value lags one frame. Example: 5 lives gives
			// 875; with 180 s left, +400 gives 1275.
			totalscore = PlayerPrefs.GetInt ("Totalscore");
			// Lives outside 1–8 leave the stored base as it was.
			if(count == 8){
				PlayerPrefs.SetInt ("Levelscore", 1000);
			}
			if(count == 7){
				PlayerPrefs.SetInt ("Levelscore", 950);
			}
			if(count == 6){
				PlayerPrefs.SetInt ("Levelscore", 900);
			}
			if(count == 5){
				PlayerPrefs.SetInt ("Levelscore", 875);
			}
			if(count == 4){
				PlayerPrefs.SetInt ("Levelscore", 850);
			}
			if(count == 3){
				PlayerPrefs.SetInt ("Levelscore", 800);
		}
			if(count == 2){
				PlayerPrefs.SetInt ("Levelscore", 650);
		}
			if(count == 1){
				PlayerPrefs.SetInt ("Levelscore", 400);
		}
		int lifescore = PlayerPrefs.GetInt ("Levelscore");

	// Seting up score according elapsed time.
		if (MyTimer >= 200) 
		{

			PlayerPrefs.SetInt ("Levelscore", lifescore + 500);
		}
		if (MyTimer >= 150 && MyTimer<200) 
		{
		
			PlayerPrefs.SetInt ("Levelscore", lifescore + 400);
		}
		if (MyTimer >= 100 && MyTimer < 150) 
		{
		
			PlayerPrefs.SetInt ("Levelscore", lifescore + 300);
		}
		if (MyTimer >= 50 && MyTimer < 100) 
		{
		
			PlayerPrefs.SetInt ("Levelscore", lifescore + 200);
		}
		if (MyTimer >= 25 &&MyTimer < 50) 
		{
		
			PlayerPrefs.SetInt ("Levelscore", lifescore + 100);
		}
		if (MyTimer>0 &&MyTimer < 25) 
		{

			PlayerPrefs.SetInt ("Levelscore", lifescore + 50);
		}
		// Set values accoradingly.
		txtscore.text = totalscore.ToString ();
		successScore.text = levelscore.ToString ();
		successTotalScore.text = totalscore.ToString ();
		failTextTotalScore.text = totalscore.ToString ();
	}
	/// <summary>
	/// WaitForSeconds uses scaled time. The first instance to finish sets timeScale to 0, and the
	/// instances started after it never resume, so the total is added once.
	/// </summary>
	IEnumerator success () // Success Func.
	{
		yield return new WaitForSeconds (3f);
		MarkLevelCompleted ();
		int scr = PlayerPrefs.GetInt ("Totalscore"); // Get total score of player levels.
		// Set Total score according to in each level using string.
		if (count == 1)
		{ 
			
			// Adds the levelscore field as last read in Update, not the value stored in
			// PlayerPrefs this frame.
			PlayerPrefs.SetInt ("Totalscore", scr + levelscore); // Set Totalscore
			successCanvas.enabled = true;
			Time.timeScale = 0f;
		}
		if (count == 2)
		{ 
		
			PlayerPrefs.SetInt ("Totalscore", scr + levelscore);
			successCanvas.enabled = true;
			Time.timeScale = 0f;
		}
		if (count == 3)
		{ 
			
			PlayerPrefs.SetInt ("Totalscore", scr + levelscore);
			successCanvas.enabled = true;
			Time.timeScale = 0f;
		}
		if (count == 4)
		{
		
			PlayerPrefs.SetInt ("Totalscore", scr + levelscore);
			successCanvas.enabled = true;
			Time.timeScale = 0f;
		}
		if (count == 5)
		{
		
			PlayerPrefs.SetInt ("Totalscore", scr + levelscore);
			successCanvas.enabled = true;
			Time.timeScale = 0f;
		}
		if (count == 6)
		{
			PlayerPrefs.SetInt ("Totalscore", scr + levelscore);
			successCanvas.enabled = true;
			Time.timeScale = 0f;
		}
		if (count == 7)
		{
			PlayerPrefs.SetInt ("Totalscore", scr + levelscore);
			successCanvas.enabled = true;
			Time.timeScale = 0f;
		}
		if (count == 8)
		{
			PlayerPrefs.SetInt ("Totalscore", scr + levelscore);
			successCanvas.enabled = true;
			Time.timeScale = 0f;
		}
		// Shows the canvas and freezes time even when count is outside 1–8, where no score is
		// added.
		successCanvas.enabled = true;
		MarkLevelCompleted ();
		Time.timeScale = 0f;
	}
	public void RestLevel () // Redo Level.
	{
		Application.LoadLevel (Application.loadedLevel);
	}
	public void Resume()
	{
		Time.timeScale = 1f;
		paused.enabled = false;
	}
	public void pause()
	{
		paused.enabled = true;
		Time.timeScale = 0f;
	}
	public void mainmenu()
	{
		Application.LoadLevel ("mainmenu");
	}
	public void rateus()
	{
		Application.OpenURL("market://details?id=" + allAds.PACKAGE_NAME);
	}
	/// <summary>
	/// Runs on the object carrying this script, so tags are matched against whatever it hits.
	/// </summary>
	void OnCollisionEnter(Collision col){ // Collision Enviroment.
		
		// Once Collision with Truck Parking point.
		if (col.gameObject.tag == "Parking") {
			// Switches from truck to car: hides the spot marker, enables the car control and
			// camera for spot p1, and freezes the truck.
			Truckpark [p1].SetActive (false);
			CarControl [p1].SetActive (true);
			cCam [p1].SetActive (true);
			tCam.SetActive (false);
			q--;
			p++;
			Isparked = true; // For showing Counter Animation.
			Truck.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll; // Freeze Truck constraint
		}
		// End of Truck Parking Permission Collision.
		if (col.gameObject.tag == "ParkingT") { 
			// Pushes q well past 1 so the q == 1 spot selection and q == 0 disk display both stay
			// off.
			q = q + 5; // Using it for once for do not show Truck Parking Permission.
			parkingt.SetActive (false);
			tCam.SetActive (false);
			// Detaches the car from the truck and turns on its physics and RCC controller so it
			// can be driven off.
			CarControl [p1].transform.parent = null;
			rb [p1].GetComponent<Rigidbody> ().isKinematic = false;
			rb [p1].GetComponent<Rigidbody> ().detectCollisions = true;
			CarControl [p1].GetComponent<RCCCarControllerV2> ().enabled = true;
			cCam [p1].SetActive (true);
			Isparked1 = true; // For showing Counter Animation.
			Truck.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll; // Same as Truck Parking.
		}
		// Each hit costs one life. At 0 the fail screen shows and time stops, so Update's fail ad
		// follows.
		if (col.gameObject.tag == "Enemy") {
			count--;
			lifetext.text = count.ToString ();
			if (count == 0) {
				Truck.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
				failed.enabled = true;
				Time.timeScale = 0f;
			}
		}
	}

	/// <summary>
	/// Called from Start and every Update. Counting stops at 0, and the fail screen fires once
	/// fewer than 1 second is left, e.g. at 0.9 s the display still reads 0 from the floor.
	/// </summary>
	public void SetTime() // Time func.
	{
		if (MyTimer > 0f) {
			// Seting up Timer and passing it to string.
			MyTimer -= Time.deltaTime; // minuse per sec.
			// Shows whole seconds by flooring, e.g. 123.7 shows 123.
			timeMins.text = Mathf.FloorToInt (MyTimer).ToString ();
		}
		if (MyTimer < 1f) { // Seting up failed func.
		MyTimer = 0f;
		failed.enabled = true;
		Time.timeScale = 0f;
		}
	}
	public void NextLevel()
	{
		Application.LoadLevel ("MadLevel");

		}
	void MarkLevelCompleted()
	{
		// Saves completion in the Mad Level Manager profile so level select can unlock the next
		// level.
		MadLevelManager.MadLevelProfile.SetCompleted (MadLevelManager.MadLevel.currentLevelName, true);
		completed = true;
	}
	/// <summary>
	/// Waits 2 s of scaled time, so it stalls while timeScale is 0. After completion it prefers the
	/// extension chain, then the next level in the group, then level select.
	/// </summary>
	IEnumerator WaitForAnimation() // Wait fo Animation to show previous to Success Canvas and also used for level looping.
	{
		yield return new WaitForSeconds(2);
		if(completed){
			if (MadLevelManager.MadLevel.hasExtension && MadLevelManager.MadLevel.CanContinue()) {
				MadLevelManager.MadLevel.Continue();
			} else if (MadLevelManager.MadLevel.HasNextInGroup(MadLevelManager.MadLevel.Type.Level)) {
				MadLevelManager.MadLevel.LoadNextInGroup(MadLevelManager.MadLevel.Type.Level);
			} else {
				LoadLevelSelectScreen();
			}
		}else{
			Application.LoadLevel(1);
			LoadLevelSelectScreen();
		}
	}
	public void LoadLevelSelectScreen() // Select Level screen.
	{
		// Prefers a level named "MainLevel". Otherwise falls back to the lowest-ordered level of
		// type Other in the current group.
		if (MadLevelManager.MadLevel.activeConfiguration.FindLevelByName ("MainLevel") != null) {
			MadLevelManager.MadLevel.LoadLevelByName ("MainLevel");
		} else {
			string currentGroup = MadLevelManager.MadLevel.currentGroupName;
			MadLevelManager.MadLevelConfiguration.Group group = MadLevelManager.MadLevel.activeConfiguration.FindGroupByName (currentGroup);
			var levels = from level in MadLevelManager.MadLevel.activeConfiguration.levels
				where level.groupId == @group.id && level.type == MadLevelManager.MadLevel.Type.Other
				orderby level.order
				select level;
			MadLevelManager.MadLevelConfiguration.Level l = levels.FirstOrDefault ();
			if (l != null) {
				MadLevelManager.MadLevel.LoadLevelByName (l.name);
			} else {
				Debug.LogError ("Cannot found level to get back to :-(");
			}
		}
	}

}

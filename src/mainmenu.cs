/*
 * Runs the main menu screen. Start hides the exit and rate windows and registers the first
 * instance. Unless the boost purchase turned ads off, it also shows an entry ad. Each button
 * handler plays a click sound, then loads a scene, opens a store or web page, or swaps which
 * window canvas is enabled. While either window is open the play, more, rate and exit buttons stay
 * disabled until Nopressed restores them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class mainmenu : MonoBehaviour {


	public Canvas exitwind;
	public Canvas ratewind;

	public Button playbtn;
	public Button morebtn;
	public Button ratebtn;
	public Button exitbtn;

	public Button volumeBtn;

	public AudioClip sound_touch;
	AudioSource audio;
	AudioClip defaultClip;

	public static mainmenu instance;
	public GameObject AdsBtn;
	public bool adsOff;
	public allAds alladsObj;

	void Start () {
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		// Resets the time scale, which yespressed sets to 0, so the menu runs at normal speed.
		Time.timeScale = 1;
		audio = GetComponent<AudioSource> ();
		 defaultClip = audio.clip;

		exitwind = exitwind.GetComponent<Canvas> ();
		ratewind = ratewind.GetComponent<Canvas> ();

		volumeBtn = volumeBtn.GetComponent<Button> ();

		playbtn = playbtn.GetComponent<Button> ();
		morebtn = morebtn.GetComponent<Button> ();
		ratebtn = ratebtn.GetComponent<Button> ();
		exitbtn = exitbtn.GetComponent<Button> ();

		exitwind.enabled = false;
		ratewind.enabled = false;
		// Only the first instance sets up ads. A later copy hides its windows, then returns before
		// reading the purchase flag.
		if (instance == null) {
			instance = this;
		} else {
			return;
		}
		adsOff = GameDataExample.IsBoostPurchased;
		if (adsOff) {
			AdsBtn.SetActive (false);
		}
		// The lookup runs even when ads are off, but its result is used only when adsOff is false.
		alladsObj = FindObjectOfType (typeof(allAds)) as allAds;
		if(!adsOff){
			alladsObj.showAllAds ("entry");
		}

	}

	void Play_ButtonClickSound(){
		// PlayOneShot lets the click overlap the looping clip, and 5 scales its volume.
		audio.PlayOneShot (sound_touch, 5f);
	}

	IEnumerator waitSeconds(){
		yield return new WaitForSeconds (0.1f);
		audio.clip = defaultClip;
		audio.loop = true;
		audio.Play ();
	}
	public void play() {
		Play_ButtonClickSound ();
		Application.LoadLevel ("MadLevel");
	}

	public void ratewind1() {
		Play_ButtonClickSound ();
		if(!adsOff){
		alladsObj.showAllAds ("exit");
		}
		ratewind.enabled = true;
		exitwind.enabled = false;
		// Disabling the menu buttons leaves only the window's own buttons usable.
		playbtn.enabled = false;
		exitbtn.enabled = false;
		ratebtn.enabled = false;
		morebtn.enabled = false;
	}

	public  void rateUrl() {
		Play_ButtonClickSound ();
		Application.OpenURL ("market://details?id=" + allAds.PACKAGE_NAME);
	}

	public void moregames() {
		Play_ButtonClickSound ();
		Application.OpenURL (allAds.MORE_APPS_URL);
	}

	public void exit() {
		Play_ButtonClickSound ();
		exitwind.enabled = true;
		ratewind.enabled = false;
		playbtn.enabled = false;
		exitbtn.enabled = false;
		ratebtn.enabled = false;
		morebtn.enabled = false;
	}

	public void yespressed() {
		Time.timeScale = 0;
		Application.Quit ();
	}

	public void fbLink() {
		Play_ButtonClickSound ();
		Application.OpenURL ("https://www.facebook.com/placeholderpage");
	}

	public void Nopressed(){
		Play_ButtonClickSound ();
		exitwind.enabled = false;
		playbtn.enabled = true;
		exitbtn.enabled = true;
		ratebtn.enabled = true;
		morebtn.enabled = true;
	}

	public void back(){
		Play_ButtonClickSound ();
		Application.LoadLevel ("MainMenu");
	}

	public void triggerAudio(){
		Play_ButtonClickSound ();
		// Any volume above 0 counts as on, so 0.5 switches to 0. The off and on sprites load from
		// Resources.
		if (AudioListener.volume > 0) {
			AudioListener.volume = 0;
			volumeBtn.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("off");
		}
		else {
			AudioListener.volume = 1f;
			volumeBtn.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("on");
		}
	}

	public void later(){
		Play_ButtonClickSound ();
		ratewind.enabled = false;
		// Closing the rate window leads to the exit confirmation, not back to the menu.
		exitwind.enabled = true;
	}

	void Update(){
		// Escape opens the rate prompt, with the exit ad if ads are on.
		if(Input.GetKeyUp(KeyCode.Escape)){
			ratewind1 ();
		}
	}
}

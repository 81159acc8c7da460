// Stand-in for the game's ad manager, not an ad network: it shows no ad and prints the placement.
using UnityEngine;

public class allAds : MonoBehaviour {
	public const string PACKAGE_NAME = "com.placeholder.game";
	public const string MORE_APPS_URL = "https://www.example.com/placeholder-apps";

	public void showAllAds (string placement) {
		Debug.Log ("Ad placement " + placement + ": no ad shown");
	}
}

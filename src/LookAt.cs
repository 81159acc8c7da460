/*
 * Each frame turns this object toward the target picked by GameController's q and p1.
 */
using UnityEngine;

public class LookAt : MonoBehaviour {
	public Transform[] target;
	GameController gameController;
	public int loc;
	void Start () 
	{

		gameController = FindObjectOfType(typeof(GameController)) as GameController;
	
	}

	void Update () 
	{
		if (gameController.q == 1) {
			transform.LookAt (target [gameController.p1]);
		}
		else {
			// Any q other than 1 needs at least nine targets.
			transform.LookAt (target[8]);
			loc = 1;
		}
	}
}

// Stand-in for the car controller asset, not its driving physics: a behaviour the level enables.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour {
}

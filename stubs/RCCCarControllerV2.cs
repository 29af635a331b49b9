// Stand-in for the car physics asset's controller: it holds the speed that the example's drive
// command sets, as the car physics would.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour {
	public float speed;
}

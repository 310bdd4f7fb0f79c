using UnityEngine;

public class BikeControl : MonoBehaviour {

	// Cleared when the player leaves the bike's rig for a car or the truck.
	public static bool startspeed;
}

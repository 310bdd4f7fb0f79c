using UnityEngine;

public class start : MonoBehaviour {

	// The chosen car: the index into every cars, light and transformanim array.
	public static int carno;
}

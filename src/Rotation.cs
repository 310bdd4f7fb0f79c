using UnityEngine;

public class Rotation : MonoBehaviour {

	// Degrees a second about the wheel's axle.
	public float speed = 300f;

	// Update is called once per frame
	void Update () {
		transform.Rotate (speed * Time.deltaTime, 0, 0);
	}
}

/*
 * Plays a timed intro from Start. After 3 seconds it enables the green car's Animator and the
 * Rotation component on four wheels. After 4 more seconds it switches from camera1 to camera2 and
 * sets time back to normal speed. After 5 more it loads scene 1.
 */
using UnityEngine;
using System.Collections;

public class Trailer : MonoBehaviour {

	public GameObject camera1;
	public GameObject greencar;
	public GameObject camera2;
	public GameObject wheel1;
	public GameObject wheel2;
	public GameObject wheel3;
	public GameObject wheel4;
	private bool abc = false;
	// Use this for initialization
	void Start () {
				
		StartCoroutine ("starts");



		// This keeps the screen awake during the unattended sequence.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	


	// Update is called once per frame
	void Update () {
		if (abc == true) {
			}

		if ( abc == false){
				}
	}

	IEnumerator starts(){
		yield return new WaitForSeconds (3f);

		greencar.GetComponent<Animator> ().enabled = true;
		wheel1.GetComponent<Rotation> ().enabled = true;
		wheel2.GetComponent<Rotation> ().enabled = true;
		wheel3.GetComponent<Rotation> ().enabled = true;
		wheel4.GetComponent<Rotation> ().enabled = true;


		yield return new WaitForSeconds (4f);
		camera1.SetActive (false);
		camera2.SetActive (true);

		Time.timeScale = 1;
		yield return new WaitForSeconds (5f);
		Application.LoadLevel (1);
		StopCoroutine ("Blinker");
	
	}
	}

/*
 * Detects when the object tagged Player enters this trigger, shows the Park image, and runs a
 * completion sequence. Update starts the Completee coroutine once reached is set. The coroutine
 * slows time, swaps the car camera for the destination camera, and waits. It then hides the car
 * canvas, pauses audio, shows the complete panel and an interstitial ad, records progress for the
 * current scene, and freezes time. Leaving the trigger before Update runs clears reached, so the
 * sequence does not start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class Destination : MonoBehaviour {


	public Image Park;
	private bool reached  = false;

	public GameObject CameraCar;
	public GameObject DestinationCamera;

	public GameObject carcanvas;
	public GameObject CompletePanel;



	// Use this for initialization
	void Start () {

		Park.fillAmount = 0;
		reached = false;
		Park.enabled = false;

	}
	
	// Update is called once per frame
	void Update () {

		if (reached == true) {

			StartCoroutine("Completee");
				}
	}


	void OnTriggerExit(Collider col)
	{
		if (col.gameObject.tag == "Player") {
			reached = false;
			Park.enabled = false;
			Park.fillAmount = 0;
				}
	}

	void OnTriggerEnter(Collider col)
	{

		if (col.gameObject.tag == "Player"){
			reached = true;
			Park.enabled = true;
			
			
		}
		
	}
	
	
	
	/// <summary>
	/// Update starts this every frame while reached is true, so reached is cleared before the
	/// first yield to start it only once per entry.
	/// </summary>
	IEnumerator Completee(){
		
		// WaitForSeconds counts scaled time, so at half speed the 2.5-second wait below lasts
		// about 5 real seconds.
		Time.timeScale = 0.5f;
		DestinationCamera.SetActive (true);
		CameraCar.SetActive (false);
		reached = false;
		Park.enabled = false;
		Park.fillAmount = 0;

		
		
		yield return new WaitForSeconds(2.5f);

		Time.timeScale = 1f;

		carcanvas.SetActive(false);
		// This pauses all audio; MainMenu.Start clears the pause again.
		AudioListener.pause = true;
		CompletePanel.SetActive(true);

		ConsoliAds.Instance.ShowInterstitial (3);

		// Scene indices 2 to 12 each write a key whose suffix and value are one less than the
		// index. For example, scene 4 sets selectedlevel3 to 3. Any other index writes nothing.
		if (Application.loadedLevel == 2) {
		
			PlayerPrefs.SetInt("selectedlevel1" , 1);
		}

		
		if (Application.loadedLevel == 3) {
			
			PlayerPrefs.SetInt("selectedlevel2" , 2);
		}
		
		
		if (Application.loadedLevel == 4) {
			
			PlayerPrefs.SetInt("selectedlevel3" , 3);
		}
		
		if (Application.loadedLevel == 5) {
			
			PlayerPrefs.SetInt("selectedlevel4" , 4);
		}
		
		if (Application.loadedLevel == 6) {
			
			PlayerPrefs.SetInt("selectedlevel5" , 5);
		}
		
		if (Application.loadedLevel == 7) {
			
			PlayerPrefs.SetInt("selectedlevel6" , 6);
		}
		
		if (Application.loadedLevel == 8) {
			
			PlayerPrefs.SetInt("selectedlevel7" , 7);
		}
		
		if (Application.loadedLevel == 9) {
			
			PlayerPrefs.SetInt("selectedlevel8" , 8);
		}
		
		if (Application.loadedLevel == 10) {
			
			PlayerPrefs.SetInt("selectedlevel9" , 9);
		}
		
		if (Application.loadedLevel == 11) {
			
			PlayerPrefs.SetInt("selectedlevel10" , 10);
		}
		
		if (Application.loadedLevel == 12) {
			
			PlayerPrefs.SetInt("selectedlevel11" , 11);
		}

		// Time stays frozen with the complete panel open, which stops scaled waits and physics
		// until timeScale is set again.
		Time.timeScale = 0f;
		
		StopCoroutine("Completee");

	}
	}

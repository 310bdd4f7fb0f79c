/*
 * Drives the main menu. Buttons switch between the start and level-selection panels or open store
 * pages. ChooseLevel stores the chosen scene index, shows the loading panel and an ad, then sets
 * load so that Update fills the bar each frame and loads that scene once the bar is full.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {
	
	public GameObject startpanel;
	public GameObject levelSelection;
	public GameObject loading;

	int levelcounter;

	public Image bar;
	
	bool load = false;

	// Use this for initialization
	void Start () {
		AudioListener.pause = false;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		load = false;

	}



	
	// Update is called once per frame
	void Update () {
	
		if (load == true) {
			// Adding 0.008 per frame reaches 1 after 125 frames. The exact equality check works
			// because Image clamps fillAmount to the range 0 to 1.
			bar.fillAmount+=0.008f;
			if(bar.fillAmount == 1){
				Application.LoadLevel(levelcounter);
			}
				}
	}
	
	public void movetolevelselection(){
		startpanel.SetActive(false);
		levelSelection.SetActive(true);
	}

	public void rate(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.ramp.transform.car.stunts");
	}

	public void more(){
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example%20Studio");

	}

	
	public void backtostartpanel(){
		startpanel.SetActive(true);
		levelSelection.SetActive(false);
	}
	
	
	public void ChooseLevel(int levelno){
		
		levelcounter = levelno;
		levelSelection.SetActive(false);
		loading.SetActive (true);
		Loading ();		
	}

      	public void Loading(){
		ConsoliAds.Instance.ShowInterstitial (1);
		load = true;
	}
}

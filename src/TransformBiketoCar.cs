/*
 * Swaps the player from bike to car when the Player-tagged object enters this trigger. The car and
 * transform effect at index start.carno are shown, the car canvas and camera turn on, the bike
 * objects turn off, and bikeOn is cleared. For two seconds Update slides that car toward cube at
 * speed units per second, while movee hides the effect after one second.
 */
using UnityEngine;
using System.Collections;

public class TransformBiketoCar : MonoBehaviour {

	public GameObject carCanvas;
	public GameObject carCamera;
	public GameObject bike;
	public GameObject bikeCanvas;
	public GameObject bikeCamera;
	public GameObject[] cars;
	public GameObject[] transformanim;
	public Transform cube;
	
	private bool cmove = false;
	
	public float speed = 30f;

	/// <summary>
	/// Static, so the bike state is shared by every instance and readable without a reference.
	/// </summary>
	public static bool bikeOn;


	// Use this for initialization
	void Start () {

		cmove = false;
		bikeOn = false;
	
	}
	
	// Update is called once per frame
	void Update () {

		if (cmove == true) {
			
			// MoveTowards never overshoots, so the car stops at cube if it arrives before cmove
			// clears.
			cars[start.carno].transform.position = Vector3.MoveTowards(cars[start.carno].transform.position , cube.position , speed*Time.deltaTime);
				}


	}
	

	void OnTriggerEnter (Collider col){
		
		if (col.gameObject.tag == "Player") {

			transformanim[start.carno].SetActive(true);
			cars[start.carno].SetActive(true);
			carCanvas.SetActive(true);
			carCamera.SetActive(true);
			bikeOn = false;
			bike.SetActive(false);
			bikeCanvas.SetActive(false);
			bikeCamera.SetActive(false);
			cmove = true;

			StartCoroutine("movee");
				}
				}
	IEnumerator movee(){
		
		yield return new WaitForSeconds (1f);
		transformanim [start.carno].SetActive (false);
		yield return new WaitForSeconds (1f);
		cmove = false;
		}
	void OnTriggerExit (Collider col){
		
		if (col.gameObject.tag == "Player") {

				}
				}

}

using UnityEngine;
using UnityEngine.EventSystems;

public class BrakeLiught : MonoBehaviour ,IPointerDownHandler , IPointerUpHandler
{

	public GameObject[] light;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {



	}

	public void OPres0Ups(){
	}

	public void OPressDpwn(){

	}

	/// <summary>
	/// The brake light for the current start.carno shows only while the pointer is held on this
	/// element.
	/// </summary>
	public void OnPointerDown(PointerEventData eventData){

		// start.carno must be a valid index into light.
		light[start.carno].SetActive(true);
		
	}
	public void OnPointerUp(PointerEventData eventData){
		
		light[start.carno].SetActive(false);
	}
}

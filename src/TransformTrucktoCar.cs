/*
 * When the player enters this trigger, the truck and its camera and canvas are swapped for the car
 * chosen by start.carno and the car's UI. The car is then moved toward the cube for about two
 * seconds. The matching transformanim entry is shown, and movee hides it after one second and
 * stops the movement after another.
 */
using UnityEngine;
using System.Collections;

public class TransformTrucktoCar : MonoBehaviour {

	public GameObject carCanvas;
	public GameObject carCamera;
	public GameObject truck;

	public GameObject truckCanvas;
	public GameObject truckCamera;
    public GameObject[] cars;
    /// <summary>
    /// Holds one effect per car, indexed in parallel with cars by start.carno, so both arrays need
    /// more than carno entries.
    /// </summary>
    public GameObject[] transformanim;
    public float speed = 30f;
	public Transform cube;
	private bool cmove;
	// Use this for initialization
	void Start () {
		cmove = false;
	}
	
	// Update is called once per frame
	void Update () {
	
		
		if (cmove) {

            cars[start.carno].transform.position = Vector3.MoveTowards (cars[start.carno].transform.position, cube.position, speed * Time.deltaTime);
		}
	}


    private void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.tag == "Player")
        {

            transformanim[start.carno].SetActive(true);

            cars[start.carno].SetActive(true);

            carCanvas.SetActive(true);

            carCamera.SetActive(true);


            truck.SetActive(false);

            truckCanvas.SetActive(false);

            truckCamera.SetActive(false);

            cmove = true;
            StartCoroutine("movee");
        }
    }
    IEnumerator movee()
    {
        yield return new WaitForSeconds(1f);
        // start.carno is read again here, so if it changed during the wait, a different effect is
        // hidden than the one shown.
        transformanim[start.carno].SetActive(false);

        yield return new WaitForSeconds(1f);

        cmove = false;
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {

        }
    }
}

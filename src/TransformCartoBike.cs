/*
 * When the player enters this trigger, the car chosen by start.carno is hidden along with its
 * camera and canvas, and the bike is shown with its own. The bike then moves toward the cube for
 * about two seconds. Update does the moving while move is true. movee hides the effect after one
 * second, then stops the movement, clears BikeControl.startspeed and deactivates this trigger's
 * own object.
 */
using UnityEngine;
using System.Collections;

public class TransformCartoBike : MonoBehaviour
{

    public GameObject carCanvas;
    public GameObject carCamera;
    public GameObject bike;

    public GameObject bikeCanvas;
    public GameObject bikeCamera;
    public GameObject transformanim;
    public GameObject[] cars;
    public float speed = 30f;
    public Transform cube;
    private bool move;
    public static bool bikeOn;
    // Use this for initialization
    void Start()
    {
        move = false;
        bikeOn = false;
    }

    // Update is called once per frame
    void Update()
    {


        if (move)
        {

            bike.transform.position = Vector3.MoveTowards(bike.transform.position, cube.position, speed * Time.deltaTime);
        }
    }


    private void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.tag == "Player")
        {

            // start.carno must be a valid index into cars, or this throws before any of the swap
            // below happens.
            cars[start.carno].SetActive(false);


            carCanvas.SetActive(false);

            carCamera.SetActive(false);

            bikeOn = true;


            bike.SetActive(true);


            bikeCanvas.SetActive(true);

            bikeCamera.SetActive(true);

            transformanim.SetActive(true);

            move = true;
            // The coroutine is started by its name, so renaming movee breaks this call without a
            // compile error.
            StartCoroutine("movee");


        }
    }
    IEnumerator movee()
    {
        yield return new WaitForSeconds(1f);
        transformanim.SetActive(false);

        yield return new WaitForSeconds(1f);

        move = false;
        BikeControl.startspeed = false;
        this.gameObject.SetActive(false);

    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {

        }
    }
}

/*
 * When the player enters this trigger, the car chosen by start.carno is hidden along with its
 * camera and canvas. The truck is shown with bikeCanvas and TuckCamera, and is moved toward the
 * cube while a transform effect plays. Update moves the truck while move is true. movee hides the
 * effect after one second, ends the movement a second later, clears BikeControl.startspeed and
 * deactivates this object.
 */
using UnityEngine;
using System.Collections;

public class TransformCartoTruck : MonoBehaviour
{

    public GameObject carCanvas;
    public GameObject carCamera;
    public GameObject truck;

    public GameObject bikeCanvas;
    public GameObject TuckCamera;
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

    }

    // Update is called once per frame
    void Update()
    {


        if (move)
        {

            truck.transform.position = Vector3.MoveTowards(truck.transform.position, cube.position, speed * Time.deltaTime);
        }
    }


    private void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.tag == "Player")
        {

            cars[start.carno].SetActive(false);


            carCanvas.SetActive(false);

            carCamera.SetActive(false);



            truck.SetActive(true);


            bikeCanvas.SetActive(true);

            TuckCamera.SetActive(true);

            transformanim.SetActive(true);

            move = true;
            // Started by name, so the string must match the movee method exactly.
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
        // Deactivating this object turns off its trigger, so entering it again does nothing until
        // the object is reactivated.
        this.gameObject.SetActive(false);

    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {

        }
    }
}

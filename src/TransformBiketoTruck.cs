/*
 * When the player enters this trigger, the bike's camera and canvas are swapped for the car's, the
 * truck appears with a transform effect, and the truck slides toward the cube's position.
 * OnTriggerEnter sets the state and starts movee. Update moves the truck while cmove is true.
 * movee hides the effect after one second and stops the movement after the next second.
 */
using UnityEngine;
using System.Collections;

public class TransformBiketoTruck : MonoBehaviour
{

    public GameObject carCanvas;
    public GameObject carCamera;
    public GameObject bike;

    public GameObject bikeCanvas;
    public GameObject bikeCamera;
    public GameObject transformanim;
    public GameObject truck;
    public float speed = 30f;
    public Transform cube;
    private bool cmove;
    /// <summary>
    /// Static, so one value is shared by every instance of this class; Start resets it to false.
    /// </summary>
    public static bool bikeOn;
    // Use this for initialization
    void Start()
    {
        cmove = false;
        bikeOn = false;
    }

    // Update is called once per frame
    void Update()
    {


        if (cmove)
        {

            // MoveTowards never overshoots. At speed 30 and a 0.02 s frame, each step is at most
            // 0.6 units, and the truck stops exactly on the cube.
            truck.transform.position = Vector3.MoveTowards(truck.transform.position, cube.position, speed * Time.deltaTime);
        }
    }


    private void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.tag == "Player")
        {

            transformanim.SetActive(true);

            truck.SetActive(true);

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
    IEnumerator movee()
    {
        yield return new WaitForSeconds(1f);
        transformanim.SetActive(false);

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

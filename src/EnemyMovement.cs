/*
 * Slows the player's car inside this object's trigger. Entering sets the player's
 * RCC_CarControllerV3 maxspeed to 0 and shows partCol; leaving sets maxspeed to 60 and hides
 * partCol.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour
{

    RCC_CarControllerV3 enemyCarController;
    public GameObject partCol;
    GameObject player;

    // Start is called before the first frame update
    void Start()
    {
        enemyCarController = GetComponent<RCC_CarControllerV3>();
        // partCol stays hidden until the player enters the trigger.
        partCol.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {
        if (GameObject.FindGameObjectWithTag("Player") != null)
        {


            player = GameObject.FindGameObjectWithTag("Player");
            float dist = Vector3.Distance(transform.position, player.transform.position);

            
        

        }
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "Player")
        {
            other.GetComponent<RCC_CarControllerV3>().maxspeed = 0;
            partCol.SetActive(true);

        }
    }

    void OnTriggerExit(Collider other)
    {

        if (other.gameObject.tag == "Player")
        {
            // Exit always restores 60, not whatever maxspeed the car had before it entered.
            other.GetComponent<RCC_CarControllerV3>().maxspeed = 60;
            partCol.SetActive(false);
        }
    }
}

/*
 * Pushes Blocks-tagged objects away from the Player-tagged object and briefly shows a pop-up
 * counting them. Each physics step, FixedUpdate queues Dester half a second later. Dester gives
 * every Blocks rigidbody within radius an explosion impulse and adds one to popUpCount and
 * PowerUpCollector.powerPoint. It also starts PopStart, which keeps showPopUp true for one second.
 * While showPopUp is true, FixedUpdate displays the count; once it is false, the count resets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BounceAI : MonoBehaviour
{
    public static int popUpCount;
    public GameObject bomb;
    public float radius = 2.5f;
    public float power = 10f;
    bool once;

    bool showPopUp;
    public GameObject popUpText;
    public GameObject num3point, num10point;

    void Start()
    {
        showPopUp = false;
        popUpText.GetComponent<Text>().enabled = false;
        num3point.SetActive(false);
        num10point.SetActive(false);
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // Because this runs every physics step, a new delayed Dester call is queued each step.
        Invoke("Dester", 0.5f);

       if(showPopUp)
        {
            popUpText.GetComponent<Text>().enabled = true;
            popUpText.GetComponent<Text>().text = popUpCount +" + ";

            // Below 10 hits the 3-point marker is shown, and at 10 or more the 10-point one. For
            // example, popUpCount 4 gives the text "4 + " with num3point.
            if(popUpCount<10)
            {
                num3point.SetActive(true);
                num10point.SetActive(false);
            }
            else
            {
                num3point.SetActive(false);
                num10point.SetActive(true);
            }
        }

        else
        {
            
            popUpText.GetComponent<Text>().enabled = false;
            // Clearing the count whenever no pop-up is active makes each pop-up start counting
            // from zero.
            popUpCount = 0;
            num3point.SetActive(false);
            num10point.SetActive(false);

        }

       

    }

    void Dester()
    {
        if (GameObject.FindGameObjectWithTag("Player") != null)
        {



            bomb = GameObject.FindGameObjectWithTag("Player");
            Vector3 explosionPosition = bomb.transform.position;

            Collider[] colliders = Physics.OverlapSphere(explosionPosition, radius);





            foreach (Collider hit in colliders)
            {



                if (hit.gameObject.tag == "Blocks")
                {
                    once = false;
                    Rigidbody rb = hit.GetComponent<Rigidbody>();



                    if (rb != null)
                    {
                        // Impulse mode with an upwards modifier of 1 lifts the block as well as
                        // pushing it out from the player's position.
                        rb.AddExplosionForce(power, explosionPosition, radius, 1f, ForceMode.Impulse);


                        if (!once)
                        {

                            StartCoroutine(PopStart());
                            PowerUpCollector.powerPoint++;
                            popUpCount++;
                            once = true;
                        }

                        Destroy(hit.gameObject, 2f);
                        

                      



                    }
                }





            }
        }
    }

    IEnumerator PopStart()
    {
        showPopUp = true;
            yield return new WaitForSeconds(1);
        showPopUp = false;
    }
}

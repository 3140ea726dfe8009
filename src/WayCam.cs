/*
 * Calls ChangeCamera on the Cam-tagged RCC_Camera when the player enters or leaves a trigger, or
 * collides, and calls it again one second later. The once flag blocks further switches, and Update
 * clears it after six seconds. Update also resets timer while the flag is off. Trigger events need
 * keyV above 1; collisions don't check keyV.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WayCam : MonoBehaviour
{
    bool once;
    float timer;
    public int keyV;

    // Start is called before the first frame update
    void Start()
    {
        timer = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if(once)
        {
            timer +=Time.deltaTime;
            // Once it is set, once stays true for just over six seconds of frames before another
            // switch can happen.
            if(timer>6)
            {
                once = false;
            }
        }
        else
        {
            timer = 0;
        }
        
    }
    public void OnTriggerEnter(Collider other)
    {
        // Both the tag and the keyV check must pass; with keyV at 0 or 1, this trigger never
        // changes the camera.
        if(other.gameObject.tag=="Player" && !once && keyV > 1)
        {
            if(GameObject.FindGameObjectWithTag("Cam") != null)
            {
            GameObject.FindGameObjectWithTag("Cam").GetComponent<RCC_Camera>().ChangeCamera();
            StartCoroutine(CamChanger());
            once = true;
            }
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player" && !once && keyV > 1)
        {
            GameObject.FindGameObjectWithTag("Cam").GetComponent<RCC_Camera>().ChangeCamera();
            StartCoroutine(CamChanger());
            once = true;
        }
    }

    
    public void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Player" && !once)
        {
            if(GameObject.FindGameObjectWithTag("Cam") != null)
            {
            GameObject.FindGameObjectWithTag("Cam").GetComponent<RCC_Camera>().ChangeCamera();
            StartCoroutine(CamChanger());
            once = true;
            }
        }
    }

    IEnumerator CamChanger()
    {
        yield return new WaitForSeconds(1);
        GameObject.FindGameObjectWithTag("Cam").GetComponent<RCC_Camera>().ChangeCamera();
    }


}

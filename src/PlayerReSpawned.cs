/*
 * Handles the player's death and respawn, and shows the death count on a health bar. Another
 * script sets the static respwanValue above zero. Two seconds later Update adds 0.4 to endvalue,
 * shows the black panel and runs SpawnObj. SpawnObj replaces the Player object with a new prefab
 * at pPos, turned by vpos. The once flag limits each death to one respawn until SpawnObj clears
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerReSpawned : MonoBehaviour
{
    /// <summary>
    /// Static, so other scripts can flag a death without holding a reference; any value above zero
    /// starts the respawn sequence.
    /// </summary>
    public static int respwanValue;
    public float endvalue;
    public Image damageHealthBar;
    public GameObject blackPanel;
    bool once;
    public GameObject playerReSpawnPrefab;
    public Vector3 pPos;
    public float vpos;
    float timer;
    bool keepHudOff;
    // Start is called before the first frame update
    void Start()
    {
        respwanValue = 0;
        blackPanel.SetActive(false);
        once = false;
        endvalue = 0;
        timer = 0;
        keepHudOff = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(keepHudOff)
        {
            // Keeps the HUD off every frame while keepHudOff is set, which lasts 5 seconds after
            // HudOff starts.
            GameObject.FindGameObjectWithTag("HudSystem").GetComponent<bl_HudManager>().enabled = false;
        }
        if(respwanValue>0)
        {
            if(!once)
            {
            StartCoroutine(HudOff());
            timer +=Time.deltaTime;
            if(timer>2)
            {
            // Each death adds 0.4. Deaths one and two give 0.4 and 0.8 and respawn the player. The
            // third gives 1.2, skips the respawn and loads scene 7 below.
            endvalue += 0.4f;
             if(endvalue < 1)
             {
            blackPanel.SetActive(true);
             StartCoroutine(SpawnObj());
             }
                once = true;
             }

            }
            else
            {
                // While a respawn is running, the delay counter stays at zero, so the next death
                // waits a full two seconds.
                timer = 0;
            }
           
        }
        damageHealthBar.fillAmount = endvalue;
        if(endvalue >=1)
        {
            SceneManager.LoadScene(7);
        }
        
    }

    IEnumerator SpawnObj()
    {
        Destroy(GameObject.FindGameObjectWithTag("Player"),1);
        yield return new WaitForSeconds(1);
        Instantiate(playerReSpawnPrefab, pPos, Quaternion.AngleAxis(vpos, Vector3.up));
        blackPanel.SetActive(false);
        GameObject.FindGameObjectWithTag("Cam").GetComponent<RCC_Camera>().enabled = true;
        // Cleared here so Update does not start another respawn for the same death.
        respwanValue = 0;
        GameObject.FindGameObjectWithTag("HudSystem").GetComponent<bl_HudManager>().enabled = true;
        once = false;

    }
    IEnumerator SpawnObjReset()
    {
       
        yield return new WaitForSeconds(1);
        Instantiate(playerReSpawnPrefab, pPos, Quaternion.AngleAxis(vpos, Vector3.up));
        blackPanel.SetActive(false);
        GameObject.FindGameObjectWithTag("Cam").GetComponent<RCC_Camera>().enabled = true;
        respwanValue = 0;
        once = false;

    }
    IEnumerator HudOff()
    {
        keepHudOff = true;
        yield return new WaitForSeconds(5);
        keepHudOff = false;
        GameObject.FindGameObjectWithTag("HudSystem").GetComponent<bl_HudManager>().enabled = true;
    }

    public void ResetPlayer()
    {
        // Does nothing if a respawn is already running, so repeated calls spawn only one prefab;
        // unlike a death, it adds nothing to endvalue.
        if(!once)
        {
            Destroy(GameObject.FindGameObjectWithTag("Player"));
            StartCoroutine(SpawnObjReset());
            once = true;
        }
        
    }
}

using UnityEngine;

public class AudioTruck : MonoBehaviour
{

    public static int audioT;
    
    AudioSource audioSource;

    // Start is called before the first frame update
    void Start()
    {
        audioT = 0;
        audioSource = GetComponent<AudioSource>();
        audioSource.enabled = false;
        
    }

    // Update is called once per frame
    void Update()
    {
       // Other code must set audioT above zero every frame to keep the sound on, because it is
       // cleared straight after.
       if(audioT>0)
        {
            audioSource.enabled = true;
            audioT = 0;
        }
        else
        {
            audioSource.enabled = false;
        }


    }
}

using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdCall : MonoBehaviour
{
    public string gameID = "YOUR_GAME_ID";

    // Start is called before the first frame update
    void Start()
    {
        if (Advertisement.isSupported)
            {
                // The second argument turns on test mode. ShowAd does nothing until initialization
                // completes.
                Advertisement.Initialize(gameID, true);
            }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ShowAd()
    {
        if (Advertisement.isInitialized)
            {
                Advertisement.Show();
            }
    }
}

using UnityEngine;

public class WayEffectedPlayer : MonoBehaviour
{
    bool once;
    public float angleWay;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Stores this zone's position and angleWay as the next respawn point and yaw. The
            // RespawnPos object needs a PlayerReSpawned component.
            GameObject.FindGameObjectWithTag("RespawnPos").GetComponent<PlayerReSpawned>().pPos = transform.position;
            GameObject.FindGameObjectWithTag("RespawnPos").GetComponent<PlayerReSpawned>().vpos = angleWay;
        }
    }

}

using UnityEngine;

public class DestroyInSecond : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Player")
        {
            // The object disappears two seconds after the player touches it.
            Destroy(gameObject, 2f);
        }
        
    }
}

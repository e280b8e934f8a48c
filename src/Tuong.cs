/*
 * Switches this object's BoxCollider2D between pass-through trigger and solid, driven by contact
 * with objects tagged "player".
 */
using UnityEngine;
using UnityEngine.UI;

public class Tuong : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
        
        // Starts passable, so a player's first contact arrives as a trigger event.
        GetComponent<BoxCollider2D>().isTrigger = true;
    }

    // Update is called once per frame
    private void Update()
    {
   

    }
    void OnTriggerEnter2D(Collider2D other)
    {
        
        if (other.gameObject.tag == "player")
        {
            // Now solid, so leaving is reported through OnCollisionExit2D, not a trigger exit.
            GetComponent<BoxCollider2D>().isTrigger = false;
           
        }
    }
    void OnCollisionExit2D(Collision2D coll)
    {
 
        if (coll.gameObject.tag == "player")
        {
            GetComponent<BoxCollider2D>().isTrigger = true;
        }
    }
}

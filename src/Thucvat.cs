/*
 * Toggles the patrol of the first child's EmnemyThucvat. While the player is inside this trigger,
 * isstop is false, so the child stops turning back at min.
 */
using UnityEngine;

public class Thucvat : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag=="player")
        {
            transform.GetChild(0).gameObject.GetComponent<EmnemyThucvat>().isstop = false;
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "player")
        {
            transform.GetChild(0).gameObject.GetComponent<EmnemyThucvat>().isstop = true;
        }
    }
}

/*
 * Platform that rises at speed units per second, jumps back to thangduoi on reaching a "thangtren"
 * trigger, and carries the player standing on it.
 */
using UnityEngine;

public class Thangcuon : MonoBehaviour
{
    public float speed;
    public Transform thangduoi;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        // Called in FixedUpdate, Time.deltaTime gives the fixed step, so speed stays per second.
        transform.Translate(Vector3.up*speed*Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.tag=="thangtren")
        {
            // This reset makes the platform loop between the top trigger and thangduoi.
            transform.position=thangduoi.position;
        }
    }
    private void OnCollisionEnter2D(Collision2D coll) {
        if (coll.gameObject.tag=="player")
        {
            // Only a player whose centre is above the platform's centre is parented, so side or
            // underside hits do not carry it.
            if (coll.gameObject.transform.position.y>transform.position.y)
            {
                coll.gameObject.transform.parent=transform;
            }
        }
    }
    private void OnCollisionExit2D(Collision2D coll) {
        if (coll.gameObject.tag=="player")
        {
            // Unparenting on exit stops the platform dragging the player after they leave it.
            coll.gameObject.transform.parent=null;
        }
    }
}

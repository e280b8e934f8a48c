/*
 * Drives a walking enemy sideways at moveVelocity while ismove holds, keeping its vertical
 * velocity so gravity still acts. A collision with an "ocsenphahuy" object whose
 * PlusOcsen.isocsenphahuy is set knocks it out, while a collision from beside or above turns it
 * around; PlusEmnemy1 also calls Stopmove.
 */
using UnityEngine;
public class Emnemy2boxcheck : MonoBehaviour
{
    public float speed;
    public float moveVelocity;
    public bool ismove;
    void Start()
    {
        ismove = true;
        moveVelocity = speed;
    }
    public void Stopmove()
    {
        ismove = false;
        GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
    }
    void Update()
    {
        // Update rewrites the velocity every frame, so Stopmove clears ismove first; otherwise the
        // (2, 4) knock-out push set right after it would be overwritten on the next frame.
        if (ismove)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(moveVelocity, GetComponent<Rigidbody2D>().velocity.y);
        }
    }
    private void OnCollisionEnter2D(Collision2D coll)
    {
        if(coll.gameObject.tag == "ocsenphahuy")
        {
            if(coll.gameObject.GetComponent<PlusOcsen>().isocsenphahuy)
            {
                Stopmove();
                gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(2, 4);
                transform.rotation = Quaternion.Euler(0, 0, 180);
                gameObject.GetComponent<CircleCollider2D>().enabled = false;
                Destroy(gameObject, 2f);
            }
        }
        else
        {
            Vector3 vector = transform.localScale;
            // The other body must sit no lower than 0.1 below this one. For example, with speed 3
            // and a hit from the left at equal height, moveVelocity becomes -3 and scale x becomes
            // 1.
            if (coll.gameObject.transform.position.x < transform.position.x)
            {
                if (coll.gameObject.transform.position.y > transform.position.y - 0.1f)
                {
                    vector.x = 1;
                    moveVelocity = -speed;
                    transform.localScale = vector;
                }
            }
            if (coll.gameObject.transform.position.x > transform.position.x)
            {
                if (coll.gameObject.transform.position.y > transform.position.y - 0.1f)
                {
                    vector.x = -1;
                    moveVelocity = speed;
                    transform.localScale = vector;
                }
            }
        }       
    }      
}

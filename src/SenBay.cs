/*
 * Flying enemy that, when hit by an object tagged "bullet", removes itself and spawns ThaytheOcSen
 * just below the bullet.
 */
using UnityEngine;

public class SenBay : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject ThaytheOcSen;
    void Start()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D coll) {
        if (coll.gameObject.tag=="bullet")
        {
            gameObject.GetComponent<Rigidbody2D>().velocity=new Vector2(0,8);
           Destroy(gameObject);
           // Destroy takes effect at frame end, so this spawn still runs; placement follows the
           // bullet, 0.2 units lower.
           Instantiate(ThaytheOcSen,new Vector3(coll.gameObject.transform.position.x,coll.gameObject.transform.position.y-0.2f,coll.gameObject.transform.position.z),Quaternion.identity);
        }
    }
}

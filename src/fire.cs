/*
 * Projectile that removes itself timedie seconds after spawning, or at once when it hits an object
 * with one of the listed tags.
 */
using UnityEngine;

public class fire : MonoBehaviour
{
    public GameObject exploson;
    public Vector2 velocity;
    public float timedie;
    void Start()
    {
        // Timed removal, so a projectile that never hits a listed tag still disappears.
        Destroy(gameObject, timedie);
    }
    void Update()
    {
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        // Tags are compared exactly; any other tag leaves the projectile alive.
        if (col.gameObject.tag == "player" || col.gameObject.tag == "ongnuoc" || col.gameObject.tag == "tuong" ||
          col.gameObject.tag == "gachup" || col.gameObject.tag == "Sat" || col.gameObject.tag == "gachxanh"
          || col.gameObject.tag == "senbay")
        {
            Destroy(gameObject);
        }
    }
    void Explode()
    {
    }
}

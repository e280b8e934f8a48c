/*
 * Fires a projectile when Touch is called, if the player state allows it, then blocks further
 * shots for cooldown seconds. Touch plays the shot animation and sound, starts the CanShoot
 * coroutine that clears and later restores canShoot, and spawns the projectile at Point.
 * Horizontal speed is flipped when the shooter is rotated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shoot : MonoBehaviour
{
    public GameObject projectile;
    public Vector2 velocity;
    public float cooldown;
    public Transform Point;
    public bool canShoot = true;
    // Use this for initialization
    void Start()
    {

    }
    public Vector2 offset = new Vector2(0.4f, 0.1f);

    /// <summary>
    /// Acts only when ControlPlayer.intance.hoavaplayer1 equals 1, canShoot is true and isdungban
    /// is true; otherwise a tap does nothing.
    /// </summary>
    public void Touch()
    {
        if (ControlPlayer.intance.hoavaplayer1==1)
        {
            if (canShoot && ControlPlayer.intance.isdungban)
            {
                // Needs a second child carrying an Animator with an "isgun" trigger.
                gameObject.transform.GetChild(1).gameObject.GetComponent<Animator>().SetTrigger("isgun");
                Quanlyamthanh.instance.bullet.Play();
                // Starting the cooldown here clears canShoot at once, so with cooldown 0.5 any tap
                // within the next half second is ignored.
                StartCoroutine("CanShoot");
                GameObject FireBall = Instantiate(projectile, Point.position, Quaternion.identity);
                // The quaternion's y part is 0 when the shooter is not turned about Y; a 180
                // degree turn gives 1, so the shot goes left with velocity.x negated.
                if (transform.rotation.y == 0)
                {
                    FireBall.GetComponent<Rigidbody2D>().velocity = new Vector2(velocity.x, velocity.y);
                }
                else
                {
                    FireBall.GetComponent<Rigidbody2D>().velocity = new Vector2(-velocity.x, velocity.y);
                }
            }
        }
    }
    private void Update()
    {

    }
    /// <summary>
    /// Keeps canShoot false for cooldown seconds, then sets it back to true.
    /// </summary>
    IEnumerator CanShoot()
    {
        canShoot = false;
        yield return new WaitForSeconds(cooldown);
        canShoot = true;
    }
}

/*
 * Handles the hits of a stompable enemy whose mover is MoveEmnemy1 when tagged "os" and
 * Emnemy2boxcheck otherwise. An active "ocsenphahuy" object, a bullet, or a player while battu is
 * off knocks it out. The knock-out is a shared sequence of Stopmove, an upward push, a flip, and a
 * delayed Destroy. With battu on, a player landing from above kills it and a big player touching
 * from the side loses the game. A small player is shrunk, and DelayTohoanho meanwhile makes this
 * enemy a gravity-free trigger so the player can pass through.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class PlusEmnemy1 : MonoBehaviour
{
    private Animator anim;
    /// <summary>
    /// Set by Delaybinosechet 0.3 s after this enemy hurts a small player; until then
    /// OnCollisionStay2D does nothing.
    /// </summary>
    bool isdabinho;
    /// <summary>
    /// Cleared for the length of DelayTohoanho so player collisions during that time are ignored.
    /// </summary>
    public bool isnotdie=true;
    /// <summary>
    /// Cleared once this enemy is stomped, so a big player touching it in the 0.5 s before Delay
    /// destroys it does not lose.
    /// </summary>
    bool isdestroy = true;
    public bool ismove = true;
    /// <summary>
    /// Lets only the first stomp bounce the player upward; later contacts before destruction give
    /// no bounce.
    /// </summary>
    bool nhay1lan=true;
    void Start()
    {
        anim = GetComponent<Animator>();
        isnotdie = true;
    }

    void Update()
    {

    }   
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "ongnuoc" || other.gameObject.tag == "gachup" || other.gameObject.tag== "Sat")
        {
            // Touching an object with one of these tags makes this enemy's collider solid,
            // including while DelayTohoanho has it set as a trigger.
            gameObject.GetComponent<CircleCollider2D>().isTrigger = false;
        }
        if (other.gameObject.tag == "boxplayer")
        {
            // The knock-out sequence stops the mover, pushes up and right at (2, 4), and flips the
            // enemy upside down. It then disables the collider so nothing stops its fall and
            // destroys it after 2 s.
            if (gameObject.tag == "e2")
            {
                gameObject.GetComponent<Emnemy2boxcheck>().Stopmove();
                gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(2, 4);
                transform.rotation = Quaternion.Euler(0, 0, 180);
                gameObject.GetComponent<CircleCollider2D>().enabled = false;
                Destroy(gameObject, 2f);
            }
            else
            {
                gameObject.GetComponent<MoveEmnemy1>().Stopmove();
                gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(2, 4);
                transform.rotation = Quaternion.Euler(0, 0, 180);
                gameObject.GetComponent<CircleCollider2D>().enabled = false;
                Destroy(gameObject, 2f);
            }            
        }
    }
    private void OnCollisionStay2D(Collision2D coll)
    {
        // Only once isdabinho is set does lasting contact with the player end the game, and this
        // path leaves "mang" unchanged.
        if (isdabinho)
        {
            if (coll.gameObject.tag == "player")
            {
                Groud.ismovegroud = false;
                Quanlyamthanh.instance.mfxbackgroud.Stop();
                Quanlyamthanh.instance.PlayerGameover.Play();
                MenuGamanager.instance.GameOver();
                coll.gameObject.GetComponent<ControlPlayer>().ismove = false;
                coll.gameObject.GetComponent<ControlPlayer>().isplay = false;
                // rotation.y is the quaternion's y component: 0 sends the player left at x -2,
                // anything else sends it right at x +2.
                if (coll.transform.rotation.y == 0)
                {
                    coll.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(-2, 8);
                }
                else
                {
                    coll.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(2, 8);
                }
                coll.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                coll.gameObject.GetComponent<CircleCollider2D>().enabled = false;
            }
        }       
    }
    /// <summary>
    /// Leaves the enemy hanging in place with no collisions by turning the collider off and setting
    /// gravity scale to 0.
    /// </summary>
    public void TatBox()
    {
        GetComponent<CircleCollider2D>().enabled = false;
        GetComponent<Rigidbody2D>().gravityScale = 0;
    }
    private void OnCollisionEnter2D(Collision2D coll)
    {

        if (coll.gameObject.tag == "ocsenphahuy")
        {
            if (coll.gameObject.GetComponent<PlusOcsen>().isocsenphahuy)
            {
                if (gameObject.tag == "os")
                {
                    gameObject.GetComponent<MoveEmnemy1>().Stopmove();
                }
                else
                {
                    gameObject.GetComponent<Emnemy2boxcheck>().Stopmove();
                }
                gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(2, 4);
                transform.rotation = Quaternion.Euler(0, 0, 180);
                gameObject.GetComponent<CircleCollider2D>().enabled = false;
                Destroy(gameObject, 2f);
            }
        }
        
        // The bullet is destroyed on contact, then this enemy runs the same knock-out sequence.
        if (coll.gameObject.tag == "bullet")
        {
            Destroy(coll.gameObject);
            if (gameObject.tag == "os")
            {
                gameObject.GetComponent<MoveEmnemy1>().Stopmove();
            }
            else
            {
                gameObject.GetComponent<Emnemy2boxcheck>().Stopmove();
            }
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(2, 4);
            transform.rotation = Quaternion.Euler(0, 0, 180);
            gameObject.GetComponent<CircleCollider2D>().enabled = false;
            Destroy(gameObject, 2f);
        }
        if (coll.gameObject.tag == "player" && isnotdie)
        {
            if (ControlPlayer.intance.battu)
            {
                // Counts as a stomp only when the player is more than 0.2 above this enemy. With
                // the enemy at y 1.0, a player at 1.3 stomps it, while a player at 1.1 goes on to
                // the side-hit branches.
                if (transform.position.y + 0.2f < coll.gameObject.transform.position.y)
                {
                    Quanlyamthanh.instance.DestroyEmnemy.Play();
                    // Delay destroys the enemy 0.5 s later while the Emnemy1 animation plays. The
                    // mover's speed and moveVelocity are zeroed below for that time.
                    StartCoroutine("Delay");
                    anim.SetInteger("Emnemy1", 1);
                    if (nhay1lan == true)
                    {
                        coll.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 6);
                    }
                    nhay1lan = false;
                    if (gameObject.tag == "os")
                    {
                        GetComponent<MoveEmnemy1>().moveVelocity = 0;
                        GetComponent<MoveEmnemy1>().speed = 0;
                    }
                    else
                    {
                        GetComponent<Emnemy2boxcheck>().moveVelocity = 0;
                        GetComponent<Emnemy2boxcheck>().speed = 0;
                    }
                    isdestroy = false;
                    ismove = false;
                }

                else if (coll.gameObject.GetComponent<ControlPlayer>().isbig == true)
                {
                    if (isdestroy)
                    {
                        // A side touch on a big player takes one from the saved "mang" value and
                        // runs the game-over sequence, unless a stomp has already cleared
                        // isdestroy.
                        PlayerPrefs.SetFloat("mang", PlayerPrefs.GetFloat("mang") - 1);
                        PlayerPrefs.Save();
                        ManagerInt.instance.isdonghodung = false;
                        ControlPlayer.intance.Panel1.SetActive(false);
                        ControlPlayer.intance.Panel2.SetActive(false);
                        Groud.ismovegroud = false;
                        Quanlyamthanh.instance.mfxbackgroud.Stop();
                        Quanlyamthanh.instance.PlayerGameover.Play();
                        MenuGamanager.instance.GameOver();
                        coll.gameObject.GetComponent<ControlPlayer>().ismove = false;
                        coll.gameObject.GetComponent<ControlPlayer>().isplay = false;
                        if (coll.transform.rotation.y == 0)
                        {
                            coll.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(-2, 8);
                        }
                        else
                        {
                            coll.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(2, 8);
                        }
                        coll.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        coll.gameObject.GetComponent<CircleCollider2D>().enabled = false;
                    }
                }
                else if (coll.gameObject.GetComponent<ControlPlayer>().isbig == false)
                {
                    // For a small player, isdabinho is armed after 0.3 s and Chuyenlaiplayer1
                    // switches the player back. DelayTohoanho then runs the pass-through flicker.
                    StartCoroutine("Delaybinosechet");
                    Quanlyamthanh.instance.Playerdie1.Play();
                    ControlPlayer.intance.Chuyenlaiplayer1();
                    StartCoroutine(DelayTohoanho(coll.gameObject));
                }
            }
            else
            {
                // Without battu, any player contact knocks this enemy out instead of hurting the
                // player.
                if (gameObject.tag == "os")
                {
                    gameObject.GetComponent<MoveEmnemy1>().Stopmove();
                }
                else
                {
                    gameObject.GetComponent<Emnemy2boxcheck>().Stopmove();
                }
                gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(2, 4);
                transform.rotation = Quaternion.Euler(0, 0, 180);
                gameObject.GetComponent<CircleCollider2D>().enabled = false;
                Destroy(gameObject, 2f);
            }
        }
    }
    IEnumerator Delaybinosechet()
    {
        yield return new WaitForSeconds(0.3f);
        isdabinho = true;
    }
    IEnumerator Delay()
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }
    IEnumerator DelayTohoanho(GameObject obj)
    {
        // For about 0.6 s this enemy has no gravity and a trigger collider, so the player passes
        // through. The flicker is three 0.2 s cycles of alpha 0.4 and 0.5 on the player's child
        // sprite picked by hoavaplayer1. Afterwards the collider turns solid and gravity is set to
        // 3.
        isnotdie = false;
        gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
        gameObject.GetComponent<CircleCollider2D>().isTrigger = true;
        obj.GetComponent<ControlPlayer>().Smaill();
        Color nhapnhay = obj.transform.GetChild(ControlPlayer.intance.hoavaplayer1).gameObject.GetComponent<SpriteRenderer>().color;
        for (int i = 0; i < 3; i++)
        {
            nhapnhay.a = 0.4f;
            obj.transform.GetChild(ControlPlayer.intance.hoavaplayer1).gameObject.GetComponent<SpriteRenderer>().color = nhapnhay;
            yield return new WaitForSeconds(0.1f);
            nhapnhay.a = 0.5f;
            obj.transform.GetChild(ControlPlayer.intance.hoavaplayer1).gameObject.GetComponent<SpriteRenderer>().color = nhapnhay;
            yield return new WaitForSeconds(0.1f);
        }
        nhapnhay.a = 1f;
        obj.transform.GetChild(ControlPlayer.intance.hoavaplayer1).gameObject.GetComponent<SpriteRenderer>().color = nhapnhay;
        gameObject.GetComponent<CircleCollider2D>().isTrigger = false;
        gameObject.GetComponent<Rigidbody2D>().gravityScale = 3;
        isnotdie = true;
    }
}

/*
 * Runs a shell-like enemy with two phases, and exposes isocsenphahuy for other enemies to read.
 * While resting, a stomp halts it and clears ischetlan2. The next player contact launches it at
 * speed 5 away from the player and sets isocsenphahuy, so Emnemy2boxcheck, PlusEmnemy1 and other
 * PlusOcsen objects that touch it are knocked out. Once it is moving, a stomp knocks it out and a
 * side hit costs a big player one "mang". Bullets, "destroy" objects, an active shell, or any
 * player contact without battu remove it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class PlusOcsen : MonoBehaviour
{
    /// <summary>
    /// Reassigned by each PlusOcsen's Start, so it points at whichever one started last.
    /// </summary>
    public static PlusOcsen instance;
    /// <summary>
    /// Set when the shell is kicked; other enemies read it on collision to decide whether this
    /// object knocks them out.
    /// </summary>
    public bool isocsenphahuy;
    private Animator anim;
    public bool tren;
    /// <summary>
    /// True while a player hit counts as a normal hit. It is false after the first stomp, when any
    /// contact kicks the shell instead.
    /// </summary>
    public bool ischetlan2=true;
    bool isdestroy = true;
    public bool ismove = true;
    /// <summary>
    /// True until the first kick. Afterwards a stomp knocks the shell out, and a side hit on a big
    /// player also takes one "mang".
    /// </summary>
    bool vachamlanhaidestroyocsen=true;
    /// <summary>
    /// Cleared during DelayTohoanho so player contacts during that time are ignored.
    /// </summary>
    bool isnotdie=true;
    void Start()
    {
        instance = this;
        anim = GetComponent<Animator>();
        tren = false;
        ischetlan2 = true;
    }
    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "ocsenphahuy")
        {
            if (coll.gameObject.GetComponent<PlusOcsen>().isocsenphahuy)
            {
                // Another active shell knocks this one out with the shared sequence: Stopmove,
                // push (2, 4), flip, collider off, and destroy after 2 s.
                gameObject.GetComponent<MoveEmnemy1>().Stopmove();
                gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(2, 4);
                transform.rotation = Quaternion.Euler(0, 0, 180);
                gameObject.GetComponent<CircleCollider2D>().enabled = false;
                Destroy(gameObject, 2f);
            }
        }
        if (coll.gameObject.tag == "destroy")
        {
            Destroy(gameObject);
        }
        if(coll.gameObject.tag == "bullet")
        {
            Destroy(coll.gameObject);
            gameObject.GetComponent<MoveEmnemy1>().Stopmove();
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(2, 4);
            transform.rotation = Quaternion.Euler(0, 0, 180);
            gameObject.GetComponent<CircleCollider2D>().enabled = false;
            Destroy(gameObject, 2f);
        }
        if (coll.gameObject.tag == "player" && isnotdie)
        {
            if (ControlPlayer.intance.battu)
            {   
                // The stomp test needs the player more than 0.2 above the shell, for example with
                // the shell at y 0 and the player at 0.3.
                if (transform.position.y + 0.2f < coll.gameObject.transform.position.y )
                {
                    if (ischetlan2)
                    {
                        if (vachamlanhaidestroyocsen)
                        {
                            // On the first stomp the shell stops with speed and moveVelocity 0 and
                            // the player bounces at (0, 6). ischetlan2 is then cleared so the next
                            // touch kicks the shell.
                            Quanlyamthanh.instance.DestroyEmnemy.Play();
                            anim.SetInteger("Emnemy2", 1);
                            coll.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 6);
                            GetComponent<MoveEmnemy1>().moveVelocity = 0;
                            GetComponent<MoveEmnemy1>().speed = 0;
                            isdestroy = false;
                            ismove = false;
                            ischetlan2 = false;
                        }
                        else
                        {
                            // A stomp on a shell that has already been kicked knocks it out.
                            gameObject.GetComponent<MoveEmnemy1>().Stopmove();
                            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(2, 4);
                            transform.rotation = Quaternion.Euler(0, 0, 180);
                            gameObject.GetComponent<CircleCollider2D>().enabled = false;
                            Destroy(gameObject, 2f);
                        }
                    }
                    else
                    {
                        // Kicks the shell away from the player: a player at larger x gives -5, a
                        // player to the left or level gives +5. The same block runs in each branch
                        // where ischetlan2 is false.
                        if (coll.transform.position.x > gameObject.transform.position.x)
                        {
                            GetComponent<MoveEmnemy1>().moveVelocity = -5;
                            GetComponent<MoveEmnemy1>().speed = -5;
                        }
                        else
                        {
                            GetComponent<MoveEmnemy1>().moveVelocity = 5;
                            GetComponent<MoveEmnemy1>().speed = 5;
                        }
                        vachamlanhaidestroyocsen = false;
                        // Delayio restores ischetlan2 after 0.1 s. Until then, further contacts
                        // repeat this kick branch rather than hurting the player.
                        StartCoroutine(Delayio());
                        isocsenphahuy = true;
                    }
                }

                else if (coll.gameObject.GetComponent<ControlPlayer>().isbig)
                {
                    if (ischetlan2)
                    {
                        if (vachamlanhaidestroyocsen)
                        {
                            // Reached only before any kick, where a big player hit from the side
                            // loses the game without changing "mang".
                            if (isdestroy)
                            {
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
                        else
                        {
                            // Once the shell has been kicked, the same side hit also takes one
                            // from the saved "mang" value.
                            PlayerPrefs.SetFloat("mang", PlayerPrefs.GetFloat("mang") - 1);
                            PlayerPrefs.Save();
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
                    else
                    {
                        if (coll.transform.position.x > gameObject.transform.position.x)
                        {
                            GetComponent<MoveEmnemy1>().moveVelocity = -5;
                            GetComponent<MoveEmnemy1>().speed = -5;
                        }
                        else
                        {
                            GetComponent<MoveEmnemy1>().moveVelocity = 5;
                            GetComponent<MoveEmnemy1>().speed = 5;
                        }
                        vachamlanhaidestroyocsen = false;
                        StartCoroutine(Delayio());
                        isocsenphahuy = true;
                    }
                }
                else if (coll.gameObject.GetComponent<ControlPlayer>().isbig == false)
                {
                    // A resting or moving shell shrinks a small player, while a stopped shell is
                    // kicked instead.
                    if (ischetlan2)
                    {
                        Quanlyamthanh.instance.Playerdie1.Play();
                        StartCoroutine(DelayTohoanho(coll.gameObject));
                        ControlPlayer.intance.Chuyenlaiplayer1();
                    }
                    else
                    {
                        if (coll.transform.position.x > gameObject.transform.position.x)
                        {
                            GetComponent<MoveEmnemy1>().moveVelocity = -5;
                            GetComponent<MoveEmnemy1>().speed = -5;
                        }
                        else
                        {
                            GetComponent<MoveEmnemy1>().moveVelocity = 5;
                            GetComponent<MoveEmnemy1>().speed = 5;
                        }
                        vachamlanhaidestroyocsen = false;
                        StartCoroutine(Delayio());
                        isocsenphahuy = true;                       
                    }
                }
            }
            else
            {
                // Without battu, any player contact knocks the shell out.
                gameObject.GetComponent<MoveEmnemy1>().Stopmove();
                gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(2, 4);
                transform.rotation = Quaternion.Euler(0, 0, 180);
                gameObject.GetComponent<CircleCollider2D>().enabled = false;
                Destroy(gameObject, 2f);
            }
        }
    }
    IEnumerator Delayio()
    {
        yield return new WaitForSeconds(0.1f);
        ischetlan2 = true;
    }
    IEnumerator Delay()
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }
    IEnumerator DelayTohoanho(GameObject obj)
    {
        // A shorter pass-through than PlusEmnemy1's, with a single 0.2 s flicker. The collider
        // turns solid and gravity returns at 3 before the player's alpha is reset to 1.
        isnotdie = false;
        gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
        gameObject.GetComponent<CircleCollider2D>().isTrigger = true;
        obj.GetComponent<ControlPlayer>().Smaill();
        Color nhapnhay = obj.transform.GetChild(ControlPlayer.intance.hoavaplayer1).gameObject.GetComponent<SpriteRenderer>().color;
        nhapnhay.a = 0.4f;
        obj.transform.GetChild(ControlPlayer.intance.hoavaplayer1).gameObject.GetComponent<SpriteRenderer>().color = nhapnhay;
        yield return new WaitForSeconds(0.1f);
        nhapnhay.a = 0.5f;
        obj.transform.GetChild(ControlPlayer.intance.hoavaplayer1).gameObject.GetComponent<SpriteRenderer>().color = nhapnhay;
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<CircleCollider2D>().isTrigger = false;
        gameObject.GetComponent<Rigidbody2D>().gravityScale = 3;
        nhapnhay.a = 1f;
        obj.transform.GetChild(ControlPlayer.intance.hoavaplayer1).gameObject.GetComponent<SpriteRenderer>().color = nhapnhay;
        isnotdie = true;
    }
}

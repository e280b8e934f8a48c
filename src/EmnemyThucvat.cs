/*
 * Patrols an enemy between the min and max points and reacts to bullets and the player. Update
 * steps toward target, switching to min on reaching max, and back to max at min only while isstop
 * is true. Thucvat clears isstop while the player is inside its trigger, so the enemy rests at
 * min. A player touch ends the game for a big player or shrinks a small one. isnotdie blocks
 * repeat hits while DelayTohoanho runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class EmnemyThucvat : MonoBehaviour
{
    public Transform min;
    public Transform max;
    public Transform target;
    public float speed;
    public bool isstop;
    public bool isnotdie=true;
    void Start()
    {
        target = max;
        isstop = true;
    }
    void Update()
    {
        // MoveTowards never overshoots, so the position lands exactly on the target point and the
        // equality checks below can fire.
        transform.position = Vector2.MoveTowards(transform.position, target.position, speed * Time.deltaTime);

        if (transform.position == max.position)
        {
            target = min;
        }
        if (isstop)
        {
            if (transform.position == min.position)
            {
                target = max;
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "bullet")
        {
            // A bullet hides the sprite by zeroing its alpha and disables the box collider. The
            // object stays in the scene and Update keeps moving it.
            Color mau = gameObject.GetComponent<SpriteRenderer>().color;
            mau.a = 0f;
            gameObject.GetComponent<SpriteRenderer>().color = mau;
            GetComponent<BoxCollider2D>().enabled = false;            
        }
        if (other.gameObject.tag == "player" && isnotdie)
        {
            if (other.gameObject.GetComponent<ControlPlayer>().isbig)
            {
                // Takes one from the saved "mang" value. It then runs the game-over sequence:
                // timer flag, both panels, ground scroll, music, menu, and player control.
                PlayerPrefs.SetFloat("mang", PlayerPrefs.GetFloat("mang") - 1);
                PlayerPrefs.Save();
                ManagerInt.instance.isdonghodung = false;
                ControlPlayer.intance.Panel1.SetActive(false);
                ControlPlayer.intance.Panel2.SetActive(false);
                Groud.ismovegroud = false;
                Quanlyamthanh.instance.mfxbackgroud.Stop();
                Quanlyamthanh.instance.PlayerGameover.Play();
                MenuGamanager.instance.GameOver();
                other.gameObject.GetComponent<ControlPlayer>().ismove = false;
                other.gameObject.GetComponent<ControlPlayer>().isplay = false;                
                // Launches the player back and up, with x -2 when the rotation's y component is 0
                // and x +2 otherwise.
                if (other.transform.rotation.y == 0)
                {
                    other.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(-2, 8);
                }
                else
                {
                    other.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(2, 8);
                }
                other.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                other.gameObject.GetComponent<CircleCollider2D>().enabled = false;
            }
            else if (other.gameObject.GetComponent<ControlPlayer>().isbig == false)
            {
                Quanlyamthanh.instance.Playerdie1.Play();
                ControlPlayer.intance.Chuyenlaiplayer1();
                StartCoroutine(DelayTohoanho(other.gameObject));
            }

        }
    }
    IEnumerator DelayTohoanho(GameObject obj)
    {
        // isnotdie stays false for the whole flicker: three cycles of 0.1 s at alpha 0.4 and 0.1 s
        // at 0.5, about 0.6 s in all. Touches during that time are ignored.
        isnotdie = false;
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
        isnotdie = true;
    }
}

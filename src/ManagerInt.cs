/*
 * The level's counters: coins (Gold), score and the clock. The clock counts down while
 * isdonghodung is true and at 0 the player dies. A coin from a block shows its points and the
 * coins after the same delay as its popup.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ManagerInt : MonoBehaviour
{
    public static ManagerInt instance;
    public int Gold;
    public int Score;
    public float time;
    public bool isdonghodung;
    public Text Goldtext;
    public Text Scoretext;
    public Text Timetext;
    void Start()
    {
        instance = this;
        isdonghodung = true;
        Timetext.text = ((int)time).ToString();
    }
    void Update()
    {
        if (isdonghodung)
        {
            time -= Time.deltaTime;
            if (time <= 0)
            {
                time = 0;
                isdonghodung = false;
                ControlPlayer.intance.OnDie();
            }
            Timetext.text = ((int)time).ToString();
        }
    }
    public void DelayScoreand()
    {
        StartCoroutine(DelayScore());
    }
    public void DelayGoldand()
    {
        StartCoroutine(DelayGold());
    }
    IEnumerator DelayScore()
    {
        yield return new WaitForSeconds(0.2f);
        Score += 200;
        Scoretext.text = Score.ToString();
    }
    IEnumerator DelayGold()
    {
        yield return new WaitForSeconds(0.2f);
        Goldtext.text = Gold.ToString();
    }
}

/*
 * Shows floating score popups above the player. Start treats each child, in hierarchy order, as
 * one popup and keeps them in ScoreText. MoveScore(index) starts a coroutine that waits, shows
 * that popup two units above Player, slides it upward in small steps, then hides it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScoreShow : MonoBehaviour
{
    public static ScoreShow instance;
    public Transform Player;
    public List<GameObject> ScoreText = new List<GameObject>();
    public float scorelaco;
    // Start is called before the first frame update
    void Start()
    {
        // scorelaco is reset to 0 each time this object starts.
        scorelaco = 0;
        instance = this;
        foreach (Transform t in transform)
        {
            ScoreText.Add(t.gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The index must be inside ScoreText, or the coroutine throws when it resumes.
    /// </summary>
    public void MoveScore(int index)
    {
        StartCoroutine(Delay(index));
    }

    IEnumerator Delay(int indexdelay)
    {
        // The short delay lets Player move before the popup is placed.
        yield return new WaitForSeconds(0.2f);
        ScoreText[indexdelay].SetActive(true);
        ScoreText[indexdelay].transform.position = new Vector3(Player.position.x, Player.position.y + 2f, Player.position.z);
        // Popups 2 and 3 rise 25 by 0.01 = 0.25 units over at least 0.75 s; the others rise 0.15
        // units in about 0.15 s, or longer at low frame rates.
        if (indexdelay == 2 || indexdelay == 3)
        {
            for (int i = 0; i < 25; i++)
            {
                yield return new WaitForSeconds(0.03f);
                ScoreText[indexdelay].transform.Translate(0f, 0.01f, 0f);
            }
        }
        else
        {
            for (int i = 0; i < 15; i++)
            {
                yield return new WaitForSeconds(0.01f);
                ScoreText[indexdelay].transform.Translate(0f, 0.01f, 0f);
            }
        }
        // If the same index is started twice, the first coroutine to finish hides the popup while
        // the other may still move it.
        ScoreText[indexdelay].SetActive(false);
    }
}

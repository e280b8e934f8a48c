/*
 * Scrolls Cay and May left at 0.5 and 0.2 units per second once timer passes 3 seconds. This
 * happens only while ControlPlayer.intance.stopgroud and the static ismovegroud both hold; enemies
 * clear ismovegroud on game over.
 */
using UnityEngine;
public class Groud : MonoBehaviour
{
    public float timer;
    public static bool ismovegroud;
    public Transform Cay, May;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if (timer > 3)
        {
            if (ControlPlayer.intance.stopgroud)
            {
                if (ismovegroud == true)
                {
                    Cay.Translate(-0.5f * Time.deltaTime, 0, 0);
                    May.Translate(-0.2f * Time.deltaTime, 0, 0);
                }

            }
        }
    }
}

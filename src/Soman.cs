/*
 * Holds a soman value reachable through a static instance.
 */
using UnityEngine;

public class Soman : MonoBehaviour
{
    public static Soman instance;
    public float soman;
    // Start is called before the first frame update
    void Start()
    {
        instance = this;
    }
}

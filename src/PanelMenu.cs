/*
 * Holds the on-screen Down button, reachable through a static instance; ControlPlayer shows it on
 * a pipe and hides it again.
 */
using UnityEngine;

public class PanelMenu : MonoBehaviour
{
    public static PanelMenu instance;
    public GameObject Down;
    void Start()
    {
        instance = this;
    }
}

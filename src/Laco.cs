/*
 * MovePlayer sets ControlPlayer.intance.dichuyen to true when called.
 */
using UnityEngine;
using UnityEngine.UI;
public class Laco : MonoBehaviour
{
    void Start()
    {
        
    }
    void Update()
    {
        
    }
    public void MovePlayer()
    {
        ControlPlayer.intance.dichuyen = true;
    }
}

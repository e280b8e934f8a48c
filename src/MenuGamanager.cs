/*
 * Shows the game-over and win panels, reachable through a static instance.
 */
using UnityEngine;

public class MenuGamanager : MonoBehaviour
{
    public static MenuGamanager instance;
    public GameObject PanelGameOver;
    public GameObject PanelWin;
    void Start()
    {
        instance = this;
    }
    public void GameOver()
    {
        PanelGameOver.SetActive(true);
    }
    public void WinGame()
    {
        PanelWin.SetActive(true);
    }
}

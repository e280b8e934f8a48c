/*
 * Sets up and persists two volume levels: mfx for the background music source and sfx for every
 * source under the second child. Start stores the static instance, finds the music source, writes
 * default volumes of 1 when none are saved, gathers the effect sources, then plays music and
 * applies the saved levels. The two slider handlers change volumes live and save them to
 * PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Quanlyamthanh : MonoBehaviour
{

    public static Quanlyamthanh instance;
    public AudioSource mfxbackgroud;
    public AudioSource button;
    public AudioSource Jumb;
    public AudioSource AnCoin;
    public AudioSource Vagach;
    public AudioSource Sinhitem;
    public AudioSource Anitem;
    public AudioSource DestroyEmnemy;
    public AudioSource Phagach;
    public AudioSource GachMove;
    public AudioSource Playerdie1;
    public AudioSource PlayerGameover;
    public AudioSource WinMusic;
    public AudioSource Laco;
    public AudioSource bullet;
    public List<AudioSource> audi = new List<AudioSource>();
    // Start is called before the first frame update
    void Start()
    {
        // Other scripts reach the sounds through this static reference, such as Shoot playing
        // bullet.
        instance = this;
        // Overrides any value set in the Inspector with the AudioSource on the first child of the
        // first child.
        mfxbackgroud = transform.GetChild(0).GetChild(0).GetComponent<AudioSource>();
        if (!PlayerPrefs.HasKey("sfx"))
        {
            PlayerPrefs.SetFloat("sfx", 1);
            PlayerPrefs.Save();
        }
        if (!PlayerPrefs.HasKey("mfx"))
        {
            PlayerPrefs.SetFloat("mfx", 1);
            PlayerPrefs.Save();
        }
        // The list has to be filled before SetSoundStart, or no effect source would get the saved
        // volume.
        foreach (Transform ss in transform.GetChild(1))
        {
            audi.Add(ss.GetComponent<AudioSource>());
        }
        mfxbackgroud.Play();
        SetSoundStart();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The named AudioSource fields are not set here; only sources gathered into audi get the sfx
    /// level.
    /// </summary>
    void SetSoundStart()
    {
        mfxbackgroud.volume = PlayerPrefs.GetFloat("mfx");
        for (int i = 0; i < audi.Count; i++)
        {
            audi[i].volume = PlayerPrefs.GetFloat("sfx");
        }
    }
    /// <summary>
    /// Applies the slider value at once and saves it, so the next Start reads it back.
    /// </summary>
    public void SetdataSoundmfx(Slider slider)
    {
        mfxbackgroud.volume = slider.value;
        PlayerPrefs.SetFloat("mfx", slider.value);
        PlayerPrefs.Save();
    }

    public void SetdataSoundsfx(Slider slider)
    {
        for (int i = 0; i < audi.Count; i++)
        {
            audi[i].volume = slider.value;
        }
        PlayerPrefs.SetFloat("sfx", slider.value);
        PlayerPrefs.Save();
    }
}

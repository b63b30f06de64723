/*
 * Plays game sound effects and switches music on or off from the Music preference. Start reads the
 * preference and finds the Sound and Bird objects. Update then keeps the attached AudioSource
 * enabled to match MusicOn, and the Play methods fire one-shot clips taken from Bird.BD.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundSc : MonoBehaviour
{
    public bool MusicOn;
    private FartyBirdSc Bird;
    private AudioSource Audio;
    private AudioSource Sound;
    private AudioSource SoundLoud;
    public virtual void Start()
    {
        // An unset Music key reads as 0, so a first run counts as music on and stores 1. Any value
        // other than 0 or 1 means off.
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            PlayerPrefs.SetInt("Music", 1);
            this.MusicOn = true;
        }
        else if (PlayerPrefs.GetInt("Music") == 1)
        {
            this.MusicOn = true;
        }
        else
        {
            this.MusicOn = false;
        }
        this.Audio = base.transform.GetComponent<AudioSource>();
        this.Sound = GameObject.Find("Sound").GetComponent<AudioSource>();
        this.SoundLoud = GameObject.Find("Sound").GetComponent<AudioSource>();
        this.Bird = GameObject.Find("Bird").GetComponent<FartyBirdSc>();
    }
    public virtual void Update()
    {
        if (this.MusicOn && !this.Audio.enabled)
        {
            this.Audio.enabled = true;
        }
        if (!this.MusicOn && this.Audio.enabled)
        {
            this.Audio.enabled = false;
        }
    }
    public virtual void PlayCoin()
    {
        this.Sound.PlayOneShot(this.Bird.BD.Sounds[0]);
    }
    public virtual void PlayDeath()
    {
        this.Sound.PlayOneShot(this.Bird.BD.Sounds[1]);
    }
    public virtual void PlayWing()
    {
        // Range(0, 4) on integers yields 0 to 3, so the extra random clip plays on 2 or 3, about
        // half the time.
        if (UnityEngine.Random.Range(0, 4) > 1)
        {
            this.Sound.PlayOneShot(this.Bird.BD.FartSounds[UnityEngine.Random.Range(0, this.Bird.BD.FartSounds.Length)]);
        }
        this.Sound.PlayOneShot(this.Bird.BD.Sounds[2]);
    }
    public virtual void PlaySkweek()
    {
        this.Sound.PlayOneShot(this.Bird.BD.Sounds[3]);
    }
}

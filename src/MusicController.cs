/*
 * This keeps a single music player alive across scene loads: the first instance becomes Instance
 * and persists, and any later copy destroys itself. The stored music volume defaults to 0.9 on
 * first run, while sound effects use the separate Volume field.
 */
using UnityEngine;



public class MusicController : MonoBehaviour
{
    public static MusicController Instance { get; private set; }
    public AudioSource Music;
    public AudioSource[] sounds;
    public void PlaySound(int SoundNumber)
    {
        sounds[SoundNumber].volume = Volume;
        sounds[SoundNumber].Play();
    }
    public float Volume;
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            Music.Play();
            if (!PlayerPrefs.HasKey("MusicVolume"))
                PlayerPrefs.SetFloat("MusicVolume", 0.9f);
            SetVolume(PlayerPrefs.GetFloat("MusicVolume"));

        }
        else
        {
            Destroy(gameObject);
        }
    }
    public void SetVolume(float Volume)
    {
        Music.volume = Volume;
    }
}

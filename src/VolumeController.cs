/*
 * Keeps the sound and music volume sliders in step with saved player preferences and the shared
 * MusicController. Start loads each stored level, writing 0.9 first when none is saved, and passes
 * it to the controller and the slider. The two update methods show a slider's value as a rounded
 * percent, apply it and save it at once.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class VolumeController : AccessToGameApplication
{
    public Slider SoundSlider;
    public TextMeshProUGUI SoundText;
    private string SoundTextToDisplay;

    public Slider MusicSlider;
    public TextMeshProUGUI MusicText;
    private string MusicTextToDisplay;

    private void Start()
    {
        if (!PlayerPrefs.HasKey("Volume"))
        {
            PlayerPrefs.SetFloat("Volume", 0.9f);
        }
        MusicController.Instance.Volume = PlayerPrefs.GetFloat("Volume");
        SoundTextToDisplay = Mathf.Round(SoundSlider.value * 100) + "%";
        SoundSlider.value = PlayerPrefs.GetFloat("Volume");
        SoundText.text = SoundTextToDisplay;

        if (!PlayerPrefs.HasKey("MusicVolume"))
        {
            PlayerPrefs.SetFloat("MusicVolume", 0.9f);
        }
        MusicController.Instance.SetVolume(PlayerPrefs.GetFloat("MusicVolume"));
        MusicTextToDisplay = Mathf.Round(MusicSlider.value * 100) + "%";
        MusicSlider.value = PlayerPrefs.GetFloat("MusicVolume");
        MusicText.text = MusicTextToDisplay;
    }

    public void UpdateVolume()
    {
        // Rounded percent: a value of 0.456 shows as 46%.
        SoundTextToDisplay = Mathf.Round(SoundSlider.value * 100) + "%";
        SoundText.text = SoundTextToDisplay;

        // Sound volume is set through a field, while music volume below goes through SetVolume.
        MusicController.Instance.Volume = SoundSlider.value;

        PlayerPrefs.SetFloat("Volume", SoundSlider.value);
        PlayerPrefs.Save();

        // Plays sound 0 at the new volume as feedback.
        MusicController.Instance.PlaySound(0);
    }

    public void UpdateMusicVolume()
    {
        MusicTextToDisplay = Mathf.Round(MusicSlider.value * 100) + "%";
        MusicText.text = MusicTextToDisplay;

        MusicController.Instance.SetVolume(MusicSlider.value);

        PlayerPrefs.SetFloat("MusicVolume", MusicSlider.value);
        PlayerPrefs.Save();
    }
}

/*
 * Keeps a master volume in PlayerPrefs. Start puts the slider back where it was saved, and
 * MusicVolume sends each new volume to the mixer's GameVolume parameter and saves it.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour
{
    public AudioMixer audioMixer;

    public Slider volSlider;
    public float sliderValue;
    public float getSlider;
    public float getVolume;

    public void Start()
    {
        getSlider = PlayerPrefs.GetFloat("slider");
        volSlider.value = getSlider;
        getVolume = PlayerPrefs.GetFloat("MasterVolume");
    }

    public void MusicVolume(float volume)
    {
        // The saved slider position is read from the slider itself rather than from the volume
        // argument, so the two saved keys can differ.
        sliderValue = volSlider.value;
        audioMixer.SetFloat("GameVolume", volume);

        PlayerPrefs.SetFloat("MasterVolume", volume);

        setSlider();
    }
    public void setSlider()
    {
        PlayerPrefs.SetFloat("slider", sliderValue);
    }
}

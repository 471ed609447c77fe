using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class SFXAudio : MonoBehaviour
{
    //this referes to Mixer Audio file
    public AudioMixer SFXMixer;

    public Slider volSliderSFX;
    public float sliderValueSFX;
    public float getSliderSFX;
    public float getVolume;
    // Start is called before the first frame update
    void Start()
    {
        // Restores the last saved slider position, or 0 if none was saved.
        getSliderSFX = PlayerPrefs.GetFloat("sliderSFX");
        volSliderSFX.value = getSliderSFX;
        getVolume = PlayerPrefs.GetFloat("MasterVolumeSFX");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Slider callback that applies the value to the mixer and stores it with the slider position.
    /// </summary>
    public void MusicVolume(float volume)
        {
            sliderValueSFX = volSliderSFX.value;
            SFXMixer.SetFloat("SFXEffect", volume);

            PlayerPrefs.SetFloat("MasterVolumeSFX", volume);

            setSlider();
        }
        public void setSlider()
        {
            PlayerPrefs.SetFloat("sliderSFX", sliderValueSFX);
        }
}

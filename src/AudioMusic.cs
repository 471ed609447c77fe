using UnityEngine;
using UnityEngine.Audio;
public class AudioMusic : MonoBehaviour
{
    public AudioMixer audioMixer;
    public float getVolume;
    // Start is called before the first frame update
    void Start()
    {
        // Reads the level AudioManager saves; before anything is saved GetFloat returns 0.
        getVolume = PlayerPrefs.GetFloat("MasterVolume");
        audioMixer.SetFloat("GameVolume", getVolume);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

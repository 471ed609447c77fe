using UnityEngine;
using UnityEngine.Audio;
public class SFXManager : MonoBehaviour
{
    // reference of the clickSFX sound
    public AudioMixer audioMixer;
    public GameObject clickSFX;

    public float getVolume;
    // Start is called before the first frame update

    void Start()
    {
        // Applies the saved music level, 0 if never saved, on scene start.
        getVolume = PlayerPrefs.GetFloat("MasterVolume");
        audioMixer.SetFloat("GameVolume", getVolume);
    }
    void Update()
    {

    }
    public void PlayClick()
    {
        // clickSFX must carry an AudioSource.
        clickSFX.GetComponent<AudioSource>().Play();
    }
}

using UnityEngine;
using UnityEngine.UI;

public class CheckSFXVolume : MonoBehaviour
{
    // Start is called before the first frame update
    public void Start()
    {
        // A missing key reads as 0, so effects stay silent until a volume has been saved.
        gameObject.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("MasterVolumeSFX");

    }

    public void UpdateVolume()
    {
        gameObject.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("MasterVolumeSFX");
    }
}

using UnityEngine;
using UnityEngine.UI;

public class CheckMusicVolume : MonoBehaviour
{
    // Start is called before the first frame update
    public void Start()
    {
        // GetFloat returns 0 for a missing key, so the music stays silent until a volume has been
        // saved.
        gameObject.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("MasterVolume");

    }

    public void UpdateVolume()
    {
        gameObject.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("MasterVolume");
    }
}

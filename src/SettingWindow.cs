/*
 * Backs a settings panel: its buttons open external store and social pages and wipe saved
 * progress, and the rate button shows starRated once the saved Rated flag is 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingWindow : MonoBehaviour
{
    public Button RateUs;
    public Sprite starRated;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Polled each frame, so the sprite changes right after rateUsGooglePlay stores the flag;
        // GetInt returns 0 when the key is missing.
        if(PlayerPrefs.GetInt("Rated") == 1)
        {
            RateUs.image.sprite = starRated;
        }
    }
    
    // Reset Progress
    public void resetProgress()
    {
        PlayerPrefs.DeleteAll();
    }

    public void rateUsGooglePlay()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
        PlayerPrefs.SetInt("Rated", 1);
    }

    public void likeUsFacebook()
    {
        Application.OpenURL("https://www.facebook.com/ExampleStudio/");
    }

    public void followUsTwitter()
    {
        Application.OpenURL("https://twitter.com/ExampleStudio");
    }

    public void youtubeChannel()
    {
        Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
    }
}

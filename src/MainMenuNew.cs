/*
 * Backs the main menu's buttons. Each public method does one of these: shows or hides panels, the
 * quit confirmation or the campaign buttons; sets the camera Animator's Animate float to move
 * between menu positions; plays a click or slider sound; or quits.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuNew : MonoBehaviour
{
    public Animator CameraObject;

    public GameObject PanelControls;
    public GameObject PanelGame;

    //use this for sounds
    public GameObject clickSFX;
    public GameObject sliderSFX;

    public GameObject areYouSure;
    public GameObject straightButton;
    public GameObject swirlyButton;

    public GameObject lineGame;
    public GameObject lineControls;

    // Update is called once per frame
    public void Update()
    {
        // Forcing timeScale back to 1 every frame undoes a pause carried over from gameplay for as
        // long as this component is active.
        Time.timeScale = 1;
    }

    public void PlayCampaign()
    {
        areYouSure.gameObject.active = false;
        straightButton.gameObject.active = true;
        swirlyButton.gameObject.active = true;
    }
    public void DisablePlayCampaign()
    {
        straightButton.gameObject.active = false;
        swirlyButton.gameObject.active = false;
    }

    public void Position2()
    {
        DisablePlayCampaign();
        CameraObject.SetFloat("Animate", 1);
    }

    public void Position1()
    {
        Time.timeScale = 1;
        CameraObject.SetFloat("Animate", 0);
    }

    /// <summary>
    /// GamePanel and ControlsPanel are exact opposites, so one panel and its matching line are
    /// shown at a time.
    /// </summary>
    public void GamePanel()
    {
        PanelControls.gameObject.active = false;
        PanelGame.gameObject.active = true;

        lineGame.gameObject.active = true;
        lineControls.gameObject.active = false;
    }

    public void ControlsPanel()
    {
        PanelControls.gameObject.active = true;
        PanelGame.gameObject.active = false;

        lineGame.gameObject.active = false;
        lineControls.gameObject.active = true;
    }

    public void PlayClick()
	{
		clickSFX.GetComponent<AudioSource> ().Play ();
	}

	public void slideClick()
	{
		sliderSFX.GetComponent<AudioSource> ().Play ();
	}

    /// <summary>
    /// Shows the quit confirmation and hides the campaign buttons; PlayCampaign does the reverse.
    /// </summary>
    public void AreYouSure()
    {
        areYouSure.gameObject.active = true;
        DisablePlayCampaign();
        
    }
    
    public void No()
    {
        areYouSure.gameObject.active = false;
    }

    public void Yes()
    {
        Application.Quit();
    }

}

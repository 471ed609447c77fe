/*
 * Runs the endless pipe ride. Each frame it raises velocity in stages by distance, adds to
 * distance, turns the pipe system along the current pipe's curve, and swaps in the next pipe once
 * that curve's angle is used up. It also turns the avatar from touch, mouse or axis input.
 * StartGame, Update and the revive path share distance, rotations and velocity. A crash flagged on
 * avatarGO opens a countdown revive panel. Continue pays for the revive with an ad, and
 * ContinueGame restarts the run with its progress kept. NotNow, or the countdown running out,
 * shows game over. The best distance is kept in PlayerPrefs under "DistanceSpiral".
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Player : MonoBehaviour
{
	public PipeSystem pipeSystem;

	/// <summary>
	/// Speed a fresh run begins with. The first speed stage in Update only adds acceleration while
	/// velocity is above 0.
	/// </summary>
	public float startVelocity;

	/// <summary>
	/// Degrees per second the avatar turns at full input, where input is -1 or 1.
	/// </summary>
	public float rotationVelocity;
    public float acceleration = 0.025f;

    public MainMenu mainMenu;

	public HUD hud;

	private Pipe currentPipe;

	public float velocity;

    /// <summary>
    /// Copied into velocity by Continue, NotNow and Timer.
    /// </summary>
    public float velocityHistory;

	public float distanceTraveled;

    /// <summary>
    /// Degrees of pipe-system rotation per unit of distance on the current pipe, set by
    /// SetupCurrentPipe from the pipe's curve radius.
    /// </summary>
    private float deltaToRotation;

    /// <summary>
    /// Angle covered along the current pipe's curve. It runs from 0 up to that pipe's CurveAngle,
    /// then carries over into the next pipe.
    /// </summary>
    public float systemRotation;

	/// <summary>
	/// Running sum of each entered pipe's RelativeRotation, kept in [0, 360).
	/// </summary>
	public float worldRotation;

	/// <summary>
	/// Avatar's angle around the pipe's cross-section, kept in [0, 360).
	/// </summary>
	public float avatarRotation;

	private Transform world;

	private Transform rotater;

    public Camera camera;

    public Text record;
    public float recordDistance;

    public Text newRecord;
    public GameObject newRecordBrokenGamePlay;
    /// <summary>
    /// Lets the new-record banner appear once per StartGame.
    /// </summary>
    public bool displayRecordOnce = true;

    public bool Continues = false;

    public bool pillarUpRandom = false;
    public bool pillarUpSpiral = false;

    public GameObject paused;

    public GameObject gameOver;

    public Avatar avatarGO;

    public GameObject revivePanel;

    public Image circularSlider;
    public float countDown = 5f;

    public Text reviveNumber;

    public Text DistanceLabel;
    public Text velocityLabel;
    public Text highScoreLabel;

    public Animator gameOverAnim;

    public Animator reviveAnim;

    public GoogleAds googleAd;

    /// <summary>
    /// Picks the rewarded video (true) or googleAd (false) for the next revive. ContinueGame flips
    /// it, so successive revives alternate between the two.
    /// </summary>
    public bool switchAds = true;

    public GameObject controlInformation;
    /// <summary>
    /// Seconds the control hint stays on screen before Update hides it.
    /// </summary>
    public float controlInfoTimer = 4f;

    /// <summary>
    /// True while no crash velocity is stored. The revive branch clears it after saving
    /// "VelocityHistory", and ContinueGame sets it again.
    /// </summary>
    public bool onlyonce = true;
    public void Start()
    {
        Advertisement.Initialize("YOUR_GAME_ID");

        // GetFloat returns 0 when nothing is saved, so a first-ever run shows a high score of 0.
        recordDistance = PlayerPrefs.GetFloat("DistanceSpiral");
        highScoreLabel.text = "High Score: " + (int)recordDistance + " m";

        newRecord.gameObject.SetActive(false);
        newRecordBrokenGamePlay.SetActive(false);
        displayRecordOnce = true;
    }
	/// <summary>
	/// Called for a new run and again by ContinueGame after a revive.
	/// </summary>
	public void StartGame()
	{
        DistanceLabel.gameObject.SetActive(true);
        velocityLabel.gameObject.SetActive(true);
        highScoreLabel.gameObject.SetActive(true);

        newRecord.gameObject.SetActive(false);
        newRecordBrokenGamePlay.SetActive(false);
        displayRecordOnce = true;

        // Continues is set by ContinueGame, so a revive keeps the distance, rotations and velocity.
        // A fresh run zeroes them and starts at startVelocity. The pipe system is rebuilt from its
        // first pipe either way.
        if (!Continues)
        {
            distanceTraveled = 0;
            avatarRotation = 0;
            systemRotation = 0f;
            worldRotation = 0f;
            velocity = startVelocity;
        }

        else
        {
            distanceTraveled = distanceTraveled;
            avatarRotation = avatarRotation;
            systemRotation = systemRotation;
            worldRotation = worldRotation;
        }


		// On a continue, SetupCurrentPipe adds the first pipe's relative rotation onto the kept
		// worldRotation.
		currentPipe = pipeSystem.SetupFirstPipe();
		SetupCurrentPipe();
		hud.SetValues(distanceTraveled, velocity);
        
	}

	/// <summary>
	/// Passes the final distance to mainMenu.EndGame, hides the run labels and re-reads the saved
	/// record.
	/// </summary>
	public void Die()
	{
		mainMenu.EndGame(distanceTraveled);

        DistanceLabel.gameObject.SetActive(false);
        velocityLabel.gameObject.SetActive(false);
        highScoreLabel.gameObject.SetActive(false);

        recordDistance = PlayerPrefs.GetFloat("DistanceSpiral");
    }

    /// <summary>
    /// The video plays only if it is ready. Otherwise the run ends at once through NotNow. A shown
    /// video reports back later through HandleShowResult.
    /// </summary>
    public void ShowUnityVideo()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            NotNow();
        }
    }

    /// <summary>
    /// Only a finished video revives. A failed or skipped video ends the run as if the player
    /// declined.
    /// </summary>
    public void HandleShowResult(ShowResult showResult)
    {
        switch (showResult)
        {
            case ShowResult.Failed:
                NotNow();
                break;
            case ShowResult.Skipped:
                NotNow();
                break;
            case ShowResult.Finished:
                ContinueGame();
             
                break;
        }
    }
    public void Continue()
    {
        velocity = velocityHistory;
        // Clearing revive first stops Update's revive branch from redrawing the panel and running
        // Timer while the ad is pending.
        avatarGO.revive = false;
        if(switchAds == true)
        {
            ShowUnityVideo();
        }

        else
        {
            // On this path the revive happens right after showAds, without waiting for any ad
            // result.
            googleAd.showAds();
            ContinueGame();
        }
    }
    public void ContinueGame()
    {
        // False means a crash velocity was stored, so restore it and re-arm onlyonce so the next
        // crash stores a fresh value.
        if(onlyonce == false)
        {
            velocity = PlayerPrefs.GetFloat("VelocityHistory");
            onlyonce = true;
        }

        else
        {
            velocity = velocity;
        }

        avatarGO.revive = false;
        switchAds = !switchAds;
        revivePanel.SetActive(false);
        countDown = 5;
        circularSlider.fillAmount = 5;
        DistanceLabel.gameObject.SetActive(true);
        velocityLabel.gameObject.SetActive(true);
        highScoreLabel.gameObject.SetActive(true);
        // Undoes the pause that Timer sets when the countdown runs out.
        Time.timeScale = 1;
        // Must be set before StartGame so distance, rotations and velocity survive the restart.
        Continues = true;
        StartGame();

        paused.gameObject.SetActive(true);
        gameOver.gameObject.SetActive(false);


        // Puts the camera back at a fixed local pose behind the avatar.
        camera.transform.localPosition = new Vector3(-0.75f, 0.25f, 0);

        camera.transform.localEulerAngles = new Vector3(10f, 90.00001f, 0);
    }


    private void Awake()
	{
		// world must be the pipe system's parent and rotater the player's first child.
		// SetupCurrentPipe and UpdateAvatarRotation rotate these two transforms.
		world = pipeSystem.transform.parent;
		rotater = transform.GetChild(0);
	}

	private void Update()
	{
        // screen info appears

        if (controlInfoTimer > 0)
        {
            // Counts scaled seconds, so the countdown stops while Time.timeScale is 0.
            controlInfoTimer -= Time.deltaTime;
        }
        else
        {
            controlInformation.SetActive(false);
        }
        // display info on highscore
       
        recordDistance = PlayerPrefs.GetFloat("DistanceSpiral");


        // Speed stages by distance. Up to 100 m, speed grows at 0.0625/s until it passes 3; up to
        // 300 m at 0.075/s until 3.5; up to 600 m at 0.1/s until 4; beyond that at 0.2/s until
        // 4.5. A stage only adds while velocity is inside its own range, and can overshoot the cap
        // by one frame's step.
        if (distanceTraveled >= 0 && distanceTraveled <= 100)
        {
            if (velocity > 0 && velocity <= 3)
            {
                // While a crash velocity is stored and ContinueGame has not run, velocity is
                // reloaded from it before this frame's step is added.
                if(onlyonce == false)
                {
                    velocity = PlayerPrefs.GetFloat("VelocityHistory");
                }

                acceleration = 0.0625f;

                velocity += acceleration * Time.deltaTime;
            }

            if (velocity > 3)
            {
                acceleration = 0;
                velocity = velocity;

            }

        }
        if (distanceTraveled > 100 && distanceTraveled <= 300)
        {
            if (velocity > 3 && velocity <= 3.5f)
            {
                if (onlyonce == false)
                {
                    velocity = PlayerPrefs.GetFloat("VelocityHistory");
                }

                acceleration = 0.075f;

                velocity += acceleration * Time.deltaTime;
            }

            if (velocity > 3.5f)
            {
                acceleration = 0;
                velocity = velocity;

            }
        }

        if (distanceTraveled > 300 && distanceTraveled <= 600)
        {
            if (velocity > 3.5f && velocity <= 4)
            {
                if (onlyonce == false)
                {
                    velocity = PlayerPrefs.GetFloat("VelocityHistory");
                }

                acceleration = 0.1f;

                velocity += acceleration * Time.deltaTime;

            }

            if (velocity > 4)
            {
                acceleration = 0;
                velocity = velocity;

            }
        }

        if (distanceTraveled > 600)
        {
            if (velocity > 4 && velocity <= 4.5f)
            {
                if (onlyonce == false)
                {
                    velocity = PlayerPrefs.GetFloat("VelocityHistory");
                }

                acceleration = 0.2f;

                velocity += acceleration * Time.deltaTime;
            }

            if (velocity > 4.5f)
            {
                if (onlyonce == false)
                {
                    velocity = PlayerPrefs.GetFloat("VelocityHistory");
                }

                acceleration = 0;
                velocity = velocity;

            }

        }

        // Distance advanced this frame; the same amount turns the pipe system through
        // deltaToRotation.
        float delta = velocity * Time.deltaTime;

		distanceTraveled += delta;

        systemRotation += delta * deltaToRotation;

        // Leftover angle past the curve end becomes distance, then angle on the new pipe. Example:
        // CurveAngle 20, systemRotation 21, deltaToRotation 14.32 gives delta about 0.07. If the
        // next pipe has the same radius, systemRotation restarts at 1.
        if (systemRotation >= currentPipe.CurveAngle)
        {
            delta = (systemRotation - currentPipe.CurveAngle) / deltaToRotation;
            currentPipe = pipeSystem.SetupNextPipe();
            SetupCurrentPipe();
            systemRotation = delta * deltaToRotation;
        }
        pipeSystem.transform.localRotation = Quaternion.Euler(0f, 0f, systemRotation);

        UpdateAvatarRotation();

		hud.SetValues(distanceTraveled, velocity);


        //Show a banner if there is a new record
        if (recordDistance != 0)
        {
            
            if (displayRecordOnce == true)
            {
                if(recordDistance < distanceTraveled)
                {
                    newRecordBrokenGamePlay.SetActive(true);
                    displayRecordOnce = false;
                    // WaitSec hides the banner again after five seconds. The coroutine is started
                    // by its method name.
                    StartCoroutine("WaitSec");
                }
            }
        }

        // A crash stores velocity under "VelocityHistory" once, until ContinueGame restores it. The
        // revive panel appears only while "VideoWatched" is 0.
        if (avatarGO.revive == true)
        {
            if(onlyonce == true)
            {
                PlayerPrefs.SetFloat("VelocityHistory", velocity);
                onlyonce = false;
            }

            if (PlayerPrefs.GetInt("VideoWatched") == 0)
            {
                // Zero velocity stops distance growth and makes UpdateAvatarRotation ignore input
                // while the panel is open.
                velocity = 0;

                DistanceLabel.gameObject.SetActive(false);
                velocityLabel.gameObject.SetActive(false);
                highScoreLabel.gameObject.SetActive(false);

                revivePanel.SetActive(true);

                reviveAnim.SetBool("revive", true);

                // Called on every frame that revive stays true, so Timer is the per-frame
                // countdown step.
                Timer();
            }

            else
            {
                NotNow();
            }
        }

        // Runs on every frame that the game-over screen is visible, saving the larger of the
        // record and this run's distance.
        if (gameOver.activeSelf)
        {
            if(recordDistance < distanceTraveled)
            {
                newRecord.gameObject.SetActive(true);

                // Saved before rounding, so the stored record keeps its fraction while the label
                // shows whole metres.
                PlayerPrefs.SetFloat("DistanceSpiral", distanceTraveled);

                distanceTraveled = (float)System.Math.Round(distanceTraveled, 0);
                record.text = " " + distanceTraveled + "m";
            }

            else
            {
                PlayerPrefs.SetFloat("DistanceSpiral", recordDistance);
                recordDistance = (float)System.Math.Round(recordDistance, 0);
                record.text = " " + recordDistance + "m";
            }
            newRecordBrokenGamePlay.SetActive(false);

        }
	}


    public void Timer()
    {
        // Image.fillAmount clamps to 0..1. Example: from 5, countDown reaches 0.01 then goes below
        // zero, the fill reads exactly 0, and game over fires. The label truncates, so 4.3 shows
        // "4 s".
        countDown -= Time.deltaTime;

        circularSlider.fillAmount = countDown / 5;

        reviveNumber.text = (int)countDown + " s";
        if (circularSlider.fillAmount == 0)
        {
            reviveAnim.SetBool("revive", false);
            // If the Slider hit 0, then game is over
            velocity = velocityHistory;
            countDown = 5;
            circularSlider.fillAmount = 5;
            // With timeScale 0, Time.deltaTime is 0, so Update no longer advances distance or
            // rotation.
            Time.timeScale = 0;

            revivePanel.SetActive(false);
            gameOver.SetActive(true);
            avatarGO.revive = false;
            gameOverAnim.SetBool("GameOver", true);

            recordDistance = PlayerPrefs.GetFloat("DistanceSpiral");
            highScoreLabel.text = "High Score: " + (int)recordDistance + " m";

            // Resetting "VideoWatched" to 0 lets the next crash show the revive panel again.
            PlayerPrefs.SetInt("VideoWatched", 0);
        }
    }

    /// <summary>
    /// Ends the run without a revive and restores normal time scale in case it was paused.
    /// </summary>
    public void NotNow()
    {

        Time.timeScale = 1;
        reviveAnim.SetBool("revive", false);
        revivePanel.SetActive(false);
        gameOver.SetActive(true);
        gameOverAnim.SetBool("GameOver", true);
        avatarGO.revive = false;
        velocity = velocityHistory;
        countDown = 5;
        circularSlider.fillAmount = 5;

        recordDistance = PlayerPrefs.GetFloat("DistanceSpiral");
        highScoreLabel.text = "High Score: " + (int)recordDistance + " m";
        PlayerPrefs.SetInt("VideoWatched", 0);
    }

    IEnumerator WaitSec()
    {
        yield return new WaitForSeconds(5);
        newRecordBrokenGamePlay.SetActive(false);
    }

    private void UpdateAvatarRotation()
	{
        int numberOfTouches = Input.touchCount;

        float input = 0;
        // At zero velocity, input stays 0, so the avatar cannot turn.
        if (velocity != 0)
        {
            if (Application.isMobilePlatform)
            {
                for (int i = 0; i < numberOfTouches; i++)
                {
                    Touch t = Input.GetTouch(i);

                    // A touch counts only below the top strip of the screen: Screen.height / 1.175
                    // is about 85% of its height. The left half gives -1 and the right half gives
                    // 1. Later touches overwrite earlier ones, so with both halves held the
                    // highest touch index wins.
                    if (t.position.x < Screen.width / 2)
                    {
                        if (t.position.y < Screen.height / 1.175f)
                        {
                            if (Input.touches[i].phase == TouchPhase.Moved || Input.touches[i].phase == TouchPhase.Stationary)
                            {

                                input = -1f;
                            }

                        }

                    }
                    if (t.position.x > Screen.width / 2)
                    {
                        if (t.position.y < Screen.height / 1.175f)
                        {
                            if (Input.touches[i].phase == TouchPhase.Moved || Input.touches[i].phase == TouchPhase.Stationary)
                            {

                                input = 1f;
                            }

                        }
                    }
                }
            }

            else
            {
                // Off mobile, the axis gives a value in [-1, 1], so keyboard steering can be
                // partial.
                input = Input.GetAxis("Horizontal");
            }


            // Checked on every platform after touch or axis input, so a held mouse button in the
            // lower area overrides them.
            if (Input.GetMouseButton(0))
            {
                if (Input.mousePosition.x < Screen.width / 2)
                {
                    if (Input.mousePosition.y < Screen.height / 1.175f)
                    {
                        input = -1f;
                    }

                }

                if (Input.mousePosition.x > Screen.width / 2)
                {
                    if (Input.mousePosition.y < Screen.height / 1.175f)
                    {
                        input = 1f;
                    }
                }

            }
            
        }
        avatarRotation += rotationVelocity * Time.deltaTime * input;
		// One wrap step keeps the angle in range. Example: -5 becomes 355.
		if (avatarRotation < 0f)
		{
			avatarRotation += 360f;
		}
		else if (avatarRotation >= 360f)
		{
			avatarRotation -= 360f;
		}
		rotater.localRotation = Quaternion.Euler(avatarRotation, 0f, 0f);
	}

	private void SetupCurrentPipe()
	{
		// Converts distance along the pipe's curve into degrees. Example: CurveRadius 4 gives 360
		// / 25.13, about 14.32 degrees per unit.
		deltaToRotation = 360f / (Mathf.PI * 2f * currentPipe.CurveRadius);
		worldRotation += currentPipe.RelativeRotation;
		if (worldRotation < 0f)
		{
			worldRotation += 360f;
		}
		else if (worldRotation >= 360f)
		{
			worldRotation -= 360f;
		}
		world.localRotation = Quaternion.Euler(worldRotation, 0f, 0f);
	}
}

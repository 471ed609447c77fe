/*
 * Runs the gameplay loop by moving the camera forward along z in FixedUpdate while start, restart
 * or continues is set, and ends the run when any BarrierTouched reports a touch. Play, Restart and
 * Continue each set one of those flags plus a matching fade flag, and Home sets homeFade;
 * FixedUpdate drives FadeUp until it clears the fade flag, while Update hides the player. A spawn
 * timer arms a lane switch that lifts the camera to an upper lane for 60 units of travel and drops
 * it back, with a fade at each jump. The onlyOnce and fade booleans hold that sequence's progress,
 * and those handlers rearm them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Advertisements;

public class CurveCameraMovement : MonoBehaviour {

    public GameObject player;
    public float speed = 5f;
    public float turnSpeed = 25f;
    public Camera camera;
    public Button pausedButton;

    public GameObject barrier1;
    public GameObject barrier2;
    public GameObject barrier3;
    public GameObject barrier4;
    public GameObject barrier5;

    public BarrierTouched barrTouched0;
    public BarrierTouched barrTouched1;
    public BarrierTouched barrTouched2;
    public BarrierTouched barrTouched3;
    public BarrierTouched barrTouched4;

    public GameObject panel;

    public List<GameObject> barrier = new List<GameObject>();

    public Text DistanceTravelledText;

    Vector3 startCamPosLerp = new Vector3();


    public Animator animGameOver;

    public GameObject MainMenuPanel;
    public bool start = false;
    public bool restart = false;
    public bool continues = false;
    public bool gameOverToMainMenu = false;
    private float elapsedTime;

    /// <summary>
    /// onlyOnce1 stays true until the upper-lane jump and its fade finish, and onlyOnce2 until the
    /// drop back and its fade finish; SpawnObject and the menu handlers set both true again.
    /// </summary>
    public bool onlyOnce1 = true;
    public bool onlyOnce2 = true;

    public bool revertControls = false;

    public RawImage fadeImage;
    /// <summary>
    /// fadeBoolUp and fadeBoolDown stay true while a fade brightens and turn false at alpha 2.5;
    /// fadeInBoolUp and fadeInBoolDown turn true once that fade is back to zero.
    /// </summary>
    public bool fadeBoolUp = true;
    public bool fadeBoolDown = true;
    private bool fadeInBoolUp = false;
    private bool fadeInBoolDown = false;
    private Color fadingColor;
    private float fadeSpeed;

    public bool moveUp = false;


    private float time;
    private float spawnTime;
    public float maxTime = 120f;
    public float minTime = 70f;

    public float newDistanceTravelled = 0f;

    public Vector3 newPosition = new Vector3();

    public bool playFade = false;
    public bool restartFade = false;
    public bool homeFade = false;
    public bool continueFade = false;

    //FPS COUNTER
    public float deltaTime;
    public Text FPS;

    public bool cameraShake;
    public float shakeAmount = 0.075f;
    public float shakeDuration = 0.6f;

    public Vector3 awayCamPos = new Vector3();
    public Vector3 awayCamPosLocal = new Vector3();

    public bool resetBoolCollider = true;

    private BarrierBlast barrierBlast;

    public void Start() {

        speed = 5f;

        barrier.Add(barrier1);
        barrier.Add(barrier2);
        barrier.Add(barrier3);
        barrier.Add(barrier4);
        barrier.Add(barrier5);

        //for only incrementing by one while the player is in the bship3D trigger
        barrTouched0 = GameObject.Find("Barrier1").GetComponent<BarrierTouched>();
        barrTouched2 = GameObject.Find("Barrier 3").GetComponent<BarrierTouched>();
        barrTouched4 = GameObject.Find("Barrier 5").GetComponent<BarrierTouched>();

        MainMenuPanel = GameObject.Find("MainMenu");

        // time starts at minTime rather than zero, so the first lane switch comes early: if
        // spawnTime is drawn as 100, it arms after 30 seconds of run time.
        SetRandomTime();
        time = minTime;

        //barriers off
        barrier[1].SetActive(false);
        barrier[3].SetActive(false);

        newDistanceTravelled = 0f;

        barrierBlast = GameObject.Find("BoxPlayer").GetComponent<BarrierBlast>(); //allows player to get through barriers
    }

    public void Update() {
        // Exponential average of frame time with weight 0.1, on unscaled time so it keeps updating
        // while paused; an average of 0.016 s and a 0.026 s frame give 0.017 s, shown as 58.82
        // FPS.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        fps = (float)System.Math.Round(fps, 2);
        FPS.text = " " + fps + " Frame Per Seconds (FPS)";

        // The player stays hidden for the whole of any menu fade and reappears once FadeUp clears
        // the flag.
        if (playFade || restartFade || homeFade || continueFade) {
            player.SetActive(false);
        } else {
            player.SetActive(true);
        }

        if (!resetBoolCollider) {
            Debug.Log("Reset the colliders");
        }

    }

    /// <summary>
    /// Here Time.deltaTime is the fixed step, and with timeScale 0 this method does not run, so
    /// pausing freezes movement, spawning and fades.
    /// </summary>
    public void FixedUpdate() {

        if (playFade)
        {
            FadeUp();
        }

        if (restartFade)
        {
            FadeUp();//it will fade back to zero after reaching 2.5
        }

        if (homeFade)
        {
            FadeUp();
        }

        if (continueFade)
        {
            FadeUp();
        }


        if (start || restart || continues)
        {
            speed = 5f;

            if (gameOverToMainMenu)
            {
                // gameOverToMainMenu is set by GameOverToMainMenuPanel; the Reset it asks for
                // happens on the first step of the next run.
                Reset();
                gameOverToMainMenu = false;
            }

            Vector3 pos = camera.transform.position;
            // At speed 5 and a 0.02 s fixed step the camera gains 0.1 units of z per step.
            pos.z += speed * Time.deltaTime;
            camera.transform.position = pos;

            elapsedTime += Time.deltaTime;

            //Game over conditions
            if (barrTouched0.touched ||
                barrTouched1.touched ||
                barrTouched2.touched ||
                barrTouched3.touched ||
                barrTouched4.touched)
            {
                // Remember this camera's starting position


                awayCamPos = camera.transform.position;
                awayCamPosLocal = camera.transform.localPosition;

                // Halts forward motion and steps the camera 1 unit back along z from the touch
                // point; the shake then jitters around awayCamPosLocal.
                speed = 0.0f;

                awayCamPos.z -= 1.0f;
                camera.transform.position = awayCamPos;

                awayCamPosLocal.z -= 1.0f;
                camera.transform.position = awayCamPosLocal;


                cameraShake = true;

                //dissapear pause button
                pausedButton.gameObject.SetActive(false);

                panel.SetActive(true);
                animGameOver.SetBool("GameOver", true);

                // Stop clears the touched and run flags, so this block fires once per touch and
                // the camera stays put until a handler starts a run.
                Stop();
            }

            //Spawning barriers via time
            time += Time.deltaTime;
            if (time >= spawnTime)
            {
                SpawnObject();
                SetRandomTime();
            }



            Vector3 rot = new Vector3(0f, 0f, 0f);

            //Things from the title screen cinema transittion to current location to start play
            Vector3 upperLanePosition = new Vector3(-0.012f, 0.509f, camera.transform.position.z);
            // Upper-lane phase: each step runs FadeUp, saves the current pose in newPosition and
            // pins the camera to the upper lane at its current z. It ends once FadeUp finishes,
            // leaving newPosition at an upper-lane pose from the last such step.
            if (moveUp && onlyOnce1)
            {
                FadeUp();

                newDistanceTravelled = 0f;

                newPosition = camera.transform.position;
                camera.transform.position = upperLanePosition;
                camera.transform.eulerAngles = rot;

                revertControls = true;

                if (camera.transform.position.y >= 0.509f && fadeInBoolUp)
                {
                    onlyOnce1 = false;
                }

            }

            if (moveUp)
            {
                // From then on the distance grows with z travel, so at 5 units per second it
                // passes 60 after about 12 seconds.
                newDistanceTravelled = Vector3.Distance(newPosition, camera.transform.position);
            }

            // moveUp is cleared here, so the distance stops updating and stays above 60; this
            // block repeats every step until FadeDown finishes and clears onlyOnce2.
            if (newDistanceTravelled > 60f && onlyOnce2)
            {
                FadeDown();
                moveUp = false;
                Vector3 lowerLanePosition = new Vector3(-0.012f, -0.338f, camera.transform.position.z);
                camera.transform.position = lowerLanePosition;
                camera.transform.eulerAngles = rot;
                revertControls = false;

                if (camera.transform.position.y <= -0.338f && fadeInBoolDown)
                {
                    onlyOnce2 = false;
                }
            }
        }

        // Runs outside the run check, so the shake plays out after Stop: at a 0.02 s step, 0.6
        // seconds is 30 steps of random offsets up to 0.075 units.
        if (cameraShake)
        {
            if (shakeDuration > 0)
            {
                camera.transform.localPosition = awayCamPosLocal + Random.insideUnitSphere * shakeAmount;
                shakeDuration -= Time.deltaTime * 1f;
            }
            else
            {
                shakeAmount = 0.075f;
                shakeDuration = 0.6f;
                cameraShake = false;
            }
        }

    }

    private IEnumerator WaitSec()
    {
        yield return new WaitForSeconds(1);
    }

    //Spawning barriers based on a random time
    public void SpawnObject()
    {
        // Zeroes the spawn timer and rearms every lane-switch flag; moveUp starts the upper-lane
        // phase on the next run step.
        time = 0f;
        moveUp = true;
        onlyOnce1 = true;
        onlyOnce2 = true;
        fadeBoolUp = true;
        fadeBoolDown = true;
        fadeInBoolUp = false;
        fadeInBoolDown = false;
    }

    public void SetRandomTime()
    {
        spawnTime = Random.Range(minTime, maxTime);
    }

    /// <summary>
    /// Alpha rises by 3 times 20, or 60, per second until it reaches 2.5, then falls by 3 per
    /// second. From zero at a 0.02 s step it reads 1.2, 2.4, 3.6, so the rise takes three steps and
    /// the fall about 1.2 seconds.
    /// </summary>
    public void FadeUp()
    {
        fadeSpeed = 20f;
        fadeImage.gameObject.SetActive(true);
        if (fadeBoolUp)
        {
            fadingColor = fadeImage.color;
            //a is the media (Transparency layer of the red image)
            fadingColor.a += (3f * Time.deltaTime) * fadeSpeed; //going under 1 numbers is what makes fading slower
            fadeImage.color = fadingColor;

            if (fadingColor.a >= 2.5f)
            {
                fadeBoolUp = false;
            }
        }

        if (!fadeBoolUp)
        {
            // The fall works on the cached fadingColor field, since the image colour is only read
            // during the rise.
            fadingColor.a -= (3f * Time.deltaTime); //same with the subtraction
            fadeImage.color = fadingColor;

            if (fadingColor.a <= 0)
            {
                // Completion hides the image, signals the lane switch through fadeInBoolUp and
                // clears whichever menu fade flag is set.
                fadeImage.gameObject.SetActive(false);
                fadeInBoolUp = true;

                if (playFade)
                {
                    playFade = false;
                }

                if (restartFade)
                {
                    restartFade = false;
                }

                if (homeFade)
                {
                    homeFade = false;
                }

                if (continueFade)
                {
                    continueFade = false;
                }
            }
        }
    }

    /// <summary>
    /// Same rise as FadeUp, but the fall also uses fadeSpeed, so from 3.6 it is gone in about three
    /// steps; it sets only fadeInBoolDown and leaves the menu fade flags alone.
    /// </summary>
    public void FadeDown()
    {
        fadeSpeed = 20f;
        fadeImage.gameObject.SetActive(true);
        if (fadeBoolDown)
        {
            fadingColor = fadeImage.color;
            //a is the media (Transparency layer of the red image)
            fadingColor.a += (3f * Time.deltaTime) * fadeSpeed;
            fadeImage.color = fadingColor;

            if (fadingColor.a >= 2.5f)
            {
                fadeBoolDown = false;
            }
        }

        if (!fadeBoolDown)
        {
            fadingColor.a -= (3f * Time.deltaTime) * fadeSpeed;
            fadeImage.color = fadingColor;

            if (fadingColor.a <= 0)
            {
                fadeImage.gameObject.SetActive(false);
                fadeInBoolDown = true;
            }
        }
    }

    /// <summary>
    /// The int overloads of Random.Range exclude the maximum, so the barrier moves 16 to 22 units
    /// further along z and turns 2 to 9 degrees about z. BarrierGeneration2 and 3 do the same,
    /// while 1 and 4 only move their barrier.
    /// </summary>
    public void BarrierGeneration0()
    {
        float RandomNumber = Random.Range(8, 15);
        float RandomRotation = Random.Range(2, 10);
        Vector3 position = barrier[0].transform.position;
        position.z += RandomNumber + 8.0f;
        barrier[0].transform.position = position;

        Vector3 rotation = barrier[0].transform.eulerAngles;
        rotation.z += RandomRotation;
        barrier[0].transform.eulerAngles = rotation;
    }

    public void BarrierGeneration1()
    {
        float RandomNumber = Random.Range(8, 15);
        float RandomRotation = Random.Range(2, 10);
        Vector3 position = barrier[1].transform.position;
        position.z += RandomNumber + 8.0f;
        barrier[1].transform.position = position;
    }

    public void BarrierGeneration2()
    {
        float RandomNumber = Random.Range(8, 15);
        float RandomRotation = Random.Range(2, 10);
        Vector3 position = barrier[2].transform.position;
        position.z += RandomNumber + 8.0f;
        barrier[2].transform.position = position;

        Vector3 rotation = barrier[2].transform.eulerAngles;
        rotation.z += RandomRotation;
        barrier[2].transform.eulerAngles = rotation;
    }

    public void BarrierGeneration3()
    {
        float RandomNumber = Random.Range(8, 15);
        float RandomRotation = Random.Range(2, 10);
        Vector3 position = barrier[3].transform.position;
        position.z += RandomNumber + 8.0f;
        barrier[3].transform.position = position;

        Vector3 rotation = barrier[3].transform.eulerAngles;
        rotation.z += RandomRotation;
        barrier[3].transform.eulerAngles = rotation;
    }

    public void BarrierGeneration4()
    {
        float RandomNumber = Random.Range(8, 15);
        Vector3 position = barrier[4].transform.position;
        position.z += RandomNumber + 8.0f;
        barrier[4].transform.position = position;
    }

    //resets stuff after another barrier collision
    private void Stop()
    {
        // Clearing every touched flag keeps the game-over check from firing again, and clearing
        // the run flags stops movement and spawning.
        barrTouched0.touched = false;
        barrTouched1.touched = false;
        barrTouched2.touched = false;
        barrTouched3.touched = false;
        barrTouched4.touched = false;

        start = false;
        restart = false;
        continues = false;
    }

    //retasrts currect game
    public void Restart()
    {
        onlyOnce1 = true;
        onlyOnce2 = true;
        fadeBoolUp = true;
        fadeBoolDown = true;
        fadeInBoolUp = false;
        fadeInBoolDown = false;

        restartFade = true;


        //barriers off
        barrier[1].gameObject.SetActive(false);
        barrier[3].gameObject.SetActive(false);

        //Continues game if it is paused
        Time.timeScale = 1;
        panel.SetActive(false);




        //Reset Camera Position
        // These must match the camera pose set in Reset.
        camera.transform.position = new Vector3(-0.012f, -0.338f, -8.924f);

        camera.transform.eulerAngles = new Vector3(0, 0, 0);

        //Move barriers back to original spot
        barrier[0].transform.position = new Vector3(0f, 0f, 0f);

        // Unlike Reset, this also restores each barrier's z rotation to -180, undoing any turns
        // the BarrierGeneration methods added.
        barrier[0].transform.eulerAngles = new Vector3(0, 0, -180);

        barrier[1].transform.position = new Vector3(0f, 0.338f, 4.030001f);

        barrier[1].transform.eulerAngles = new Vector3(0, 0, -180);

        barrier[2].transform.position = new Vector3(0f, 0f, 8.89f);

        barrier[2].transform.eulerAngles = new Vector3(0, 0, -180);

        barrier[3].transform.position = new Vector3(0f, 0f, 16.61f);

        barrier[3].transform.eulerAngles = new Vector3(0, 0, -180);

        barrier[4].transform.position = new Vector3(0f, 0.360f, 11.75f);

        barrier[4].transform.eulerAngles = new Vector3(0, 0, -180);

        speed = 5f;

        restart = true;

        elapsedTime = 0;

        animGameOver.SetBool("GameOver", false);

        moveUp = false;

        revertControls = false;

        newDistanceTravelled = 0f;

        resetBoolCollider = false;

    }

    /// <summary>
    /// Returns the camera and the five barriers to their start positions but leaves rotations and
    /// all run and fade flags alone. Unity also calls a MonoBehaviour method named Reset in the
    /// editor when the component is added or reset.
    /// </summary>
    public void Reset()
    {
        //barriers off
        barrier[1].gameObject.SetActive(false);
        barrier[3].gameObject.SetActive(false);

        camera.transform.position = new Vector3(-0.012f, -0.338f, -8.924f);

        camera.transform.eulerAngles = new Vector3(0, 0, 0);

        //Move barriers back to original spot
        barrier[0].transform.position = new Vector3(0f, 0f, 0f);

        barrier[1].transform.position = new Vector3(0f, 0.338f, 4.030001f);

        barrier[2].transform.position = new Vector3(0f, 0f, 8.89f);


        barrier[3].transform.position = new Vector3(0f, 0f, 16.61f);

        barrier[4].transform.position = new Vector3(0f, 0.360f, 11.75f);


        elapsedTime = 0;

        revertControls = false;

        newDistanceTravelled = 0f;
    }

    /// <summary>
    /// Clears restart but not start or continues, and only requests Reset through
    /// gameOverToMainMenu, so positions change on the next run step.
    /// </summary>
    public void GameOverToMainMenuPanel()
    {
        gameOverToMainMenu = true;

        pausedButton.gameObject.SetActive(false);



        restart = false;
        animGameOver.SetBool("GameOver", false);

        onlyOnce1 = true;
        onlyOnce2 = true;
        fadeBoolUp = true;
        fadeBoolDown = true;
        fadeInBoolUp = false;
        fadeInBoolDown = false;

        moveUp = false;

        revertControls = false;

        newDistanceTravelled = 0f;

        resetBoolCollider = false;
    }


    /// <summary>
    /// Starts a run from the main menu: playFade hides the player through the opening flash and
    /// start enables movement; positions are not reset here.
    /// </summary>
    public void Play()
    {
        Time.timeScale = 1;
        onlyOnce1 = true;
        onlyOnce2 = true;
        fadeBoolUp = true;
        fadeBoolDown = true;
        fadeInBoolUp = false;
        fadeInBoolDown = false;
        //cheaper way of making the camera go towards the heart
        playFade = true;
        MainMenuPanel.SetActive(false);
        start = true;
        restart = false;

        revertControls = false;

        newDistanceTravelled = 0f;
    }

    public void Paused()
    {
        // With timeScale 0 FixedUpdate stops, so the run freezes; Resume, Play, Restart, Continue
        // and Home set it back to 1.
        Time.timeScale = 0;

    }

    public void Resume()
    {
        Time.timeScale = 1;
    }

    public void Home()
    {
        onlyOnce1 = true;
        onlyOnce2 = true;
        fadeBoolUp = true;
        fadeBoolDown = true;
        fadeInBoolUp = false;
        fadeInBoolDown = false;

        homeFade = true;
        Time.timeScale = 1;
        Reset();

        start = false;
        restart = false;
        continues = false;


        //barriers off
        barrier[1].gameObject.SetActive(false);
        barrier[3].gameObject.SetActive(false);

        moveUp = false;

        revertControls = false;

        newDistanceTravelled = 0f;

        resetBoolCollider = false;
    }

    public void Continue()
    {

        onlyOnce1 = true;
        onlyOnce2 = true;
        fadeBoolUp = true;
        fadeBoolDown = true;
        fadeInBoolUp = false;
        fadeInBoolDown = false;

        continueFade = true;

        //Continues game if it is paused
        Time.timeScale = 1;
        panel.SetActive(false);

        //Continue == start
        speed = 5f;
        continues = true;
        animGameOver.SetBool("GameOver", false);

        //Offset camera from last position
        Vector3 pos = camera.transform.position;
        // Resumes the same run without moving barriers back: the camera jumps 3 units forward
        // along z from where it stopped.
        pos.z = pos.z + 3f;
        camera.transform.position = pos;

        resetBoolCollider = false;


    }

    public void Quit()
    {
        Application.Quit();
    }

    public void resetProgress()
    {
        // Deletes every key, including the volume and graphics keys read by CheckMusicVolume,
        // CheckSFXVolume and CheckOptions, which then read 0.
        PlayerPrefs.DeleteAll(); //aka zeroes the progress
    }
}

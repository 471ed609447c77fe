/*
 * Drives an endless tunnel run seen from the camera: FixedUpdate moves the camera forward,
 * leapfrogs two tunnel pieces and three barriers ahead of it, turns presses on either half of the
 * screen into an orbit about the z axis, and ends the run when any barrier reports a touch.
 * Distance comes from the Odometer object's z, velocity from distance over elapsed time, and the
 * best distance is kept in PlayerPrefs under "Distance". The start, restart and continues flags
 * gate the movement; UI buttons call Play, Restart, Continue, Home and the other public methods to
 * set them, reset positions and toggle panels and timeScale.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class cameraMovementSample : MonoBehaviour
{
    public Camera camera;
    public float totalDistance;
    public float velocity;
    /// <summary>
    /// Forward units per second; FixedUpdate sets it back to 5 every tick before any distance
    /// scaling, so an inspector value does not last.
    /// </summary>
    public float speed = 5f;
    public GameObject Odometer;
    public Text score;
    public Text velocityText;
    public Text record;
    /// <summary>
    /// Best distance, read from PlayerPrefs in Start (0 when no key exists) and read and rewritten
    /// in Stop.
    /// </summary>
    public float recordDistance;
    public Text newRecord;
    /// <summary>
    /// Holds 2% of totalDistance once the run reaches 150 m, used as the speed multiplier.
    /// </summary>
    public float increaseDistance;
    private bool increaseDistBool;
    public bool displayRecordOnce = true;
    private float i;
    private float previousSpeed;
    public GameObject newRecordBrokenGamePlay;

    //Testing out
    public GameObject tunnel1;
    public GameObject tunnel2;

    public List<GameObject> tunnel = new List<GameObject>();
    /// <summary>
    /// Camera position at the last tunnel leapfrog; the 10-unit check in FixedUpdate measures from
    /// here.
    /// </summary>
    private Vector3 lastPosition = new Vector3();
    public float distanceTravelled;

    public Button pausedButton;

    //ROTATION
    public float turnSpeed = 50.0f;

    //SPLIT
    private bool tunnelSwitch;
    public GameObject barrier1;
    public GameObject barrier2;
    public GameObject barrier3;
    /// <summary>
    /// Filled in Start as barrier1, barrier2, barrier3; index 1 is the one the split flags hide and
    /// show.
    /// </summary>
    public List<GameObject> barrier = new List<GameObject>();
    /// <summary>
    /// Found by scene name in Start; their touched flags signal a collision and are cleared in
    /// Stop.
    /// </summary>
    private BarrierTouched barrTouched0;
    private BarrierTouched barrTouched1;
    private BarrierTouched barrTouched2;

    public GameObject panel;
    public Text DistanceTravelledText;
    public Animator animGameOver;

    public GameObject MainMenuPanel;

    /// <summary>
    /// FixedUpdate moves the run while any of start, restart or continues is true; Play, Restart
    /// and Continue each set one of them.
    /// </summary>
    public bool start;
    public bool restart;
    public bool continues;
    public bool gameOverToMainMenu;

    private float elapsedTime;

    private Vector3 startCamPosLerp = new Vector3();

    public bool isSplit1 = true;
    public bool isSplit2 = true;
    public bool isSplit = true;

    public GameObject tunnelUpper1;
    public GameObject tunnelLower1;
    public GameObject tunnelUpper2;
    public GameObject tunnelLower2;

    public float randomTunnelValue;

    /// <summary>
    /// When set, FixedUpdate blocks one turning direction inside narrow bands of camera z angle;
    /// both are cleared between 60 and 80 m.
    /// </summary>
    public bool splittedRestrictRotLower;
    public bool splittedRestrictRotUpper;

    public bool offControlsL;
    public bool offControlsR;
    public bool isRotateU;
    public bool isRotateL;

    public CameraRotate cameraRotate;
    public bool previousPos;

    /// <summary>
    /// The Find calls need scene objects named exactly as written; if one is missing Find returns
    /// null and the chained GetComponent throws.
    /// </summary>
    public void Start()
    {
        score = GameObject.Find("Distance").GetComponent<Text>();

        // List order fixes the indices used everywhere else: tunnel1 is 0 and tunnel2 is 1.
        tunnel.Add(tunnel1); tunnel.Add(tunnel2);
        barrier.Add(barrier1); barrier.Add(barrier2); barrier.Add(barrier3);

        // Seeds the leapfrog distance check with the starting camera position.
        lastPosition = camera.transform.position;

        barrTouched0 = GameObject.Find("Barrier1").GetComponent<BarrierTouched>();
        barrTouched1 = GameObject.Find("Barrier 2").GetComponent<BarrierTouched>();
        barrTouched2 = GameObject.Find("Barrier 3").GetComponent<BarrierTouched>();

        MainMenuPanel = GameObject.Find("MainMenu");

        recordDistance = PlayerPrefs.GetFloat("Distance");

    }

    public void FixedUpdate()
    {

        if (start || restart || continues)
        {
            // Set by GameOverToMainMenuPanel, so the next active tick puts everything back at its
            // start positions before moving.
            if (gameOverToMainMenu)
            {
                Reset();
                gameOverToMainMenu = false;
            }

            //Camera Moves
            Vector3 pos = camera.transform.position;
            // At speed 5 and a 0.02 s fixed step the camera advances 0.1 per tick.
            pos.z += speed * Time.deltaTime;
            camera.transform.position = pos;

            totalDistance = Odometer.transform.position.z; // GET DISTANCE TRAVELLED VIA THE EMPTY GAMEOBJECT

            // Ten is added to the odometer's z before display; e.g. odometer z 42.37 gives 52.37,
            // shown as 52.4 m after rounding.
            totalDistance = totalDistance + 10f;

            totalDistance = (float)System.Math.Round(totalDistance, 1);
            score.text = string.Empty + totalDistance + " m";

            elapsedTime += Time.deltaTime;
            // Average velocity over the run, e.g. 52.4 m after 8 s gives 6.55 m/s; elapsedTime is
            // zeroed only by Restart and Reset, so Continue keeps averaging over the whole run.
            velocity = totalDistance / (elapsedTime);
            velocity = (float)System.Math.Round(velocity, 2);
            velocityText.text = velocity + " m/s";


            //Update Lastposition to CurrentPosition
            distanceTravelled = Vector3.Distance(lastPosition, camera.transform.position);
            // Roughly every 10 units of camera travel this flips tunnelSwitch and pushes one
            // tunnel 20 forward; after Restart the first flip gives true, so tunnel 0 moves first,
            // then the pieces alternate.
            if (distanceTravelled > 10f)
            {
                lastPosition = camera.transform.position;
                distanceTravelled = 0f;
                // Do Translation of Tunnel back to front
                tunnelSwitch = !tunnelSwitch;
                generateTunnel();
            }

            //Below is Barrier Code. 
            //Switching On and Off Between Barriers.

            int barrierRandNo = UnityEngine.Random.Range(0, 3);
            // One random index per tick decides which barrier may be recycled, so a barrier behind
            // the camera waits until its index comes up, three ticks on average.
            if(barrier[0].transform.position.z < camera.transform.position.z && barrierRandNo == 0)
            {
                BarrierGeneration0();
            }

            if (barrier[1].transform.position.z < camera.transform.position.z && barrierRandNo == 1)
            {
                BarrierGeneration1();
            }

            if (barrier[2].transform.position.z < camera.transform.position.z && barrierRandNo == 2)
            {
                BarrierGeneration2();
            }

            // Barriers 0 and 2 spin about their forward axis at 25 and 35 degrees per second while
            // either split flag is true.
            if (isSplit1 == true || isSplit2 == true)
            {
                barrier[0].transform.Rotate(Vector3.forward * 25 * Time.deltaTime);
                barrier[2].transform.Rotate(Vector3.forward * 35 * Time.deltaTime);
            }else if (isSplit1 == false)
            {
                barrier[0].transform.Rotate(Vector3.forward * 25 * Time.deltaTime);
                barrier[1].gameObject.SetActive(false);
                barrier[2].transform.Rotate(Vector3.forward * 35 * Time.deltaTime);
            }else if (isSplit2 == false)
            {
                barrier[0].transform.Rotate(Vector3.forward * 25 * Time.deltaTime);
                barrier[1].gameObject.SetActive(true);
                barrier[2].transform.Rotate(Vector3.forward * 35 * Time.deltaTime);
            }

            // A held or moving touch on the left half orbits the camera about the world z axis
            // through the origin one way, a touch on the right half the other way; touches on both
            // halves cancel out within the tick.
            int nTouches = Input.touchCount;
            for (int i = 0; i < nTouches; i++) { 
                Touch touched = Input.GetTouch(i);
                
                if (touched.position.x < Screen.width/2 && !offControlsL)
                {
                        if(Input.touches[i].phase == TouchPhase.Moved || Input.touches[i].phase == TouchPhase.Stationary)
                        {
                            camera.transform.RotateAround(Vector3.zero, -Vector3.forward, turnSpeed * Time.deltaTime);
                        }
                }
                if (touched.position.x > Screen.width/2 && !offControlsR)
                {
                        if (Input.touches[i].phase == TouchPhase.Moved || Input.touches[i].phase == TouchPhase.Stationary)
                        {
                            camera.transform.RotateAround(Vector3.zero, Vector3.forward, turnSpeed * Time.deltaTime);
                        }
                }
            }


            // Mouse presses turn the camera the same way; a press exactly on the centre line turns
            // neither way.
            if (Input.GetMouseButton(0))
            {


                //MOUSE INPUT
                if (Input.mousePosition.x < Screen.width / 2 && !offControlsL)
                {
                    camera.transform.RotateAround(Vector3.zero, -Vector3.forward, turnSpeed * Time.deltaTime);
                }
                else if (Input.mousePosition.x > Screen.width / 2 && !offControlsR)
                {
                    camera.transform.RotateAround(Vector3.zero, Vector3.forward, turnSpeed * Time.deltaTime);
                }


            }

            // Any barrier reporting a touch ends the run: time is frozen, the game-over panel
            // shows the distance rounded to whole metres, and Stop saves the record and clears the
            // flags.
            if (barrTouched0.touched == true || barrTouched1.touched == true || barrTouched2.touched == true)
            {
                pausedButton.gameObject.SetActive(false);

                Time.timeScale = 0;
                panel.SetActive(true);
                DistanceTravelledText.text = Mathf.RoundToInt(totalDistance) + " m";
                animGameOver.SetBool("GameOver", true);
                Stop();
            }
        }

        //SPLITTED

        if (splittedRestrictRotLower == true)
        {
            // eulerAngles.z runs from 0 to 360; these bands block one direction near about 98 and
            // 262 degrees and lift the block as soon as the angle leaves them. A band only catches
            // the camera if one tick's turn is narrower than it: at turnSpeed 50 and 0.02 s a tick
            // turns 1 degree.
            if (camera.transform.eulerAngles.z > 96 && camera.transform.eulerAngles.z < 100)
            {
                offControlsR = true;
            }
            else { offControlsR = false; }

            if (camera.transform.eulerAngles.z > 261 && camera.transform.eulerAngles.z < 264)
            {
                offControlsL = true;
            }
            else { offControlsL = false; }

            
        }

        // If both split flags are set this block runs second, and its result overwrites the lower
        // block's.
        if (splittedRestrictRotUpper == true)
        {
            if (camera.transform.eulerAngles.z > 260 && camera.transform.eulerAngles.z < 265)
            {
                offControlsR = true;
            }
            else { offControlsR = false; }

            if (camera.transform.eulerAngles.z > 112 && camera.transform.eulerAngles.z < 115)
            {
                offControlsL = true;
            }
            else { offControlsL = false; }
        }

        // While the distance is between 60 and 80 m this runs every tick, switching on all tunnel
        // parts and barriers and lifting the split restrictions.
        if(totalDistance > 60f && totalDistance < 80f)
        {
            tunnelUpper1.SetActive(true);
            tunnelUpper2.SetActive(true);
            tunnelLower1.SetActive(true);
            tunnelLower2.SetActive(true);

            barrier[0].SetActive(true);
            barrier[1].SetActive(true);
            barrier[2].SetActive(true);

            isSplit1 = true;
            isSplit2 = true;

            splittedRestrictRotUpper = false;
            splittedRestrictRotLower = false;
        }

        // Runs every tick, outside the run gate, so while the current distance beats the stored
        // record the banner is shown and a new WaitSec starts each tick, each hiding it a second
        // later.
        if (recordDistance < totalDistance)
        {
            newRecordBrokenGamePlay.SetActive(true);
            StartCoroutine("WaitSec");
        }

        // From 150 m on, speed is multiplied by 2% of the distance, e.g. at 200 m by 4; speed is
        // set back to 5 here each tick, for the next tick's move.
        speed = 5f;
        if (totalDistance >= 150f)
        {
            increaseDistance = totalDistance;
            increaseDistance = increaseDistance * 0.02f;
            speed *= increaseDistance;
            // The shown velocity is scaled by the same factor, replacing the average written
            // earlier in the tick.
            velocity *= increaseDistance;
            velocity = (float)System.Math.Round(velocity, 2);
            velocityText.text = velocity + " m/s";
        }
    }

    IEnumerator WaitSec()
    {
        // WaitForSeconds counts scaled time, so while timeScale is 0 the banner stays up.
        yield return new WaitForSeconds(1);
        newRecordBrokenGamePlay.SetActive(false);
    }

    //LEVEL GENERATION AKA TUNNEL
    public void generateTunnel()
    {
        // Each call moves one tunnel 20 forward; since the switch alternates, each piece advances
        // 20 every two calls.
        if (tunnelSwitch == true)
        {
            Vector3 tunnelPos = tunnel[0].transform.position;
            tunnelPos.z += 20;
            tunnel[0].transform.position = tunnelPos;
        }
        else if (tunnelSwitch == false)
        {
            Vector3 tunnelPos = tunnel[1].transform.position;
            tunnelPos.z += 20;
            tunnel[1].transform.position = tunnelPos;
        }
        else { Debug.Log("Print nothing."); }
    }

    public void BarrierGeneration0()
    {
        // Range with two ints excludes its maximum, so the step is a whole number from 8 to 14.
        float randDist = UnityEngine.Random.Range(8, 15);
        float randBarrTwoRot = UnityEngine.Random.Range(2, 10);

        Vector3 barrierPos = barrier[0].transform.position;
        barrierPos.z += randDist;
        barrier[0].transform.position = barrierPos;

        Quaternion barrierRot = barrier[0].transform.rotation;
        barrierRot.z = 0;
        barrier[0].transform.rotation = barrierRot;
    }

    public void BarrierGeneration1()
    {
        float randDist = UnityEngine.Random.Range(8, 15);

        Vector3 barrierPos = barrier[1].transform.position;
        barrierPos.z += randDist;
        barrier[1].transform.position = barrierPos;
    }

    public void BarrierGeneration2()
    {
        float randDist = UnityEngine.Random.Range(8, 15);

        Vector3 barrierPos = barrier[2].transform.position;
        barrierPos.z += randDist;
        barrier[2].transform.position = barrierPos;
    }


    /// <summary>
    /// Reads the stored record again, saves the larger value and shows it rounded to whole metres;
    /// e.g. record 120.4 and run 133.6 saves 133.6, shows 134m and reveals the new-record label.
    /// </summary>
    private void Stop()
    {
        recordDistance = PlayerPrefs.GetFloat("Distance");

        if (recordDistance < totalDistance)
        {
            newRecord.gameObject.SetActive(true);
            PlayerPrefs.SetFloat("Distance", totalDistance);
            recordDistance = totalDistance;
            totalDistance = (float)System.Math.Round(totalDistance, 0);
            record.text = " " + totalDistance + "m";
        }
        else
        {
            PlayerPrefs.SetFloat("Distance", recordDistance);
            recordDistance = (float)System.Math.Round(recordDistance, 0);
            record.text = " " + recordDistance + "m";
        }

        velocityText.gameObject.SetActive(false);
        score.gameObject.SetActive(false);
        
        // Zero lasts only until the next FixedUpdate tick sets speed back to 5.
        speed = 0f;
        barrTouched0.touched = false;
        barrTouched1.touched = false;
        barrTouched2.touched = false;

        // continues is left unchanged here.
        start = false;
        restart = false;
    }

    /// <summary>
    /// Full restart from the game-over panel: unfreezes time, zeroes distance, velocity and elapsed
    /// time, puts the camera, tunnels and barriers at their start positions and hides the game-over
    /// UI.
    /// </summary>
    public void Restart()
    {
        tunnelUpper1.SetActive(true);
        tunnelUpper2.SetActive(true);
        tunnelLower1.SetActive(true);
        tunnelLower2.SetActive(true);

        barrier[0].gameObject.SetActive(true);
        barrier[1].gameObject.SetActive(true);
        isSplit1 = true;
        isSplit2 = true;

        Time.timeScale = 1;
        totalDistance = 0;
        velocity = 0;
        velocityText.gameObject.SetActive(true);
        score.gameObject.SetActive(true);
        panel.SetActive(false);

        // Restart the positions of the camera, the two tunnels and the barriers
        camera.transform.position = new Vector3(0, -0.155f, -9.639f);

        lastPosition = camera.transform.position; //UPDATE LAST POSITION
        tunnel[0].transform.position = new Vector3(0, 0, -4.199999f); //RESET
        tunnel[1].transform.position = new Vector3(0, 0, 6.367444f); //RESET

        barrier[0].transform.position = new Vector3(0, 0, 0);
        barrier[1].transform.position = new Vector3(0, 0.3f, 4.030001f);
        barrier[2].transform.position = new Vector3(0, 0, 8.89f);

        // False so that the first 10-unit flip moves tunnel 0 first.
        tunnelSwitch = false;
        speed = 5f;
        // Sets the flag that lets FixedUpdate resume moving the run after Restart.
        restart = true; // this restart true is a must to satisfy the boolean requirements in FixedUpdate.
        elapsedTime = 0f;

        newRecord.gameObject.SetActive(false);
        animGameOver.SetBool("GameOver", false);
        newRecordBrokenGamePlay.SetActive(false);
        displayRecordOnce = true;
    }

    //RESTART DISTANCE ONLY, DO NOT RESTART SCORE
    public void Reset()
    {
        // Same scene reset as Restart but leaves timeScale, speed, the run flags and the UI alone;
        // totalDistance is not zeroed here and is recomputed from the Odometer's z on the next
        // active tick.
        tunnelUpper1.SetActive(true);
        tunnelUpper2.SetActive(true);
        tunnelLower1.SetActive(true);
        tunnelLower2.SetActive(true);

        barrier[0].gameObject.SetActive(true);
        barrier[1].gameObject.SetActive(true);
        isSplit1 = true;
        isSplit2 = true;

        // Restart the positions of the camera, the two tunnels and the barriers
        camera.transform.position = new Vector3(0, -0.155f, -9.639f);

        lastPosition = camera.transform.position; //UPDATE LAST POSITION
        tunnel[0].transform.position = new Vector3(0, 0, -4.199999f); //RESET
        tunnel[1].transform.position = new Vector3(0, 0, 6.367444f); //RESET

        barrier[0].transform.position = new Vector3(0, 0, 0);
        barrier[1].transform.position = new Vector3(0, 0.3f, 4.030001f);
        barrier[2].transform.position = new Vector3(0, 0, 8.89f);

        tunnelSwitch = false;

        elapsedTime = 0f;
    }

    /// <summary>
    /// Only flags the reset; positions are put back at the start of the next active FixedUpdate
    /// tick.
    /// </summary>
    public void GameOverToMainMenuPanel()
    {
        gameOverToMainMenu = true;

        pausedButton.gameObject.SetActive(false);
        newRecord.gameObject.SetActive(false);
        animGameOver.SetBool("GameOver", false);
        newRecordBrokenGamePlay.SetActive(false);
        displayRecordOnce = true;
    }

    /// <summary>
    /// Starts a run from the main menu without resetting any positions.
    /// </summary>
    public void Play()
    {
        Time.timeScale = 1;
        MainMenuPanel.SetActive(false);
        start = true;
        score.gameObject.SetActive(true);
        velocityText.gameObject.SetActive(true);
        displayRecordOnce = true;
    }

    /// <summary>
    /// Pausing relies on timeScale alone: at 0 FixedUpdate stops being called, and Resume sets it
    /// back to 1.
    /// </summary>
    public void Paused()
    {
        Time.timeScale = 0f;
    }

    public void Resume()
    {
        Time.timeScale = 1;

    }

    /// <summary>
    /// Clears all three run flags so FixedUpdate stops moving the run, and resets the scene
    /// positions.
    /// </summary>
    public void Home()
    {
        Time.timeScale = 1;
        Reset();
        start = false;
        restart = false;
        continues = false;
        score.gameObject.SetActive(false);
        velocityText.gameObject.SetActive(false);
    }

    
    /// <summary>
    /// Resumes after a game over from the current positions, keeping distance and elapsed time.
    /// </summary>
    public void Continue()
    {
        Time.timeScale = 1;
        panel.SetActive(false);
        speed = 5f;
        continues = true;
        newRecord.gameObject.SetActive(false);
        score.gameObject.SetActive(true);
        velocityText.gameObject.SetActive(true);
        animGameOver.SetBool("GameOver", false);
        newRecordBrokenGamePlay.SetActive(false);
        displayRecordOnce = true;
    }

    public void Quit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Deletes all saved keys, including the Distance record; recordDistance in memory keeps its
    /// value until Stop reads the store again.
    /// </summary>
    public void resetProgress()
    {
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// PingPong(10, 180) returns 10, so barrier 0 turns a fixed 10 degrees; barrier 1 is hidden and
    /// barrier 2 gets one tick's worth of its 35-degree-per-second spin.
    /// </summary>
    public void ResetLowerTunnelBarriers()
    {
        barrier[0].transform.Rotate(Vector3.forward * Mathf.PingPong(10, 180));
        barrier[1].gameObject.SetActive(false);
        barrier[2].transform.Rotate(Vector3.forward * 35 * Time.deltaTime);
    }
}

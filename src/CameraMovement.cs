/*
 * Runs an endless tunnel game through the camera: each physics step pushes the camera forward
 * along z, turns it around the world z axis from touch or mouse input, and moves barriers and
 * tunnel segments that fall behind it back ahead. Distance comes from the Odometer's z position
 * and is compared with a best distance kept in PlayerPrefs under "Distance". Menu handlers set the
 * start, restart or continues flags that FixedUpdate checks, and they arm fade flags that Update
 * keeps feeding to FadeUp until the fade completes. A barrier hit ends the run through Stop. A
 * revive flag then either opens a five-second panel where an ad can continue the run, or goes
 * straight to game over. At random intervals the camera jumps to an upper tunnel with swapped
 * controls, and it returns after 60 units.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class CameraMovement : MonoBehaviour {

	public GameObject player;
	public Camera camera;
	public float speedHistory;
	public float acceleration;
	public float totalDistance;
	public float velocity;
	public GameObject Odometer;
	public Text score;
	public Text velocityText;
	public Text highScore;
	public Text record;
	public float recordDistance;
	public Text newRecord;
	public float increaseDistance;
	bool increaseDistBool;
	float i;
	float previousSpeed;

	public GameObject newRecordBrokenGamePlay;

	public GameObject tunnel1;
	public GameObject tunnel2;
	public GameObject tunnel3;
	public GameObject tunnel4;
	public GameObject tunnel5;
	public float distanceTravelled;

	public Button pausedButton;

	/// <summary>
	/// Forward speed in units per second. FixedUpdate adds it to camera z, and the distance bands
	/// overwrite it on every step while distance is 600 or less.
	/// </summary>
	public float speed = 1.5f;
	public float turnSpeed = 25;
	/// <summary>
	/// Spin rate in degrees per second for barriers 0, 2 and 3. The distance bands set it together
	/// with speed.
	/// </summary>
	public float rotateBarrier = 35f;

	public bool displayRecordOnce = true;

	bool tunnelSwitch;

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

	public Text DistanceTravelledText;

	public bool start = false;
	public bool restart = false;
	public bool continues = false;
	public bool gameOverToMainMenu = false;

	/// <summary>
	/// Read only by PillarUp, which stops raising the level once it equals maxDifficultyLevel.
	/// </summary>
	float difficultyLevel = 100f;
	float maxDifficultyLevel = 3200f;
	float scoreToNextLevel = 200f;

	/// <summary>
	/// Seconds of play since the last Restart or Reset. It is the divisor for the average velocity.
	/// </summary>
	float elapsedTime;

	public bool revertControls;

	public RawImage fadeImage;
	/// <summary>
	/// Set when the fade-out half of FadeUp or FadeDown reaches zero alpha. FixedUpdate uses it to
	/// stop repeating the tunnel jump.
	/// </summary>
	bool fadeInBoolUp;
	bool fadeInBoolDown;

	Color fadingColor;
	float fadeSpeed;

	/// <summary>
	/// Filled in Start in the order tunnel1 to tunnel5. generateTunnel cycles through these indices
	/// using tunnelSwitchNo.
	/// </summary>
	public List<GameObject> tunnel = new List<GameObject>();
	Vector3 lastPosition;
	/// <summary>
	/// Next tunnel segment to move, from 1 to 5. Index 0 is segment 1.
	/// </summary>
	public int tunnelSwitchNo = 1;

	/// <summary>
	/// Seconds since the last upper-tunnel jump. When it reaches spawnTime, SpawnObject runs.
	/// </summary>
	float time;
	float spawnTime;

	/// <summary>
	/// True while the camera is in the upper tunnel. newDistanceTravelled then measures how far it
	/// has gone from newPosition.
	/// </summary>
	public bool moveUp;
	public float newDistanceTravelled;

	/// <summary>
	/// While any of these four flags is true, Update calls FadeUp every frame. FadeUp clears all
	/// four once its fade-out finishes.
	/// </summary>
	public bool playFade;
	public bool restartFade;
	public bool homeFade;
	public bool continueFade;
	/// <summary>
	/// Keep FixedUpdate repeating the upper or lower snap until the matching fade has completed.
	/// </summary>
	public bool onlyOnce1 = true;
	public bool onlyOnce2 = true;
	/// <summary>
	/// True during the fade-in half of FadeUp or FadeDown, and false during the fade-out half.
	/// </summary>
	public bool fadeBoolUp = true;
	public bool fadeBoolDown = true;
	public float deltaTime;
	public Text FPS;

	public float maxTime = 120f;
	public float minTime = 70f;
	public Vector3 newPosition;

	/// <summary>
	/// While true, FixedUpdate jitters the camera around awayCamPosLocal until shakeDuration runs
	/// out.
	/// </summary>
	public bool cameraShake;
	public float shakeAmount = 0.075f;
	public float shakeDuration = 0.6f;
	public Vector3 awayCamPos;
	public Vector3 awayCamPosLocal;
	BarrierBlast barrierBlast;
	public MenuSystem menuSystem;
	public GameObject revivePanel;

	public Image circularSlider;
	public Text reviveNumber;
	public float velocityHistory;
	public GameObject gameOver;

	/// <summary>
	/// Filled in Start in order barrier1 to barrier5. Indices 1 and 3 are the barriers that appear
	/// only after 40 and 80 m.
	/// </summary>
	public List<GameObject> barrier = new List<GameObject>();
	Vector3 startCamPosLerp;

	/// <summary>
	/// These latch the touched and revive flags of barriers 1 and 3. Stop clears the touched
	/// latches, and Timer, NotNow and ContinueGame clear the revive latches.
	/// </summary>
	public bool barrier1Alive = false;
	public bool barrier3Alive = false;
	public bool barrier1Revive = false;
	public bool barrier3Revive = false;

	public bool resetBoolCollider = true;

	/// <summary>
	/// Seconds left on the revive panel. The circular fill shows countDown / 5.
	/// </summary>
	public float countDown = 5f;

	public Animator pausedButtonAnimator;
	public Animator pausedPanelAnimator;
	public Animator animGameOver;
	public Animator revive;

	public GoogleAds googleAd;

	/// <summary>
	/// Every FadeUp or FadeDown call sets this to 3. Update re-enables the player only after it
	/// counts down to zero, so the player stays hidden for 3 seconds after the last fade step.
	/// </summary>
	public float timer;

	/// <summary>
	/// ContinueGame flips this, so revives alternate between the Unity rewarded video and googleAd.
	/// </summary>
	public bool switchAds = true;
	/// <summary>
	/// When true, the next FixedUpdate moves one tunnel segment forward, and generateTunnel clears
	/// it again.
	/// </summary>
	public bool generate = false;

	public GameObject controlInformation;
	public float controlInfoTimer = 4f;

	// Use this for initialization
	public void Start () {
		
		// Unity Ads must be initialized before ShowUnityVideo calls IsReady or Show.
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");


		// GameObject.Find returns null when no active object has that name, and the chained
		// GetComponent then throws. Each of these scene names must match an active object.
		menuSystem = GameObject.Find("MenuSystem").GetComponent<MenuSystem>();
		score = GameObject.Find("Distance").GetComponent<Text>();
		// Adding in this order fixes the indices that every other method uses for tunnel and
		// barrier.
		tunnel.Add (tunnel1);
		tunnel.Add (tunnel2);
		tunnel.Add (tunnel3);
		tunnel.Add (tunnel4);
		tunnel.Add (tunnel5);
		barrier.Add (barrier1);
		barrier.Add (barrier2);
		barrier.Add (barrier3);
		barrier.Add (barrier4);
		barrier.Add (barrier5);
		lastPosition = camera.transform.position;
		// Only barrTouched0, 2 and 4 are looked up here. barrTouched1 and barrTouched3 keep
		// whatever the serialized fields hold.
		barrTouched0 = GameObject.Find ("Barrier1").GetComponent<BarrierTouched> ();
		barrTouched2 = GameObject.Find ("Barrier 3").GetComponent<BarrierTouched> ();
		barrTouched4 = GameObject.Find ("Barrier 5").GetComponent<BarrierTouched> ();
		// GetFloat returns 0 when the key has never been saved, so the first run shows a best of 0
		// m.
		recordDistance = PlayerPrefs.GetFloat ("Distance");
		highScore.text = "high Score:" + (int)recordDistance + " m";
		newRecord.gameObject.SetActive (false);
		newRecordBrokenGamePlay.SetActive (false);
		displayRecordOnce = true;
		// time starts at minTime rather than 0, which shortens the first wait before an
		// upper-tunnel jump. For example, a spawnTime of 95 with minTime 70 triggers the first
		// jump after 25 seconds of play.
		SetRandomTime ();
		time = minTime;
		// Barriers 1 and 3 start hidden. FixedUpdate shows them once distance passes 40 and 80 m.
		barrier [1].SetActive (false);
		barrier [3].SetActive (false);
		newDistanceTravelled = 0f;
		barrierBlast = GameObject.Find ("BoxPlayer").GetComponent<BarrierBlast>();
	}

	public void Update () {
		// The control hint hides once 4 seconds have passed, and SetActive(false) is repeated
		// every frame after that.
		if (controlInfoTimer > 0) {
			controlInfoTimer -= Time.deltaTime;
		} else {
			controlInformation.SetActive (false);
		}

		// Re-read every frame so that the new-record check in FixedUpdate sees values written by
		// Stop, Restart and the menu handlers.
		recordDistance = PlayerPrefs.GetFloat ("Distance");
		// MenuSystem can request an immediate start. The flag is cleared so Play runs only once.
		if (menuSystem.startGameStraight == true) {
			playFade = true;
			Play ();
			menuSystem.startGameStraight = false;
		}

		// Each fade flag keeps FadeUp advancing one frame at a time until FadeUp clears that flag.
		if (playFade == true) {
			player.SetActive (false);
			FadeUp ();
		}
		if (restartFade == true) {
			player.SetActive (false);
			FadeUp ();
		}
		if (homeFade == true) {
			player.SetActive (false);
			FadeUp ();
		}
		if (continueFade == true) {
			player.SetActive (false);
			FadeUp ();
		}
		if (playFade == true || restartFade == true || homeFade == true || continueFade == true) {
			player.SetActive (false);
		}
	}

	public void FixedUpdate() {
		// The movement, input and collision block runs only while a run is active. Stop clears all
		// three flags.
		if (start == true || restart == true || continues == true) {
			// GameOverToMainMenuPanel sets this flag, so the layout is reset before the first
			// movement of the next run.
			if (gameOverToMainMenu == true) {
				Reset ();
				gameOverToMainMenu = false;	
			}
			// At a 0.02 s fixed step and speed 1.5, the camera advances 0.03 units per step.
			Vector3 pos = camera.transform.position;
			pos.z += speed * Time.deltaTime;
			camera.transform.position = pos;
			// Score is the Odometer z plus 10, rounded to one decimal. For example, z 32.46 gives
			// 42.46, which rounds to 42.5 and shows as "Score 42 m".
			totalDistance = Odometer.transform.position.z;
			totalDistance = (totalDistance + 10);
			totalDistance = (float)Math.Round (totalDistance, 1);
			score.text = "Score " + (int)totalDistance + " m";

			// Velocity is the average over the whole run, not the current speed. For example, 42.5
			// m over 10 s gives 4.25, which rounds to 4 m/s.
			elapsedTime += Time.deltaTime;
			velocity = totalDistance / elapsedTime;
			velocity = (float)Math.Round (velocity, 0);
			velocityText.text = velocity + " m/s";
			distanceTravelled = Vector3.Distance (lastPosition, camera.transform.position);

			if (generate == true) {
				generateTunnel ();
			}

			// Random.Range with int arguments excludes the maximum, so one index from 0 to 4 is
			// drawn per step. A barrier already behind the camera is moved ahead only on a step
			// where its own index is drawn.
			int chosenObstacle;
			chosenObstacle = UnityEngine.Random.Range (0, 5);

			if (barrier [0].transform.position.z < camera.transform.position.z && chosenObstacle == 0) {
				BarrierGeneration0 ();
			}
			// Barriers 1 and 3 are moved ahead only while they are active.
			if (barrier [1].activeSelf == true) {
				if (barrier [1].transform.position.z < camera.transform.position.z && chosenObstacle == 1) {
					BarrierGeneration1 ();
				}
			}
			if (barrier [2].transform.position.z < camera.transform.position.z && chosenObstacle == 2) {
				BarrierGeneration2 ();
			}
			if (barrier [3].activeSelf == true) {
				if (barrier [3].transform.position.z < camera.transform.position.z && chosenObstacle == 3) {
					BarrierGeneration3 ();
				}
			}
			if (barrier [4].transform.position.z < camera.transform.position.z && chosenObstacle == 4) {
				BarrierGeneration4 ();
			}

			// Barriers 0 and 2 spin in opposite directions about their z axes and also tilt slowly
			// about x.
			barrier [0].transform.Rotate (Vector3.forward * rotateBarrier * Time.deltaTime);
			barrier [2].transform.Rotate (Vector3.back * rotateBarrier * Time.deltaTime);
			barrier [0].transform.Rotate (Vector3.left * 10f * Time.deltaTime);
			barrier [2].transform.Rotate (Vector3.left * 10f * Time.deltaTime);
			// Barrier 1 appears past 40 m and barrier 3 past 80 m, but only while BarrierBlast has
			// not set its matching flag.
			if (totalDistance > 40 && barrierBlast.barrier1==false) {
				barrier [1].SetActive (true);
			}
			if (totalDistance > 80 && barrierBlast.barrier3 ==false) {
				barrier [3].SetActive (true);
				barrier [3].transform.Rotate (Vector3.back * rotateBarrier * Time.deltaTime);
			}

			// Touches in the left half of the screen turn one way and touches in the right half
			// turn the other, with revertControls swapping the two. Touches in the top strip,
			// where y is at least height / 1.1 (about 9% of the screen), are ignored. Only
			// Stationary and Moved phases turn the camera. fingerCount follows the foreach index,
			// so it reads the phase of the same touch. One finger on each half cancels out.
			int fingerCount = 0;
			foreach (Touch touch in Input.touches) {
				if (touch.position.x < Screen.width / 2) {
					if (touch.position.y < Screen.height / 1.1f) {
						if (Input.touches [fingerCount].phase == TouchPhase.Stationary || Input.touches [fingerCount].phase == TouchPhase.Moved) {
							if (revertControls == false) {
								camera.transform.RotateAround (Vector3.zero, -Vector3.forward, turnSpeed * Time.deltaTime);
							}
							else {
								camera.transform.RotateAround (Vector3.zero, Vector3.forward, turnSpeed * Time.deltaTime);
							}
						}
					}
				}
				if (touch.position.x > Screen.width / 2) {
					if (touch.position.y < Screen.height / 1.1f) {
						if (Input.touches [fingerCount].phase == TouchPhase.Stationary || Input.touches [fingerCount].phase == TouchPhase.Moved) {
							if (revertControls == false) {
								camera.transform.RotateAround (Vector3.zero, Vector3.forward, turnSpeed * Time.deltaTime);
							}
							else {
								camera.transform.RotateAround (Vector3.zero, -Vector3.forward, turnSpeed * Time.deltaTime);
							}		
						}
					}
				}
				fingerCount++;
			}

			// The mouse follows the same left and right split, for the editor and desktop. Holding
			// the button turns the camera once per physics step.
			if (Input.GetMouseButton (0)) {
				if (Input.mousePosition.x < Screen.width / 2) {
					if (Input.mousePosition.y < Screen.height / 1.1f) {
						if (revertControls == false) {
							camera.transform.RotateAround (Vector3.zero, -Vector3.forward, turnSpeed * Time.deltaTime);
						} else {
							camera.transform.RotateAround (Vector3.zero, Vector3.forward, turnSpeed * Time.deltaTime);
						}
					}
				} else if (Input.mousePosition.x > Screen.width / 2) {
					if (Input.mousePosition.y < Screen.height / 1.1f) {
						if (revertControls == false) {
							camera.transform.RotateAround (Vector3.zero, Vector3.forward, turnSpeed * Time.deltaTime);
						} else {
							camera.transform.RotateAround (Vector3.zero, -Vector3.forward, turnSpeed * Time.deltaTime);
						}
					}
				}
			}

			if (barrTouched1.touched == true) {
				barrier1Alive = true;
			}
			if (barrTouched3.touched == true) {
				barrier3Alive = true;
			}
			// On any barrier hit, speed is zeroed, the camera is pulled back 1 unit, the shake
			// starts, and the pause button is hidden. Stop then clears the touched flags and run
			// flags so that this block does not fire again on the next step.
			if (barrTouched0.touched == true || barrier1Alive == true || barrTouched2.touched == true || barrier3Alive == true || barrTouched4.touched == true) {


				awayCamPos = camera.transform.position;
				awayCamPosLocal = camera.transform.localPosition;
				speed = 0;
				awayCamPos.z -= 1f;
				camera.transform.position = awayCamPos;
				awayCamPosLocal.z -= 1f;
				camera.transform.position = awayCamPosLocal;
				cameraShake = true;
				pausedButton.gameObject.SetActive (false);
				DistanceTravelledText.text = Mathf.RoundToInt (totalDistance) + " m";

				Stop ();	
			}


			// When the timer reaches the random threshold, SpawnObject arms the upper-tunnel jump
			// and a new threshold is drawn.
			time += Time.deltaTime;
			if (time >= spawnTime) {
				SpawnObject ();
				SetRandomTime ();
			}

			// While onlyOnce1 holds, every step advances FadeUp, snaps the camera to the upper
			// tunnel centre at its current z, clears its roll, and swaps the controls. It also
			// zeroes newDistanceTravelled. That zeroing comes before the 60-unit check below, so a
			// stale value from the last trip cannot send the camera straight back down.
			Vector3 eulerAngles = new Vector3 (0, 0, 0);
			Vector3 upperTunnelPosition = new Vector3 (-0.012f, 0.509f, camera.transform.position.z);
			if (moveUp == true && onlyOnce1 == true ) {
				FadeUp();	
				newDistanceTravelled = 0f;
				newPosition = camera.transform.position;
				camera.transform.position = upperTunnelPosition;
				camera.transform.eulerAngles = eulerAngles ;
				revertControls = true;
				// onlyOnce1 is cleared only after FadeUp's fade-out has finished. Until then the
				// camera keeps being re-snapped, so the player cannot steer.
				if (camera.transform.position.y >= 0.509f &&fadeInBoolUp == true) {
					onlyOnce1 = false;
				}
			}
			if (moveUp == true) {
				newDistanceTravelled = Vector3.Distance (newPosition, camera.transform.position);
			}

			Vector3 lowerTunnelPosition = new Vector3 (-0.012f, -0.338f, camera.transform.position.z);
			// After 60 units in the upper tunnel, the camera returns to the lower tunnel with
			// normal controls. At speed 2.5 that takes 24 seconds. The block repeats until
			// FadeDown finishes, and then onlyOnce2 stops it.
			if (newDistanceTravelled > 60f&&onlyOnce2==true) {
				FadeDown();
				moveUp = false;
				camera.transform.position = lowerTunnelPosition;
				camera.transform.eulerAngles = eulerAngles ;
				revertControls = false;
				if (camera.transform.position.y <= -0.338f && fadeInBoolDown == true) {
					onlyOnce2 = false;
				}
			}


			// Turning speed rises from 25 to 65 degrees per second after 25 m. Nothing here lowers
			// it again.
			if (totalDistance >= 25f) {
				turnSpeed = 65;
			}

			// A saved record of 0 means there is no previous best, so no banner appears. Otherwise
			// the banner shows once per run, and WaitSec hides it after 5 seconds.
			if (recordDistance != 0 && displayRecordOnce == true) {
				if (recordDistance < totalDistance) {
					newRecordBrokenGamePlay.SetActive (true);
					displayRecordOnce = false;
					StartCoroutine ("WaitSec");
				}
			}
		}

		// These bands run on every step, even when no run is active. Each band sets speed and spin
		// and stores the speed in speedHistory for ContinueGame. Boundaries belong to the lower
		// band, so exactly 50 m gives 1.5. Beyond 600 m nothing matches, and the last values set
		// stay in place.
		if (totalDistance >= 0 && totalDistance <= 50) {
			speed = 1.5f;
			rotateBarrier = 45f;
			speedHistory = speed;
		} 
		if (totalDistance > 50f && totalDistance <= 150) {
			speed = 2.5f;
			rotateBarrier = 55f;
			speedHistory = speed;
		}
		if (totalDistance > 150 && totalDistance <= 300) {
			speed = 2.8f;
			rotateBarrier = 65f;
			speedHistory = speed;
		}
		if (totalDistance > 300 && totalDistance <= 400) {
			speed = 3f;
			rotateBarrier = 65f;
			speedHistory = speed;
		}
		if (totalDistance > 400 && totalDistance <= 500) {
			speed = 3.2f;
			rotateBarrier = 75f;
			speedHistory = speed;
		}
		if (totalDistance > 500 && totalDistance <= 600) {
			speed = 3.6f;
			rotateBarrier = 75f;
			speedHistory = speed;
		}

		// For 0.6 s, each step places the camera at a random offset within 0.075 units of
		// awayCamPosLocal. After that the shake values are reset for the next hit.
		if (cameraShake == true) {
			if (shakeDuration > 0) {
				camera.transform.localPosition = awayCamPosLocal + UnityEngine.Random.insideUnitSphere * shakeAmount;
				shakeDuration -= Time.deltaTime * 1f;
			} else {
				shakeAmount = 0.075f;
				shakeDuration = 0.6f;
				cameraShake = false;
			}
		}
		if (barrTouched1.revive == true) {
			barrier1Revive = true;
		}
		if (barrTouched3.revive == true) {
			barrier3Revive = true;
		}
		// With VideoWatched at 0, each step shows the revive panel and advances Timer. Any other
		// value skips the offer and goes straight to game over through NotNow.
		if (barrTouched0.revive == true || barrier1Revive == true || barrTouched2.revive == true || barrier3Revive == true || barrTouched4.revive == true) {
			if (PlayerPrefs.GetInt ("VideoWatched") == 0) {
				velocityHistory = velocity;
				velocity = 0f;
				revivePanel.SetActive (true);
				revive.SetBool ("revive",true);
				Timer ();
			}
			else{
				NotNow ();
			}
		}

		// Counts down the 3 seconds that FadeUp and FadeDown set. The player object is re-enabled
		// once the count reaches zero.
		if (timer > 0) {
			timer -= Time.deltaTime;	
		} else {
			player.SetActive (true);
		}
	}

	/// <summary>
	/// Called once per physics step while a revive flag is set. For example, countDown 3.7 gives a
	/// fill of 0.74 and the label "3 s". fillAmount is clamped to 0..1, so the zero check succeeds
	/// once countDown reaches zero or goes below it. Time is then frozen, the revive flags and
	/// latches are cleared, and game over is shown.
	/// </summary>
	public void Timer(){
		countDown -= Time.deltaTime;
		circularSlider.fillAmount = countDown / 5f;
		reviveNumber.text = (int)countDown + " s";
		if (circularSlider.fillAmount == 0f) {
			
			revive.SetBool ("revive",false);
			barrTouched0.revive = false;
			barrTouched1.revive = false;
			barrTouched2.revive = false;
			barrTouched3.revive = false;
			barrTouched4.revive = false;
			velocity = velocityHistory;
			countDown = 5f;
			circularSlider.fillAmount = 5f;
			Time.timeScale = 0;
			barrier1Revive = false;
			barrier3Revive = false;
			revivePanel.SetActive (false);
			gameOver.SetActive (true);
			animGameOver.SetBool ("GameOver",true);
			recordDistance = PlayerPrefs.GetFloat ("Distance");
			highScore.text = "high Score:" + (int)recordDistance + " m";
			PlayerPrefs.SetInt ("VideoWatched",0);
		}
	}
	/// <summary>
	/// Ends the revive offer and shows game over at once. Unlike the expired countdown, it leaves
	/// Time.timeScale unchanged.
	/// </summary>
	public void NotNow(){
		revive.SetBool ("revive",false);
		revivePanel.SetActive (false);
		gameOver.SetActive (true);
		animGameOver.SetBool ("GameOver",true);
		barrTouched0.revive = false;
		barrTouched1.revive = false;
		barrTouched2.revive = false;
		barrTouched3.revive = false;
		barrTouched4.revive = false;
		velocity = velocityHistory;
		countDown = 5f;
		circularSlider.fillAmount = 5f;
		barrier1Revive = false;
		barrier3Revive = false;
		recordDistance = PlayerPrefs.GetFloat ("Distance");
		highScore.text = "high Score:" + (int)recordDistance + " m";
		PlayerPrefs.SetInt ("VideoWatched",0);
	}

	/// <summary>
	/// If the rewarded placement is not ready, the offer is dropped and game over follows.
	/// </summary>
	public void ShowUnityVideo(){

		if (Advertisement.IsReady ("rewardedVideo")) {
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show ("rewardedVideo", options);
		} else {
			NotNow ();
		}
	}
	public void HandleShowResult(ShowResult showResult){
		switch (showResult) {
		case ShowResult.Failed:
			NotNow ();
			break;
		// A skipped video earns no revive, so it ends in game over as a failed one does.
		case ShowResult.Skipped:
			NotNow ();
			break;
		// Only a fully watched video restores the run.
		case ShowResult.Finished:
			ContinueGame ();
			break;
		}
	}

	/// <summary>
	/// The revive flags are cleared first so that FixedUpdate stops calling Timer while the ad is
	/// showing. On the googleAd path the run continues immediately, whatever the ad does.
	/// </summary>
	public void Continue(){
		barrTouched0.revive = false;
		barrTouched1.revive = false;
		barrTouched2.revive = false;
		barrTouched3.revive = false;
		barrTouched4.revive = false;
		barrier1Revive = false;
		barrier3Revive = false;

		if (switchAds == true) {
			ShowUnityVideo ();
		} else {
			googleAd.showAds ();
			ContinueGame ();
		}	
	}
	/// <summary>
	/// Restores the run after a revive. The collider objects of barriers 1 and 3 are hidden and the
	/// others are shown. Speed comes back from speedHistory, time is unfrozen, continueFade is
	/// armed, and the continues flag re-enables the FixedUpdate run block. The camera then moves 3
	/// units forward along z.
	/// </summary>
	public void ContinueGame(){
		barrTouched0.revive = false;
		barrTouched1.revive = false;
		barrTouched2.revive = false;
		barrTouched3.revive = false;
		barrTouched4.revive = false;

		barrTouched1.gameObject.SetActive (false);
		barrTouched3.gameObject.SetActive (false);
		switchAds = !switchAds;
		barrTouched0.gameObject.SetActive (true);
		barrTouched2.gameObject.SetActive (true);
		barrTouched4.gameObject.SetActive (true);

		barrier1Revive = false;
		barrier3Revive = false;
		velocity = velocityHistory;
		revivePanel.SetActive (false);
		countDown = 5f;
		circularSlider.fillAmount = 5f;
		onlyOnce1 = true;
		onlyOnce2 = true;
		fadeBoolUp = true;
		fadeBoolDown = true;
		fadeInBoolUp = false;
		fadeInBoolDown = false;
		continueFade = true;
		Time.timeScale = 1f;
		speed = speedHistory;
		continues = true;
		newRecord.gameObject.SetActive (false);
		score.gameObject.SetActive (true);
		highScore.gameObject.SetActive (true);
		velocityText.gameObject.SetActive (true);
		animGameOver.SetBool ("GameOver",false);
		newRecordBrokenGamePlay.SetActive (false);
		displayRecordOnce = true;
		Vector3 pos = camera.transform.position;
		pos.z += 3;
		camera.transform.position = pos;
		resetBoolCollider = false;
	}

	/// <summary>
	/// Returns once difficultyLevel equals maxDifficultyLevel, which is reached after 3100 calls
	/// from 100. Each call adds the new level to speed and velocity: the first call adds 101. The
	/// next distance-band step overwrites speed again.
	/// </summary>
	public void PillarUp ()
	{
		if (difficultyLevel == maxDifficultyLevel) {
			return;
		}
		scoreToNextLevel *= 2;
		difficultyLevel++;
		speed += difficultyLevel;
		velocity += difficultyLevel;
	}

	/// <summary>
	/// WaitForSeconds uses scaled time, so pausing with timeScale 0 holds the banner on screen
	/// longer.
	/// </summary>
	IEnumerator WaitSec ()
	{
		yield return new WaitForSeconds (5);
		newRecordBrokenGamePlay.SetActive (false);
	}

	/// <summary>
	/// Arms the upper-tunnel jump. It restarts the interval timer and resets the once and fade
	/// flags that FixedUpdate and the fade methods check.
	/// </summary>
	public void SpawnObject(){
		time = 0;
		moveUp = true;
		onlyOnce1 = true;
		onlyOnce2 = true;
		fadeBoolUp = true;
		fadeBoolDown = true;
		fadeInBoolUp = false;
		fadeInBoolDown = false;
	}
	/// <summary>
	/// The float overload of Random.Range includes both ends, so the wait is between 70 and 120
	/// seconds by default.
	/// </summary>
	public void SetRandomTime()
	{
		spawnTime = UnityEngine.Random.Range (minTime, maxTime);
	}

	/// <summary>
	/// Advances one step of a fade to black and back each time it is called. In the fade-in half,
	/// alpha rises by 6 × deltaTime per call up to 2.5. Values above 1 still draw as opaque, so the
	/// screen holds dark for a while. In the fade-out half, alpha falls by 3 × deltaTime using the
	/// stored fadingColor. At a 0.02 s step that is about 21 calls in and 42 calls out. Reaching
	/// zero sets fadeInBoolUp and clears all four fade flags.
	/// </summary>
	public void FadeUp(){
		timer = 3;
		fadeSpeed = 2f;
		fadeImage.gameObject.SetActive (true);
		if (fadeBoolUp == true) {
			player.SetActive (false);
			fadingColor = fadeImage.color;
			fadingColor.a += (3f) * Time.deltaTime * fadeSpeed;
			fadeImage.color = fadingColor;
			if (fadingColor.a >= 2.5) {
				fadeBoolUp = false;
			}
		}
		if (fadeBoolUp == false) {
			fadingColor.a -= (3f) * Time.deltaTime;
			fadeImage.color = fadingColor;
			if (fadingColor.a <= 0f) {
				fadeImage.gameObject.SetActive (false);
				fadeInBoolUp = true;
				if(playFade == true){
					playFade = false;
				}
				if(restartFade == true){
					restartFade = false;
				}
				if(homeFade == true){
					homeFade = false;
				}
				if(continueFade == true){
					continueFade = false;
				}
			}
		}
	}

	/// <summary>
	/// Same two-phase fade as FadeUp, but it signals only through fadeInBoolDown and leaves the
	/// four menu fade flags untouched.
	/// </summary>
	public void FadeDown(){
		timer = 3;
		fadeSpeed = 2f;
		fadeImage.gameObject.SetActive (true);
		if (fadeBoolDown == true) {
			player.SetActive (false);
			fadingColor = fadeImage.color;
			fadingColor.a += (3f) * Time.deltaTime * fadeSpeed;
			fadeImage.color = fadingColor;
			if (fadingColor.a >= 2.5) {
				fadeBoolDown = false;
			}
		}
		if (fadeBoolDown == false) {
			fadingColor.a -= (3f) * Time.deltaTime;
			fadeImage.color = fadingColor;
			if (fadingColor.a <= 0f) {
				fadeImage.gameObject.SetActive (false);
				fadeInBoolDown = true;
			}
		}
	}

	/// <summary>
	/// Moves the next tunnel segment 62.5 units forward, in round-robin order 1→2→3→4→5→1, and
	/// clears generate so that one request moves one segment. For example, tunnel[0] at z 0 moves
	/// to 62.5. A tunnelSwitchNo outside 1–5 moves nothing and leaves generate set.
	/// </summary>
	public void generateTunnel(){
		switch (tunnelSwitchNo) {
		case 1:
			Vector3 pos1 = tunnel [0].transform.position;
			pos1.z += (62.5f);
			tunnel [0].transform.position = pos1;
			tunnelSwitchNo = 2;
			generate = false;
			break;
		case 2:
			Vector3 pos2 = tunnel [1].transform.position;
			pos2.z += (62.5f);
			tunnel [1].transform.position = pos2;
			tunnelSwitchNo = 3;
			generate = false;
			break;
		case 3:
			Vector3 pos3 = tunnel[2].transform.position;
			pos3.z += (62.5f);
			tunnel [2].transform.position = pos3;
			tunnelSwitchNo = 4;
			generate = false;
			break;
		case 4:
			Vector3 pos4 = tunnel[3].transform.position;
			pos4.z += (62.5f);
			tunnel [3].transform.position = pos4;
			tunnelSwitchNo = 5;
			generate = false;
			break;
		case 5:
			Vector3 pos5 = tunnel[4].transform.position;
			pos5.z += (62.5f);
			tunnel [4].transform.position = pos5;
			tunnelSwitchNo = 1;
			generate = false;
			break;
		default:
			Debug.Log("Print nothing.");
			break;
		}
		return;
	}

	/// <summary>
	/// Int Random.Range gives 8 to 14, so the barrier moves 16 to 22 units forward along z and
	/// gains 2 to 9 degrees of roll. For example, a draw of 11 moves it 19 units.
	/// </summary>
	public void BarrierGeneration0(){
		float random = UnityEngine.Random.Range (8, 15);
		float randomRotate = UnityEngine.Random.Range (2, 10);
		Vector3 position = barrier [0].transform.position;
		position.z = position.z + (random + 8);
		barrier [0].transform.position = position;
		Vector3 eulerAngle = barrier [0].transform.eulerAngles;
		eulerAngle.z += randomRotate;
		barrier [0].transform.eulerAngles = eulerAngle;
	}

	/// <summary>
	/// Barrier 1 is moved forward only. Its rotation is left as it is.
	/// </summary>
	public void BarrierGeneration1(){
		float random = UnityEngine.Random.Range (8, 15);
		float randomRotate = UnityEngine.Random.Range (2, 10);
		Vector3 position = barrier [1].transform.position;
		position.z = position.z + (random + 8);
		barrier [1].transform.position = position;
	}

	public void BarrierGeneration2(){
		float random = UnityEngine.Random.Range (8, 15);
		float randomRotate = UnityEngine.Random.Range (2, 10);
		Vector3 position = barrier [2].transform.position;
		position.z = position.z + (random + 8);
		barrier [2].transform.position = position;
		Vector3 eulerAngle = barrier [2].transform.eulerAngles;
		eulerAngle.z += randomRotate;
		barrier [2].transform.eulerAngles = eulerAngle;
	}

	public void BarrierGeneration3(){
		float random = UnityEngine.Random.Range (8, 15);
		float randomRotate = UnityEngine.Random.Range (2, 10);
		Vector3 position = barrier [3].transform.position;
		position.z = position.z + (random + 8);
		barrier [3].transform.position = position;
		Vector3 eulerAngle = barrier [3].transform.eulerAngles;
		eulerAngle.z += randomRotate;
		barrier [3].transform.eulerAngles = eulerAngle;
	}

	/// <summary>
	/// Barrier 4 is moved forward only, never rotated.
	/// </summary>
	public void BarrierGeneration4(){
		float random = UnityEngine.Random.Range (8, 15);
		Vector3 position = barrier [4].transform.position;
		position.z = position.z + (random + 8);
		barrier [4].transform.position = position;
	}

	/// <summary>
	/// Saves the larger of the stored best and this run's distance. Rounding for display happens
	/// after saving, so the stored best keeps one decimal. For example, 123.46 is saved and shown
	/// as " 123m". Clearing the touched flags and run flags stops the FixedUpdate run block from
	/// the next step on.
	/// </summary>
	void Stop(){
		recordDistance = PlayerPrefs.GetFloat ("Distance");
		if (recordDistance < totalDistance) {
			newRecord.gameObject.SetActive (true);
			PlayerPrefs.SetFloat ("Distance", totalDistance);
			totalDistance = (float)Math.Round (totalDistance, 0);
			record.text = " " + (int)totalDistance + "m";
		} else {
			PlayerPrefs.SetFloat ("Distance", recordDistance);
			recordDistance = (float)Math.Round (recordDistance, 0);
			record.text = " " + (int)recordDistance + "m";
		}
		velocityText.gameObject.SetActive (false);
		score.gameObject.SetActive (false);
		highScore.gameObject.SetActive (false);
		barrTouched0.touched = false;
		barrTouched1.touched = false;
		barrTouched2.touched = false;
		barrTouched3.touched = false;
		barrTouched4.touched = false;
		barrier1Alive = false;
		barrier3Alive = false;
		start = false;
		restart = false;
		continues = false;
	}

	/// <summary>
	/// Saves the best distance, closes the pause animations, arms restartFade, and puts the camera,
	/// tunnels and barriers back in the start layout. totalDistance is zeroed, so the next step's
	/// distance bands replace the 0.75 speed with 1.5. VideoWatched is set back to 0 so the revive
	/// offer is available again.
	/// </summary>
	public void Restart(){
		recordDistance = PlayerPrefs.GetFloat ("Distance");
		if (recordDistance < totalDistance) {
			PlayerPrefs.SetFloat ("Distance", totalDistance);
			highScore.text = "high Score:" + (int)totalDistance + " m";
		} else {
			PlayerPrefs.SetFloat ("Distance", recordDistance);
			highScore.text = "high Score:" + (int)recordDistance + " m";		}
		pausedPanelAnimator.SetBool ("resume",true);
		pausedButtonAnimator.SetBool ("resume",true);
		pausedButtonAnimator.SetBool ("paused",false);
		pausedPanelAnimator.SetBool ("paused",false);
		onlyOnce1 = true;
		onlyOnce2 = true;
		fadeBoolUp = true;
		fadeBoolDown = true;
		fadeInBoolUp = false;
		fadeInBoolDown = false;
		restartFade = true;
		barrier [1].gameObject.SetActive (false);
		barrier [3].gameObject.SetActive (false);
		barrTouched1.gameObject.SetActive (false);
		barrTouched3.gameObject.SetActive (false);
		barrTouched0.gameObject.SetActive (true);
		barrTouched2.gameObject.SetActive (true);
		barrTouched4.gameObject.SetActive (true);
		Time.timeScale = 1f;
		totalDistance = 0;
		velocity = 0;
		velocityText.gameObject.SetActive (true);
		score.gameObject.SetActive (true);
		highScore.gameObject.SetActive (true);
		panel.SetActive (false);
		camera.transform.position = new Vector3 (-0.012f, -0.338f, -8.924f);
		camera.transform.eulerAngles = new Vector3 (0, 0, 0);
		lastPosition = camera.transform.position;
		tunnel [0].transform.position = new Vector3 (-0.007108109f, 0.2146369f, 0f);
		tunnel [1].transform.position = new Vector3 (-0.007108109f, 0.2146369f, -0.89f);
		tunnel [2].transform.position = new Vector3 (-0.007108109f, 0.2146369f, 11.52f);
		tunnel [3].transform.position = new Vector3 (-0.007108109f, 0.2146369f, 24.17f);
		tunnel [4].transform.position = new Vector3 (-0.007108109f, 0.2146369f, 36.68f);
		barrier [0].transform.position = new Vector3 (0f, 0f, 0f);
		barrier [0].transform.eulerAngles = new Vector3 (0f, 0f, -180f);
		barrier [1].transform.position = new Vector3 (0, -0.33f, 4.030001f);
		barrier [1].transform.eulerAngles = new Vector3 (0f, 0f, -180f);
		barrier [2].transform.position = new Vector3 (0, 0f, 8.89f);
		barrier [2].transform.eulerAngles = new Vector3 (0f, 0f, -180f);
		barrier [3].transform.position = new Vector3 (0f, 0f, 16.61f);
		barrier [3].transform.eulerAngles = new Vector3 (0f, 0f, -180f);
		barrier [4].transform.position = new Vector3 (0f, 0.36f, 11.75f);
		barrier [4].transform.eulerAngles = new Vector3 (0f, 0f, -180f);
		tunnelSwitchNo = 1;
		speed = 0.75f;
		restart = true;
		elapsedTime = 0;
		newRecord.gameObject.SetActive (false);
		animGameOver.SetBool ("GameOver",false);
		newRecordBrokenGamePlay.SetActive (false);
		displayRecordOnce = true;
		moveUp = false;
		revertControls = false;
		newDistanceTravelled = 0f;
		resetBoolCollider = false;
		PlayerPrefs.SetInt ("VideoWatched",0);
	}

	/// <summary>
	/// Same start layout as Restart for positions only. It leaves barrier rotations, UI, speed and
	/// run flags as they are.
	/// </summary>
	public void Reset(){
		barrier [1].gameObject.SetActive (false);
		barrier [3].gameObject.SetActive (false);
		camera.transform.position = new Vector3 (-0.012f, -0.338f, -8.924f);
		camera.transform.eulerAngles = new Vector3 (0, 0, 0);
		lastPosition = camera.transform.position;
		tunnel [0].transform.position = new Vector3 (-0.007108109f, 0.2146369f, 0f);
		tunnel [1].transform.position = new Vector3 (-0.007108109f, 0.2146369f, -0.89f);
		tunnel [2].transform.position = new Vector3 (-0.007108109f, 0.2146369f, 11.52f);
		tunnel [3].transform.position = new Vector3 (-0.007108109f, 0.2146369f, 24.17f);
		tunnel [4].transform.position = new Vector3 (-0.007108109f, 0.2146369f, 36.68f);
		barrier [0].transform.position = new Vector3 (0f, 0.0f, 0f);
		barrier [1].transform.position = new Vector3 (0, -0.33f, 4.030001f);
		barrier [2].transform.position = new Vector3 (0, 0f, 8.89f);
		barrier [3].transform.position = new Vector3 (0f, 0f, 16.61f);
		barrier [4].transform.position = new Vector3 (0f, 0.36f, 11.75f);
		tunnelSwitchNo = 1;
		elapsedTime = 0;
		revertControls = false;
		newDistanceTravelled = 0f;
	}

	/// <summary>
	/// Saves the best distance and flags the layout reset for FixedUpdate. Scene 0 is then loaded,
	/// and the load completes on a later frame.
	/// </summary>
	public void GameOverToMainMenuPanel(){
		recordDistance = PlayerPrefs.GetFloat ("Distance");
		if (recordDistance < totalDistance) {
			PlayerPrefs.SetFloat ("Distance", totalDistance);
			highScore.text = "high Score:" + (int)totalDistance + " m";
		} else {
			PlayerPrefs.SetFloat ("Distance", recordDistance);
			highScore.text = "high Score:" + (int)recordDistance + " m";
		}
		gameOverToMainMenu = true;
		pausedButton.gameObject.SetActive (false);
		newRecord.gameObject.SetActive (false);
		restart = false;
		animGameOver.SetBool ("GameOver",false);
		newRecordBrokenGamePlay.SetActive (false);
		displayRecordOnce = true;
		onlyOnce1 = true;
		onlyOnce2 = true;
		fadeBoolUp = true;
		fadeBoolDown = true;
		fadeInBoolUp = false;
		fadeInBoolDown = false;
		homeFade = true;
		moveUp = false;
		revertControls = false;
		newDistanceTravelled = 0f;
		resetBoolCollider = false;
		SceneManager.LoadScene (0);
	}

	/// <summary>
	/// Starts a run. The start flag enables the FixedUpdate run block, and playFade drives the
	/// opening fade through Update.
	/// </summary>
	public void Play(){
		Time.timeScale = 1f;
		onlyOnce1 = true;
		onlyOnce2 = true;
		fadeBoolUp = true;
		fadeBoolDown = true;
		fadeInBoolUp = false;
		fadeInBoolDown = false;
		playFade = true;
		start = true;
		restart = false;
		score.gameObject.SetActive (true);
		highScore.gameObject.SetActive (true);
		velocityText.gameObject.SetActive (true);
		displayRecordOnce = true;
		pausedButton.gameObject.SetActive (true);
		revertControls = false;
		newDistanceTravelled = 0f;
	}

	/// <summary>
	/// A timeScale of 0 stops FixedUpdate and zeroes scaled deltaTime. Update still runs, so the
	/// fades and the control-hint timer freeze while the game is paused.
	/// </summary>
	public void Paused(){
		Time.timeScale = 0f;
		pausedButtonAnimator.SetBool ("paused",true);
		pausedPanelAnimator.SetBool ("paused",true);
		pausedPanelAnimator.SetBool ("resume",false);
		pausedButtonAnimator.SetBool ("resume",false);
	}
	public void Resume(){
		pausedPanelAnimator.SetBool ("resume",true);
		pausedButtonAnimator.SetBool ("resume",true);
		pausedButtonAnimator.SetBool ("paused",false);
		pausedPanelAnimator.SetBool ("paused",false);
		Time.timeScale = 1f;
	}
	/// <summary>
	/// Unfreezes time, arms the home fade, resets the layout and run flags, and reloads scene 0.
	/// </summary>
	public void Home(){
		Time.timeScale = 1f;
		onlyOnce1 = true;
		onlyOnce2 = true;
		fadeBoolUp = true;
		fadeBoolDown = true;
		fadeInBoolUp = false;
		fadeInBoolDown = false;
		homeFade = true;
		Reset ();
		start = false;
		restart = false;
		continues = false;
		score.gameObject.SetActive (false);
		highScore.gameObject.SetActive (false);
		velocityText.gameObject.SetActive (false);
		barrier [1].gameObject.SetActive (false);
		barrier [3].gameObject.SetActive (false);
		moveUp = false;
		revertControls = false;
		newDistanceTravelled = 0f;
		resetBoolCollider = false;
		SceneManager.LoadScene(0);
	}

	/// <summary>
	/// Deletes every PlayerPrefs key, including Distance and VideoWatched. After this the best
	/// reads as 0 and the revive offer is shown again.
	/// </summary>
	public void resetProgress(){
		PlayerPrefs.DeleteAll ();
	}

	/// <summary>
	/// Mathf.PingPong(10, 180) returns 10, so barrier 0 turns 10 degrees about z. Barrier 2 turns
	/// by 35 × deltaTime, and barrier 1 is hidden.
	/// </summary>
	public void ResetLowerTunnelBarriers(){
		barrier [0].transform.Rotate (Vector3.forward * Mathf.PingPong (10, 180));
		barrier [1].gameObject.SetActive (false);
		barrier [2].transform.Rotate (Vector3.forward * 35f * Time.deltaTime);
	}
}

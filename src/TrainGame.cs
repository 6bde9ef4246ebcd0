/*
 * Runs one driving session. Open picks a vehicle by index and sets up the UI for the current mode.
 * Update then drives timers, distance, fuel, checkpoint tracking, score and the dashboard each
 * frame, through the GameUIController, BestScore and TrainAudioPlayer singletons. Awake freezes
 * Time.timeScale; Open releases it, or in 2D mode the engine sound delay does, and GameOver
 * freezes it again. gameType chooses which counters run and which score and currency are reported
 * at the end. Other scripts reach this object through the static Instance set in Awake.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityStandardAssets.Utility;
using UnityEngine.Events;

/// <summary>
/// Game logic.
/// </summary>
public class TrainGame : MonoBehaviour
{
	//Single instance classes
	public static TrainGame Instance;
	private GameUIController GameUI ;
	
	[Header ("Game Starded?")]
	public bool isStart = false;
	
	[Header ("Game Mods")]
    public bool isOneCarController = false;
    public SpaceType spaceType;
    public GameType gameType;

	[Header ("Game Distance")]
	public GameObject distanceContainer;
	/// <summary>
	/// Distance covered in the last frame. UpdateDistance sets it and UpdateFuelValue reads it in
	/// the same frame.
	/// </summary>
	private float distance;
	public float currentDistance;

	[Header ("Game Collected Item")]
	public GameObject collectedItemContainer;
	public int countPickUpItems = 0;

	[Header ("Game Checkpoint")]
	public GameObject checkpointContainer;
	public GameObject[] checkpoints;
	public GameObject nextCheckpoint;
	public int nextCheckpointIndex = 0;
	/// <summary>
	/// Counts checkpoint advances; at game over each one is worth 100 currency.
	/// </summary>
	private int coutCheckPoints;
    public Transform ArrowPointer;
	public UILabel distanceLabel, timerIncreaseLabel;
	public float distanceToNextChepoint;
    
    [Header("3D Location")]
    public GameObject scene3D;
    [Header ("Player")]
	public EVP.VehicleController carController;
	public GameObject[] carModels;
	public GameObject car;
    public GameObject[] viewsCarInside;
    public GameObject carInside;
	public EVP.VehicleCameraController vehicleCamera;
	public GameObject resetButton;

	[Header ("Car Dashboard")]
	public float carSpeed;
	public int carGear;

	[Header ("Settings for 2dMode")]
	private float delayStart;
	public GameObject carDummy;
	public UI2DSprite keySprite;
    public Sprite leverOff;
    public Sprite leverOn;

	[Header ("Settings for Fuel")]
	public UISlider fuelSlider;
	[Range(0,1)]
	public float fuelValue;
	public float factorFuelDecrease;
    public float jerrycanValue;
	public float jerrycanValueRandom;
	public float helpFactorFuelSlider;

	[Header ("Timer")]
	public bool isIncraseTimer;
	public UILabel timerDecreaseLabel;
	public float timeToGameOver;
	/// <summary>
	/// Counts down from timeToGameOver, or up from its current value when isIncraseTimer is set.
	/// </summary>
	private float timeInSeconds;
	private int seconds;
	private int minutes;

	[Header ("Countdown")]
	public bool isCountdown;
	/// <summary>
	/// Seconds left in the start countdown; mode logic in Update runs only once this is at or below
	/// zero.
	/// </summary>
	public float timerCountdown;
	public UI2DSprite countdownSprite;
	public TweenScale countdownScale;
	public Sprite[] countdown;
	public AudioClip[] countDownSounds;
	
	[Header ("Game Sounds")]
	public AudioClip pickUpItemSound;
	public AudioClip startEngine;

	[Header ("Settings for Bots")]
	public bool debugModeWaypoint;
	public GameObject[] botsPrefabs;
	public List<WaypointCircuit> routes = new List<WaypointCircuit>();


	private void Awake()
	{
		// Transfer the instance of this class to Instance
		Instance = this;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Game time stays frozen until Open, or the 2D engine delay, sets it back to 1.
		Time.timeScale = 0.0f;
	}

	/// Use this for initialization
	private void Start()
	{
		GameUI = GameUIController.Instance;
	}

	/// Update is called once per frame
	private void Update()
	{
		if (isStart) 
		{
			// Uses unscaled time because timeScale may still be zero at this point.
			if (delayStart >= 0) 
			{
				delayStart -= Time.unscaledDeltaTime;

				// Only the frame that crosses zero shows the car. After that delayStart stays
				// negative and this branch is skipped.
				if (delayStart < 0)
				{
                    if (isOneCarController)
					{
						if (!carDummy.activeSelf)
						{
							carDummy.SetActive(true);
						}
					}
					else
					{
						car.SetActive(true);
					}
                    // In 2D mode time stays frozen until the engine sound has finished.
                    if (spaceType == SpaceType.space2D)
                    {
                       Time.timeScale = 1.0f;
                    }
                }
			}
			else
			{
				if (isCountdown) Countdown();
	
				// Mode counters start once the countdown reaches zero, which is while the last
				// countdown sprite is on screen.
				if (timerCountdown <= 0)
				{
					if (gameType == GameType.LimitedFuel)
					{ 
						// Distance must update before fuel, because fuel use is computed from this
						// frame's distance.
						UpdateDistance();
						UpdateFuelValue();
					}
					else if (gameType == GameType.CollectedItem)
					{
						UpdateTime();
					}
					else if (gameType == GameType.Checkpoints)
					{
						if (isOneCarController)
						{
							distanceToNextChepoint = Vector3.Distance(carDummy.transform.position, nextCheckpoint.transform.position);
						}
						else
						{
							distanceToNextChepoint = Vector3.Distance(car.transform.position, nextCheckpoint.transform.position);
						}
						
						UpdateTime();
						distanceLabel.text = distanceToNextChepoint.ToString("0 m");
					}
					
					UpdateUI();
					UpdateSpeed();
					UpdateGear();
				}
			}
            
        }

        // LookAt followed by zeroing X and Z keeps only yaw, so the arrow turns flat toward the
        // checkpoint.
        if (ArrowPointer.gameObject.activeSelf && gameType == GameType.Checkpoints)
        {
            ArrowPointer.transform.LookAt(nextCheckpoint.transform.position, Vector3.up);
            ArrowPointer.transform.localEulerAngles = new Vector3(0, ArrowPointer.transform.localEulerAngles.y, 0);
        }
	}
	
	/// <summary>
	/// In decreasing mode the game ends once the time is used up. The label shows whole minutes and
	/// seconds: 125.7 s gives minutes 2 and seconds 5, shown as 02:05.
	/// </summary>
	private void UpdateTime()
	{
		if (!isIncraseTimer)
		{
			if (timeInSeconds > 0) 
			{
				timeInSeconds -= Time.deltaTime;
			}
			else
			{
				GameOver();
			}

			seconds = (int)(timeInSeconds % 60);
			minutes = (int)(timeInSeconds / 60);

			timerDecreaseLabel.text = string.Format ("{0:00}:{1:00}", minutes, seconds);
		}
		else
		{
			timeInSeconds += Time.deltaTime;
			seconds = (int)(timeInSeconds % 60);
			minutes = (int)(timeInSeconds / 60);

			timerIncreaseLabel.text = string.Format ("{0:00}:{1:00}", minutes, seconds);
		}
	}

	/// <summary>
	/// Pushes the running score for the mode every frame: items picked, whole metres driven, or
	/// whole seconds on the timer.
	/// </summary>
	private void UpdateUI()
	{
		if (gameType == GameType.CollectedItem) 
		{
			BestScore.Instance.UpdateCurrentScore(countPickUpItems, ScoreType.BestScore);
		}
		else if (gameType == GameType.LimitedFuel)
		{
			BestScore.Instance.UpdateCurrentScore((int)currentDistance, ScoreType.BestScore);
		}
		else if (gameType == GameType.Checkpoints)
		{
			BestScore.Instance.UpdateCurrentScore((int)timeInSeconds, ScoreType.BestScore);
		}
	}

	/// <summary>
	/// Resets the mode's counters and shows only that mode's UI container. Checkpoints activates
	/// the first checkpoint if there is one. With no countdown, timerCountdown is zeroed so Update
	/// runs mode logic right away.
	/// </summary>
	private void GameSettingsInitialization()
	{
		if (gameType == GameType.CollectedItem) 
		{
			countPickUpItems = 0;
			timeInSeconds = timeToGameOver;

			distanceContainer.SetActive(false);
			collectedItemContainer.SetActive(true);
			checkpointContainer.SetActive(false);
			
            ArrowPointer.gameObject.SetActive(false);
		}
		else if (gameType == GameType.LimitedFuel)
		{
			currentDistance = 0;

			distanceContainer.SetActive(true);
			collectedItemContainer.SetActive(false);
			checkpointContainer.SetActive(false);
			
            ArrowPointer.gameObject.SetActive(false);
		}
		else if (gameType == GameType.Checkpoints) 
		{
			nextCheckpointIndex = 0;

			if (checkpoints.Length > 0)
			{
				nextCheckpoint = checkpoints[nextCheckpointIndex];
				nextCheckpoint.SetActive(true);	
			}
			
			distanceContainer.SetActive(false);
			collectedItemContainer.SetActive(false);
			checkpointContainer.SetActive(true);
			
            ArrowPointer.gameObject.SetActive(true);
		}

		if (!isCountdown)
		{
			timerCountdown = 0;
		}
    }

    /// <summary>
    /// Picks car objects by index, so the index must be valid for every array used. It aims the
    /// camera at the targetFixedPosition child, then initialises the mode and unfreezes time. In 2D
    /// mode isStart is set only for Checkpoints; otherwise Engine starts the session.
    /// </summary>
    public void Open(int index)
    {
        if(spaceType == SpaceType.space2D)
        {
            carInside = viewsCarInside[index];
            carInside.SetActive(true);

            if(gameType == GameType.Checkpoints)
                isStart = true;
        }
        else if (spaceType == SpaceType.space3D)
        {
            car = carModels[index];
            car.SetActive(true);
            isStart = true;
		}
        else if (spaceType == SpaceType.space2D_and_space3D)
        {
            carInside = viewsCarInside[index];
            car = carModels[index];
            car.SetActive(true);
            isStart = true;
        }
       
        // With one controller, the dummy car is the one driven and followed, whichever model was
        // picked.
        if (isOneCarController)
        {
            carController = carDummy.GetComponent<EVP.VehicleController>();
            vehicleCamera.target = carDummy.transform.FindChild("targetFixedPosition");
            vehicleCamera.targetFixedPosition = carDummy.transform.FindChild("targetFixedPosition");
        }
        else
        {
            carController = car.GetComponent<EVP.VehicleController>();
            vehicleCamera.target = car.transform.FindChild("targetFixedPosition");
            vehicleCamera.targetFixedPosition = car.transform.FindChild("targetFixedPosition");
        }

        vehicleCamera.enabled = true;
        GameSettingsInitialization();

        scene3D.SetActive(true);
        Time.timeScale = 1.0f;
    }

    public void Close()
    {
        scene3D.SetActive(false);
    }

	private void UpdateDistance()
	{
		// Takes the absolute value, so reversing also adds distance: speed −10 over 0.02 s adds
		// 0.2.
		distance = Mathf.Abs(carController.speed * Time.deltaTime);
		currentDistance += distance;
		GameUI.UpdateDistanceLabel ((int)currentDistance);
	}

	private void UpdateSpeed()
	{
		carSpeed = carController.speed;
		GameUI.UpdateSpeedometer (carSpeed);
	}

	private void UpdateGear()
	{
        // The gear comes from the VehicleAudio component on the controller's object.
        carGear = carController.GetComponent<EVP.VehicleAudio>().simulatedGear;
		GameUI.UpdateGearLabel (carGear, carSpeed);
	}

	/// <summary>
	/// Shows a sprite based on the time left: nothing at 3 or more, sprite 0 in [2,3), sprite 1 in
	/// [1,2), sprite 2 in [0,1), and sprite 3 plus the reset button in [−0.9,0); then it hides.
	/// Each sprite change plays a sound and restarts the scale tween once. Starting at 3.5, the
	/// first sprite appears after half a second.
	/// </summary>
	private void Countdown()
	{
		// Counting stops once the value passes −1, which leaves it below −0.9 so the sprite stays
		// hidden.
		if (timerCountdown > -1) 
		{
			timerCountdown -= Time.deltaTime;

			if (!countdownSprite.gameObject.activeSelf) 
			{
				countdownSprite.gameObject.SetActive(true);
			}
		}

		if (timerCountdown >= 3) 
		{ 
			//Nothing do 
		} 
		else if (timerCountdown >= 2) 
		{ 
			if (countdownSprite.sprite2D != countdown[0]) 
			{
				countdownSprite.sprite2D = countdown[0];
				TrainAudioPlayer.Instance.PlaySound(countDownSounds[1]);
				countdownScale.PlayForward ();
			}
		} 
		else if(timerCountdown >= 1)
		{
			if (countdownSprite.sprite2D != countdown[1]) 
			{
				countdownSprite.sprite2D = countdown[1];
				TrainAudioPlayer.Instance.PlaySound(countDownSounds[1]);
				countdownScale.ResetToBeginning();
				countdownScale.PlayForward ();
			}
		} 
		else if(timerCountdown >= 0)
		{
			if (countdownSprite.sprite2D != countdown[2]) 
			{
				countdownSprite.sprite2D = countdown[2];
				TrainAudioPlayer.Instance.PlaySound(countDownSounds[1]);
				countdownScale.ResetToBeginning();
				countdownScale.PlayForward ();
			}
		} 
		else if(timerCountdown >= -0.9f)
		{
			if (countdownSprite.sprite2D != countdown[3]) 
			{
				countdownSprite.sprite2D = countdown[3];
				TrainAudioPlayer.Instance.PlaySound(countDownSounds[0]);
				countdownScale.ResetToBeginning();
				countdownScale.PlayForward ();
				resetButton.SetActive (true);
			}
		}
		else
		{
			countdownSprite.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Ignores triggers from any checkpoint other than the current target. Each advance hides the
	/// reached checkpoint and shows the next one; reaching the last ends the game. With 5
	/// checkpoints, a session starting at zero ends with coutCheckPoints at 4.
	/// </summary>
	public void NextCheckpoint(GameObject currentCheckpoint)
	{
		if (currentCheckpoint == nextCheckpoint) 
		{
			if (nextCheckpointIndex < checkpoints.Length - 1) 
			{
				nextCheckpointIndex++;
				nextCheckpoint = checkpoints [nextCheckpointIndex];
				currentCheckpoint.SetActive (false);
				nextCheckpoint.SetActive (true);
				coutCheckPoints++;
			} 
			else if (nextCheckpointIndex == checkpoints.Length - 1)
			{
				GameOver ();
			}
		}
	}

	/// <summary>
	/// Does nothing if a session is already running. Otherwise it starts one and waits the length
	/// of the start clip before showing the car.
	/// </summary>
	public void Engine()
	{
		if (!isStart)
		{
			isStart = true;
			TrainAudioPlayer.Instance.PlaySound (startEngine);
            delayStart = startEngine.length;
            if (leverOn != null)
            {
                keySprite.sprite2D = leverOn;
            }
        }
	}

	public void ResetCar()
	{
		carController.ResetVehicle ();
	}

	public void ChengeCameraState()
	{
		if (vehicleCamera.mode != EVP.VehicleCameraController.Mode.Fixed)
		{
			vehicleCamera.mode = EVP.VehicleCameraController.Mode.Fixed;
			// Culling mask bits: 2^12 + 1 = 4097 renders layers 0 and 12. The follow view below
			// adds layer 10, giving 5121.
			Camera.main.cullingMask = (int)(Mathf.Pow (2, 12) + 1);
			carInside.SetActive (true);
		}
		else
		{
			vehicleCamera.mode = EVP.VehicleCameraController.Mode.SmoothFollow;
			Camera.main.cullingMask = (int)(Mathf.Pow (2, 10) + Mathf.Pow (2, 12) + 1);
			carInside.SetActive (false);
		}
	}

	public void SetLeverSprite(UI2DSprite newSprite)
	{
		keySprite = newSprite;
	}

	/// <summary>
	/// Fuel drops by distance × factorFuelDecrease × 0.01, so 0.2 m with a factor of 5 costs 0.01.
	/// Above 1 is trimmed to 1, and below 0 ends the game.
	/// </summary>
	private void UpdateFuelValue()
	{
		if (fuelValue > 1)
		{
			fuelValue = 1;
		}
		else if (fuelValue <= 1 && fuelValue >= 0)
		{
			fuelValue -= distance * factorFuelDecrease * 0.01f;
			// Maps fuel 0..1 onto the slider range h..1−h. With helpFactorFuelSlider at 0.1, empty
			// shows 0.1 and full shows 0.9.
			fuelSlider.value = fuelValue * (1 - helpFactorFuelSlider * 2) + helpFactorFuelSlider;

		}
		else if (fuelValue < 0)
		{ 
			GameOver();
		}
	}

	public void IncraseFuelValue()
	{
		// A jerrycan value of 0.3 with a random spread of 0.05 adds between 0.25 and 0.35.
		// Anything over 1 is trimmed on the next fuel update.
		fuelValue += jerrycanValue + UnityEngine.Random.Range (-jerrycanValueRandom, jerrycanValueRandom);
	}

	public void IncraseCountPickUpItems()
	{
		countPickUpItems++;
	}

	/// <summary>
	/// Stops the mode logic in Update and hides whichever cars exist (Unity object checks treat
	/// destroyed objects as false). It then records scores and currency, shows the end screen and
	/// freezes time.
	/// </summary>
	public void GameOver()
	{
		isStart = false;

		if (carDummy)
		{
			carDummy.SetActive(false);
		}
		
		if (car)
		{
			car.SetActive(false);
		}
		
		SaveRecordsByTypeGame();
		AddCurrencyByType();

		TrainSelect.Instance.ShowEndGame ();
		ArrowPointer.gameObject.SetActive (false);
		Time.timeScale = 0.0f;
	}
	
	public void SaveRecordsByTypeGame()
	{
		if (gameType == GameType.CollectedItem)
		{
			BestScore.Instance.SaveRecords();
		}
		else if (gameType == GameType.LimitedFuel)
		{
			BestScore.Instance.SaveRecords();
		}
		else if (gameType == GameType.Checkpoints)
		{
			BestScore.Instance.SaveRecords();
		}
	}

	/// <summary>
	/// Currency is items collected, whole metres driven, or 100 per checkpoint advance;
	/// GameType.None adds nothing.
	/// </summary>
	public void AddCurrencyByType()
	{
		if (gameType == GameType.CollectedItem)
		{
			RewardedVideoController.Instance.AddCurrency (countPickUpItems);
		}
		else if (gameType == GameType.LimitedFuel)
		{
			RewardedVideoController.Instance.AddCurrency ((int)currentDistance);
		}
		else if (gameType == GameType.Checkpoints)
		{
			RewardedVideoController.Instance.AddCurrency (coutCheckPoints * 100);
		}
		else
		{ 
		}
	}
    
	/// <summary>
	/// Integer Random.Range excludes the upper bound, so indices 0..Length−1 can be picked; this
	/// needs at least one prefab.
	/// </summary>
	public GameObject GetRandomBotPrefab()
	{
		return botsPrefabs[UnityEngine.Random.Range(0, botsPrefabs.Length)];
	}
}

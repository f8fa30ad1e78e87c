/*
 * Runs one play session of a driving chase. Awake loads the saved cash and the chosen truck from
 * PlayerPrefs and spawns that truck as the player, so Start and every later method can rely on
 * Player. Start sets the first timers, schedules repeating pickup spawns and picks the turbo
 * multiplier. Update then adds up distance, refreshes the HUD and runs a chase cycle: after a
 * random wait FindNextCar announces a target, four seconds later StartChasing spawns it, and a
 * countdown follows. SmashedSuspect is not called from this class; it resets the cycle and
 * switches between rival and police mode. The run ends through SuspectRanAway or Wrecked, and the
 * menu appears five seconds later.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour {
	private bool GetCoin;
	
	private float GetCoinTime;
	
	public UILabel CashLabel;
	
	/// <summary>
	/// Persisted coin total. It is loaded from the "Cash" key, raised one coin at a time by
	/// CoinCollect, and written back only when the run ends, with the smash bonus added.
	/// </summary>
	private int Cash;
	
	public UILabel CoinsLabel;
	
	/// <summary>
	/// Coins still waiting to be counted into Cash by the CoinCollect loop.
	/// </summary>
	private int currCoins;
	
	public GameObject CoinGold;
	
	public AudioClip CoinSound;
	
	/// <summary>
	/// Animation on the coin icon. It plays a one-shot scale pulse for each counted coin, then goes
	/// back to a looping idle clip.
	/// </summary>
	private Animation CoinGoldAnimation;
	
	public GameObject CashLabelGO;
	
	/// <summary>
	/// Absolute Time.time until which the "escaped" text stays on screen. After that, Update hides
	/// the chase timer.
	/// </summary>
	float SuspectEscapingMessage;
	
	public AudioClip[] policechatter;
	
	int whichchatter;
	
	/// <summary>
	/// Seconds between chase cycles. Random.Range with integer bounds leaves out the maximum, so it
	/// is 15 to 19.
	/// </summary>
	int waittime = 0;
	
	public GameObject camera1;
	
	bool chatter = false;
	
	public GameObject CurCar;
	
	bool smashed = false;
	
	public AudioClip ChasingMusic;
	
	int whichcar;
	
	int nextcar;
	
	/// <summary>
	/// True from the moment a target is announced until it is smashed or the run ends. While it is
	/// true, no new announcement is made.
	/// </summary>
	bool chasing = false;
	
	/// <summary>
	/// Absolute time after which Update may announce the next chase.
	/// </summary>
	float checkwaittime;
	
	float RivalPoliceLabelTimer;
	
	/// <summary>
	/// Set by FindNextCar and cleared by StartChasing. It makes the chase start exactly once after
	/// the four-second announcement.
	/// </summary>
	bool FoundCar = false;
	
	/// <summary>
	/// Time at which StartChasing fires. The countdown display is also held back until this moment.
	/// </summary>
	float foundcarwait;
	
	GameObject closest;
	
	GameObject closest1;
	
	Vector3 CarPos;
	
	int randx;
	
	public GameObject[] Cars;
	
	public GameObject Player;
	
	float MessageTimer;
	
	public UILabel Timer;
	
	float elapsedTime;
	
	public UILabel ChasingTime;
	
	/// <summary>
	/// Reference point for the countdown: chaseTimerInt = round(20 - (now - elapsedTimeChase)).
	/// IncreaseTimer pushes it later to add seconds.
	/// </summary>
	float elapsedTimeChase;
	
	public GameObject ChasingTimer;
	bool GameOver;
	
	int chaseTimerInt;
	
	int SuspectSmashed;
	
	public UILabel DistanceRan;
	
	public UILabel TimeRan;
	
	public UILabel CashEarned;
	
	public UILabel Smashed;
	
	public UILabel Bonus;
	
	public GameObject GameOverMenu;
	
	public GameObject Radar;
	
	/// <summary>
	/// Time after which Update shows the game-over menu. Both end paths set it 5 seconds ahead.
	/// </summary>
	float GameOverTimer;

	bool DidShowMenu;

	int whichcartomake;
	
	public UIProgressBar TurboBar;
	
	/// <summary>
	/// Player health on a 0 to 10 scale. The bar shows Health/10, and Update ends the run once it
	/// reaches 0 or less.
	/// </summary>
	float Health;
	
	public string[] Buttons;

	/// <summary>
	/// Path length driven this run, in world units. It is the sum of each frame's displacement.
	/// </summary>
	public float distanceTravelled = 0;
	
	public float smoothTime = 0.3f;
	
    /// <summary>
    /// Player position at the previous frame, used for the next distance step.
    /// </summary>
    Vector3  lastPosition;
	
	public UILabel Distance;
	
	Transform PlayerPos;
	
	Drivetrain drivetrain;
	public UILabel GearUI;
	
	public UILabel SpeedUI;
	
	public GameObject[] PlayerCars;
	
	public GameObject PlayerClone;
	
	int CarNumber;
	
	public GameObject Coins;
	
	Vector3 CoinsPos;
	
	float CoinMakeTimer;
	
	public GameObject[] Probes;
	
	float ProbesMakeTimer;
	
	int ProbesWhich;
	
	Vector3 ProbesPos;
	
	public GameObject HealthPrefab;
	
	public GameObject MoreTimePrefab;
	
	float HealthMakeTimer;

	bool GotMoreTime;
	
	Vector3 PrefabPos;
	
	Vector3 HealthPos;
	
	public AudioClip MoreTimeAudio;
	
	public AudioClip HealthAudio;
	
	/// <summary>
	/// False while chasing a rival ahead, true while escaping police behind. It flips after each
	/// smash.
	/// </summary>
	bool IsModeTwo;
	
	public GameObject[] PoliceCars;
	
	int WhichPoliceCar;
	
	Vector3 PolicePos;
	
	GameObject CurrentPoliceCar;
	
	public GameObject[] Rivals;
	
	int whichRival;
	
	Vector3 RivalPos;
	
	GameObject CurRival;
	
	/// <summary>
	/// Last vehicle placed by StartChasing or MakeNewCar. FindFarthest returns it when
	/// GotFarthestVehicle is set.
	/// </summary>
	GameObject FarthestVehicle;
	
	bool GotFarthestVehicle;
	
	public UILabel RivalPoliceLabel;
	
	public AudioClip ChasingTimeAduio;
	
	int CurrentCash;
	
	/// <summary>
	/// Coins picked up this run, shown on the summary as cash earned. The smash bonus is not
	/// included.
	/// </summary>
	int TotalCash;
	
	public GameObject LeftAnchor;
	
	public GameObject RightAnchor;
	
	public GameObject MiddleAnchor;
	
	float yVelocity;
	
	int TotalDefeats;
	
	/// <summary>
	/// Turbo multiplier sent with every GotTurbo message. It is 1 with no nitro upgrade, up to 2.
	/// </summary>
	float TurboValue;
	
	int PrevUnlockedMission;
	
	int PrevSuspectSmashed;
	
	bool GotMoreTurbo;
	
	public GameObject MoreTurboPrefab;
	
	public AudioClip Intro02;
	
	public UILabel Smashes;

	void Awake () 
	{
		GameOver = false;
		// A missing "Cash" key reads as 0, so a first run starts with no coins.
		Cash = PlayerPrefs.GetInt("Cash");
		CoinsLabel.text = Cash.ToString();
		CoinGoldAnimation = CoinGold.GetComponent<Animation>();
		
		NGUITools.SetActive(CashLabelGO, false);
		
		NGUITools.SetActive(ChasingTimer, false);
		
		NGUITools.SetActive(RivalPoliceLabel.gameObject, false);
		
		smashed = false;
		
		camera1 = GameObject.FindGameObjectWithTag("MainCamera");
		
		FoundCar = false;
		
		Radar.SetActive(false);
		
		DidShowMenu = false;
		
		Health = 10;
		
		TurboBar.value = Health / 10;
		
		Distance.text = "0";
		
		// CarNumber is 1-based. It indexes PlayerCars[CarNumber - 1], so the saved value must be
		// between 1 and PlayerCars.Length.
		if (PlayerPrefs.HasKey("CurTruck"))
		{
			CarNumber = PlayerPrefs.GetInt("CurTruck");
		}
		
			else
			{
				CarNumber = 1;
				PlayerPrefs.SetInt("CurTruck", 1);
			}
		
		// The truck is spawned at its prefab's own position and rotation. Every later Player
		// reference, in Start included, points at this clone, not at the prefab.
		PlayerClone = Instantiate(PlayerCars[CarNumber - 1], PlayerCars[CarNumber - 1].transform.position, PlayerCars[CarNumber - 1].transform.rotation) as GameObject;
		
		 Player = PlayerClone;
		
		IsModeTwo = false;
		
		
	}
	
	void Start () 
	{
		
		// The first chase is announced 15 to 19 seconds after the scene starts.
		waittime = Random.Range(15,20);
		checkwaittime = Time.time + waittime;
		
		// Cached once, because Update reads gear, speed and position from these every frame.
		drivetrain = Player.GetComponent<Drivetrain>();
		
		PlayerPos = Player.GetComponent<Transform>();

		elapsedTime = Time.time;
		
		lastPosition = PlayerPos.position;
		
		// Integer ranges leave out the maximum: the first coin row comes after 10 to 59 s, probes
		// after 30 to 109 s, health after 90 to 119 s.
		CoinMakeTimer = Random.Range(10, 60);
		
		ProbesMakeTimer = Random.Range(30, 110);
		
		ProbesWhich = Random.Range(0, Probes.Length - 1);
		
		HealthMakeTimer = Random.Range(90, 120);
		
		InvokeCoins();
		
		TurboValue = 1;
		
		// Each truck number has its own nitro keys, "Nitro0" + level + "0" + truck number. Levels
		// are checked from 5 down, so the highest one owned wins: 5 gives 2, 4 gives 1.8, 3 gives
		// 1.6, 2 gives 1.4, 1 gives 1.2. For example, truck 3 with only Nitro0203 and Nitro0103
		// gets 1.4. Truck numbers outside 1 to 12 keep 1.
		if (PlayerPrefs.GetInt("CurTruck") == 1)
		{
			if (PlayerPrefs.HasKey("Nitro0501"))
			{
				TurboValue = 2;
			}
				else if (PlayerPrefs.HasKey("Nitro0401"))
				{
					TurboValue = 1.8f;
				}
				else if (PlayerPrefs.HasKey("Nitro0301"))
				{
					TurboValue = 1.6f;
				}
				else if (PlayerPrefs.HasKey("Nitro0201"))
				{
					TurboValue = 1.4f;
				}
				else if (PlayerPrefs.HasKey("Nitro0101"))
				{
					TurboValue = 1.2f;
				}
		}

		else if (PlayerPrefs.GetInt("CurTruck") == 2)
		{
			if (PlayerPrefs.HasKey("Nitro0502"))
			{
				TurboValue = 2;
			}
				else if (PlayerPrefs.HasKey("Nitro0402"))
				{
					TurboValue = 1.8f;
				}
				else if (PlayerPrefs.HasKey("Nitro0302"))
				{
					TurboValue = 1.6f;
				}
				else if (PlayerPrefs.HasKey("Nitro0202"))
				{
					TurboValue = 1.4f;
				}
				else if (PlayerPrefs.HasKey("Nitro0102"))
				{
					TurboValue = 1.2f;
				}
		}

		else if (PlayerPrefs.GetInt("CurTruck") == 3)
		{
			if (PlayerPrefs.HasKey("Nitro0503"))
			{
				TurboValue = 2;
			}
				else if (PlayerPrefs.HasKey("Nitro0403"))
				{
					TurboValue = 1.8f;
				}
				else if (PlayerPrefs.HasKey("Nitro0303"))
				{
					TurboValue = 1.6f;
				}
				else if (PlayerPrefs.HasKey("Nitro0203"))
				{
					TurboValue = 1.4f;
				}
				else if (PlayerPrefs.HasKey("Nitro0103"))
				{
					TurboValue = 1.2f;
				}
		}

		else if (PlayerPrefs.GetInt("CurTruck") == 4)
		{
			if (PlayerPrefs.HasKey("Nitro0504"))
			{
				TurboValue = 2;
			}
				else if (PlayerPrefs.HasKey("Nitro0404"))
				{
					TurboValue = 1.8f;
				}
				else if (PlayerPrefs.HasKey("Nitro0304"))
				{
					TurboValue = 1.6f;
				}
				else if (PlayerPrefs.HasKey("Nitro0204"))
				{
					TurboValue = 1.4f;
				}
				else if (PlayerPrefs.HasKey("Nitro0104"))
				{
					TurboValue = 1.2f;
				}
		}

		else if (PlayerPrefs.GetInt("CurTruck") == 5)
		{
			if (PlayerPrefs.HasKey("Nitro0505"))
			{
				TurboValue = 2;
			}
				else if (PlayerPrefs.HasKey("Nitro0405"))
				{
					TurboValue = 1.8f;
				}
				else if (PlayerPrefs.HasKey("Nitro0305"))
				{
					TurboValue = 1.6f;
				}
				else if (PlayerPrefs.HasKey("Nitro0205"))
				{
					TurboValue = 1.4f;
				}
				else if (PlayerPrefs.HasKey("Nitro0105"))
				{
					TurboValue = 1.2f;
				}
		}

		else if (PlayerPrefs.GetInt("CurTruck") == 6)
		{
			if (PlayerPrefs.HasKey("Nitro0506"))
			{
				TurboValue = 2;
			}
				else if (PlayerPrefs.HasKey("Nitro0406"))
				{
					TurboValue = 1.8f;
				}
				else if (PlayerPrefs.HasKey("Nitro0306"))
				{
					TurboValue = 1.6f;
				}
				else if (PlayerPrefs.HasKey("Nitro0206"))
				{
					TurboValue = 1.4f;
				}
				else if (PlayerPrefs.HasKey("Nitro0106"))
				{
					TurboValue = 1.2f;
				}
		}

		else if (PlayerPrefs.GetInt("CurTruck") == 7)
		{
			if (PlayerPrefs.HasKey("Nitro0507"))
			{
				TurboValue = 2;
			}
				else if (PlayerPrefs.HasKey("Nitro0407"))
				{
					TurboValue = 1.8f;
				}
				else if (PlayerPrefs.HasKey("Nitro0307"))
				{
					TurboValue = 1.6f;
				}
				else if (PlayerPrefs.HasKey("Nitro0207"))
				{
					TurboValue = 1.4f;
				}
				else if (PlayerPrefs.HasKey("Nitro0107"))
				{
					TurboValue = 1.2f;
				}
		}

		else if (PlayerPrefs.GetInt("CurTruck") == 8)
		{
			if (PlayerPrefs.HasKey("Nitro0508"))
			{
				TurboValue = 2;
			}
				else if (PlayerPrefs.HasKey("Nitro0408"))
				{
					TurboValue = 1.8f;
				}
				else if (PlayerPrefs.HasKey("Nitro0308"))
				{
					TurboValue = 1.6f;
				}
				else if (PlayerPrefs.HasKey("Nitro0208"))
				{
					TurboValue = 1.4f;
				}
				else if (PlayerPrefs.HasKey("Nitro0108"))
				{
					TurboValue = 1.2f;
				}
		}

		else if (PlayerPrefs.GetInt("CurTruck") == 9)
		{
			if (PlayerPrefs.HasKey("Nitro0509"))
			{
				TurboValue = 2;
			}
				else if (PlayerPrefs.HasKey("Nitro0409"))
				{
					TurboValue = 1.8f;
				}
				else if (PlayerPrefs.HasKey("Nitro0309"))
				{
					TurboValue = 1.6f;
				}
				else if (PlayerPrefs.HasKey("Nitro0209"))
				{
					TurboValue = 1.4f;
				}
				else if (PlayerPrefs.HasKey("Nitro0109"))
				{
					TurboValue = 1.2f;
				}
		}

		else if (PlayerPrefs.GetInt("CurTruck") == 10)
		{
			if (PlayerPrefs.HasKey("Nitro05010"))
			{
				TurboValue = 2;
			}
				else if (PlayerPrefs.HasKey("Nitro04010"))
				{
					TurboValue = 1.8f;
				}
				else if (PlayerPrefs.HasKey("Nitro03010"))
				{
					TurboValue = 1.6f;
				}
				else if (PlayerPrefs.HasKey("Nitro02010"))
				{
					TurboValue = 1.4f;
				}
				else if (PlayerPrefs.HasKey("Nitro01010"))
				{
					TurboValue = 1.2f;
				}
		}

		else if (PlayerPrefs.GetInt("CurTruck") == 11)
		{
			if (PlayerPrefs.HasKey("Nitro05011"))
			{
				TurboValue = 2;
			}
				else if (PlayerPrefs.HasKey("Nitro04011"))
				{
					TurboValue = 1.8f;
				}
				else if (PlayerPrefs.HasKey("Nitro03011"))
				{
					TurboValue = 1.6f;
				}
				else if (PlayerPrefs.HasKey("Nitro02011"))
				{
					TurboValue = 1.4f;
				}
				else if (PlayerPrefs.HasKey("Nitro01011"))
				{
					TurboValue = 1.2f;
				}
		}

		else if (PlayerPrefs.GetInt("CurTruck") == 12)
		{
			if (PlayerPrefs.HasKey("Nitro05012"))
			{
				TurboValue = 2;
			}
				else if (PlayerPrefs.HasKey("Nitro04012"))
				{
					TurboValue = 1.8f;
				}
				else if (PlayerPrefs.HasKey("Nitro03012"))
				{
					TurboValue = 1.6f;
				}
				else if (PlayerPrefs.HasKey("Nitro02012"))
				{
					TurboValue = 1.4f;
				}
				else if (PlayerPrefs.HasKey("Nitro01012"))
				{
					TurboValue = 1.2f;
				}
		}

		NGUITools.SetActive(Smashes.gameObject, false);

	}
	
	void InvokeCoins()
	{
		 
		 // InvokeRepeating calls the method by name after the delay, then repeats at that same
		 // delay. The three spawners run on independent schedules.
		 InvokeRepeating("MakeCoins", CoinMakeTimer, CoinMakeTimer);
		 InvokeRepeating("MakeProbes", ProbesMakeTimer, ProbesMakeTimer);
		 InvokeRepeating("MakeHealth", HealthMakeTimer, HealthMakeTimer);
	}
	
	void MakeCoins()
	{
		
		if (!GameOver)
		
			{
				CoinMakeTimer = Random.Range(60, 100);
		
				// Coins start 110 to 149 units ahead of the player in the centre lane (x = 0). For
				// example, player z = 200 with an offset of 120 puts the first coin at 325.
				CoinsPos.z = PlayerPos.position.z;
		
				CoinsPos.z += Random.Range (110, 150);
		
				CoinsPos.y = 1;
		
				CoinsPos.x = 0;
			
				// Each coin sits 5 units further along than the one before, forming a straight
				// line down the road.
				for(int iTemp=0; iTemp < Random.Range(5, 10); iTemp++ ) 
				{
					CoinsPos.z += 5;
					Instantiate(Coins, CoinsPos, Coins.transform.rotation);
				}
			}
			
			else
					{
	             		// CancelInvoke with no arguments stops every pending invoke on this
	             		// component. The first spawner to see GameOver halts all three.
	             		CancelInvoke();
					}
		       
	}
	
	void MakeProbes()
	{
		
		if (!GameOver)
		
			{
				ProbesMakeTimer = Random.Range(110, 130);
		
				ProbesPos.z = PlayerPos.position.z;
		
				ProbesPos.z += Random.Range (110, 150);
		
				ProbesPos.y = 0.1000034f;
		
				ProbesPos.x = 0;
		
				ProbesWhich = Random.Range(0, Probes.Length - 1);
			
				// Probes use the same ahead-of-player placement as coins but are spaced 10 units
				// apart.
				for(int iTemp=0; iTemp < Random.Range(1, 3); iTemp++ ) 
				{
					ProbesPos.z += 10;
					Instantiate(Probes[ProbesWhich], ProbesPos, Probes[ProbesWhich].transform.rotation);
				}
			}
			
			else
					{
	             		CancelInvoke();
					}
		       
	}
	
	void MakeHealth()
	{
		
		if (!GameOver)
		
			{
				HealthMakeTimer = Random.Range(90, 120);
		
				// A single health pickup in the centre lane, 110 to 149 units ahead.
				HealthPos.z = PlayerPos.position.z;
		
				HealthPos.z += Random.Range (110, 150);
		
				HealthPos.y = 1;
		
				HealthPos.x = 0;
		
				Instantiate(HealthPrefab, HealthPos, HealthPrefab.transform.rotation);
			}
			
			else
					{
	             		CancelInvoke();
					}
		       
	}

	void Update()
	{
		
		if (!GameOver)
		
			{
				
				// The whole displacement vector is counted, so lateral and vertical movement add
				// to the total as well as forward travel.
				distanceTravelled += (PlayerPos.position - lastPosition).magnitude;
    			
				lastPosition = PlayerPos.position;
				
				// Below 1000 m it shows whole metres. Above that, the rounded metre count is
				// divided by 1000, so 1534.6 becomes 1535 and shows as "1.535km".
				if (Mathf.Round(distanceTravelled) < 1000)
				
					{
						Distance.text = "" + Mathf.Round(distanceTravelled) + "m";
					}
				
					else
					
							{
								Distance.text = ""	+ Mathf.Round(distanceTravelled) / 1000 + "km";
							}
				
				// Gear indices below the drivetrain's neutral index mean reverse. Forward gears
				// are shown relative to neutral: with neutral 1 and gear 3 the label reads "Gear:
				// 2".
				if (drivetrain.gear < drivetrain.neutral)
				{
					GearUI.text = "Gear: R";
				}
					else if (drivetrain.gear == drivetrain.neutral) {
						GearUI.text = "Gear: N";
					}
					else {
						GearUI.text = "Gear: " +  (drivetrain.gear-drivetrain.neutral);
					}
				
				// The absolute wheel speed is multiplied by 3.6 and rounded: a value of 10 shows
				// as 36.
				SpeedUI.text = "" + Mathf.Round(Mathf.Abs(drivetrain.wheelTireVelo) * 3.6f) + "/kh";
				
				// Measured from the elapsedTime captured in Start, so it counts time since the
				// scene began.
				Timer.text = timeFormat_New(Time.time - elapsedTime);
				
				if (Time.time > RivalPoliceLabelTimer)
					{
						NGUITools.SetActive(RivalPoliceLabel.gameObject, false);
					}
				
				// Starts a new cycle only when none is running and the wait has passed. Setting
				// chasing here blocks a second announcement during the four-second lead-in.
				if (!chasing && !smashed && Time.time > checkwaittime)
				{
					
					FindNextCar();
					chasing = true;
				
				}
				
				// This check comes before the countdown block below. StartChasing therefore sets
				// elapsedTimeChase in the same frame the countdown first reads it.
				if (FoundCar && Time.time > foundcarwait)
				{
					
					StartChasing();
				}
				
				if (Time.time > MessageTimer)
					{
						NGUITools.SetActive(CashLabelGO, false);
					}
				
				// StartChasing sets elapsedTimeChase to its start time plus 20, so the first value
				// is 40. For example, a chase starting at t = 100 shows 40, and reaches 0 at t =
				// 140.
				if (chasing && Time.time > foundcarwait)
				{
					chaseTimerInt = Mathf.RoundToInt(20 - (Time.time - elapsedTimeChase));
					if (!IsModeTwo)
					{
					ChasingTime.text = "Rival Escaping In \n" + chaseTimerInt + " / sec";
					}
					else
					{
						ChasingTime.text = "Escaping Cops In \n" + chaseTimerInt + " / sec";
					}
					
					// Once per chase, in rival mode, a more-time pickup is dropped 110 to 149
					// units ahead when 5 or fewer seconds remain. SmashedSuspect clears the flag.
					if (chaseTimerInt <= 5 && !GotMoreTime && !IsModeTwo)
					{
						GotMoreTime = true;
						
						PrefabPos = PlayerPos.position;
						
						PrefabPos.x = 0;
						
						PrefabPos.y = 1;
						
						PrefabPos.z += Random.Range (110, 150);
						
						Instantiate(MoreTimePrefab, PrefabPos, MoreTimePrefab.transform.rotation);
					}
					
					// Likewise, a single turbo pickup is dropped once 10 or fewer seconds remain.
					if (chaseTimerInt <= 10 && !GotMoreTurbo && !IsModeTwo)
					{
						GotMoreTurbo = true;
						
						PrefabPos = PlayerPos.position;
						
						PrefabPos.x = 0;
						
						PrefabPos.y = 1;
						
						PrefabPos.z += Random.Range (110, 150);
						
						Instantiate(MoreTurboPrefab, PrefabPos, MoreTimePrefab.transform.rotation);
					}
					
					// When the rival gets away, the run ends through SuspectRanAway. In police
					// mode the police car is told to "BrakeApart" instead.
					if (chaseTimerInt <= 0)
						{
							if (!IsModeTwo)
							{
							chasing = false;
							
							SuspectRanAway();
							
							GetComponent<AudioSource>().Stop();
							
							ChasingTime.text = "Rival Escaped!";
							
							NGUITools.SetActive(ChasingTimer, true);
							
							SuspectEscapingMessage = Time.time + 3;
							}
							
							else
							{
								// In police mode, reaching zero counts as escaping, and the police
								// car is told to BrakeApart.
								CurrentPoliceCar.SendMessage("BrakeApart");
								
								ChasingTime.text = "You Escaped!";
							
								NGUITools.SetActive(ChasingTimer, true);
								
								SuspectEscapingMessage = Time.time + 3;
							}
						}
				}
						else if (Time.time > SuspectEscapingMessage)
						{
							// Outside an active countdown, the escape message is hidden once its
							// 3-second display time has passed.
							NGUITools.SetActive(ChasingTimer, false);
						}
				// ChangeHealth lets Health drop below 0, so the check uses <= 0. The GameOver
				// guard keeps Wrecked from running more than once.
				if (Health <= 0 && !GameOver)
						{
							Wrecked();
							
							Player.gameObject.SendMessage("EndGameNow");
						}
			}
				
			// Runs even after GameOver. The menu needs chasing to be false, which both end paths
			// ensure, and DidShowMenu makes it open only once.
			if (!DidShowMenu && !chasing && GameOver && Time.time > GameOverTimer)
			{
				ShowGameOverMenu();
			}
	}
	
	void FindNextCar()
	{
		
		
		// Clears the previous chase's timer display, this object's audio and the camera's audio
		// before the new announcement.
		NGUITools.SetActive(ChasingTimer, false);
		
		GetComponent<AudioSource>().Stop();
			
		camera1.GetComponent<AudioSource>().Stop(); 
		
		
		if (IsModeTwo)
		{
			
			// Picks one of indices 1 to 8, so policechatter must hold at least 9 clips.
			whichchatter = Random.Range(1, 9);
			
			GetComponent<AudioSource>().PlayOneShot(policechatter[whichchatter]);
			
			RivalPoliceLabel.text = "Cops On Your Tail" + "\n" + "Shake Them";
		}
		
		else
		{
			GetComponent<AudioSource>().PlayOneShot(ChasingTimeAduio);
			
			RivalPoliceLabel.text = "Rival Up Ahead" + "\n" + "Get em";
		}
			
			NGUITools.SetActive(RivalPoliceLabel.gameObject, true);
			
			RivalPoliceLabelTimer = Time.time + 4;
			
		// The target is spawned four seconds later, when Update sees foundcarwait pass. The label
		// also hides after four seconds.
		FoundCar = true;
		
		foundcarwait = Time.time + 4;
	}
	
	void GotTurbo()
	{
		// Forwards the upgrade multiplier picked in Start to the player vehicle.
		Player.SendMessage("GotTurbo", TurboValue);
	}
	
	void StartChasing()
	{
		
		Radar.SetActive(true);
		FoundCar = false;
		// DontRequireReceiver lets the message go out without error if the camera has no
		// AdjustSmoothTime handler.
		camera1.SendMessage("AdjustSmoothTime", SendMessageOptions.DontRequireReceiver);
		chatter = false;
		Player.SendMessage("GotTurbo", TurboValue);
		if (!IsModeTwo)
		{
		FindFarthest();
		
		whichRival = Random.Range(0,Rivals.Length - 1);
		
		// If the farthest vehicle is more than 150 units past PolicePos.z, the rival goes 80 to 85
		// units beyond it. For example, farthest at 400 and PolicePos.z at 200 gives a rival at
		// 480 to 485.
		if(FindFarthest().transform.position.z - PolicePos.z > 150)
				{
					RivalPos = FindFarthest().transform.position;
					RivalPos.z += Random.Range(80f,85f);
					RivalPos.y = Rivals[whichRival].transform.position.y;
					CurRival = Instantiate(Rivals[whichRival], RivalPos, Rivals[whichRival].transform.rotation) as GameObject;
					CurRival.SendMessage("Choosen");
					FarthestVehicle = CurRival;
					
				}
		
		else
		
				{
					// Otherwise the rival goes 155 to 175 units past PolicePos.z, and is pushed a
					// further 60 to 75 if that would leave it within 60 units of the farthest
					// vehicle.
					RivalPos = PolicePos;
					RivalPos.z += Random.Range(155f,175f);
					
					if (RivalPos.z - FindFarthest().transform.position.z < 60)
						{
							RivalPos.z += Random.Range(60f, 75f);
						}
					RivalPos.y = Rivals[whichRival].transform.position.y;
					CurRival = Instantiate(Rivals[whichRival], RivalPos, Rivals[whichRival].transform.rotation) as GameObject;
					CurRival.SendMessage("Choosen");
					FarthestVehicle = CurRival;
				}
		}
		
		else
		
				{
					
					// Police mode spawns the police car in the x = 3.5 lane, 100 to 149 units
					// behind the player, at the prefab's own height.
					WhichPoliceCar = Random.Range(0, PoliceCars.Length - 1);
		
					PolicePos.z = Player.transform.position.z - Random.Range(100,150);
		
					PolicePos.x = 3.5f;
		
					PolicePos.y = PoliceCars[WhichPoliceCar].transform.position.y;
					
					CurrentPoliceCar = Instantiate(PoliceCars[WhichPoliceCar], PolicePos, PoliceCars[WhichPoliceCar].transform.rotation) as GameObject;
				}
		
		
		
		GetComponent<AudioSource>().clip = ChasingMusic;
		GetComponent<AudioSource>().Play();
		// Starts the countdown base point that Update reads for chaseTimerInt.
		elapsedTimeChase = Time.time + 20;
		
		NGUITools.SetActive(ChasingTimer, true);
	}
	
	void MakeNewCar()
	{
		FindFarthest();
		
		// Uses the same gap rules as rival placement, measured from the player: 80 to 85 past a
		// farthest vehicle more than 150 ahead, otherwise 155 to 175 ahead, pushed further if too
		// close.
		if(FindFarthest().transform.position.z - Player.transform.position.z > 150)
				{
					CarPos = FindFarthest().transform.position;
					CarPos.z += Random.Range(80f,85f);
				}
		
		else
		
				{
					CarPos = Player.transform.position;
					CarPos.z += Random.Range(155f,175f);
					
					if (CarPos.z - FindFarthest().transform.position.z < 60)
						{
							CarPos.z += Random.Range(60f, 75f);
						}
				}
		// randx is 0 to 9, so each lane, -3.5 and 3.5, gets half the draws.
		randx = Random.Range(0, 10);
		
		if (randx < 5)
		
			{
				CarPos.x = -3.5f;
			}
		
			else
			
					{
						CarPos.x = 3.5f;
					}
		
		// Draws indices 0 to 18 until it finds an inactive pooled car, which it moves and
		// activates. At least one of Cars[0..18] must be inactive, or this loop does not end.
		whichcartomake = Random.Range(0, 19);
		
		while(Cars[whichcartomake].gameObject.activeSelf)
		
			{
				whichcartomake = Random.Range(0, 19);
			}
		
		CarPos.y = Cars[whichcartomake].transform.position.y;
		
		CurCar = Cars[whichcartomake];
		
		CurCar.transform.position = CarPos;
		
		CurCar.gameObject.SetActive(true);
		
		FarthestVehicle = CurCar;
	}
	
	GameObject FindFarthest () {
		
		
		// When GotFarthestVehicle is set, the cached FarthestVehicle is returned without scanning.
		if (!GotFarthestVehicle)
		
			{
				GameObject[] responders;
				
				// Keeps the "Cars"-tagged object with the largest positive z-offset ahead of the
				// player. Because the running maximum starts at 0, vehicles level with or behind
				// the player are never chosen. If none is ahead, closest keeps the value it held
				// from an earlier call.
				responders = GameObject.FindGameObjectsWithTag("Cars");
				
				double distance = 0;
				
				foreach(GameObject go in responders) 
				{
					float curDistance = go.transform.position.z - Player.transform.position.z;
					
					if (curDistance > distance) 
				
						{
							closest = go;
							
							distance = curDistance;
						}
				}
				
				
					// Outside the three named scenes, "Buses"-tagged objects are checked too.
					if (Application.loadedLevelName != "Scene01" && Application.loadedLevelName != "Scene02" && Application.loadedLevelName != "Scene03")
					
						{
						
							GameObject[] responders1;
						
							responders1 = GameObject.FindGameObjectsWithTag("Buses");
						
							double distance1 = 0;
							
							foreach(GameObject go in responders1) 
							{
							 
								// Bus distance is taken as an absolute z-offset, so a bus behind
								// the player also counts.
								float curDistance = Mathf.Abs(go.transform.position.z - Player.transform.position.z);
							
								if (curDistance > distance1) 
							
							
									{
										closest1 = go;
									
										distance1 = curDistance;
									}
							}
							
							// On a tie the bus wins, because only a strictly larger car distance
							// returns the car.
							if (distance > distance1)
							{
								return closest;
							}
							
							else
								{
									closest = closest1;
									return closest;
								}
						
						}

				return closest;
			}
			
	else
			{
				return FarthestVehicle;
			}
		
	}
	
	void SmashedSuspect()
	{
		
		// Schedules the next announcement 15 to 19 seconds from now and ends the current chase.
		waittime = Random.Range(15,20);
		checkwaittime = Time.time + waittime;
		chasing = false;
		GetComponent<AudioSource>().Stop();
		SuspectSmashed += 1;

		
		// A missing key is created as 0 so the mission blocks below have a base to add to.
		if (PlayerPrefs.HasKey("TotalDefeats"))
		
						{
							TotalDefeats = PlayerPrefs.GetInt("TotalDefeats");
						}
		
					else
								{
									PlayerPrefs.SetInt("TotalDefeats", 0);
									TotalDefeats = 0;
								}

		// Each scene and mission pair has its own block and smash target: Scene01 missions 1 to 3,
		// Scene02 missions 4 to 6, Scene03 missions 7 to 9, with targets of 5, 10 and 15. Only the
		// block matching the loaded scene and the saved CurrentMission runs.
		if ((Application.loadedLevelName == "Scene01") && (PlayerPrefs.GetInt("CurrentMission") == 1))
			{
				Smashes.text = "Smashed " + SuspectSmashed + "/5";
				
				// MissionDefeatsN, where N is the mission number minus 1, holds the best smash
				// count recorded for that mission.
				PrevSuspectSmashed = PlayerPrefs.GetInt("MissionDefeats0");
				
				// TotalDefeats grows only by the improvement over that best. For example, a best
				// of 3 and a fourth smash now adds 1 and stores 4.
				if (PrevSuspectSmashed < SuspectSmashed)
									{
										TotalDefeats += (SuspectSmashed - PrevSuspectSmashed);
										PlayerPrefs.SetInt("TotalDefeats", TotalDefeats);
										PlayerPrefs.SetInt("MissionDefeats0", SuspectSmashed);
									}
				
				if (SuspectSmashed >= 5)
					
						{
						
							// The unlock runs only the first time the target is reached, while
							// UnlockedMissions is still below this mission's number.
							if (PlayerPrefs.GetInt("UnlockedMissions") < 1)
							
								{
									PlayerPrefs.SetInt("UnlockedMissions", 1);
									
									PlayerPrefs.SetInt("MissionDefeats0", SuspectSmashed);
									
									if (PlayerPrefs.HasKey("TotalDefeats"))
									
											{
												TotalDefeats = PlayerPrefs.GetInt("TotalDefeats");
											}
								
											// On unlock, the running total is replaced by a fixed
											// figure for this mission and saved. The later
											// missions use 15, 30, 35, 45, 60, 65, 75 and 90.
											TotalDefeats = 5;	
											
											PlayerPrefs.SetInt("TotalDefeats", TotalDefeats);
									
									CashLabel.text = "Unlocked" + "\n" + "New Level";
									
									MessageTimer = Time.time + 4;
			
									NGUITools.SetActive(CashLabelGO, true);
									
									GetComponent<AudioSource>().PlayOneShot(Intro02);
								}
						}
				
			}
		
			if ((Application.loadedLevelName == "Scene01") && (PlayerPrefs.GetInt("CurrentMission") == 2))
			{
				
				Smashes.text = "Smashed " + SuspectSmashed + "/10";
				
				PrevSuspectSmashed = PlayerPrefs.GetInt("MissionDefeats1");
				
				if (PrevSuspectSmashed < SuspectSmashed)
									{
										TotalDefeats += (SuspectSmashed - PrevSuspectSmashed);
										PlayerPrefs.SetInt("TotalDefeats", TotalDefeats);
										PlayerPrefs.SetInt("MissionDefeats1", SuspectSmashed);
									}
				
				if (SuspectSmashed >= 10)
					
						{
						
							if (PlayerPrefs.GetInt("UnlockedMissions") < 2)
							
								{
									PlayerPrefs.SetInt("UnlockedMissions", 2);
									
									PlayerPrefs.SetInt("MissionDefeats1", SuspectSmashed);
									
									if (PlayerPrefs.HasKey("TotalDefeats"))
									
											{
												TotalDefeats = PlayerPrefs.GetInt("TotalDefeats");
											}
								
											TotalDefeats = 15;		
											
											PlayerPrefs.SetInt("TotalDefeats", TotalDefeats);
											
											CashLabel.text = "Unlocked" + "\n" + "New Level";
									
											MessageTimer = Time.time + 4;
			
											NGUITools.SetActive(CashLabelGO, true);
											
											GetComponent<AudioSource>().PlayOneShot(Intro02);
								}
						}
				
			}
				
			if ((Application.loadedLevelName == "Scene01") && (PlayerPrefs.GetInt("CurrentMission") == 3))
			{
				
				Smashes.text = "Smashed " + SuspectSmashed + "/15";
				
				PrevSuspectSmashed = PlayerPrefs.GetInt("MissionDefeats2");
				
				if (PrevSuspectSmashed < SuspectSmashed)
									{
										TotalDefeats += (SuspectSmashed - PrevSuspectSmashed);
										PlayerPrefs.SetInt("TotalDefeats", TotalDefeats);
										PlayerPrefs.SetInt("MissionDefeats2", SuspectSmashed);
									}
				
				if (SuspectSmashed >= 15)
					
						{
						
							if (PlayerPrefs.GetInt("UnlockedMissions") < 3)
							
								{
									PlayerPrefs.SetInt("UnlockedMissions", 3);
									
									PlayerPrefs.SetInt("MissionDefeats2", SuspectSmashed);
									
									if (PlayerPrefs.HasKey("TotalDefeats"))
									
											{
												TotalDefeats = PlayerPrefs.GetInt("TotalDefeats");
											}
								
											TotalDefeats = 30;		
											
											PlayerPrefs.SetInt("TotalDefeats", TotalDefeats);
											CashLabel.text = "Unlocked" + "\n" + "New Level";
									
											MessageTimer = Time.time + 4;
			
											NGUITools.SetActive(CashLabelGO, true);
											
											GetComponent<AudioSource>().PlayOneShot(Intro02);
								}
						}
				
			}
		
		if ((Application.loadedLevelName == "Scene02") && (PlayerPrefs.GetInt("CurrentMission") == 4))
			{
				Smashes.text = "Smashed " + SuspectSmashed + "/5";
				
				PrevSuspectSmashed = PlayerPrefs.GetInt("MissionDefeats3");
				
				if (PrevSuspectSmashed < SuspectSmashed)
									{
										TotalDefeats += (SuspectSmashed - PrevSuspectSmashed);
										PlayerPrefs.SetInt("TotalDefeats", TotalDefeats);
										PlayerPrefs.SetInt("MissionDefeats3", SuspectSmashed);
									}
				
				if (SuspectSmashed >= 5)
					
						{
						
							if (PlayerPrefs.GetInt("UnlockedMissions") < 4)
							
								{
									PlayerPrefs.SetInt("UnlockedMissions", 4);
									
									PlayerPrefs.SetInt("MissionDefeats3", SuspectSmashed);
									
									if (PlayerPrefs.HasKey("TotalDefeats"))
									
											{
												TotalDefeats = PlayerPrefs.GetInt("TotalDefeats");
											}
								
											TotalDefeats = 35;		
											
											PlayerPrefs.SetInt("TotalDefeats", TotalDefeats);
											
											CashLabel.text = "Unlocked" + "\n" + "New Level";
									
											MessageTimer = Time.time + 4;
			
											NGUITools.SetActive(CashLabelGO, true);
			
											GetComponent<AudioSource>().PlayOneShot(Intro02);
								}
						}
				
			}
			
			if ((Application.loadedLevelName == "Scene02") && (PlayerPrefs.GetInt("CurrentMission") == 5))
			{
				Smashes.text = "Smashed " + SuspectSmashed + "/10";
				
				PrevSuspectSmashed = PlayerPrefs.GetInt("MissionDefeats4");
				
				if (PrevSuspectSmashed < SuspectSmashed)
									{
										TotalDefeats += (SuspectSmashed - PrevSuspectSmashed);
										PlayerPrefs.SetInt("TotalDefeats", TotalDefeats);
										PlayerPrefs.SetInt("MissionDefeats4", SuspectSmashed);
									}
				
				if (SuspectSmashed >= 10)
					
						{
						
							if (PlayerPrefs.GetInt("UnlockedMissions") < 5)
							
								{
									PlayerPrefs.SetInt("UnlockedMissions", 5);
									
									PlayerPrefs.SetInt("MissionDefeats4", SuspectSmashed);
									
									if (PlayerPrefs.HasKey("TotalDefeats"))
									
											{
												TotalDefeats = PlayerPrefs.GetInt("TotalDefeats");
											}
								
											TotalDefeats = 45;		
											
											PlayerPrefs.SetInt("TotalDefeats", TotalDefeats);
											
											CashLabel.text = "Unlocked" + "\n" + "New Level";
									
											MessageTimer = Time.time + 4;
			
											NGUITools.SetActive(CashLabelGO, true);
											
											GetComponent<AudioSource>().PlayOneShot(Intro02);
								}
						}
				
			}
				
			if ((Application.loadedLevelName == "Scene02") && (PlayerPrefs.GetInt("CurrentMission") == 6))
			{
				
				Smashes.text = "Smashed " + SuspectSmashed + "/15";
				
				PrevSuspectSmashed = PlayerPrefs.GetInt("MissionDefeats5");
				
				if (PrevSuspectSmashed < SuspectSmashed)
									{
										TotalDefeats += (SuspectSmashed - PrevSuspectSmashed);
										PlayerPrefs.SetInt("TotalDefeats", TotalDefeats);
										PlayerPrefs.SetInt("MissionDefeats5", SuspectSmashed);
									}
				
				if (SuspectSmashed >= 15)
					
						{
						
							if (PlayerPrefs.GetInt("UnlockedMissions") < 6)
							
								{
									PlayerPrefs.SetInt("UnlockedMissions", 6);
									
									PlayerPrefs.SetInt("MissionDefeats5", SuspectSmashed);
									
									if (PlayerPrefs.HasKey("TotalDefeats"))
									
											{
												TotalDefeats = PlayerPrefs.GetInt("TotalDefeats");
											}
								
											TotalDefeats = 60;		
											
											PlayerPrefs.SetInt("TotalDefeats", TotalDefeats);
									
									CashLabel.text = "Unlocked" + "\n" + "New Level";
									
									MessageTimer = Time.time + 4;
			
									NGUITools.SetActive(CashLabelGO, true);
									
									GetComponent<AudioSource>().PlayOneShot(Intro02);
								}
						}
				
			}
				
			if ((Application.loadedLevelName == "Scene03") && (PlayerPrefs.GetInt("CurrentMission") == 7))
			{
				Smashes.text = "Smashed " + SuspectSmashed + "/5";
				
				PrevSuspectSmashed = PlayerPrefs.GetInt("MissionDefeats6");
				
				if (PrevSuspectSmashed < SuspectSmashed)
									{
										TotalDefeats += (SuspectSmashed - PrevSuspectSmashed);
										PlayerPrefs.SetInt("TotalDefeats", TotalDefeats);
										PlayerPrefs.SetInt("MissionDefeats6", SuspectSmashed);
									}
				
				if (SuspectSmashed >= 5)
					
						{
						
							if (PlayerPrefs.GetInt("UnlockedMissions") < 7)
							
								{
									PlayerPrefs.SetInt("UnlockedMissions", 7);
									
									PlayerPrefs.SetInt("MissionDefeats6", SuspectSmashed);
									
									if (PlayerPrefs.HasKey("TotalDefeats"))
									
											{
												TotalDefeats = PlayerPrefs.GetInt("TotalDefeats");
											}
								
											TotalDefeats = 65;		
											
											PlayerPrefs.SetInt("TotalDefeats", TotalDefeats);
											
											CashLabel.text = "Unlocked" + "\n" + "New Level";
									
											MessageTimer = Time.time + 4;
			
											NGUITools.SetActive(CashLabelGO, true);
											
											GetComponent<AudioSource>().PlayOneShot(Intro02);
								}
						}
				
			}
			
			if ((Application.loadedLevelName == "Scene03") && (PlayerPrefs.GetInt("CurrentMission") == 8))
			{
				
				Smashes.text = "Smashed " + SuspectSmashed + "/10";
				PrevSuspectSmashed = PlayerPrefs.GetInt("MissionDefeats7");
				
				if (PrevSuspectSmashed < SuspectSmashed)
									{
										TotalDefeats += (SuspectSmashed - PrevSuspectSmashed);
										PlayerPrefs.SetInt("TotalDefeats", TotalDefeats);
										PlayerPrefs.SetInt("MissionDefeats7", SuspectSmashed);
									}
				
				if (SuspectSmashed >= 10)
					
						{
						
							if (PlayerPrefs.GetInt("UnlockedMissions") < 8)
							
								{
									PlayerPrefs.SetInt("UnlockedMissions", 8);
									
									PlayerPrefs.SetInt("MissionDefeats7", SuspectSmashed);
									
									if (PlayerPrefs.HasKey("TotalDefeats"))
									
											{
												TotalDefeats = PlayerPrefs.GetInt("TotalDefeats");
											}
								
											TotalDefeats = 75;		
											
											PlayerPrefs.SetInt("TotalDefeats", TotalDefeats);
									
									CashLabel.text = "Unlocked" + "\n" + "New Level";
									
									MessageTimer = Time.time + 4;
			
									NGUITools.SetActive(CashLabelGO, true);
									
									GetComponent<AudioSource>().PlayOneShot(Intro02);
								}
						}
				
			}
				
			if ((Application.loadedLevelName == "Scene03") && (PlayerPrefs.GetInt("CurrentMission") == 9))
			{
				
				Smashes.text = "Smashed " + SuspectSmashed + "/15";
				
				PrevSuspectSmashed = PlayerPrefs.GetInt("MissionDefeats8");
				
				if (PrevSuspectSmashed < SuspectSmashed)
									{
										TotalDefeats += (SuspectSmashed - PrevSuspectSmashed);
										PlayerPrefs.SetInt("TotalDefeats", TotalDefeats);
										PlayerPrefs.SetInt("MissionDefeats8", SuspectSmashed);
									}
				
				if (SuspectSmashed >= 15)
					
						{
						
							if (PlayerPrefs.GetInt("UnlockedMissions") < 9)
							
								{
									
									
									PlayerPrefs.SetInt("MissionDefeats8", SuspectSmashed);
									
									if (PlayerPrefs.HasKey("TotalDefeats"))
									
											{
												TotalDefeats = PlayerPrefs.GetInt("TotalDefeats");
											}
								
											TotalDefeats = 90;		
											
											PlayerPrefs.SetInt("TotalDefeats", TotalDefeats);
											
											CashLabel.text = "Unlocked future" + "\n" + "new level!";
									
											MessageTimer = Time.time + 4;
			
											NGUITools.SetActive(CashLabelGO, true);
											
											GetComponent<AudioSource>().PlayOneShot(Intro02);
								}
						}
				
			}
				// Everything from here runs after every smash, whatever the scene or mission.
				NGUITools.SetActive(Smashes.gameObject, true);
				
				print("Just recorded totaldefeats of " + TotalDefeats);
				
				// The message is sent while the radar is still active, then the radar is hidden
				// until StartChasing shows it again.
				Radar.gameObject.SendMessage("ChangeGameMode");
		
				Radar.SetActive(false);
		
				// Re-arms the once-per-chase more-time and turbo drops for the next chase.
				GotMoreTime = false;
				
				GotMoreTurbo = false;
				
		// Toggling the mode makes the chases alternate: rival, police, rival, and so on.
		if (IsModeTwo)
		{
			IsModeTwo = false;
		}
		
			else
		
						{
							IsModeTwo = true;
						}
		
		
	}
	
		void SuspectRanAway()
	{
			// Ends the run when the countdown expires in rival mode.
			Player.SendMessage("EndGameNow");
			
		GameOver = true;
		
		chasing = false;
		
		// The smash bonus is 50 per smash: 3 smashes add 150. Cash already includes coins counted
		// by CoinCollect, so this save keeps those too.
		Cash += (SuspectSmashed * 50);
		
		PlayerPrefs.SetInt("Cash", Cash);
		
		GetComponent<AudioSource>().Stop();
		
		if (!IsModeTwo)
		{
			ChasingTime.text = "Rival Escaped!";
		
			if (CurRival)
			{
				CurRival.gameObject.SendMessage("StopAll");
			}
		}
		
		else
		
					{
						ChasingTime.text = "You Got Cought!";
					}
		
		// The distance is rounded to whole kilometres: 1534 m shows as 2.
		DistanceRan.text = "" + Mathf.Round(distanceTravelled / 1000) + " /km";
		
		TimeRan.text = "" + timeFormat_New(Time.time - elapsedTime);
		
		// Shows this run's coin pickups (TotalCash). The bonus appears separately on the next
		// lines.
		CashEarned.text = "$" + TotalCash;
		
		Smashed.text = "" + SuspectSmashed;
		
		Bonus.text = "" + (SuspectSmashed * 50);
		
		// Leaves a five-second gap before Update opens the game-over menu.
		GameOverTimer = Time.time + 5;
			
		Radar.SetActive(false);
		
		NGUITools.SetActive(LeftAnchor, false);
		
		NGUITools.SetActive(RightAnchor, false);
		
		NGUITools.SetActive(MiddleAnchor, false);
	}
	
	/// <summary>
	/// Ends the run when health is gone. It keeps the same order and the same cash and summary
	/// steps as SuspectRanAway, and also stops whichever pursuer is present.
	/// </summary>
	void Wrecked()
	{
		Player.SendMessage("EndGameNow");
		
		GameOver = true;
		
		chasing = false;
		
		Cash += (SuspectSmashed * 50);
		
		PlayerPrefs.SetInt("Cash", Cash);
		
		GetComponent<AudioSource>().Stop();
		
		if (!IsModeTwo)
		{
			ChasingTime.text =  "Wrecked!";
		
			if (CurRival)
			{
				CurRival.gameObject.SendMessage("StopAll");
			}
		}
		
		else
		{
			ChasingTime.text =  "Wrecked!";
		
			// In police mode the spawned police car is stopped. The check skips this if no police
			// car exists yet.
			if (CurrentPoliceCar)
			{
				CurrentPoliceCar.gameObject.SendMessage("StopAll");
			}
		}
		
		DistanceRan.text = "" + Mathf.Round(distanceTravelled / 1000) + " /km";
		
		TimeRan.text = "" + timeFormat_New(Time.time - elapsedTime);
		
		CashEarned.text = "$" + TotalCash;
		
		Smashed.text = "" + SuspectSmashed;
		
		Bonus.text = "" + (SuspectSmashed * 50);
		
		GameOverTimer = Time.time + 5;
			
		Radar.SetActive(false);
		
		NGUITools.SetActive(LeftAnchor, false);
		
		NGUITools.SetActive(RightAnchor, false);
		
		NGUITools.SetActive(MiddleAnchor, false);
	}
	
	void ShowGameOverMenu()
	{
		// Set first, so the Update check cannot open the menu a second time.
		DidShowMenu = true;
		
		NGUITools.SetActive(GameOverMenu, true);
		
		// Zeroes the player's rigidbody velocity when the menu opens.
		Player.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
	}
	
	void Flip()
	{
		// Passes the request straight on to the player vehicle.
		Player.gameObject.SendMessage("Flip");
	}
	
	IEnumerator CoinCollect(int curval)
	{
		// Coroutine. It adds the pickup value to this run's tally at once, then counts it into
		// Cash at one coin every 0.2 s.
		CurrentCash = curval;
		
								currCoins += curval;
								
								TotalCash += curval;
								
								CashLabel.text = "Got " + CurrentCash + " Coin/s";
									
								MessageTimer = Time.time + 4;
			
								NGUITools.SetActive(CashLabelGO, true);
		
		// For example, a value of 3 gives three sound, label and pulse steps over about 0.6 s.
		while(currCoins > 0){
			GetComponent<AudioSource>().PlayOneShot(CoinSound);
			Cash+=1;
			CoinsLabel.text = Cash.ToString();
			CoinGoldAnimation.wrapMode = WrapMode.Once;
			CoinGoldAnimation.Play("CoinAnimScale");	
			currCoins-=1;
			// Yields between coins, so the pulse animation and sound can play for each one.
			yield return new WaitForSeconds(0.2f);
			
			// Once the pending count is empty, the icon goes back to its looping idle animation.
			if(currCoins<=0){
				CoinGoldAnimation.wrapMode = WrapMode.Loop;
				CoinGoldAnimation.Play("CoinAnim");
			}
		}
	}
	
	void ChangeHealth(float val)
	{
		// There is no lower clamp. Update ends the run when Health reaches 0 or less.
		Health -= val;
		
		TurboBar.value = Health/10;
	}
	
	void IncreaseHealth (float val)
	{
		
		// Healing is capped at 10: Health 8 plus 5 becomes 10.
		if (Health+val <= 10)
		
				{
					Health += val;
				}
		
		else
				{
					Health = 10;
				}
		
		TurboBar.value = Health/10;
		
		GetComponent<AudioSource>().PlayOneShot(HealthAudio);
	}
	
	void IncreaseTimer (float val)
	{
		// Moving the base point later adds val seconds to the countdown that Update shows.
		elapsedTimeChase += val;
		
		GetComponent<AudioSource>().PlayOneShot(MoreTimeAudio);
	}
	
	void Menu()
	{
        // Loads the scene named "Menu".
        Application.LoadLevel("Menu");
	}
	
	void Restart()
	{
		// Reloads the current scene by index. The run's state comes back from Awake, Start and
		// PlayerPrefs.
		Application.LoadLevel(Application.loadedLevel);
	}
	
	//// Implementation of Time Format with additional Days
	
	string timeFormat_New (float ellapsedTime)
	{
		// The elapsed seconds are split with TimeSpan. Hours come from truncated TotalHours, so
		// past a day they are the total hours, not the hours within the day.
		System.TimeSpan t = System.TimeSpan.FromSeconds(ellapsedTime);
    	int days = Mathf.FloorToInt((float)System.Math.Truncate(t.TotalDays));
    	int hours = Mathf.FloorToInt((float)System.Math.Truncate(t.TotalHours));
    	int min = t.Minutes;
    	int sec = t.Seconds;
    	// The "00" format pads to at least two digits, so milliseconds can print three: 75.5 s
    	// gives min 1, sec 15, mil 500, shown as "01:15:500".
    	int mil = t.Milliseconds;

    	// The hours field is left out below one hour, and the days field below one day.
    	if (days == 0)
    	
    			{
    				if (hours == 0)
    				{
    					return string.Format
    					("{0:00}:{1:00}:{2:00}", min, sec, mil);
    				}	
				else
    					return string.Format
    					("{0:00}:{1:00}:{2:00}:{3:00}", hours, min, sec, mil);
    			}
				else
    					return string.Format
    					("{0:00}:{1:00}:{2:00}:{3:00}:{4:00}", days, hours, min, sec, mil);
    	
	}
	
	/// <summary>
	/// Alternative formatter, not called in this class.
	/// </summary>
	string timeFormat (float ellapsedTime)
	{
		System.TimeSpan t = System.TimeSpan.FromSeconds(ellapsedTime);
    	int days = Mathf.FloorToInt((float)System.Math.Truncate(t.TotalDays));
    	int hours = Mathf.FloorToInt((float)System.Math.Truncate(t.TotalHours));
    	int min = t.Minutes;
    	int sec = t.Seconds;
    	int mil = t.Milliseconds;

    	// With days at 0 it prints the four-field form, hours included: 75.5 s shows as
    	// "00:01:15:500".
    	if (days == 0)
    	
    			{
    				return string.Format
    				("{0:00}:{1:00}:{2:00}:{3:00}", hours, min, sec, mil);
    			}
				else if (hours == 0)
			
    					{
    						return string.Format
    						("{0:00}:{1:00}:{2:00}", min, sec, mil);
    					}	
					else
    					return string.Format
    					("{0:00}:{1:00}:{2:00}:{3:00}:{4:00}", days, hours, min, sec, mil);
    	
	}
	
	//// End of Implementation of Time Format with additional Days
	
}

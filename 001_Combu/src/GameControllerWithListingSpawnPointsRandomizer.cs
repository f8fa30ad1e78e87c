/*
 * Runs one play session in a Unity scene. It tracks distance, elapsed time, kills and coins on
 * NGUI labels, and keeps placing mines and pooled obstacle objects at spawn points a set planar
 * distance from the player. Start copies the Transforms under SpawnPositionContainer into
 * SpawnPosition, then InvokeRepeating drives MakeProbes and MakeMines until GameOver is true, at
 * which point each of them calls CancelInvoke. Private handlers such as CoinCollect, ChangeHealth,
 * SmashedSuspect and Wrecked are reached by name through Unity messaging. The methods that end a
 * run set GameOver, save Cash to PlayerPrefs and set GameOverTimer, and Update opens the results
 * menu once that time passes.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic; // Required for List.

public class GameControllerWithListingSpawnPointsRandomizer : MonoBehaviour {
	
	

 private bool GetCoin;
 private float GetCoinTime;
    public UILabel CashLabel;
	private int Cash;
	public UILabel CoinsLabel;
	
	/// <summary>
	/// Coins collected but not yet counted into Cash; CoinCollect adds to it and drains it one coin
	/// per tick.
	/// </summary>
	private int currCoins;
    public GameObject CoinGold;
    public AudioClip CoinSound;
    private Animation CoinGoldAnimation;
    public GameObject CashLabelGO;
    public AudioClip[] policechatter;
    private int whichchatter;
    private int waittime;
    public GameObject camera1;
    private bool chatter;
    public GameObject CurCar;
    private bool smashed;
    public AudioClip ChasingMusic;
    private int whichcar;
    private int nextcar;
    private bool chasing;
    private float checkwaittime;
    private bool FoundCar;
    private float foundcarwait;
    private GameObject closest;
    private GameObject closest1;
    private Vector3 CarPos;
    private int randx;
    public GameObject Player;
    private float MessageTimer;
    public UILabel Timer;
    private float elapsedTime;
    public UILabel ChasingTime;
    /// <summary>
    /// Deadline for the current chase as a Time.time value; StartChasing sets it 20 seconds ahead
    /// and IncreaseTimer pushes it further.
    /// </summary>
    private float elapsedTimeChase;
    public GameObject ChasingTimer;
    public bool GameOver;
    private int chaseTimerInt;
    private int SuspectSmashed;
    public UILabel DistanceRan;
    public UILabel TimeRan;
    public UILabel CashEarned;
    public UILabel Smashed;
    public UILabel Bonus;
    public GameObject GameOverMenu;
    public GameObject Radar;
    /// <summary>
    /// Time.time after which Update may open the results menu; the run-ending methods set it five
    /// seconds ahead.
    /// </summary>
    private float GameOverTimer;
    private bool DidShowMenu;
    private int whichcartomake;
    public UIProgressBar TurboBar;
    /// <summary>
    /// Health runs on a 0 to 10 scale, and TurboBar shows it as Health / 10, so 10 fills the bar.
    /// </summary>
    private float Health;
    public float smoothTime = 0.3f;
    public string[] Buttons;
    /// <summary>
    /// Running sum of the player's frame-to-frame movement, in world units; Update shows it and the
    /// run-ending methods use it for the km stats.
    /// </summary>
    public float distanceTravelled;
    private Vector3 lastPosition;
    public UILabel Distance;
    private Transform PlayerPos;
    public UILabel GearUI;
    public UILabel SpeedUI;
    private int CarNumber;
    public GameObject Coins;
    private Vector3 CoinsPos;
    private float CoinMakeTimer;
    public GameObject[] Probes;
    private float ProbesMakeTimer;
    private int ProbesWhich;
    private Vector3 ProbesPos;
    public GameObject HealthPrefab;
    public GameObject MoreTimePrefab;
    private float HealthMakeTimer;
    private bool GotMoreTime;
    private Vector3 PrefabPos;
    private Vector3 HealthPos;
    public AudioClip MoreTimeAudio;
    public AudioClip HealthAudio;
    private bool IsModeTwo;
    private int WhichPoliceCar;
    private Vector3 PolicePos;
    private GameObject CurrentPoliceCar;
    private float SuspectEscapingMessage;
    private int whichRival;
    private Vector3 RivalPos;
    private GameObject CurRival;
    /// <summary>
    /// With GotFarthestVehicle true, FindFarthest returns this object instead of searching by tag;
    /// MakeNewCar sets it to CurCar.
    /// </summary>
    private GameObject FarthestVehicle;
    private bool GotFarthestVehicle;
    public UILabel RivalPoliceLabel;
    private float RivalPoliceLabelTimer;
    public AudioClip ChasingTimeAduio;
    private int CurrentCash;
    /// <summary>
    /// Total of every curval passed to CoinCollect this run, shown as the cash earned on the
    /// results labels.
    /// </summary>
    private int TotalCash;
    public GameObject LeftAnchor;
    public GameObject RightAnchor;
    public GameObject MiddleAnchor;
    private float yVelocity = 0.0F;
    private int TotalDefeats;
    private float TurboValue;
    private int PrevUnlockedMission;
    private int PrevSuspectSmashed;
    private bool GotMoreTurbo;
    public GameObject MoreTurboPrefab;
    public AudioClip Intro02;
    public UILabel Smashes;
    private int CurZombieCount;
    public GameObject MoveLeftGo;
    public GameObject MoveRightGo;
    public GameObject ShootGO;
    public UILabel CoverLable;
    public GameObject[] Weapons;
    private int g;
    private int g2;
    private int g3;
    private float p2;
    private float p3;
    private float TimerMakeTimer;
    private Vector3 TimerPos;
    public GameObject WeaponButtons;
    public GameObject MoveLeftButton;
    public GameObject MoveRightButton;
    public GameObject ChangeWeaponsButton;
    public GameObject TriggerButton;
    public GameObject Mine;
    private float MineTimer;
    private Vector3 MinePos;
    private int CurValue;
    public GameObject NewRecordDistance;
    public GameObject NewRecordTime;
    public GameObject NewRecordKills;
    public GameObject[] OwnedWeapons;
    public int CurrentWeapon;
    public GameObject JoystickController;
		
		/***********
		Spawn Points
		Drag This GameObject which contains all the spawnpoints.
		Then the code below will Get All Transform from it and list them and run the code continously
		*/
		public GameObject SpawnPositionContainer;
		/// <summary>
		/// Filled by Start from the container's Transforms, so it needs at least as many slots as
		/// that list, or Start throws an index error.
		/// </summary>
		public Transform[] SpawnPosition;
		/// <summary>
		/// Next free slot in SpawnPosition while Start copies the Transforms.
		/// </summary>
		int CountMe;
		/// <summary>
		/// Scratch buffer for up to 10 candidate spawn points, so it needs at least 10 slots.
		/// TempCount counts how many are filled and is reset after each placement.
		/// </summary>
		public Transform[] TempPositions;
		int TempCount;
		void Awake () 
		{
			// Sets the start state. The PlayerPrefs "Cash" total is loaded into Cash and shown at
			// once, the popup and chase labels are hidden, and health starts full, so the bar
			// shows 10 / 10 = 1.
			GameOver = false;
			Cash = PlayerPrefs.GetInt ("Cash");
			CoinsLabel.text = Cash.ToString ();
			CoinGoldAnimation = CoinGold.GetComponent<Animation> ();
			NGUITools.SetActive (CashLabelGO, false);
			NGUITools.SetActive (ChasingTimer, false);
			NGUITools.SetActive (RivalPoliceLabel.gameObject, false);
			smashed = false;

			camera1 = GameObject.FindGameObjectWithTag ("MainCamera");
			FoundCar = false;
			DidShowMenu = false;

			Health = 10;
			this.TurboBar.value = Health / 10;

			Distance.text = "0";
		
			// On first launch there is no "CurTruck" key, so 1 is both used and stored, and later
			// reads find it.
			if (PlayerPrefs.HasKey ("CurTruck")) {
				CarNumber = PlayerPrefs.GetInt ("CurTruck");
			} else {
				CarNumber = 1;
				PlayerPrefs.SetInt ("CurTruck", 1);
			}

			IsModeTwo = false;
		}
		
		/// <summary>
		/// GetComponentsInChildren also returns the container's own Transform, so the container
		/// itself becomes a spawn point along with every descendant. The cast in ConvertAll always
		/// succeeds because only Transforms were requested.
		/// </summary>
		private Transform[] GetTransforms ()
		{
			List < Component > temp = new List < Component > ( SpawnPositionContainer.gameObject.GetComponentsInChildren( typeof( Transform ) ) );
			List <Transform> temp1 = temp.ConvertAll<Transform>(delegate(Component c) {return ( Transform )c;});
			return temp1.ToArray();
		}
	void Start () 
	{
		// Start runs after every Awake, so the labels and health set there are already in place
		// when spawning begins.
		Transform[] localTransform = GetTransforms();
		foreach (Transform Tt in localTransform) 
		{
			SpawnPosition[CountMe] = Tt; 
			CountMe = CountMe +1;
		}
		
		CurrentWeapon = 1;
		PlayerPos = Player.GetComponent<Transform>();
		elapsedTime = Time.time;
		lastPosition = PlayerPos.position;
		// The integer Random.Range overloads exclude the upper bound. Here ProbesMakeTimer is 1 or
		// 2 seconds and MineTimer is 3 to 6.
		CoinMakeTimer = UnityEngine.Random.Range(10,25);
		ProbesMakeTimer = UnityEngine.Random.Range(1, 3);
		ProbesWhich = UnityEngine.Random.Range(0, Probes.Length - 1);
		HealthMakeTimer = UnityEngine.Random.Range(40, 120); 
		TimerMakeTimer = UnityEngine.Random.Range(80, 160);
		MineTimer = UnityEngine.Random.Range(3, 7);
		// The intervals are passed by value, so assigning ProbesMakeTimer or MineTimer later never
		// changes how often MakeProbes and MakeMines repeat.
		InvokeCoins();
		TurboValue = 1;
		// OwnedWeapons needs at least seven entries; each of the first seven is switched on.
		OwnedWeapons[0].SetActive(true);
		OwnedWeapons[1].SetActive(true);
		OwnedWeapons[2].SetActive(true);
		OwnedWeapons[3].SetActive(true);
		OwnedWeapons[4].SetActive(true);
		OwnedWeapons[5].SetActive(true);
		OwnedWeapons[6].SetActive(true);
		Smashes.text = "0 kills";
	}

	private void InvokeCoins()
	{
		// Both calls start at the same delay they repeat at, so the first probe and mine appear
		// one interval after Start.
		InvokeRepeating("MakeProbes", ProbesMakeTimer, ProbesMakeTimer);
		InvokeRepeating("MakeMines", MineTimer, MineTimer);
	}

	void MakeMines()
	{
		// Places one mine per call. It gathers spawn points whose distance from the player is
		// strictly between 20 and 25, keeping the first 10 it meets, and picks one of them at
		// random.
		if (GameOver == false)
		{
			MineTimer = UnityEngine.Random.Range(5, 10);
			
			foreach (Transform Tt in SpawnPosition)
			{
				// Vector2.Distance converts both Vector3 positions to Vector2, so only x and y are
				// compared and z is dropped.
				float distance = Vector2.Distance(PlayerPos.position, Tt.position);
		
				if (distance > 20 && distance < 25 && TempCount < 10)
				{
					TempPositions[TempCount] = Tt; 
					TempCount = TempCount +1;
				}
			}
			
			if (TempCount > 0)
			{
				// Random.Range(0, TempCount) yields 0 to TempCount - 1, so only filled slots are
				// picked. The mine is set to a fixed height of 0.39.
				MinePos = TempPositions[UnityEngine.Random.Range(0, TempCount)].position;
				MinePos.y = 0.39f;
				Instantiate(Mine, MinePos, Mine.transform.rotation);
				TempCount = 0;
			}
		}
		else 
		{
			// CancelInvoke with no name stops every pending Invoke on this component, including
			// the other spawners.
			CancelInvoke();
		}
	}
	
	void MakeCoins()
	{
		if (GameOver == false)
		{
			CoinMakeTimer = UnityEngine.Random.Range(15,45);
			
			// Drops a pile of coins at each spawn point that lies strictly between 10 and 15 from
			// the player, so one call can fill several points.
			for (int i = 0; i < SpawnPosition.Length; i++)
			{
				float distance = Vector2.Distance(PlayerPos.position, SpawnPosition[i].position);
		
				if (distance > 10 && distance < 15)
				{
					CoinsPos = SpawnPosition[i].position;
					CoinsPos.y = 1;
					// The bound is re-rolled on each pass, so a pile always has at least 5 coins
					// and stops at the first t that is not below a fresh roll. For example, after
					// 5 coins a sixth is added only if that roll is 6 to 9.
					for (int t = 0; t < UnityEngine.Random.Range(5, 10); t++)
					{
						Instantiate(Coins, CoinsPos, Coins.transform.rotation);
					}
				}
			}
		}
		else 
		{
			CancelInvoke();
		}
	}
	
	void MakeProbes()
	{
		if (GameOver == false)
		{
			ProbesMakeTimer = UnityEngine.Random.Range(3, 7);
			
			ProbesPos.y = 0.075f;
			// g is 0 to 29. Values 0 to 3 give index 0, and each later pair of values gives the
			// next index, so 4 and 5 give 1, on up to 28 and 29, which give 13. Index 0 is thus
			// twice as likely as each of the others.
			g = UnityEngine.Random.Range(0, 30);
			
			if (g <= 3)
			{
				ProbesWhich = 0;
			}
			else if (g <= 5)
			{
				ProbesWhich = 1;
			}
			else if (g <= 7)
			{
				ProbesWhich = 2;
			}
			else if (g <= 9)
			{
				ProbesWhich = 3;
			}
			else if (g <= 11)
			{
				ProbesWhich = 4;
			}
			else if (g <= 13)
			{
				ProbesWhich = 5;
			}
			else if (g <= 15)
			{
				ProbesWhich = 6;
			}
			else if (g <= 17)
			{
				ProbesWhich = 7;
			}
			else if (g <= 19)
			{
				ProbesWhich = 8;
			}
			else if (g <= 21)
			{
				ProbesWhich = 9;
			}
			else if (g <= 23)
			{
				ProbesWhich = 10;
			}
			else if (g <= 25)
			{
				ProbesWhich = 11;
			}
			else if (g <= 27)
			{
				ProbesWhich = 12;
			}
			else 
			{
				ProbesWhich = 13;
			}
			// Uses the same 20 to 25 ring and 10-slot buffer as MakeMines, so TempPositions is
			// reset after a pick for the second pass below.
			foreach (Transform Tt in SpawnPosition)
			{
				float distance = Vector2.Distance(PlayerPos.position, Tt.position);
		
				if (distance > 20 && distance < 25 && TempCount < 10)
				{
					TempPositions[TempCount] = Tt; 
					TempCount = TempCount +1;
				}
			}
			
			if (TempCount > 0)
			{
				ProbesPos = TempPositions[UnityEngine.Random.Range(0, TempCount)].position;
				// Sets the height by group: indices 0 to 6 sit at 0.1, and higher indices at 0.13.
				if (ProbesWhich <= 6)
				{
					ProbesPos.y = 0.1f;
				}
				else 
				{
					ProbesPos.y = 0.13f;
				}
				// Probes are pooled. The chosen object is moved, switched on and sent "Respawn",
				// so it needs a receiver for that message, and a probe already in play is pulled
				// to the new point.
				Probes[ProbesWhich].transform.position = ProbesPos;
				Probes[ProbesWhich].gameObject.SetActive(true);
				Probes[ProbesWhich].gameObject.SendMessage("Respawn");
				TempCount = 0;
			}
			
			
			ProbesMakeTimer = UnityEngine.Random.Range(3, 5);
			// Once the rounded distance passes 3000 units, a second probe from indices 18 to 22 is
			// placed in the same call, so Probes needs at least 23 entries.
			if (Mathf.Round(distanceTravelled) / 1000 > 3.0f)
			{
				g3 = ProbesWhich;
				// g of 17 to 19 leaves ProbesWhich unchanged and the loop rolls again. Any pick
				// from 18 to 22 differs from the 0 to 13 index chosen above, so one hit ends the
				// loop.
				while (g3 == ProbesWhich) 
				{
						g = UnityEngine.Random.Range(0, 20);
			
						if (g <= 4)
						{
							ProbesWhich = 18;
						}
						else if (g <= 7)
						{
							ProbesWhich = 19;
						}
						else if (g <= 10)
						{
							ProbesWhich = 20;
						}
						else if (g <= 13)
						{
							ProbesWhich = 21;
						}
						else if (g <= 16)
						{
							ProbesWhich = 22;
						}
				}
				foreach (Transform Tt in SpawnPosition)
				{
					float distance = Vector2.Distance(PlayerPos.position, Tt.position);
			
					if (distance > 20 && distance < 25 && TempCount < 10)
					{
						TempPositions[TempCount] = Tt; 
						TempCount = TempCount +1;
					}
				}
				
				if (TempCount > 0)
				{
					ProbesPos = TempPositions[UnityEngine.Random.Range(0, TempCount)].position;
					// Indices 21 and 22 are raised to 1.48. Other indices keep the spawn point's
					// own y.
					if (ProbesWhich == 23)
					{
						ProbesPos.y = 1.7f;
					}
					else if (ProbesWhich == 21)
					{
						ProbesPos.y = 1.48f;
					}
					else if (ProbesWhich == 22)
					{
						ProbesPos.y = 1.48f;
					}
					Probes[ProbesWhich].transform.position = ProbesPos;
					Probes[ProbesWhich].gameObject.SetActive(true);
					Probes[ProbesWhich].gameObject.SendMessage("Respawn");
					TempCount = 0;
				}
				// Stores a 2 to 3 second value after the far-distance spawn, but the
				// InvokeRepeating rate set in InvokeCoins stays as it was.
				ProbesMakeTimer = UnityEngine.Random.Range(2, 4);
			}
			else if (Mathf.Round(distanceTravelled) / 1000 > 5.0)
			{
				g3 = ProbesWhich;
				while (g3 == ProbesWhich) 
				{
					g = UnityEngine.Random.Range(0, 30);
			
					if (g <= 3)
					{
						ProbesWhich = 0;
					}
					else if (g <= 5)
					{
						ProbesWhich = 1;
					}
					else if (g <= 7)
					{
						ProbesWhich = 2;
					}
					else if (g <= 9)
					{
						ProbesWhich = 3;
					}
					else if (g <= 11)
					{
						ProbesWhich = 4;
					}
					else if (g <= 13)
					{
						ProbesWhich = 5;
					}
					else if (g <= 15)
					{
						ProbesWhich = 6;
					}
					else if (g <= 17)
					{
						ProbesWhich = 7;
					}
					else if (g <= 19)
					{
						ProbesWhich = 8;
					}
					else if (g <= 21)
					{
						ProbesWhich = 9;
					}
					else if (g <= 23)
					{
						ProbesWhich = 10;
					}
					else if (g <= 25)
					{
						ProbesWhich = 11;
					}
					else if (g <= 27)
					{
						ProbesWhich = 12;
					}
					else 
					{
						ProbesWhich = 13;
					}
				}
				foreach (Transform Tt in SpawnPosition)
				{
					float distance = Vector2.Distance(PlayerPos.position, Tt.position);
			
					if (distance > 20 && distance < 25 && TempCount < 10)
					{
						TempPositions[TempCount] = Tt; 
						TempCount = TempCount +1;
					}
				}
				
				if (TempCount > 0)
				{
					ProbesPos = TempPositions[UnityEngine.Random.Range(0, TempCount)].position;
					if (ProbesWhich <= 6)
					{
						ProbesPos.y = 0.1f;
					}
					else 
					{
						ProbesPos.y = 0.13f;
					}
					Probes[ProbesWhich].transform.position = ProbesPos;
					Probes[ProbesWhich].gameObject.SetActive(true);
					Probes[ProbesWhich].gameObject.SendMessage("Respawn");
					TempCount = 0;
				}
				ProbesMakeTimer = UnityEngine.Random.Range(2, 4);
			}
		}
		else 
		{
			CancelInvoke();
		}
	}
	
	
	void MakeHealth()
	{
		if (GameOver == false)
		{
			// Places one health prefab at y = 1 on every spawn point strictly between 10 and 15
			// from the player.
			HealthMakeTimer = UnityEngine.Random.Range(90,120);
			
			for (int i = 0; i < SpawnPosition.Length; i++)
			{
				float distance = Vector2.Distance(PlayerPos.position, SpawnPosition[i].position);
				
				if (distance > 10 && distance < 15)
				{
					HealthPos = SpawnPosition[i].position;
					HealthPos.y = 1;
					Instantiate(HealthPrefab, HealthPos, HealthPrefab.transform.rotation);
				}
			}
		}
		else 
		{
			CancelInvoke();
		}
	}
	
	void MakeShield()
	{
		if (GameOver == false)
		{
			// Works like MakeHealth but places MoreTimePrefab, one per qualifying spawn point.
			TimerMakeTimer = UnityEngine.Random.Range(90,120);
			
			for (int i = 0; i < SpawnPosition.Length; i++)
			{
				float distance = Vector2.Distance(PlayerPos.position, SpawnPosition[i].position);
				
				if (distance > 10 && distance < 15)
				{
					TimerPos = SpawnPosition[i].position;
					TimerPos.y = 1;
					Instantiate(MoreTimePrefab, TimerPos, MoreTimePrefab.transform.rotation);
				}
			}
		}
		else 
		{
			CancelInvoke();
		}
	}
	
	void Update () 
	{
		if (GameOver == false)
		{
			// Adds the full 3D length of each frame's movement, so sideways and vertical motion
			// count toward distance as well.
			distanceTravelled += (PlayerPos.position - lastPosition).magnitude;
			lastPosition = PlayerPos.position;
		

			if (Mathf.Round(distanceTravelled) < 1000)
			{
				Distance.text = string.Empty + Mathf.Round(distanceTravelled) + "m";
			}
			else 
			{
			 // Past 1000 the rounded value is divided as a float. For example, 1234.4 rounds to
			 // 1234 and shows as "1.234km".
			 Distance.text = string.Empty + Mathf.Round(distanceTravelled) / 1000 +"km";
			}
			Timer.text = timeFormat_New(Time.time - elapsedTime);

			// Each message stays up until its own timer passes. RivalPoliceLabelTimer is set by
			// FindNextCar, and MessageTimer by CoinCollect.
			if (Time.time > RivalPoliceLabelTimer)
			{
				NGUITools.SetActive(RivalPoliceLabel.gameObject, false);
			}
			if (Time.time > MessageTimer)
			{
				NGUITools.SetActive(CashLabelGO, false);
			}
		                         	
		}		
		// Runs even after GameOver, so the menu opens once GameOverTimer passes with no chase
		// active. DidShowMenu keeps it from opening again on later frames.
		if (DidShowMenu == false && chasing == false && GameOver == true && Time.time > GameOverTimer)
		{
			ShowGameOverMenu();
		}
	}

	void FindNextCar()
	{
	
		NGUITools.SetActive(ChasingTimer, false);
		GetComponent<AudioSource>().Stop();
		camera1.GetComponent<AudioSource>().Stop();
		
		if (IsModeTwo == true)
		{
			// Range(1, 9) yields 1 to 8, so policechatter needs at least 9 entries.
			whichchatter = UnityEngine.Random.Range(1, 9);
			GetComponent<AudioSource>().PlayOneShot(policechatter[whichchatter]);	
			RivalPoliceLabel.text = "Cops On Your Tail\nShake Them";
		}
		else 
		{
			GetComponent<AudioSource>().PlayOneShot(ChasingTimeAduio);
			RivalPoliceLabel.text = "Rival Up Ahead\nGet em";
		}
		NGUITools.SetActive(RivalPoliceLabel.gameObject, true);
		// The banner hides four seconds later in Update, and foundcarwait marks the same moment.
		RivalPoliceLabelTimer = Time.time + 4;
		
		FoundCar = true;
		foundcarwait = Time.time + 4;
	}
	
	void GotTurbo()
	{
	Player.SendMessage("GotTurbo", TurboValue);
	}
	
	void StartChasing()
	{
		this.Radar.SetActive(true);
		FoundCar = false;
		camera1.SendMessage("AdjustSmoothTime", SendMessageOptions.DontRequireReceiver);
		chatter = false;
	
		// Sends the player TurboValue, which Start sets to 1.
		Player.SendMessage("GotTurbo", TurboValue);
		
		if (IsModeTwo == false)
		{
			FindFarthest();
		}
		
		GetComponent<AudioSource>().clip = ChasingMusic;
		GetComponent<AudioSource>().Play();
		// Gives the chase 20 seconds from now; IncreaseTimer adds to this deadline.
		elapsedTimeChase = Time.time + 20;
		NGUITools.SetActive(ChasingTimer, true);
	}
	
	void MakeNewCar()
	{
	
		FindFarthest();
		// If the farthest vehicle is more than 150 ahead in z, the new car goes 80 to 85 beyond
		// it. Otherwise it goes 155 to 175 ahead of the player, and a further 60 to 75 is added
		// when that would land within 60 of the farthest vehicle.
		if (FindFarthest().transform.position.z - Player.transform.position.z > 150)
		{
			CarPos = FindFarthest().transform.position;
			CarPos.z = CarPos.z + UnityEngine.Random.Range(80f, 85f);
		}
		else 
		{
			CarPos = Player.transform.position;
			CarPos.z = CarPos.z + UnityEngine.Random.Range(155f, 175f);
			// For example, with the player at z 0, the farthest vehicle at 100 and a roll of 155,
			// the gap is 55, so the car moves on to 215 to 230.
			if (CarPos.z - FindFarthest().transform.position.z < 60)
			{
				CarPos.z = CarPos.z + UnityEngine.Random.Range(60f, 75f);
			}
		}
		
		randx = UnityEngine.Random.Range(0, 10);
		
		// randx of 0 to 4 gives the lane at -3.5 and 5 to 9 gives +3.5, an even split.
		if (randx < 5)
		{
			CarPos.x = -3.5f;
		}
		else 
		{
			CarPos.x = 3.5f;
		}
		
		whichcartomake= UnityEngine.Random.Range(0, 19);
			// CurCar is reused rather than spawned, so each call moves the same object and makes
			// it the new FarthestVehicle.
			CurCar.transform.position = CarPos;
			CurCar.gameObject.SetActive(true);

		FarthestVehicle = CurCar;
	}
	
	
	
	GameObject FindFarthest() 
	{
		if (GotFarthestVehicle == false)
		{
			GameObject[] gos;
		
			gos = GameObject.FindGameObjectsWithTag("Cars");
			double distance = 0;
			foreach (GameObject go in gos) 
			{
					
				// The signed z gap is used, so only "Cars" ahead of the player can win. If none is
				// ahead, closest keeps what it last held, which is null before any match, and the
				// callers that read .transform then throw.
				float curDistance = go.transform.position.z - Player.transform.position.z;
				
				float diff = curDistance;
				
				if (diff > distance) 
				{
					closest = go;
					distance = diff;
				}
			}
				
			if (Application.loadedLevelName != "Scene01" && Application.loadedLevelName != "Scene02" && Application.loadedLevelName != "Scene03")
			{	
				GameObject[] gos1;
				gos1 = GameObject.FindGameObjectsWithTag("Buses");
				
				double distance1 = 0;
				foreach (GameObject go1 in gos1) 
				{
						
					// Buses use the absolute z gap, so a bus behind the player can be chosen.
					float curDistance1 = Mathf.Abs(go1.transform.position.z - Player.transform.position.z);
					float diff1 = curDistance1;
					
					if (diff1 > distance1) 
					{
						closest1 = go1;
						distance1 = diff1;
					}
				}
				
				// A car wins only if it is strictly farther. On a tie, or when a bus is farther,
				// the bus is stored in closest and returned.
				if (distance > distance1) 
				{
					return closest; 
					
				}
				closest = closest1;
				return closest;
			}
			else
			{
				return closest;
			}	
		}
		else 
		{
			return FarthestVehicle;
		}
	}
	
	void SmashedSuspect()
	{
		// Updates the kill label at once. The PlayerPrefs "TotalDefeats" value is only read here,
		// or seeded with 0 when the key is missing.
		SuspectSmashed += 1;
			Smashes.text = string.Empty + SuspectSmashed + " kills";
			
		if (PlayerPrefs.HasKey("TotalDefeats"))
		{
			TotalDefeats = PlayerPrefs.GetInt("TotalDefeats");
		}
		else 
		{
			PlayerPrefs.SetInt("TotalDefeats", 0);
		TotalDefeats = 0;
		}
	}
	
	void SuspectRanAway()
	{
		
		Player.SendMessage("EndGameNow");
		
		GameOver = true;
		chasing = false;
		
		// The bonus is 50 per kill. For example, 3 kills add 150 to Cash, which is saved at once.
		Cash = Cash + (SuspectSmashed * 50); 
		PlayerPrefs.SetInt("Cash", Cash);
		GetComponent<AudioSource>().Stop();
		
		if (IsModeTwo == false)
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
		
		// The distance is shown in whole km after rounding. For example, 2600 units gives 2.6,
		// which shows as 3.
		DistanceRan.text = string.Empty + Mathf.Round(distanceTravelled / 1000)+ " /km";
		TimeRan.text = string.Empty + timeFormat_New(Time.time - elapsedTime);
		CashEarned.text = "$" + TotalCash;
		Smashed.text = string.Empty + SuspectSmashed;
		Bonus.text = string.Empty + (SuspectSmashed * 50);
		// Update opens the results menu after this five-second wait. The HUD anchors are hidden
		// now.
		GameOverTimer = Time.time + 5;
		this.Radar.SetActive(false);
		
		NGUITools.SetActive(LeftAnchor, false);
		NGUITools.SetActive(RightAnchor, false);
		NGUITools.SetActive(MiddleAnchor, false);
	}
	
	void Wrecked()
	{
		
		GameOver = true;
		// Input is disabled first, so the player cannot act while the results are built.
		JoystickController.SendMessage("DisableControllerNow");
		chasing = false;
	
		// The bonus is kills times the rounded whole minutes played. For example, 4 kills over 170
		// seconds gives 2.83 minutes, which rounds to 3, so the bonus is 12. Under 30 seconds the
		// minutes round to 0, so there is no bonus.
		Cash = Cash + Mathf.RoundToInt(((SuspectSmashed * (Mathf.RoundToInt(((Time.time - elapsedTime) / 60)))))); 
		PlayerPrefs.SetInt("Cash", Cash);
		GetComponent<AudioSource>().Stop();
		if (IsModeTwo == false)
		{
			ChasingTime.text = "Wrecked!";
			if (CurRival)
			{
				CurRival.gameObject.SendMessage("StopAll");
			}
		}
		else 
		{
			ChasingTime.text = "Wrecked!";	
			if (CurrentPoliceCar)
			{
				CurrentPoliceCar.gameObject.SendMessage("StopAll");
			}
		}
		
		DistanceRan.text = string.Empty + Mathf.Round(distanceTravelled / 1000) + " /km";
		TimeRan.text = string.Empty + timeFormat_New(Time.time - elapsedTime);
		CashEarned.text = "$" + TotalCash;
		Smashed.text = string.Empty + SuspectSmashed;
		Bonus.text = string.Empty + Mathf.RoundToInt((((SuspectSmashed * (Mathf.RoundToInt(((Time.time - elapsedTime) / 60)))))));
		GameOverTimer = Time.time + 5;
		this.Radar.SetActive(false);
		NGUITools.SetActive(LeftAnchor, false);
		NGUITools.SetActive(RightAnchor, false);
		NGUITools.SetActive(MiddleAnchor, false);
		
		
		// Each stat is saved and its new-record marker shown when it is strictly greater than the
		// stored value, or when no value is stored yet. A first run therefore marks all three
		// stats as records.
		if (PlayerPrefs.HasKey("StatsDistance"))
		{
			CurValue = PlayerPrefs.GetInt("StatsDistance");
			if (Mathf.RoundToInt(distanceTravelled / 1000) > CurValue)
			{
				PlayerPrefs.SetInt("StatsDistance", Mathf.RoundToInt(distanceTravelled / 1000));
				NGUITools.SetActive(NewRecordDistance, true);
			}
		}
		else 
		{
			PlayerPrefs.SetInt("StatsDistance", Mathf.RoundToInt(distanceTravelled / 1000));
			NGUITools.SetActive(NewRecordDistance, true);
		}
		
		if (PlayerPrefs.HasKey("StatsKills"))
		{
			CurValue = PlayerPrefs.GetInt("StatsKills");
			if (SuspectSmashed > CurValue)
			{
				PlayerPrefs.SetInt("StatsKills", SuspectSmashed);
				NGUITools.SetActive(NewRecordKills, true);
			}
		}
		else 
		{
			PlayerPrefs.SetInt("StatsKills", SuspectSmashed);
			NGUITools.SetActive(NewRecordKills, true);
		}
		
		
		if (PlayerPrefs.HasKey("StatsTime"))
		{
			CurValue = PlayerPrefs.GetInt("StatsTime");
			if (Mathf.RoundToInt((Time.time - elapsedTime) / 60) > CurValue)
			{
				PlayerPrefs.SetInt("StatsTime", Mathf.RoundToInt((Time.time - elapsedTime) / 60));
				NGUITools.SetActive(NewRecordTime, true);
			}
		}
		else 
		{
			PlayerPrefs.SetInt("StatsTime", Mathf.RoundToInt((Time.time - elapsedTime) / 60));
			NGUITools.SetActive(NewRecordTime, true);
		}
		
		
		
		print("StatsDistance" + Mathf.RoundToInt(distanceTravelled / 1000) + "  StatsKills" + SuspectSmashed + "  StatsTime" +  Mathf.RoundToInt((Time.time - elapsedTime) / 60));
		print("time " + (Time.time - elapsedTime));
	}
	
	// A won level ends the run as Wrecked and SuspectRanAway do: the Cash is saved, and Update
	// opens the results menu after its wait.
	void LevelFinished()
	{
		GameOver = true;
		chasing = false;
		PlayerPrefs.SetInt("Cash", Cash);
		GameOverTimer = Time.time + 5;
	}
	
	void ShowGameOverMenu()
	{
		DidShowMenu = true;
		NGUITools.SetActive(GameOverMenu, true);
	}
	
	void Flip()
	{
		Player.gameObject.SendMessage("Flip");
	}
	
	 IEnumerator  CoinCollect(int curval)
    {
    	
    	// Adds to both pending coins and TotalCash, then counts Cash up by one per 0.2 seconds
    	// with a sound and a scale pulse. For example, 5 coins take about one second to count in.
    	CurrentCash = curval;
		currCoins = currCoins + curval;
		TotalCash = TotalCash + curval;
		// Uses the singular form only for exactly one coin, so "Got 1 Coin" but "Got 3 Coins".
		if (CurrentCash == 1)
		{
		CashLabel.text = "Got " + CurrentCash + " Coin";
		}
		else 
		{
		CashLabel.text = "Got " + CurrentCash + " Coins";
		}
		MessageTimer = Time.time + 1;
		NGUITools.SetActive(CashLabelGO, true);

		// Two overlapping calls drain the same currCoins counter. Each decrement still adds
		// exactly one to Cash, so the total added matches what was collected. Cash is held only in
		// memory here and is saved when the run ends.
		while (currCoins > 0)
		{
			GetComponent<AudioSource>().PlayOneShot(CoinSound);
			Cash = Cash + 1;
    		CoinsLabel.text = Cash.ToString();
			CoinGoldAnimation.wrapMode = WrapMode.Once;
			CoinGoldAnimation.Play("CoinAnimScale");
			currCoins = currCoins - 1;
			yield return new WaitForSeconds( 0.2f ) ;

			// When the queue is empty, the icon returns to its looping idle animation.
			if (currCoins <= 0)
			{
				CoinGoldAnimation.wrapMode = WrapMode.Loop;
        		CoinGoldAnimation.Play("CoinAnim");
			}
		}
    }

	void ChangeHealth(float val)
	{
		// Health has no lower bound here, so it can drop below zero and the bar value follows it.
		Health = Health - val;
		this.TurboBar.value = Health / 10;
	}
	
	void IncreaseHealth(float val)
	{
		// Health is capped at 10. For example, 8 plus 5 is stored as 10.
		if (Health + val <= 10)
		{
			Health = Health + val;
		}
		else 
		{
			Health = 10;
		}
		this.TurboBar.value = Health / 10;
		GetComponent<AudioSource>().PlayOneShot(HealthAudio);
	}
	
	void IncreaseTimer(float val)
	{
		// Pushes back the chase deadline that StartChasing set.
		elapsedTimeChase = elapsedTimeChase + val;
		GetComponent<AudioSource>().PlayOneShot(MoreTimeAudio);
	}
	
	void Menu()
	{
		Application.LoadLevel("Menu");
	}
	
	void Restart()
	{
		// Reloads the current scene by index, so every field starts over from Awake.
		Application.LoadLevel(Application.loadedLevel);
	}
	
	string timeFormat_New(float ellapsedTime)
	{
		// Builds the run clock. hours is the truncated total hours, not the hour part of the day.
		// The milliseconds use "00", which pads to at least two digits but prints all three when
		// needed, so 75.25 seconds shows as "01:15:250".
		TimeSpan t = TimeSpan.FromSeconds(ellapsedTime);

		int days = Mathf.FloorToInt ((float)Math.Truncate ( t.TotalDays ));
		int hours = Mathf.FloorToInt ((float)Math.Truncate ( t.TotalHours ));
		int minutes =  t.Minutes ;
		int seconds =  t.Seconds ;
		int milliseconds =  t.Milliseconds ;

		
		
		// The hours field is added only from one hour on, and the days field only from one day on.
		if (days == 0)
		{
			if (hours == 0)
			{
				return string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, milliseconds);
			}
			else 
			{
				return string.Format("{0:00}:{1:00}:{2:00}:{3:00}", hours, minutes, seconds, milliseconds);
			}
		}
		else 
		{
			return string.Format("{0:00}:{1:00}:{2:00}:{3:00}:{4:00}", days, hours, minutes, seconds, milliseconds);
		}
	}
	
	string timeFormat(float ellapsedTime)
    {
                TimeSpan t = TimeSpan.FromSeconds(ellapsedTime);

                int days = Mathf.FloorToInt ((float)Math.Truncate ( t.TotalDays ));
                int hours = Mathf.FloorToInt ((float)Math.Truncate ( t.TotalHours ));
                int minutes =  t.Minutes ;
                int seconds =  t.Seconds ;
                int milliseconds =  t.Milliseconds ;

                if (days == 0)
                {
                   // With days at zero this always gives four fields, so 75.25 seconds shows as
                   // "00:01:15:250".
                   return string.Format("{0:00}:{1:00}:{2:00}:{3:00}", hours, minutes, seconds, milliseconds);
                }
                else if (hours == 0)
                {
                    return string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, milliseconds);
                }
                else 
                {
                    return string.Format("{0:00}:{1:00}:{2:00}:{3:00}:{4:00}", days, hours, minutes, seconds, milliseconds);
                }
    }
    
    void ZombieCount(int val)
    {
    	// val is added as given, so a negative value lowers the count. The running total is shown
    	// on the SpeedUI label.
    	CurZombieCount = CurZombieCount + val;
    	
    	SpeedUI.text = "In Range\n" + CurZombieCount;
    }
    
    void Cover(bool val)
    {
    	// The same flag shows or hides both move buttons together.
    	NGUITools.SetActive(MoveLeftGo, val);
    	NGUITools.SetActive(MoveRightGo, val);
    }
    
    void CoverLableChange(bool val)
    {
    	if (val) 
    	{
    	CoverLable.text = "Cover";	
    	}
    	else 
    	{
    	CoverLable.text = "Stand";	
    	}
    }
    
    void Shoot(bool val)
    {
    	NGUITools.SetActive(ShootGO, val);	
    }
    
    void ChangeWeapon()
    {
    	// Opens the weapon picker and hides the move, weapon-change and trigger buttons while it
    	// is open.
    	NGUITools.SetActive(WeaponButtons, true);
    	NGUITools.SetActive(MoveLeftButton, false);
    	NGUITools.SetActive(MoveRightButton, false);
    	NGUITools.SetActive(ChangeWeaponsButton, false);
    	NGUITools.SetActive(TriggerButton, false);
    }
    
    /// <summary>
    /// Each ChangeWeaponNN method follows one pattern: slot NN sets CurrentWeapon to NN + 1, sends
    /// that number to Player as "ChangeWeapon", and leaves only Weapons[NN] active.
    /// </summary>
    public void ChangeWeapon00()
    {
    	
    	CurrentWeapon = 1;
    	Player.SendMessage("ChangeWeapon", 1);
    	// Every entry of Weapons is visited, so any entry beyond the chosen one is switched off as
    	// well.
    	for (int i = 0; i < Weapons.Length; i++)
    	{
    		if (i == 0)
    		{
    			NGUITools.SetActive(Weapons[i], true);
    		}
    		else 
    		{
    			NGUITools.SetActive(Weapons[i], false);
    		}
    	}
    }
    
    public void ChangeWeapon01()
    {
    	
    	
    	CurrentWeapon = 2;
    	Player.SendMessage("ChangeWeapon", 2);
    	for (int i = 0; i < Weapons.Length; i++)
    	{
    		if (i == 1)
    		{
    			NGUITools.SetActive(Weapons[i], true);
    		}
    		else 
    		{
    			NGUITools.SetActive(Weapons[i], false);
    		}
    	}
    	
    }
    
    public void ChangeWeapon02()
    {
    	
    	
    	CurrentWeapon = 3;
    	Player.SendMessage("ChangeWeapon", 3);
    	for (int i = 0; i < Weapons.Length; i++)
    	{
    		if (i == 2)
    		{
    			NGUITools.SetActive(Weapons[i], true);
    		}
    		else 
    		{
    			NGUITools.SetActive(Weapons[i], false);
    		}
    	}
    	
    }
    
    public void ChangeWeapon03()
    {
    	
    	
    	
    	CurrentWeapon = 4;
    	Player.SendMessage("ChangeWeapon", 4);
    	for (int i = 0; i < Weapons.Length; i++)
    	{
    		if (i == 3)
    		{
    			NGUITools.SetActive(Weapons[i], true);
    		}
    		else 
    		{
    			NGUITools.SetActive(Weapons[i], false);
    		}
    	}
    	
    }
    
    public void ChangeWeapon04()
    {
    	
    	
    	
    	CurrentWeapon = 5;
    	Player.SendMessage("ChangeWeapon", 5);
    	for (int i = 0; i < Weapons.Length; i++)
    	{
    		if (i == 4)
    		{
    			NGUITools.SetActive(Weapons[i], true);
    		}
    		else 
    		{
    			NGUITools.SetActive(Weapons[i], false);
    		}
    	}
    	
    }
    
    public void ChangeWeapon05()
    {
    	
    	
    	
    	CurrentWeapon = 6;
    	Player.SendMessage("ChangeWeapon", 6);
    	for (int i = 0; i < Weapons.Length; i++)
    	{
    		if (i == 5)
    		{
    			NGUITools.SetActive(Weapons[i], true);
    		}
    		else 
    		{
    			NGUITools.SetActive(Weapons[i], false);
    		}
    	}
    	
    }
    
    public void ChangeWeapon06()
    {
    	
    
    
    
    	// Slot 06 maps to weapon 7, one above the index that is left active.
    	CurrentWeapon = 7;
    	Player.SendMessage("ChangeWeapon", 7);
    	for (int i = 0; i < Weapons.Length; i++)
    	{
    		if (i == 6)
    		{
    			NGUITools.SetActive(Weapons[i], true);
    		}
    		else 
    		{
    			NGUITools.SetActive(Weapons[i], false);
    		}
    	}
    	
    	
    }
    
    public void ChangeWeapon07()
    {
    	
    
    
    
    	// Slot 07 is the highest slot shown, so Weapons needs at least eight entries for its
    	// marker to be turned on.
    	CurrentWeapon = 8;
    	Player.SendMessage("ChangeWeapon", 8);
    	for (int i = 0; i < Weapons.Length; i++)
    	{
    		if (i == 7)
    		{
    			NGUITools.SetActive(Weapons[i], true);
    		}
    		else 
    		{
    			NGUITools.SetActive(Weapons[i], false);
    		}
    	}
    	
    }
}

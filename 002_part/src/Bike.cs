/*
 * Drives a player bike down a two-lane road that runs toward negative z, and runs one level around
 * it: lane switching, tricks, pickups, police-style chases, crashes and the end-of-run tally.
 * Start reads upgrade and level settings from PlayerPrefs and plays a mount animation with the
 * bike frozen. It then gives the bike a forward velocity and starts NextCar, a chase cycle that is
 * started again each time the chasing car is smashed. Update reads touches, keeps the clock, speed
 * and distance readouts, and counts trick time, while FixedUpdate eases the bike's x toward the
 * lane named by LeftOrRight. Collisions and triggers award cash, open the invisibility window, end
 * chases or call Detonate, which runs once, shows the run statistics, saves cash and disables the
 * component. Other objects are reached through SendMessage with DontRequireReceiver, so a missing
 * receiver is skipped without error.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The required AudioSource carries the engine loop and every one-shot effect, so a method that
/// changes its clip, pitch, volume or loop flag also changes what later sounds use.
/// </summary>
[Serializable]
[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(Rigidbody))]
public class Bike : MonoBehaviour {

	/// <summary>
	/// Touch area that sends the bike to the left lane; Update only acts on it while LeftOrRight is
	/// "Right".
	/// </summary>
	public GUITexture handbreak ;
	public AudioClip carskid ;
	public AudioClip crashsmall ;
	public AudioClip crashbig ;
	
	private float countup ;
	private float countdown ;
	private bool braking ;

	/// <summary>
	/// Each fireRate/nextFire pair is a throttle: the action runs when Time.time passes nextFire,
	/// which is then moved fireRate seconds later. This pair paces trick counting at one step per
	/// second and is shared by all three tricks.
	/// </summary>
	private float fireRate = 1.0f ;
	private float nextFire = 0.0f ; 
	
	/// <summary>
	/// Paces acceleration flame emission while flying, at most once every 0.1 seconds.
	/// </summary>
	private float fireRate1 = 0.1f ;
	private float nextFire1 = 0.0f ; 
	
	/// <summary>
	/// Paces the siren light swap during a chase, once per second.
	/// </summary>
	private float fireRate2 = 1.0f ;
	private float nextFire2 = 0.0f ; 

	/// <summary>
	/// Written into the rigidbody's center-of-mass y in Start.
	/// </summary>
	public float cogY;

	public Transform groundDustEffect ;
	/// <summary>
	/// Gates the whole clock, readout and touch block in Update; changed only through
	/// SetEnableUserInput.
	/// </summary>
	private bool queryUserInput = true ;
	private int myspeed ;
	public GUIText myspeedgui ;
	private bool bought ;
	private bool skidding;

	/// <summary>
	/// Clock state derived in Update from Time.time minus curseconds; hours is counted but never
	/// shown by the curtime text.
	/// </summary>
	private int seconds;
	private int secondsconverted;
	private int minutes;
	private int hours;
	public GUIText curtime;

	
	/// <summary>
	/// Number of objects tagged Cars when Start runs; WinGame divides by it for the star rating.
	/// </summary>
	private int cars ;
	/// <summary>
	/// Static count of damaged cars, raised by CarDamaged and reset to zero in Start; being static
	/// it is shared by every Bike instance and survives scene loads until Start clears it.
	/// </summary>
	static public int carsleft ;
	public GUIText carsleftgui ;

	/// <summary>
	/// Running sum of per-frame displacement in world units, turned into trip by Update.
	/// </summary>
	private float distanceTravelled = 0 ;
	private Vector3 lastPosition;
	public GUITexture turboarea ;
	private float steercamera ;

	private float resetTimer = 0.0f;
	private float resetTime = 5.0f;
	
	public AudioClip carexplode ;
	public AudioClip carburning ;
	public GameObject carfire ;
	public GameObject camera1 ;

	public Renderer carbody ;
	public Renderer carwheel01;

	public GameObject carsparks ;
	
	public AudioClip carscratch ;
	
	public ParticleEmitter accelerationfire ;
	public AudioClip accelerationexplode ;

	/// <summary>
	/// Static balance, loaded from the MyCash key in Start and written back by Detonate and
	/// WinGame; CashEarned counts only what this run added.
	/// </summary>
	static public int Cash ;
	public GUIText CashGUI ;
	
	public ParticleEmitter Sparkles01 ;
	public ParticleEmitter Sparkles02 ;
	public TextMesh Points3D ;

	private bool flying ;
	
	private int mycars ;
	/// <summary>
	/// Texture table indexed directly: mycars picks the bike body texture, and fixed indexes pick
	/// overlay and button textures.
	/// </summary>
	public Texture[] MyMaterial;

	public GUITexture menu ;
	public AudioClip click ;

	public GUITexture restart ;

	public GUITexture finishlinestats ;
	public GUIText carsdestroyed ;
	public GUIText cashearned ;
	public GUIText totaltime ;
	public GUIText bonus ;
	private int CashEarned ;
	public AudioClip FinishFireWorksSND ;
	public AudioClip scorecount ;
	/// <summary>
	/// Time.time captured in Awake; the clock counts from this moment.
	/// </summary>
	private float curseconds ;

	private bool flue ;

	public AudioClip CoinSound ;

	private float distanceToGround;

	private float myvalue;
	private int myvalueconverted;
	
	public GameObject bluelight;
	public GameObject redlight;
	
	private GameObject[] CurCar;
	private bool chasing ;
	/// <summary>
	/// Names the light the next siren tick will show.
	/// </summary>
	private string sirencolor = "Blue";
	private Vector3 v ;

	/// <summary>
	/// Lane target read by FixedUpdate: "Right" pulls x toward rightposition (-2.1), "Left" toward
	/// leftposition (2.1).
	/// </summary>
	private string LeftOrRight ;
	private Vector3 CarPos ;
	private int randx ;
	
	/// <summary>
	/// Set once by Detonate; most input, spawning and animation paths check it and stop acting
	/// after a crash.
	/// </summary>
	private bool smashed ;

	public GameObject sirensnd ;
	public Renderer turbo1;
	public Renderer turbo2;

	
	/// <summary>
	/// Guards the chase boost so the extra 5 units per second on z is added once per chase and
	/// removed once after it.
	/// </summary>
	private bool addpush = true ;

	private float leftposition ;
	private float rightposition ;

	/// <summary>
	/// Distance shown as km: world units divided by 100, rounded to one decimal, and compared with
	/// tripdistance in NextCar.
	/// </summary>
	private float trip = 0.0f ;

	public GameObject FireWorks ;

	public GameObject Coins ;
	public float CoinsHowOften = 15.0f;
	public GameObject PickUpInvisible ;
	public float PickUpInvisibleHowOften = 70.0f;
	
	private int CoinsSideCount ;
	/// <summary>
	/// Shared by MakeCoins and MakeInvisible; the x left by the previous drop decides the lane of
	/// the next one.
	/// </summary>
	private Vector3 CoinsPos ;

	/// <summary>
	/// Per-level pacing values set in Start from the scene name; NextCarRate chooses the wait
	/// before a chase and MakeCarRate the obstacle gap.
	/// </summary>
	private int NextCarRate ;
	private int MakeCarRate ;

	private Vector3 newpos ;

	public AudioClip[] policechatter;
	private int whichchatter;
	private bool chatter;
	
	private Transform myTransform ;
	
	/// <summary>
	/// True while the tutorial overlays are still to be shown; cleared after the overlay has been
	/// dismissed three times.
	/// </summary>
	private bool FirstTime ;
	public GUITexture firsttime;
	private int firsttimecounter ;
	
	public AudioClip PickUpSound ;
	
	private bool YieldForMe ;
	public int YieldDuration ;
	
	private RaycastHit hit ;
	
	private Vector3 myypos ;
	
	public GUITexture YieldGUI ;
	public GUITexture InvisibleGUI ;
	
	public int InvisibleDuration ;
	private bool MadeFinishLine ;
	public int CoinsValue ;
	
	private int tripdistance ;
	private bool ShowUnlockLevelMessage ;
	
	public ParticleEmitter collisionsmoke ;
	public ParticleEmitter collisionglass;
	
	private bool ShowStarsOnly ;
	
	private bool finishlineshowed ;
	public Animation helianimation;
	
	public GameObject ObstacleLeft ;
	public GameObject ObstacleRight ;
	
	private Shader shader1;
	private Shader shader2;
	
	public Transform BikeMount;
	
	public GameObject BadGuy;
	private Vector3 BadGuyPos;
	private float BagGuyHowOften;
	
	/// <summary>
	/// Each trick has an active flag and a back flag: it is idle only when active is false and back
	/// is true. Starting flips both, the end tap restores the back flag first, and the active flag
	/// clears when the return animation ends, so taps in between match no branch.
	/// </summary>
	private bool Whellie ;
	private bool downfromwhellie = true ;
	
	/// <summary>
	/// Whole seconds the pose has been held, counted in Update; each is worth 15 cash when the
	/// trick ends.
	/// </summary>
	private int whelliecount = 0;
	private int whelliecurcount = 0;
	
	private bool StartNow ;
	public AudioClip StartEngine ;
	
	private bool backfromtrick1 = true;
	private bool Trick1;
	private int trick1curcount = 0;
	private int trick1count = 0;
	
	private bool backfromtrick2 = true;
	private bool Trick2;
	private int trick2curcount = 0;
	private int trick2count = 0;
	public GUITexture trick1button;
	public GUITexture trick2button;
	public GUITexture trick3button;
	
	private GameObject CurCarChoosen;
	private Vector3 carfuturepos;
	private float changelanespeed;
	private float enemyspeedrate;
	private float ObstaclesHowOften =3;
	
	private Vector3 finishlinepos;
	private int whichcrane;


	public virtual void MakeCoins () //	Call this method to cast coins on the road surface from above
	{
		// Once the bike is smashed, the next scheduled call cancels every InvokeRepeating on this
		// component, which stops both the coin and the invisibility spawners.
		if(!smashed){
			// While the tutorial is still active, a coin drop also freezes time and audio behind
			// an overlay until it is tapped in Update.
			if(FirstTime){
				firsttime.texture = MyMaterial[11];
				firsttime.enabled = true;
				Time.timeScale = 0f;
				AudioListener.pause = true;
				GetComponent<AudioSource>().Stop();
			}
		CoinsPos.z = myTransform.position.z ;
		CoinsPos.y = 1.0f ;
		// Alternates lanes from the previous drop: an x of exactly -2.1 switches to 2.1, anything
		// else, including the initial 0, goes to -2.1.
		if(CoinsPos.x == -2.1f)
		CoinsPos.x = 2.1f ;
		else
		CoinsPos.x = -2.1f ;	
		// Five coins 70 units apart, the nearest 70 units ahead; forward is negative z, so from z
		// = 0 they land at -70, -140 and so on down to -350.
		for(var a = 0 ; a < 5 ; a++)
		{
			CoinsPos.z = CoinsPos.z - 70 ;
			Instantiate(Coins,CoinsPos,Coins.transform.rotation) ;
		}
		}
		else
		CancelInvoke();
	}
	
	public virtual void MakeInvisible () //	Call this method to cast an invisibility pickup on the road surface
	{
		if(!smashed){
		// Unlike MakeCoins this starts from the bike's own position, so the lane test uses the
		// bike's current x: a bike sitting exactly at -2.1 gets the pickup at 2.1, any other x
		// gets it at -2.1.
		CoinsPos = myTransform.position ;
		CoinsPos.y = 1.0f ;
		if(CoinsPos.x == -2.1f)
		CoinsPos.x = 2.1f ;
		else
		CoinsPos.x = -2.1f ;	
		CoinsPos.z = CoinsPos.z - 70 ;
			Instantiate(PickUpInvisible,CoinsPos,PickUpInvisible.transform.rotation) ;
		}
		else
		CancelInvoke();
	}
	
	public virtual void SetEnableUserInput ( object enableInput  )//	Enables or disables user input
	{
		// Convert.ToBoolean accepts a bool, a "True" or "False" string or a number (non-zero is
		// true); a null argument gives false.
		queryUserInput = Convert.ToBoolean( enableInput );
	}
	
	/// <summary>
	/// Runs before Start: locks landscape-left orientation, restores normal time, caches the
	/// transform and starts the clock at the current Time.time.
	/// </summary>
	public virtual void Awake ()
	{
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = false;
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		

		
		bought = false ;
		
		Time.timeScale = 1.0f ;
		
		myTransform = transform;
		
		seconds = 0;
		secondsconverted = 0;
		minutes = 0;
		hours = 0;
		
		curseconds = Time.time;
		
		// Screens wider than 1000 pixels get 90-pixel trick buttons centered on their anchors.
		if(Screen.width > 1000)
		{
			trick1button.pixelInset = new Rect(-45,-45,90,90) ;
			trick2button.pixelInset = new Rect(-45,-45,90,90) ;
			trick3button.pixelInset = new Rect(-45,-45,90,90) ;
		}
	}
	
	/// <summary>
	/// Coroutine: loads settings and level values, then plays the mount sequence before the bike is
	/// allowed to move forward.
	/// </summary>
	public virtual IEnumerator Start ()
	{
		changelanespeed = 0.2f;
		// Each upgrade is looked up from tier 05 down to 01 and the first saved key wins, so the
		// highest saved tier applies; with none saved, the value after the last else is used.
		if(PlayerPrefs.HasKey("CashHow05") == true)
		CoinsHowOften = PlayerPrefs.GetInt("CashHow05") ;
		else
		if(PlayerPrefs.HasKey("CashHow04") == true)
		CoinsHowOften = PlayerPrefs.GetInt("CashHow04") ;
		else
		if(PlayerPrefs.HasKey("CashHow03") == true)
		CoinsHowOften = PlayerPrefs.GetInt("CashHow03") ;
		else
		if(PlayerPrefs.HasKey("CashHow02") == true)
		CoinsHowOften = PlayerPrefs.GetInt("CashHow02") ;
		else
		if(PlayerPrefs.HasKey("CashHow01") == true)
		CoinsHowOften = PlayerPrefs.GetInt("CashHow01") ;
		else
		CoinsHowOften = 60;
		
		if(PlayerPrefs.HasKey("CashVal05") == true)
		CoinsValue = PlayerPrefs.GetInt("CashVal05") ;
		else
		if(PlayerPrefs.HasKey("CashVal04") == true)
		CoinsValue = PlayerPrefs.GetInt("CashVal04") ;
		else
		if(PlayerPrefs.HasKey("CashVal03") == true)
		CoinsValue = PlayerPrefs.GetInt("CashVal03") ;
		else
		if(PlayerPrefs.HasKey("CashVal02") == true)
		CoinsValue = PlayerPrefs.GetInt("CashVal02") ;
		else
		if(PlayerPrefs.HasKey("CashVal01") == true)
		CoinsValue = PlayerPrefs.GetInt("CashVal01") ;
		else
		CoinsValue = 5;
		
		if(PlayerPrefs.HasKey("InvisibleHow05") == true)
		PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow05") ;
		else
		if(PlayerPrefs.HasKey("InvisibleHow04") == true)
		PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow04") ;
		else
		if(PlayerPrefs.HasKey("InvisibleHow03") == true)
		PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow03") ;
		else
		if(PlayerPrefs.HasKey("InvisibleHow02") == true)
		PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow02") ;
		else
		if(PlayerPrefs.HasKey("InvisibleHow01") == true)
		PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow01") ;
		else
		PickUpInvisibleHowOften = 70;
		
		if(PlayerPrefs.HasKey("InvisibleDur05") == true)
		InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur05") ;
		else
		if(PlayerPrefs.HasKey("InvisibleDur04") == true)
		InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur04") ;
		else
		if(PlayerPrefs.HasKey("InvisibleDur03") == true)
		InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur03") ;
		else
		if(PlayerPrefs.HasKey("InvisibleDur02") == true)
		InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur02") ;
		else
		if(PlayerPrefs.HasKey("InvisibleDur01") == true)
		InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur01") ;
		else
		InvisibleDuration = 10;
		
		if(PlayerPrefs.HasKey("YieldDur05") == true)
		YieldDuration = PlayerPrefs.GetInt("YieldDur05") ;
		else
		if(PlayerPrefs.HasKey("YieldDur04") == true)
		YieldDuration = PlayerPrefs.GetInt("YieldDur04") ;
		else
		if(PlayerPrefs.HasKey("YieldDur03") == true)
		YieldDuration = PlayerPrefs.GetInt("YieldDur03") ;
		else
		if(PlayerPrefs.HasKey("YieldDur02") == true)
		YieldDuration = PlayerPrefs.GetInt("YieldDur02") ;
		else
		if(PlayerPrefs.HasKey("YieldDur01") == true)
		YieldDuration = PlayerPrefs.GetInt("YieldDur01") ;
		else
		YieldDuration = 10;

		// Level values by scene name. A scene outside these nine leaves the rates, tripdistance
		// and both message flags at their defaults of zero and false.
		if(Application.loadedLevelName == "Scene22" || Application.loadedLevelName == "Scene23" || Application.loadedLevelName == "Scene24")
		{
			enemyspeedrate = 2.0f;
			// Every NextCarRate set here is above 3, and the default is 0, so NextCar always takes
			// its final 8 to 11 second branch.
			NextCarRate = 5;
			if(Application.loadedLevelName == "Scene22")
			{
			// MakeCarRate values here are all above 11, so MakeNewObstacle uses its final 50 to 55
			// unit gap.
			MakeCarRate = 13;
			tripdistance = 300;
			// Random.Range with float bounds can return either bound.
			BagGuyHowOften = UnityEngine.Random.Range(20.0f,30.0f);
			// A missing stars key selects the unlock message at the finish; an existing key
			// selects the stars-only message.
			if(PlayerPrefs.HasKey("VirginiaLevel1Stars") == false)
			ShowUnlockLevelMessage = true;
			else
			ShowStarsOnly = true;
			}
			else
			if(Application.loadedLevelName == "Scene23")
			{
			MakeCarRate = 14;
			tripdistance = 500;
			BagGuyHowOften = UnityEngine.Random.Range(18.0f,28.0f);
			if(PlayerPrefs.HasKey("VirginiaLevel2Stars") == false)
			ShowUnlockLevelMessage = true;
			else
			ShowStarsOnly = true;
			}
			else
			if(Application.loadedLevelName == "Scene24")
			{
			MakeCarRate = 15;
			tripdistance = 750;
			BagGuyHowOften = UnityEngine.Random.Range(16.0f,26.0f);
			if(PlayerPrefs.HasKey("VirginiaLevel3Stars") == false)
			ShowUnlockLevelMessage = true;
			else
			ShowStarsOnly = true;
			}

		}
		else
		if(Application.loadedLevelName == "Scene25" || Application.loadedLevelName == "Scene26" || Application.loadedLevelName == "Scene27")
		{
			enemyspeedrate = 2.0f;
			NextCarRate = 4;
			if(Application.loadedLevelName == "Scene25")
			{
			MakeCarRate = 16;
			tripdistance = 850;
			BagGuyHowOften = UnityEngine.Random.Range(14.0f,24.0f);
			if(PlayerPrefs.HasKey("OregonLevel1Stars") == false)
			ShowUnlockLevelMessage = true;
			else
			ShowStarsOnly = true;
			}
			else
			if(Application.loadedLevelName == "Scene26")
			{
			MakeCarRate = 17;
			tripdistance = 1000;
			BagGuyHowOften = UnityEngine.Random.Range(12.0f,22.0f);
			if(PlayerPrefs.HasKey("OregonLevel2Stars") == false)
			ShowUnlockLevelMessage = true;
			else
			ShowStarsOnly = true;
			}
			else
			if(Application.loadedLevelName == "Scene27")
			{
			MakeCarRate = 18;
			tripdistance = 1100;
			BagGuyHowOften = UnityEngine.Random.Range(10.0f,22.0f);
			if(PlayerPrefs.HasKey("OregonLevel3Stars") == false)
			ShowUnlockLevelMessage = true;
			else
			ShowStarsOnly = true;
			}

		}
		else
		if(Application.loadedLevelName == "Scene28" || Application.loadedLevelName == "Scene29" || Application.loadedLevelName == "Scene30")
		{
			enemyspeedrate = 2.0f;
			NextCarRate = 19;
			if(Application.loadedLevelName == "Scene28")
			{
			MakeCarRate = 16;
			tripdistance = 1250;
			BagGuyHowOften = UnityEngine.Random.Range(8.0f,20.0f);
			if(PlayerPrefs.HasKey("MontanaLevel1Stars") == false)
			ShowUnlockLevelMessage = true;
			else
			ShowStarsOnly = true;
			}
			else
			if(Application.loadedLevelName == "Scene29")
			{
			MakeCarRate = 20;
			tripdistance = 1400;
			BagGuyHowOften = UnityEngine.Random.Range(8.0f,18.0f);
			if(PlayerPrefs.HasKey("MontanaLevel2Stars") == false)
			ShowUnlockLevelMessage = true;
			else
			ShowStarsOnly = true;
			}
			else
			if(Application.loadedLevelName == "Scene30")
			{
			MakeCarRate = 21;
			tripdistance = 1500;
			BagGuyHowOften = UnityEngine.Random.Range(8.0f,16.0f);
			if(PlayerPrefs.HasKey("MontanaLevel3Stars") == false)
			ShowUnlockLevelMessage = true;
			else
			ShowStarsOnly = true;
			}

		}
		
		// Lane centers: left lane at x = 2.1, right lane at x = -2.1, and the bike starts aimed at
		// the right lane.
		leftposition = 2.1f ;
		rightposition = -2.1f ;
		
		LeftOrRight = "Right" ;
		YieldGUI.enabled = false;
		InvisibleGUI.enabled = false;
		
		// Opaque and transparent specular shaders, swapped on the bike body while invisibility
		// lasts.
		shader1 = Shader.Find("Specular") ;
		shader2 = Shader.Find("Transparent/Specular") ;
		
		finishlinestats.enabled = false ;
		carsdestroyed.enabled = false ;
		cashearned.enabled = false ;
		totaltime.enabled = false ;
		bonus.enabled = false ;
		
		
		if(PlayerPrefs.HasKey("MyBike") == true)
		mycars = PlayerPrefs.GetInt("MyBike") ;
		else
		mycars = 0 ;
		
		// The saved bike choice picks the body texture here and, after the mount sequence, the
		// speed and lane-change rate.
		carbody.material.mainTexture = MyMaterial[mycars] ;
		
		// A first run saves a zero balance so the MyCash key exists from then on.
		if(PlayerPrefs.HasKey("MyCash") == true){
		Cash = PlayerPrefs.GetInt("MyCash") ;
		}
		else
		{
		Cash = 0 ;
        PlayerPrefs.SetInt("MyCash",Cash);
		}
		
		// Reset here because carsleft is static and would otherwise carry the last scene's count.
		carsleft = 0 ;
		// Counted once here and used as the denominator of the damage ratio in WinGame.
		cars = GameObject.FindGameObjectsWithTag("Cars").Length ;
		
		lastPosition = myTransform.position ;

		groundDustEffect.GetComponent<ParticleEmitter>().emit = false ;
		
		// Only the y of the rigidbody's center of mass is replaced; x and z keep the computed
		// values.
		var _cogY = cogY ;

		var tempCenterOfMass = GetComponent<Rigidbody>().centerOfMass;
		tempCenterOfMass.y = _cogY ;
		GetComponent<Rigidbody>().centerOfMass = tempCenterOfMass;
		
		// Only when no FirstTime key exists does the game pause behind the tutorial overlay; the
		// key is written at once so later launches skip it. The waits below use scaled time, so
		// the mount sequence holds until the overlay is tapped.
		if(PlayerPrefs.HasKey("FirstTime") == false){
		FirstTime = true ;
		firsttime.enabled = true;
		Time.timeScale = 0f;
		AudioListener.pause = true;
		PlayerPrefs.SetString("FirstTime","True") ;
		GetComponent<AudioSource>().Stop();
		}
		else
		{
			FirstTime = false ;
			firsttime.enabled = false;
		}
		
		// During the mount animation the bike cannot rotate or move in y or z; only x stays free
		// for the lane easing.
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation|RigidbodyConstraints.FreezePositionY|RigidbodyConstraints.FreezePositionZ;
		helianimation.wrapMode = WrapMode.Once ;
		helianimation["BikeMount"].speed = 1f ;
		helianimation.Play("BikeMount") ;
		// Waits for the mount clip, then the engine-start sound, then the mount clip length again
		// before z is released.
		yield return new WaitForSeconds(helianimation["BikeMount"].clip.length);
		GetComponent<AudioSource>().PlayOneShot(StartEngine) ;
		yield return new WaitForSeconds(StartEngine.length) ;
		GetComponent<AudioSource>().Play() ;
		yield return new WaitForSeconds(helianimation["BikeMount"].clip.length);
		// Z is now free so the forward velocity set below can move the bike; y stays frozen until
		// Detonate frees it.
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation|RigidbodyConstraints.FreezePositionY;
		
		// From here on trick and lane touches are accepted and trick time is counted.
		StartNow = true;
		GetComponent<AudioSource>().Stop();
		// Replaces the main clip with policechatter[9]; NextCar stops and replays this clip around
		// each chatter line.
		GetComponent<AudioSource>().clip = policechatter[9] ;
		GetComponent<AudioSource>().Play() ;
		helianimation.wrapMode = WrapMode.Loop ;
		helianimation["BikeDrive"].speed = 5f ;
		helianimation.Play("BikeDrive") ;
		
		// Each bike choice adds 10 to forward speed and 0.01 to lane-change speed: mycars 3 starts
		// at z velocity -80 with a rate of 0.23.
		if(mycars == 0)
		{
		GetComponent<Rigidbody>().velocity = new Vector3 (0, 0, -50);
		changelanespeed = 0.2f;
		}
		else
		if(mycars == 1)
		{
		GetComponent<Rigidbody>().velocity = new Vector3 (0, 0, -60);
		changelanespeed = 0.21f;
		}
		else
		if(mycars == 2)
		{
		GetComponent<Rigidbody>().velocity = new Vector3 (0, 0, -70);
		changelanespeed = 0.22f;
		}
		else
		if(mycars == 3)
		{
		GetComponent<Rigidbody>().velocity = new Vector3 (0, 0, -80);
		changelanespeed = 0.23f;
		}
		else
		if(mycars == 4)
		{
		GetComponent<Rigidbody>().velocity = new Vector3 (0, 0, -90);
		changelanespeed = 0.24f;
		}
		
		// Starts the first chase cycle.
		StartCoroutine(NextCar()) ;
	}
	
	/// <summary>
	/// InvokeRepeating waits one interval before the first call: with CoinsHowOften 15, coins drop
	/// at 15 s, 30 s and so on, until MakeCoins cancels both schedules after a crash.
	/// </summary>
	public virtual void Main ()
	{
		InvokeRepeating("MakeCoins",CoinsHowOften,CoinsHowOften) ;
		InvokeRepeating("MakeInvisible",PickUpInvisibleHowOften,PickUpInvisibleHowOften) ;
	}

	
	/// <summary>
	/// Runs the turbo and siren state, trick timing, readouts and touch input each frame; after a
	/// crash it also pins the bike to its lane.
	/// </summary>
	public virtual void Update ()
	{
		int a ;
		
		// Entering a chase turns on the turbo renderers and adds 5 units per second of forward
		// speed once, guarded by addpush: -80 becomes -85.
		if(chasing && turbo1.enabled == false && !smashed){
		turbo1.enabled = true;
		turbo2.enabled = true;
		if(addpush)
		{
		v = GetComponent<Rigidbody>().velocity;
		v.z = GetComponent<Rigidbody>().velocity.z - 5;
        GetComponent<Rigidbody>().velocity = v;
		addpush = false ;
		}
		
		}
		else
		if(!chasing && turbo1.enabled == true && !smashed)
		{
		// Leaving a chase hides the turbo and adds 5 back to whatever z velocity is current at
		// that moment.
		turbo1.enabled = false;
		turbo2.enabled = false;
		addpush = true;
		v = GetComponent<Rigidbody>().velocity;
		v.z = GetComponent<Rigidbody>().velocity.z + 5;
        GetComponent<Rigidbody>().velocity = v;
		}
		
		// While chasing, the lights swap every fireRate2 seconds; outside a chase any lit light is
		// switched off.
		if(Time.time > nextFire2 && chasing)
		{
		nextFire2 = Time.time + fireRate2 ;
		if(sirencolor == "Blue")
		{
		bluelight.SetActiveRecursively(true);
		redlight.SetActiveRecursively(false);
		sirencolor = "Red";
		}
		else
		{
		bluelight.SetActiveRecursively(false);
		redlight.SetActiveRecursively(true);
		sirencolor = "Blue";
		}
		}
		else
		if(!chasing && bluelight.active || !chasing && redlight.active)
		{
		bluelight.SetActiveRecursively(false);
		redlight.SetActiveRecursively(false);
		}
		
		// Trick time counts only after the start sequence and outside a chase; with the else-if
		// chain and the shared nextFire, only one trick counts at a time, one step per second.
		if(StartNow)
		{
			if(!chasing && Whellie && !downfromwhellie && !smashed)
			{
				if(Time.time > nextFire)
				{
				nextFire = Time.time + fireRate ;
				whelliecount++;
				}
			}
			else
			if(!chasing && Trick1 && !backfromtrick1 && !smashed)
			{
				if(Time.time > nextFire)
				{
				nextFire = Time.time + fireRate ;
				trick1count++;
				}
			}
			else
			if(!chasing && Trick2 && !backfromtrick2 && !smashed)
			{
				if(Time.time > nextFire)
				{
				nextFire = Time.time + fireRate ;
				trick2count++;
				}
			}
		}

		// Base for cash counter
		CashGUI.text = "$" + Cash;
	
		if ( queryUserInput == true )
		{
		
		
		// seconds is time since the last counted minute and raises minutes when it reaches 60;
		// secondsconverted is elapsed time modulo 60 for display, so 125.4 s shows "2:5" without
		// padding. Time.time is scaled, so the clock stops while timeScale is 0.
		seconds = (int)(Time.time - curseconds - 60*minutes);
		secondsconverted = (int)((Time.time - curseconds)%60) ;
		
		if(seconds>=60)
		minutes++ ;
		
		if(minutes>=60)
		{
		minutes = 0 ;
		hours++ ;
		}
		
		curtime.text = "" + minutes + ":" + secondsconverted ;

		// Calculate Speed and Distance Travelled
		myspeed = (int)(GetComponent<Rigidbody>().velocity.magnitude*2.237f);
		// Speed is the rigidbody speed times 2.237, truncated to an int: 80 units per second shows
		// 178.
		myspeedgui.text = "" + myspeed + "/kmh" ;
		// Sums each frame's displacement, so sideways lane changes add to the distance too.
		distanceTravelled += (myTransform.position - lastPosition).magnitude;
		lastPosition = myTransform.position;
		
		// trip is distance divided by 100 to one decimal: 12347 units gives 1234.7, rounded to
		// 1235, then 123.5.
		trip = Mathf.Round(distanceTravelled/100*10)/10f ;
		carsleftgui.text = "" + trip + "km" ;
			// While flying, the acceleration flame emits at most every fireRate1 seconds.
			if(flying)
			{
				if (Time.time > nextFire1)
				{
				nextFire1 = Time.time + fireRate1 ;
				accelerationfire.Emit();
				}
			}

			// Each touch that began or moved this frame is tested against the controls in order
			// and only the first match acts, so a finger dragged over a control triggers it on
			// every frame it moves.
			if(Input.touchCount>0){
			
			for(a = 0 ; a < Input.touchCount ; a++)
			{
				Touch touch = Input.GetTouch(a);

				if(touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved) //if touch is moving or began
				{
				
				// Tapping the tutorial overlay resumes time and audio; after the third dismissal
				// FirstTime is cleared and coin drops and chases no longer pause the game.
				if(firsttime.HitTest(touch.position) && firsttime.enabled == true)
				{
				GetComponent<AudioSource>().Play() ;
				Time.timeScale = 1.0f;
				AudioListener.pause = false;
				firsttime.enabled = false;
				
				GetComponent<AudioSource>().PlayOneShot(click);

				firsttimecounter++ ;
				if(firsttimecounter >= 3)
				FirstTime = false ;
				
				camera1.SendMessage("RemoveStars",SendMessageOptions.DontRequireReceiver);
				}
				else
				if(StartNow && trick1button.HitTest(touch.position) && trick1button.enabled == true)
				{
                    GetComponent<AudioSource>().PlayOneShot(click);

                    // Trick button 1 toggles the wheelie: it starts only when no trick, chase or
                    // crash is active, and a later tap starts the scoring return. downfromwhellie
                    // is set before that coroutine so taps during the return match neither branch.
                    if (!chasing && !Whellie && downfromwhellie && backfromtrick1 && backfromtrick2 && !Trick1 && !Trick2 && !smashed)
                    {
                        print("whellie!");
                        StartCoroutine(DoWhellie());

                    }
                    else
                        if (!chasing && Whellie && !downfromwhellie && !Trick1 && !Trick2 && !smashed)
                        {
                            downfromwhellie = true;
                            StartCoroutine(DownFromWhellie());
                        }
				}
				else
				if(StartNow && trick2button.HitTest(touch.position) && trick2button.enabled == true)
				{
                    GetComponent<AudioSource>().PlayOneShot(click);

                    // Trick button 2 follows the same start and end rules for the first trick,
                    // blocked while any other trick is active.
                    if (!chasing && !Trick1 && backfromtrick1 && downfromwhellie && backfromtrick2 && !Trick2 && !Whellie && !smashed)
                    {
                        print("Trick1!");
                        StartCoroutine(DoTrickOne());

                    }
                    else
                        if (!chasing && Trick1 && !backfromtrick1 && !Whellie && !Trick2 && !smashed)
                        {
                            print("Back From Trick1!");
                            backfromtrick1 = true;
                            StartCoroutine(BackFromTrickOne());
                        }
				}
				else
				if(StartNow && trick3button.HitTest(touch.position) && trick3button.enabled == true)
				{
                    GetComponent<AudioSource>().PlayOneShot(click);

                    // Trick button 3 follows the same start and end rules for the second trick.
                    if (!chasing && !Trick2 && backfromtrick2 && downfromwhellie && backfromtrick1 && !Trick1 && !Whellie && !smashed)
                    {
                        print("Trick2!");
                        StartCoroutine(DoTrickTwo());

                    }
                    else
                        if (!chasing && Trick2 && !backfromtrick2 && !Whellie && !Trick1 && !smashed)
                        {
                            print("Back From Trick2!");
                            backfromtrick2 = true;
                            StartCoroutine(BackFromTrickTwo());
                        }
				}
				else
				if(StartNow && turboarea.HitTest(touch.position) && LeftOrRight == "Left" && !Whellie && !Trick1 && !Trick2 && !smashed)
				{
				// turboarea moves the bike from the left lane to the right one; FixedUpdate does
				// the actual move while ChangePosition plays the dust and skid.
				skidding = true;
				accelerationfire.Emit();
				GetComponent<AudioSource>().pitch = 1f ;
				GetComponent<AudioSource>().volume = 1.0f ;
				GetComponent<AudioSource>().PlayOneShot(accelerationexplode);
				LeftOrRight = "Right";
				StartCoroutine(ChangePosition());
				helianimation.wrapMode = WrapMode.Once ;
				helianimation["BikeRight"].speed = 4f ;
				helianimation.Play("BikeRight") ;
				}
				else
				if(StartNow && handbreak.HitTest(touch.position) && LeftOrRight == "Right" && !Whellie && !Trick1 && !Trick2 && !smashed)
				{
				// handbreak is the mirror control, moving the bike from the right lane to the left
				// one.
				skidding = true;
				accelerationfire.Emit();
				GetComponent<AudioSource>().pitch = 1f ;
				GetComponent<AudioSource>().volume = 1.0f ;
				GetComponent<AudioSource>().PlayOneShot(accelerationexplode);
				LeftOrRight = "Left";
				StartCoroutine(ChangePosition());
				helianimation.wrapMode = WrapMode.Once ;
				helianimation["BikeLeft"].speed = 4f ;
				helianimation.Play("BikeLeft") ;
				}
				else
				if(menu.HitTest(touch.position))
				{
				// The menu control only stops and pauses audio here; time keeps running.
				GetComponent<AudioSource>().Stop() ;
				GetComponent<AudioSource>().PlayOneShot(click);
				AudioListener.pause = true;
				}
				else
				if(restart.HitTest(touch.position))
				{
				// Restart reloads the scene after a short delay through loadrestart.
				GetComponent<AudioSource>().Stop() ;
				
				GetComponent<AudioSource>().PlayOneShot(click);
				StartCoroutine(loadrestart());
				}
				
				}

			}
			}
			else
			if(!smashed)
			{
				// With no touches, once a lane-change clip has finished the loop animation is
				// restored: plain driving outside chases and tricks, nitro during a chase.
				if(!helianimation.IsPlaying("BikeLeft") && !helianimation.IsPlaying("BikeRight") && !chasing && !Whellie && StartNow && !Trick1 && !Trick2)
				{
				helianimation.wrapMode = WrapMode.Loop ;
				helianimation["BikeDrive"].speed = 5f ;
				helianimation.Play("BikeDrive") ;
				}
				else
				if(!helianimation.IsPlaying("BikeLeft") && !helianimation.IsPlaying("BikeRight") && chasing)
				{
				helianimation.wrapMode = WrapMode.Loop ;
				helianimation["BikeNitro"].speed = 5f ;
				helianimation.Play("BikeNitro") ;
				}
			}
		}
	
	// After a crash the bike is pinned to the x of its lane, so lateral physics cannot push it
	// sideways while it falls.
	if(smashed)
	{
	if(LeftOrRight == "Right")
	{
	v = myTransform.position;
	v.x = -2.1f;
	myTransform.position = v ;
	}
	else
	{
	v = myTransform.position;
	v.x = 2.1f;
	myTransform.position = v ;
	}
	}
	
	}

	//	Manage motion physic in FixedUpdate
	public virtual void FixedUpdate ()
	{
		// Each physics step moves x by the fraction changelanespeed of the remaining gap: from 2.1
		// toward -2.1 at 0.2, x goes to 1.26, then 0.588, closing 20 percent per step.
		if(LeftOrRight == "Right")
		{
		if(myTransform.position.x > -2.1f)
		{
		
	    // calculate the position we'd like the rigidbody to have.
        var rightnexttargetposition = Mathf.Lerp(myTransform.position.x, rightposition, changelanespeed);
		v = myTransform.position;
		v.x = rightnexttargetposition;
		myTransform.position = v;
		}
		}
		else
		if(LeftOrRight == "Left")
		{
		if(myTransform.position.x < 2.1f)
		{

	    // calculate the position we'd like the rigidbody to have.
        var leftnexttargetposition = Mathf.Lerp(myTransform.position.x, leftposition, changelanespeed);
		v = myTransform.position;
		v.x = leftnexttargetposition;
		myTransform.position = v;
		}
		}
		
		// Clamps x to the road between -2.1 and 2.1 after the easing step.
		if(myTransform.position.x < -2.1f)
		{
		v = myTransform.position;
		v.x = -2.1f;
		myTransform.position = v ;
		}
		else
		if(myTransform.position.x > 2.1f)
		{
		v = myTransform.position;
		v.x = 2.1f;
		myTransform.position = v ;
		}
		
		

	}
	
	/// <summary>
	/// Flags are set before the first yield, which runs inside StartCoroutine itself, so Update
	/// sees the wheelie as active in the same frame.
	/// </summary>
	public virtual IEnumerator DoWhellie ()
	{
	     // Screens between 500 and 1000 pixels wide use the second texture set, all others the
	     // first; the trick coroutines below pick button textures the same way.
	     if(Screen.width > 500 && Screen.width < 1000)
	     trick1button.texture = MyMaterial[20];
	     else
	     trick1button.texture = MyMaterial[8];
		
		downfromwhellie = false ;
		Whellie = true ;
		helianimation.wrapMode = WrapMode.Once ;
		helianimation.Play("BikeWhellie");
		yield return new WaitForSeconds(helianimation["BikeWhellie"].clip.length);
		// After the lift clip, the held pose loops unless a crash happened during the clip.
		if(!smashed)
		{
		helianimation.wrapMode = WrapMode.Loop ;
		helianimation.Play("BikeWhellieUp");
		}
	}

	/// <summary>
	/// The return clip plays at speed 2, so it ends in half its length, which is why the wait is
	/// halved. Points are whelliecount times 15: held for 4 counted seconds pays 60.
	/// </summary>
	public virtual IEnumerator DownFromWhellie ()
	{
		helianimation.wrapMode = WrapMode.Once ;
		helianimation["BikeWhellie2"].speed = 2f ;
		helianimation.Play("BikeWhellie2");
		yield return new WaitForSeconds(helianimation["BikeWhellie2"].clip.length/2);
		
	     if(Screen.width > 500 && Screen.width < 1000)
	     trick1button.texture = MyMaterial[17];
	     else
	     trick1button.texture = MyMaterial[5];
		Whellie = false ;
		
		whelliecurcount = whelliecount * 15;
		MadeWhellie(whelliecurcount);
		whelliecount = 0;
		whelliecurcount = 0;
	}

	/// <summary>
	/// Same pattern as DoWhellie, for the first trick on trick button 2.
	/// </summary>
	public virtual IEnumerator DoTrickOne ()
	{
	    if(Screen.width > 500 && Screen.width < 1000)
	    trick2button.texture = MyMaterial[21];
	    else
	    trick2button.texture = MyMaterial[9];
		
		backfromtrick1 = false ;
		Trick1 = true ;
		helianimation.wrapMode = WrapMode.Once ;
		helianimation.Play("BikeTrick1");
		yield return new WaitForSeconds(helianimation["BikeTrick1"].clip.length);
		if(!smashed)
		{
		helianimation.wrapMode = WrapMode.Loop ;
		helianimation.Play("BikeTrick1Up");
		}
	}
	
	/// <summary>
	/// Same pattern as DownFromWhellie; trick1count is paid at 15 per second through MadeWhellie,
	/// so this trick's text also reads Whellie.
	/// </summary>
	public virtual IEnumerator BackFromTrickOne ()
	{
		helianimation.wrapMode = WrapMode.Once ;
		helianimation["BikeTrick12"].speed = 2f ;
		helianimation.Play("BikeTrick12");
		yield return new WaitForSeconds(helianimation["BikeTrick12"].clip.length/2);
		if(Screen.width > 500 && Screen.width < 1000)
		trick2button.texture = MyMaterial[18];
		else
		trick2button.texture = MyMaterial[6];
		Trick1 = false ;
		
		trick1curcount = trick1count * 15;
		MadeWhellie(trick1curcount);
		trick1count = 0;
		trick1curcount = 0;
	}
	
	/// <summary>
	/// Same pattern as DoWhellie, for the second trick on trick button 3.
	/// </summary>
	public virtual IEnumerator DoTrickTwo ()
	{
		if(Screen.width > 500 && Screen.width < 1000)
		trick3button.texture = MyMaterial[22];
		else
		trick3button.texture = MyMaterial[10];
		
		backfromtrick2 = false ;
		Trick2 = true ;
		helianimation.wrapMode = WrapMode.Once ;
		helianimation.Play("BikeTrick2");
		yield return new WaitForSeconds(helianimation["BikeTrick2"].clip.length);
		if(!smashed)
		{
		helianimation.wrapMode = WrapMode.Loop ;
		helianimation.Play("BikeTrick2Up");
		}
	}
	
	/// <summary>
	/// Same pattern as DownFromWhellie, paying trick2count at 15 per second.
	/// </summary>
	public virtual IEnumerator BackFromTrickTwo ()
	{
		helianimation.wrapMode = WrapMode.Once ;
		helianimation["BikeTrick22"].speed = 2f ;
		helianimation.Play("BikeTrick22");
		yield return new WaitForSeconds(helianimation["BikeTrick22"].clip.length/2);
		if(Screen.width > 500 && Screen.width < 1000)
		trick3button.texture = MyMaterial[19];
		else
		trick3button.texture = MyMaterial[7];
		Trick2 = false ;
		
		trick2curcount = trick2count * 15;
		MadeWhellie(trick2curcount);
		trick2count = 0;
		trick2curcount = 0;
	}
	
	public virtual Vector3 Target (){
		return myTransform.position ;
	}

	/// <summary>
	/// Effects for a lane change: dust at once, the skid sound after 0.3 s, and skidding cleared
	/// 0.5 s after the tap.
	/// </summary>
	public virtual IEnumerator ChangePosition ()
	{
		groundDustEffect.GetComponent<ParticleEmitter>().Emit();
		yield return new WaitForSeconds(0.3f);
		GetComponent<AudioSource>().pitch = 1f ;
		GetComponent<AudioSource>().volume = 1.0f ;
		GetComponent<AudioSource>().PlayOneShot(carskid);
		
		yield return new WaitForSeconds(0.2f);
		skidding = false;
	}
	
	public virtual void endrace ()
	{

	}
	
	/// <summary>
	/// One chase cycle: wait, play a chatter line, then spawn the chasing car and cancel any trick
	/// in progress. It is started from Start and again after each chase that ends with the chasing
	/// car smashed.
	/// </summary>
	public virtual IEnumerator NextCar ()
	{
		// The finish fireworks are checked only when a cycle begins, and placed at most once per
		// run, 80 units ahead.
		if(trip > tripdistance)
		{
		if(ShowUnlockLevelMessage && !finishlineshowed || ShowStarsOnly && !finishlineshowed)
		{
		finishlinepos = myTransform.position ;
		finishlinepos.z = finishlinepos.z - 80;
		Instantiate(FireWorks,finishlinepos,FireWorks.transform.rotation);
		finishlineshowed = true;
		}
		}
		
		chatter = true ;
		// Random.Range with int bounds excludes the upper bound: the final branch waits 8 to 11
		// whole seconds and whichchatter is 1 to 8.
		if(NextCarRate == 1)
		{
		yield return new WaitForSeconds(UnityEngine.Random.Range(15,20));
        whichchatter = UnityEngine.Random.Range(1,9);
        GetComponent<AudioSource>().Stop() ;
        camera1.GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().volume = 1.0f ;
		GetComponent<AudioSource>().pitch = 1f ;
        GetComponent<AudioSource>().PlayOneShot(policechatter[whichchatter]) ;
		}
		else
		if(NextCarRate == 2)
		{
		yield return new WaitForSeconds(UnityEngine.Random.Range(12,17));
        whichchatter = UnityEngine.Random.Range(1,9);
        GetComponent<AudioSource>().Stop() ;
        camera1.GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().volume = 1.0f ;
		GetComponent<AudioSource>().pitch = 1f ;
        GetComponent<AudioSource>().PlayOneShot(policechatter[whichchatter]) ;
		}
		else
		if(NextCarRate == 3)
		{
		yield return new WaitForSeconds(UnityEngine.Random.Range(10,15));
        whichchatter = UnityEngine.Random.Range(1,9);
        GetComponent<AudioSource>().Stop() ;
        camera1.GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().volume = 1.0f ;
		GetComponent<AudioSource>().pitch = 1f ;
        GetComponent<AudioSource>().PlayOneShot(policechatter[whichchatter]) ;
		}
		else
		{
		yield return new WaitForSeconds(UnityEngine.Random.Range(8,12));
        whichchatter = UnityEngine.Random.Range(1,9);
        GetComponent<AudioSource>().Stop() ;
        camera1.GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().volume = 1.0f ;
		GetComponent<AudioSource>().pitch = 1f ;
        GetComponent<AudioSource>().PlayOneShot(policechatter[whichchatter]) ;
		}
		// After 4 seconds for the line the stopped sources resume; while the tutorial is active
		// the game pauses here behind its second overlay.
		yield return new WaitForSeconds(4);
		camera1.SendMessage("AdjustSmoothTime",SendMessageOptions.DontRequireReceiver);
		if(FirstTime)
		{
		firsttime.texture = MyMaterial[12];
		firsttime.enabled = true;
		Time.timeScale = 0f;
		AudioListener.pause = true;
		GetComponent<AudioSource>().Stop();
		}
		GetComponent<AudioSource>().Play();
        camera1.GetComponent<AudioSource>().Play();
        chatter = false;
		
		// The chasing car spawns 100 to 160 units ahead at a fixed road height.
		BadGuyPos = myTransform.position ;
		BadGuyPos.z = BadGuyPos.z - UnityEngine.Random.Range(100.0f,160.0f);
		BadGuyPos.y = -0.002753516f ;
		
		// After a crash nothing spawns and the cycle ends here.
		if(!smashed)
		{
        sirensnd.GetComponent<AudioSource>().Play() ;
        CurCarChoosen = Instantiate(BadGuy,BadGuyPos,BadGuy.transform.rotation) as GameObject;
        chasing = true;
        
	    trick1button.SendMessage("FadeOut",SendMessageOptions.DontRequireReceiver);
	    trick2button.SendMessage("FadeOut",SendMessageOptions.DontRequireReceiver);
	    trick3button.SendMessage("FadeOut",SendMessageOptions.DontRequireReceiver);
		
	     // An active trick is cut short with its return animation; its counters are zeroed below
	     // without paying out.
	     if(Whellie)
	     {
	     Whellie = false ;
		 helianimation.wrapMode = WrapMode.Once ;
		 helianimation["BikeWhellie2"].speed = 2f ;
		 helianimation.Play("BikeWhellie2");
		 yield return new WaitForSeconds(helianimation["BikeWhellie2"].clip.length/2);
	     }
	     else
	     if(Trick1)
	     {
	     Trick1 = false ;
		 helianimation.wrapMode = WrapMode.Once ;
		 helianimation["BikeTrick12"].speed = 2f ;
		 helianimation.Play("BikeTrick12");
		 yield return new WaitForSeconds(helianimation["BikeTrick12"].clip.length/2);
	     }
	     else
	     if(Trick2)
	     {
	     Trick2 = false ;
		 helianimation.wrapMode = WrapMode.Once ;
		 helianimation["BikeTrick22"].speed = 2f ;
		 helianimation.Play("BikeTrick22");
		 yield return new WaitForSeconds(helianimation["BikeTrick22"].clip.length/2);
	     }
	     
		 // All three tricks are forced back to idle so the buttons work again once the chase ends.
		 downfromwhellie = true;
		 whelliecount = 0;
		 whelliecurcount = 0;
		 
		 backfromtrick1 = true;
		 trick1count = 0;
		 trick1curcount = 0;
		 
		 backfromtrick2 = true;
		 trick2count = 0;
		 trick2curcount = 0;
		 
	     // Button textures return to their idle images for the current screen width.
	     if(Screen.width > 500 && Screen.width < 1000)
	     {
	     trick1button.texture = MyMaterial[17];
	     trick2button.texture = MyMaterial[18];
	     trick3button.texture = MyMaterial[19];
	     }
	     else
	     {
	     trick1button.texture = MyMaterial[5];
	     trick2button.texture = MyMaterial[6];
	     trick3button.texture = MyMaterial[7];
	     }
	     
	     
	     
		helianimation.wrapMode = WrapMode.Loop ;
		helianimation["BikeNitro"].speed = 5f ;
		helianimation.Play("BikeNitro") ;
		}
	}
	
	/// <summary>
	/// Letting the chasing car escape ends the run: the chase stops and Detonate runs as for a
	/// crash.
	/// </summary>
	public virtual void GotAway ()
	{
	chasing = false;
	sirensnd.GetComponent<AudioSource>().Stop();
	StartCoroutine(Detonate()) ;
	}
	
	/// <summary>
	/// Places one obstacle beyond the farthest existing one, in a random side lane at x = ±2.5.
	/// FindFarthest returns null when nothing is tagged Obstacle, so at least one must already
	/// exist.
	/// </summary>
	public virtual void MakeNewObstacle ()
	{ 
		CarPos = FindFarthest().transform.position ; 
		
		// Smaller MakeCarRate values leave larger gaps: rate 1 gives 80 to 85 units, rate 11 gives
		// 52 to 57, and anything else 50 to 55.
		if(MakeCarRate == 1)
		CarPos.z = CarPos.z - UnityEngine.Random.Range(80.0f,85.0f);
		else
		if(MakeCarRate == 2)
		CarPos.z = CarPos.z - UnityEngine.Random.Range(75.0f,80.0f);
		else
		if(MakeCarRate == 3)
		CarPos.z = CarPos.z - UnityEngine.Random.Range(70.0f,75.0f);
		else
		if(MakeCarRate == 4)
		CarPos.z = CarPos.z - UnityEngine.Random.Range(66.0f,71.0f);
		else
		if(MakeCarRate == 5)
		CarPos.z = CarPos.z - UnityEngine.Random.Range(64.0f,69.0f);
		else
		if(MakeCarRate == 6)
		CarPos.z = CarPos.z - UnityEngine.Random.Range(62.0f,67.0f);
		else
		if(MakeCarRate == 7)
		CarPos.z = CarPos.z - UnityEngine.Random.Range(60.0f,65.0f);
		else
		if(MakeCarRate == 8)
		CarPos.z = CarPos.z - UnityEngine.Random.Range(58.0f,63.0f);
		else
		if(MakeCarRate == 9)
		CarPos.z = CarPos.z - UnityEngine.Random.Range(56.0f,61.0f);
		else
		if(MakeCarRate == 10)
		CarPos.z = CarPos.z - UnityEngine.Random.Range(54.0f,59.0f);
		else
		if(MakeCarRate == 11)
		CarPos.z = CarPos.z - UnityEngine.Random.Range(52.0f,57.0f);
		else
		CarPos.z = CarPos.z - UnityEngine.Random.Range(50.0f,55.0f);
		
		// 0 to 9, so each side has an even chance.
		randx = UnityEngine.Random.Range(0,10) ;
		if(randx < 5)
		CarPos.x = -2.5f ;
		else
		CarPos.x = 2.5f ;

		// ObstacleLeft is spawned for both sides; the x value alone picks the lane.
		Instantiate(ObstacleLeft,CarPos,ObstacleLeft.transform.rotation) ;
	}

	/// <summary>
	/// Compares only the z distance to the bike; the first object with the largest distance wins,
	/// and an object at the bike's exact z is never chosen.
	/// </summary>
	public virtual GameObject FindFarthest (){
			var allResults1 = GameObject.FindGameObjectsWithTag("Obstacle");
			var farthestDist1 = 0.0f;
			GameObject farthest = null;
			foreach (GameObject go in allResults1)
			{
				float planeDist1 = Mathf.Abs(go.transform.position.z - myTransform.position.z) ;
				float distSqr1 = planeDist1;
		    
				if (distSqr1 > farthestDist1)
				{
					farthest = go;
					farthestDist1 = distSqr1;
				}
			}
			return farthest;
	}
	
	public virtual IEnumerator OnCollisionEnter ( Collision collision  )	//	Crash on obstacles, smash enemies
	{
		if(collision.gameObject != null){
		// Hitting a barrier or death zone ends the run through Detonate, which ignores repeat
		// calls.
		if(collision.gameObject.tag == "DeathCollider" || collision.gameObject.tag == "Obstacle")
		{
		StartCoroutine(Detonate()) ;
		}
		else
		if(collision.gameObject.tag == "BadGuy")
		{
		// Ramming the chasing car: it is told it is smashed, and after a 0.1 s delay for the
		// sparks the chase ends.
		collision.gameObject.SendMessage("Smashed",SendMessageOptions.DontRequireReceiver);

		Sparkles01.Emit();
		Sparkles02.Emit();
	    yield return new WaitForSeconds(0.1f);

		collisionsmoke.Emit() ;
		collisionglass.Emit() ;
		chasing = false;
		
	     sirensnd.GetComponent<AudioSource>().Stop();
	     if(!smashed)
	     {
			helianimation.wrapMode = WrapMode.Loop ;
			helianimation["BikeDrive"].speed = 5f ;
			helianimation.Play("BikeDrive");
	     
		    trick1button.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);
		    trick2button.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);
		    trick3button.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);
		
			// Cruise speed after a chase is 20 above each bike's start speed, from -70 for mycars
			// 0 to -110 for 4; Update's turbo-off step then adds 5, leaving -65 for mycars 0.
			if(mycars == 0)
			GetComponent<Rigidbody>().velocity = new Vector3 (0, 0, -70);
			else
			if(mycars == 1)
			GetComponent<Rigidbody>().velocity = new Vector3 (0, 0, -80);
			else
			if(mycars == 2)
			GetComponent<Rigidbody>().velocity = new Vector3 (0, 0, -90);
			else
			if(mycars == 3)
			GetComponent<Rigidbody>().velocity = new Vector3 (0, 0, -100);
			else
			if(mycars == 4)
			GetComponent<Rigidbody>().velocity = new Vector3 (0, 0, -110);
	     }
        // Started even after a crash; NextCar then skips the spawn.
        StartCoroutine(NextCar()) ;

		}
		
		}

	}
	
	/// <summary>
	/// Adds to both the saved balance and this run's earnings.
	/// </summary>
	public virtual void AddCash ( int val  )
	{
		Cash += val ;
		CashEarned += val ;
	}
	
	/// <summary>
	/// Counts damaged cars for the end tally, the bonus and the star rating.
	/// </summary>
	public virtual void CarDamaged ()
	{
		carsleft++ ;
	}
	
	//	Show points earned for smashing ahead of the bike and add them to the cash
	public virtual void HitCar ( int gotpoints  )
	{
		newpos = myTransform.position ;
		newpos.z = newpos.z - 40;
		var a = gotpoints ;
		Points3D.text = "Smashed $" + a ;
		// The text is set on the template before cloning, so the clone carries it; copying the
		// camera's rotation makes it face the view.
		Instantiate(Points3D,newpos,camera1.transform.rotation);
		
		Cash = Cash + a ;
		CashEarned = CashEarned + a ;
	}
	
	//	Show points earned for a trick ahead of the bike and add them to the cash
	public virtual void MadeWhellie ( int gotpoints  )
	{
		newpos = myTransform.position ;
		newpos.z = newpos.z - 40;
		var a = gotpoints ;
		Points3D.text = "Whellie $" + a ;
		Instantiate(Points3D,newpos,camera1.transform.rotation);
		
		Cash = Cash + a ;
		CashEarned = CashEarned + a ;
	}
	
	/// <summary>
	/// Trigger contacts: coins, the invisibility pickup, glass, the finish line and, during a
	/// chase, the chasing car.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter ( Collider other  )
	{
	    if(other.gameObject != null)
	    {
 		if(other.gameObject.tag == "Coin")
	    {
		GetComponent<AudioSource>().volume = 1.0f;
		GetComponent<AudioSource>().pitch = 1f ;
		GetComponent<AudioSource>().PlayOneShot(CoinSound);
		// Each coin pays CoinsValue, the upgrade value read in Start, and is destroyed so it
		// cannot pay twice.
		Cash += CoinsValue ;
		CashEarned += CoinsValue ;
		Destroy(other.gameObject) ;
		
		newpos = myTransform.position ;
		newpos.z = newpos.z - 40;
		Points3D.text = "Cash $" + CoinsValue ;
		Instantiate(Points3D,newpos,camera1.transform.rotation);
	    }
	    else
	    if(other.gameObject.tag == "PickUpInvisible")
	    {
		GetComponent<AudioSource>().volume = 1.0f;
		GetComponent<AudioSource>().pitch = 1f ;
		GetComponent<AudioSource>().PlayOneShot(PickUpSound);
		Destroy(other.gameObject) ;
		
		newpos = myTransform.position ;
		newpos.z = newpos.z - 40;
		Points3D.text = "Invisible";
		Instantiate(Points3D,newpos,camera1.transform.rotation);
		carbody.material.shader = shader2;
		carbody.material.mainTexture = MyMaterial[13] ;
		InvisibleGUI.enabled = true;
		// As a trigger the bike no longer raises OnCollisionEnter, so obstacles cannot crash it;
		// contacts arrive in this method instead.
		GetComponent<Collider>().isTrigger = true ;
		// The window lasts InvisibleDuration seconds: a steady part of InvisibleDuration minus 6,
		// then twelve 0.5 s waits blinking the icon. With the default 10 that is 4 s steady and 6
		// s blinking.
		yield return new WaitForSeconds(InvisibleDuration-6);
		InvisibleGUI.enabled = false;
		yield return new WaitForSeconds(0.5f);
		InvisibleGUI.enabled = true;
		yield return new WaitForSeconds(0.5f);
		InvisibleGUI.enabled = false;
		yield return new WaitForSeconds(0.5f);
		InvisibleGUI.enabled = true;
		yield return new WaitForSeconds(0.5f);
		InvisibleGUI.enabled = false;
		yield return new WaitForSeconds(0.5f);
		InvisibleGUI.enabled = true;
		yield return new WaitForSeconds(0.5f);
		InvisibleGUI.enabled = false;
		yield return new WaitForSeconds(0.5f);
		InvisibleGUI.enabled = true;
		yield return new WaitForSeconds(0.5f);
		InvisibleGUI.enabled = false;
		yield return new WaitForSeconds(0.5f);
		InvisibleGUI.enabled = true;
		yield return new WaitForSeconds(0.5f);
		InvisibleGUI.enabled = false;
		yield return new WaitForSeconds(0.5f);
		InvisibleGUI.enabled = true;
		yield return new WaitForSeconds(0.5f);
		InvisibleGUI.enabled = false;
		// Solid collisions return, and the body gets back its opaque shader and chosen texture.
		GetComponent<Collider>().isTrigger = false ;
		carbody.material.shader = shader1;
		carbody.material.mainTexture = MyMaterial[mycars] ;

		}
		else
		if(other.gameObject.tag == "Glass")
		{
		other.gameObject.SendMessage("BreakGlass",SendMessageOptions.DontRequireReceiver) ;
		}
		else
		if(other.gameObject.tag == "Finish")
		{
		other.gameObject.SendMessage("EmitFireWorks",SendMessageOptions.DontRequireReceiver) ;
		// Reaching the finish ends the level through WinGame.
		WinGame() ;
		}
		else
		if(chasing && other.gameObject.tag == "BadGuy")
		{
		// Same as the collision path for the chasing car, but the speed is not reset here.
		other.gameObject.SendMessage("Smashed",SendMessageOptions.DontRequireReceiver);

		Sparkles01.Emit();
		Sparkles02.Emit();
	    yield return new WaitForSeconds(0.1f);

		collisionsmoke.Emit() ;
		collisionglass.Emit() ;
		chasing = false;
		
	     sirensnd.GetComponent<AudioSource>().Stop();
	     if(!smashed)
	     {
			helianimation.wrapMode = WrapMode.Loop ;
			helianimation["BikeDrive"].speed = 5f ;
			helianimation.Play("BikeDrive");
		    trick1button.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);
		    trick2button.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);
		    trick3button.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);

	     }
        StartCoroutine(NextCar()) ;
		}
        }
    }

	/// <summary>
	/// Runs its body once per run, guarded by smashed, and ends with the tally screen.
	/// </summary>
	public virtual IEnumerator Detonate ()
	{
		if(!smashed)
		{
		smashed = true ;
		helianimation.wrapMode = WrapMode.Once ;
		helianimation["BikeCrash"].speed = 1f ;
		helianimation.Play("BikeCrash") ;
		
		GetComponent<Collider>().isTrigger = false ;
		// Frees y and turns on gravity so the bike can fall, freezing x in its place.
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX|RigidbodyConstraints.FreezeRotation;
		GetComponent<Rigidbody>().useGravity = true ;
		camera1.gameObject.SendMessage("followdown",SendMessageOptions.DontRequireReceiver);
		trick1button.SendMessage("FadeOut",SendMessageOptions.DontRequireReceiver);
		trick2button.SendMessage("FadeOut",SendMessageOptions.DontRequireReceiver);
		trick3button.SendMessage("FadeOut",SendMessageOptions.DontRequireReceiver);
		
		GameObject BadGuy = GameObject.FindWithTag("BadGuy");
		if(BadGuy != null)
		BadGuy.SendMessage("StopAll",SendMessageOptions.DontRequireReceiver);
		
		
		// Buses are stopped only outside the first three scenes.
		if(Application.loadedLevelName != "Scene22" && Application.loadedLevelName != "Scene23" && Application.loadedLevelName != "Scene24")
		{
        GameObject[] ExistBus = GameObject.FindGameObjectsWithTag("Buses");
        foreach (GameObject impbus in ExistBus)
        {
        impbus.SendMessage("StopAll",SendMessageOptions.DontRequireReceiver);
        }
		}
		
		bluelight.SetActiveRecursively(false);
		redlight.SetActiveRecursively(false);
		sirensnd.GetComponent<AudioSource>().Stop();
		turbo1.enabled = false;
		turbo2.enabled = false;
			
		GetComponent<AudioSource>().Stop() ;
		
		GetComponent<AudioSource>().PlayOneShot(carexplode);
		camera1.GetComponent<AudioSource>().Stop();
		


		GetComponent<AudioSource>().volume = 1.0f;
		GetComponent<AudioSource>().pitch = 1f ;
		
		// The burning loop starts 0.5 s after the explosion; the tally then appears one line every
		// 0.5 s, each with a counter sound.
		yield return new WaitForSeconds(0.5f);
		GetComponent<AudioSource>().loop = true ;
		GetComponent<AudioSource>().clip = carburning ;
		if(GetComponent<AudioSource>().isPlaying == false)
		GetComponent<AudioSource>().Play() ;
		var firepos = BikeMount.position ;
		GameObject clone = Instantiate(carfire, firepos, myTransform.rotation) as GameObject ;
		clone.transform.parent = BikeMount;
		
		GetComponent<AudioSource>().PlayOneShot(FinishFireWorksSND) ;
		
		yield return new WaitForSeconds(1f);
		GetComponent<AudioSource>().PlayOneShot(scorecount) ;
		
		finishlinestats.enabled = true ;
		
		yield return new WaitForSeconds(0.5f);
		
		
		GetComponent<AudioSource>().PlayOneShot(scorecount) ;
		
		carsdestroyed.text = "" + carsleft ;
		
		carsdestroyed.enabled = true ;
		
		yield return new WaitForSeconds(0.5f);
		GetComponent<AudioSource>().PlayOneShot(scorecount) ;
		
		cashearned.text = "$" + CashEarned ;
		
		cashearned.enabled = true ;
		
		yield return new WaitForSeconds(0.5f);
		
		GetComponent<AudioSource>().PlayOneShot(scorecount) ;
		
		totaltime.text = "" + minutes + ":" + secondsconverted ;
		
		totaltime.enabled = true ;
		
		yield return new WaitForSeconds(0.5f);

		
		GetComponent<AudioSource>().PlayOneShot(scorecount) ;
		
		// Bonus is damaged cars times trip, rounded: 4 cars over 123.5 gives 494. It is added to
		// Cash but not to the cash-earned line shown above.
		bonus.text = "$" + Mathf.RoundToInt(carsleft*trip) ;
		
		bonus.enabled = true ;
		Cash += Mathf.RoundToInt(carsleft*trip) ;
		
		// Saves the balance including the bonus.
		PlayerPrefs.SetInt("MyCash",Cash) ;
		
		helianimation.Stop();
		
		camera1.gameObject.SendMessage("rotate",SendMessageOptions.DontRequireReceiver) ;
		// Disabling the component stops Update and FixedUpdate; coroutines that are already
		// running keep going.
		this.enabled = false ;
		}
	}

	//	Show the end of level message and rate the run by the cars damaged
	public virtual void WinGame ()
	{
		endrace() ;
		// The unlock message uses one texture for most scenes and another for the names in this
		// list; the stars-only message uses a third.
		if(ShowUnlockLevelMessage)
		{
		ShowUnlockLevelMessage = false ;
		if(Application.loadedLevelName != "Scene03" && Application.loadedLevelName != "Scene06"  && Application.loadedLevelName != "Scene09"  && Application.loadedLevelName != "Scene012"  && Application.loadedLevelName != "Scene015"  && Application.loadedLevelName != "Scene018" && Application.loadedLevelName != "Scene021" && Application.loadedLevelName != "Scene024" && Application.loadedLevelName != "Scene027" && Application.loadedLevelName != "Scene030")
		firsttime.texture = MyMaterial[14] ;
		else
		firsttime.texture = MyMaterial[15] ;
		
		}
		else
		if(ShowStarsOnly)
		{
		ShowStarsOnly = false ;
		firsttime.texture = MyMaterial[16] ;
		}

		firsttime.enabled = true; 
		
		// Integer division happens before the float store: 15 of 16 cars gives 1500 / 16 = 93, one
		// star; 47 of 50 gives 94, two; all cars gives 100, three.
		myvalue = carsleft*100/cars;

		if(myvalue == 100f)
		myvalueconverted = 3;
		else
		if(myvalue >= 94f)
		myvalueconverted = 2;
		else
		myvalueconverted = 1;
		
		camera1.SendMessage("TotalDamage",myvalueconverted , SendMessageOptions.DontRequireReceiver);
		PlayerPrefs.SetInt("MyCash",Cash) ;
		// Time stops here; tapping the overlay in Update sets timeScale back to 1.
		Time.timeScale = 0f;
	}

	/// <summary>
	/// Waits 0.5 s in scaled time, restores normal time and loads the Menu scene.
	/// </summary>
	public virtual IEnumerator loadmenu ()
	{
		yield return new WaitForSeconds(0.5f);
		Time.timeScale = 1.0f;
		Application.LoadLevel("Menu") ;
	}
	
	public virtual IEnumerator loadrestart ()
	{
		// timeScale is restored before the wait, which runs in scaled time, and it persists
		// across scenes.
		Time.timeScale = 1.0f;
		yield return new WaitForSeconds(0.5f);
		// Reloading the scene runs Awake and Start again, which reload Cash from MyCash, so cash
		// collected since the last save is dropped.
		Application.LoadLevel(Application.loadedLevel) ;
	}

	
	
}

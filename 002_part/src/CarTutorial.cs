/*
 * Runs a self-driving car for a swipe tutorial: the car is pushed along negative z at full
 * throttle, and GoRight, GoLeft, GoUp and GoDown switch lanes, hop or shrink the car once a
 * tutorial trigger arms each one. Awake resets global time and audio state, Start reads upgrade
 * levels from PlayerPrefs and builds a WheelCollider at each wheel graphic, and WaitForASecond
 * releases the car one second later. FixedUpdate then applies custom physics (HandlePhysics with
 * CalcEngine on the ground, CalcEngine alone in the air), updates wheel graphics, sets engine
 * sound and eases x toward the lane named in LeftOrRight. Paused, smashed, the CanSwipe flags and
 * LeftOrRight are shared by the trigger handler, the swipe methods and the physics loop.
 * OnTriggerEnter handles tutorial checkpoints, coins and timed pickups, and Detonate ends a run
 * with a staged score display that saves Cash.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using Object = UnityEngine.Object;
using MonoBehaviour = UnityEngine.MonoBehaviour;
using Application = UnityEngine.Application;


/// <summary>
/// The RequireComponent attributes guarantee the Rigidbody and AudioSource that nearly every method
/// fetches with GetComponent and uses without a null check.
/// </summary>
[Serializable]
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(AudioSource))]
public class CarTutorial : MonoBehaviour{
	public AudioClip carskid;
	public AudioClip carengine;
	public AudioClip crashsmall;
	public AudioClip crashbig;
	
	private float countup;
	private float countdown;
	private bool braking = false;
	private float fireRate = 3.0f;
	private float nextFire = 0.0f;
	/// <summary>
	/// Throttle for the flame particles in Update: while the car is airborne, accelerationfire
	/// emits at most once every 0.1 seconds, with nextFire1 holding the earliest time of the next
	/// burst.
	/// </summary>
	private float fireRate1 = 0.1f;
	private float nextFire1 = 0.0f;
	/// <summary>
	/// The argument is unboxed through the Boo runtime, so it must hold a boolean; when false,
	/// Update skips its whole body (clock, speed display, distance, fall check), though FixedUpdate
	/// keeps running.
	/// </summary>
	public virtual void SetEnableUserInput(object enableInput ) { queryUserInput = RuntimeServices.UnboxBoolean( enableInput ); }

	//Custom handling - makes the car easier to drive by assisting with turning and drfting etc
	public float maxCornerAccel = 10f;					//Max deceleration from sideways movement (turning and drifting)
	public float maxBrakeAccel = 10f;					//Max deceleration from braking
	public float cogY;									//Centre of gravity height - keep this just below the vehicle to make it more stable

	//Engine and transmission
	public int minRPM = 700;							//Minimum engine RPM
	public int maxRPM = 6000;							//Maximum engine RPM
	public int maxTorque = 400;							//Maximum torque (Newton-metres) available from the engine
	public int shiftDownRPM = 2500;						//RPM to change down a gear
	public int shiftUpRPM = 5500;						//RPM to change up a gear
	/// <summary>
	/// gear indexes this array directly, so index 0 is used when HandlePhysics drops into reverse
	/// and AutomaticTransmission never goes past the last index (4 here).
	/// </summary>
	public float[] gearRatios = new float[]{-2.66f, 2.66f, 1.78f, 1.30f, 1.0f};	//Gear ratios - use at least three forward gears and one reverse gear (first entry)
	public float finalDriveRatio = 3.4f;				//Final drive gear ratio

	public float handlingTendency = 0.7f;				//Higher values will give tighter turns and more sideways drift at speed

	//Wheel graphics
	public Transform wheelFR;							//Graphic for front right wheel
	public Transform wheelFL;							//Graphic for front left wheel
	public Transform wheelBR;							//Graphic for back right wheel
	public Transform wheelBL;							//Graphic for back left wheel

	//Wheel collider setup
	public float suspensionDistance = 0.3f;			//Maximum extension distance of wheel suspension, metres
	public int springs = 1000;							//Suspension spring force
	public int dampers = 200;							//Suspension damper force
	public float wheelRadius = 0.6f;					//Use the same radius for all wheels

	//Other
	public Transform groundDustEffect;
	private bool queryUserInput = true;					//Use this to put the car in "park" (for example, when the game is paused)
	private float engineRPM;
	private float steerVelo;							//Player input handling variables
	private float brake;
	private float handbrake;
	private float steer;
	private float motor;
	private float skidTime;								//Timer for spawning the ground dust effect
	private bool onGround;								//Is the car on the ground?
	private float cornerSlip;							//Slip when cornering (0 = no slip; 1 = lots of slip
	private float driveSlip;							//Slip from acceleration and braking (0 = no slip; 1 = lots of slip)
	private float wheelRPM;								//Speed of wheel rotation in the car
	/// <summary>
	/// Index into gearRatios; 0 means reverse, and AutomaticTransmission only shifts while this is
	/// above 0.
	/// </summary>
	private int gear = 1;
	private WheelDataTutorial[] wheels;							//Array that stores each wheel
	private float wheelY;                               //Starting y position of wheel graphics (adjusted for centre of mass height)
	/// <summary>
	/// Set by HandlePhysics to the sign of the forward speed (+1 or -1, and +1 at exactly zero);
	/// UpdateWheels uses it to spin the wheel graphics the right way.
	/// </summary>
	private float rev;    
	private float resetTimer;
	private float resetTime = 5.0f;
	private float slip;
	private int myspeed;
	public GUIText myspeedgui;
	private bool bought;
	private bool skidding;
	/// <summary>
	/// Clock state driven by Update: seconds counts within the current minute and is used to bump
	/// minutes, while secondsconverted is the value shown.
	/// </summary>
	private int seconds;
	private int secondsconverted;
	private int minutes;
	private int hours;
	public GUIText curtime;
	private int cars;
	[NonSerialized]
	public static int carsleft;
	public GUIText mySpeedGUI;
	private float distanceTravelled;
	
	private Vector3 lastPosition;
	
	public AudioClip carexplode;
	public AudioClip carburning;
	public GameObject carfire;
	public GameObject camera1;
	
	public Renderer carbody;
	public Renderer carwheel01;
	public Renderer carwheel02;
	public Renderer carwheel03;
	public Renderer carwheel04;
	
	public GameObject WheelSize01;
	public GameObject WheelSize02;
	public GameObject WheelSize03;
	public GameObject WheelSize04;
	
	public GameObject carsparks;
	public AudioClip carscratch;
	
	public ParticleEmitter accelerationfire;
	public AudioClip accelerationexplode;
	[NonSerialized]
	public static int Cash;
	
	public ParticleEmitter Sparkles01;
	public ParticleEmitter Sparkles02;
	
	private float steercamera;
	
	private bool flying;
	
	private int mycars;
	public Texture[] MyMaterial;
	
	public AudioClip click;
	

	public GameObject TutorialWindow;
	public GUIText TutorialMessage;
	
	
	public GUIText totaldistance;
	public GUIText cashearned;
	public GUIText totaltime;
	public GUIText bonus;

	/// <summary>
	/// Cash gained in this run only, shown on the result panel by Detonate.
	/// </summary>
	private int CashEarned;

	public AudioClip FinishFireWorksSND;
	public AudioClip scorecount;
	/// <summary>
	/// Time origin for the run clock; WaitForASecond resets it when the car is released so the
	/// held-still first second is not counted.
	/// </summary>
	private float curseconds;
	
	private bool flue = false;
	
	public GameObject TutorialEndWindow;
		
	// ------------ Magnite
	
	public AudioClip CoinSound;
	private float distanceToGround;
	
	private float myvalue;
	private int myvalueconverted;
	
	private GameObject[] CurCar;
	private int whichcar;
	private int nextcar;
	
	private bool chasing = false;
	
	private string sirencolor = "Blue";
	private Vector3 v;
	/// <summary>
	/// Lane state, one of "Left", "Middle" or "Right"; FixedUpdate eases x toward leftposition
	/// (+9), 0 or rightposition (-9), so "Left" is positive x.
	/// </summary>
	private string LeftOrRight;
	private int randx;
	private bool smashed;
	
	public Renderer turbo1;
	public Renderer turbo2;
	
	private bool addpush = true;
	
	private float leftposition;
	private float rightposition;
	/// <summary>
	/// Distance rounded to one decimal: distanceTravelled 1234 gives 12.34, times 10 is 123.4,
	/// rounded to 123, divided by 10 is 12.3.
	/// </summary>
	private float trip;
	
	public CapsuleCollider mycollider;
	
	private bool ShowedUnlockMessage;
	
	public GameObject FireWorks;
	
	
	// ------------- Coins -----------
	
	public GameObject Coins;
	public float CoinsHowOften = 15;
	private int CoinsSideCount;
	private Vector3 CoinsPos;
	private Vector3 newpos;
	
	// ------------- PoliceChatter ------------
	
	public AudioClip[] policechatter;
	private int whichchatter;
	private bool chatter;
	
	// --------------- Cache the transform -----------
	
	private Transform myTransform;
	
	public AudioClip PickUpSound;
	
	private bool MagnitizeMe = false;
	
	public int YieldDuration;
	
	public float PickUpMagnitizeHowOften = 40;
	public float PickUpInvisibleHowOften = 70;
	
	public GameObject PickUpMagnitize;
	public GameObject PickUpInvisible;
	
	private RaycastHit hit;
	private Vector3 myypos;
	
	public GameObject YieldGUI;
	public GameObject InvisibleGUI;
	public int InvisibleDuration;
	private Shader shader1;
	private Shader shader2;

	private bool CurrentlyInvisible;
	
	private bool MadeFinishLine = false;	
	
	
	public int CoinsValue;
	
	private float changelanespeed;
	private int tripdistance;
	
	public GameObject[] AllCars;
	public GameObject CurCar2;
	
	
	private bool ShowUnlockLevelMessage = false;
	private GameObject clone;
	
	/// <summary>
	/// False until WaitForASecond sets it; until then FixedUpdate zeroes the velocity every physics
	/// step.
	/// </summary>
	private bool CarIsReady;
	
	public ParticleEmitter collisionsmoke;
	public ParticleEmitter collisionglass;
	
	/// <summary>
	/// Index into MyMaterial for the body texture; Awake sets it to CurrentCar - 1, which is 0.
	/// </summary>
	private int CarColor;
	private string WhichCar;
	
	private GameObject wheel00;
	
	private bool ShowStarsOnly = false;
	
	private bool finishlineshowed = false;
	

	
	private int CurrentCar;
	
	private Vector3 curpos;

	public Animation CoinAnim;
	
	public GUIText CoinsGUI;
	
	public GameObject CoinMagnite;
	
	private int randpos;

	private Material[] myMaterials;

	private bool goup;
	private float gouptimer;
	/// <summary>
	/// Set by the tutorial triggers and cleared by the swipe handlers; while true FixedUpdate skips
	/// driving and physics and holds the car at zero velocity.
	/// </summary>
	private bool Paused;
	
	/// <summary>
	/// Each flag is armed by one tutorial trigger and cleared by its swipe handler, so every
	/// gesture works once per prompt.
	/// </summary>
	private bool CanSwipeRight = false;		private bool CanSwipeLeft = false;		private bool CanSwipeUp = false;		private bool CanSwipeDown = false;	

	public string[] buttons;

	/// <summary>
	/// Locks the display to the two portrait orientations, so the device can flip upside down but
	/// never turn to landscape.
	/// </summary>
	public virtual void Awake (){
		Screen.orientation = ScreenOrientation.Portrait;
		
		// Only specify orientations you want used, Portrait is usefull for Flipping
		Screen.autorotateToLandscapeLeft = false;
		Screen.autorotateToLandscapeRight = false;
		Screen.autorotateToPortraitUpsideDown = true;
		Screen.autorotateToPortrait = true;
		
		turbo1.enabled = false;
		turbo2.enabled = false;
		

		bought = false;

		// Time.timeScale and AudioListener.pause are global and outlive a scene load, so they are
		// reset here because GoUp and Menu can leave audio paused.
		Time.timeScale = 1;
		AudioListener.pause = false;

		myTransform = transform;
		seconds = 0;
		secondsconverted = 0;
		minutes = 0;
		hours = 0;


		// With CurrentCar at 1, CarColor becomes 0 and Start skips its tag lookups, keeping the
		// wheel and renderer references set in the inspector.
		CurrentCar = 1;
		CarColor = CurrentCar - 1;
		
		WhichCar = "car00";
	}


	
	/// <summary>
	/// Runs as a coroutine; every step here must finish before the car works, because FixedUpdate
	/// and UpdateWheels index wheels and its colliders built below.
	/// </summary>
	public virtual IEnumerator  Start (){

		// Only for cars other than the first: waits for the end of the frame, then replaces the
		// wheel transforms and renderers with objects found by tag.
		if(CurrentCar!=1)
		{
			yield return new WaitForEndOfFrame();
			wheel00 = GameObject.FindWithTag("Player");
			
			wheelFR = ((Transform)GameObject.FindWithTag("WheelFRTR").GetComponent(typeof(Transform)));
			wheelFL = ((Transform)GameObject.FindWithTag("WheelFLTR").GetComponent(typeof(Transform)));
			wheelBR = ((Transform)GameObject.FindWithTag("WheelBRTR").GetComponent(typeof(Transform)));
			wheelBL = ((Transform)GameObject.FindWithTag("WheelBLTR").GetComponent(typeof(Transform)));
			
			carwheel01 = ((Renderer)GameObject.FindWithTag("WheelBLRN").GetComponent(typeof(Renderer)));
			carwheel02 = ((Renderer)GameObject.FindWithTag("WheelBRRN").GetComponent(typeof(Renderer)));
			carwheel03 = ((Renderer)GameObject.FindWithTag("WheelFLRN").GetComponent(typeof(Renderer)));
			carwheel04 = ((Renderer)GameObject.FindWithTag("WheelFRRN").GetComponent(typeof(Renderer)));
			carbody = ((Renderer)GameObject.FindWithTag("Body").GetComponent(typeof(Renderer)));
			
		}
		changelanespeed = 0.2f;
		

		
		// Each of these chains picks the highest saved level, checking key 05 down to 01, else a
		// default; if CashHow02 and CashHow04 both exist, CashHow04 wins. Defaults here are 60, 5,
		// 70, 10, 40 and 10.
		if(PlayerPrefs.HasKey("CashHow05")==true) CoinsHowOften = PlayerPrefs.GetInt("CashHow05"); else if(PlayerPrefs.HasKey("CashHow04")==true) CoinsHowOften = PlayerPrefs.GetInt("CashHow04");  else if(PlayerPrefs.HasKey("CashHow03")==true) CoinsHowOften = PlayerPrefs.GetInt("CashHow03");  else if(PlayerPrefs.HasKey("CashHow02")==true) CoinsHowOften = PlayerPrefs.GetInt("CashHow02");  else if(PlayerPrefs.HasKey("CashHow01")==true) CoinsHowOften = PlayerPrefs.GetInt("CashHow01");  else CoinsHowOften = 60;


		if(PlayerPrefs.HasKey("CashVal05")==true) CoinsValue = PlayerPrefs.GetInt("CashVal05"); else if(PlayerPrefs.HasKey("CashVal04")==true) CoinsValue = PlayerPrefs.GetInt("CashVal04");  else if(PlayerPrefs.HasKey("CashVal03")==true) CoinsValue = PlayerPrefs.GetInt("CashVal03");  else if(PlayerPrefs.HasKey("CashVal02")==true) CoinsValue = PlayerPrefs.GetInt("CashVal02");  else if(PlayerPrefs.HasKey("CashVal01")==true) CoinsValue = PlayerPrefs.GetInt("CashVal01");  else CoinsValue = 5;

		

		if(PlayerPrefs.HasKey("InvisibleHow05")==true) PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow05"); else if(PlayerPrefs.HasKey("InvisibleHow04")==true) PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow04");  else if(PlayerPrefs.HasKey("InvisibleHow03")==true) PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow03");  else if(PlayerPrefs.HasKey("InvisibleHow02")==true) PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow02");  else if(PlayerPrefs.HasKey("InvisibleHow01")==true) PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow01");  else PickUpInvisibleHowOften = 70;


		if(PlayerPrefs.HasKey("InvisibleDur05")==true) InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur05"); else if(PlayerPrefs.HasKey("InvisibleDur04")==true) InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur04");  else if(PlayerPrefs.HasKey("InvisibleDur03")==true) InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur03");  else if(PlayerPrefs.HasKey("InvisibleDur02")==true) InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur02");  else if(PlayerPrefs.HasKey("InvisibleDur01")==true) InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur01");  else InvisibleDuration = 10;


		if(PlayerPrefs.HasKey("MagniteHow05")==true) PickUpMagnitizeHowOften = PlayerPrefs.GetInt("MagniteHow05"); else if(PlayerPrefs.HasKey("MagniteHow04")==true) PickUpMagnitizeHowOften = PlayerPrefs.GetInt("MagniteHow04");  else if(PlayerPrefs.HasKey("MagniteHow03")==true) PickUpMagnitizeHowOften = PlayerPrefs.GetInt("MagniteHow03");  else if(PlayerPrefs.HasKey("MagniteHow02")==true) PickUpMagnitizeHowOften = PlayerPrefs.GetInt("MagniteHow02");  else if(PlayerPrefs.HasKey("MagniteHow01")==true) PickUpMagnitizeHowOften = PlayerPrefs.GetInt("MagniteHow01");  else PickUpMagnitizeHowOften = 40;


		if(PlayerPrefs.HasKey("MagniteDur05")==true) YieldDuration = PlayerPrefs.GetInt("MagniteDur05"); else if(PlayerPrefs.HasKey("MagniteDur04")==true) YieldDuration = PlayerPrefs.GetInt("MagniteDur04");  else if(PlayerPrefs.HasKey("MagniteDur03")==true) YieldDuration = PlayerPrefs.GetInt("MagniteDur03");  else if(PlayerPrefs.HasKey("MagniteDur02")==true) YieldDuration = PlayerPrefs.GetInt("MagniteDur02");  else if(PlayerPrefs.HasKey("MagniteDur01")==true) YieldDuration = PlayerPrefs.GetInt("MagniteDur01");  else YieldDuration = 10;
		
		// Update compares trip against this; once it is exceeded, ShowUnlockMessage is started a
		// single time because ShowedUnlockMessage is then cleared.
		tripdistance = 300;
		ShowedUnlockMessage = true;
		
		
		print("tripdistance is = " + tripdistance);
		
		
		// Lane targets for FixedUpdate, which also clamps x to the range -9 to 9.
		leftposition = 9.0f;
		rightposition= -9.0f;
		LeftOrRight = "Middle";

		YieldGUI.SetActive(false);
		InvisibleGUI.SetActive(false);
		
		// shader2 is put on the body during invisibility and shader1 is put back when it ends.
		shader1 = Shader.Find("Car Paint Reflective");
		shader2 = Shader.Find("Particles/Additive (Soft)");
		
		
		TutorialWindow.SetActive(false);
		TutorialEndWindow.SetActive(false);
		
		// MyMaterial needs an entry at CarColor, and the invisibility pickup also reads index 15,
		// so the array needs at least 16 textures.
		carbody.material.mainTexture = MyMaterial[CarColor];

		// --------- Coins -------
		
		if(PlayerPrefs.HasKey("Cash")==true) Cash = PlayerPrefs.GetInt("Cash"); else { Cash = 0; 	PlayerPrefs.SetInt("Cash" , Cash); }
		
		CoinsGUI.text = string.Empty + Cash;
		
		
		// Reset on every load because the field is static.
		carsleft = 0;

		
		// Store current car position
		lastPosition = myTransform.position;
		// Continuous emission is switched off; UpdateWheels fires dust bursts by hand when
		// skidding.
		groundDustEffect.GetComponent<ParticleEmitter>().emit = false;

		// Wheels are stored as front-left, front-right, back-left, back-right; only the front pair
		// steers (40 degrees), and all four are powered and handbraked, so every wheel's slip in
		// UpdateWheels includes driveSlip and the handbrake term.
		wheels = new WheelDataTutorial[4];
		for(int i = 0;i < 4;i++){
			wheels[i] = new WheelDataTutorial();
	
		}

		wheels[0].graphic = wheelFL;
		wheels[1].graphic = wheelFR;
		wheels[2].graphic = wheelBL;
		wheels[3].graphic = wheelBR;
		wheels[0].maxSteerAngle = 40;
		wheels[1].maxSteerAngle = 40;
		wheels[0].powered = true;
		wheels[1].powered = true;
		wheels[0].handbraked = true;
		wheels[1].handbraked = true;
		
		
		wheels[2].powered = true;
		wheels[3].powered = true;
		wheels[2].handbraked = true;
		wheels[3].handbraked = true;
		
		// Builds one WheelCollider per wheel as a child of the car, placed at the wheel graphic
		// and remembering the graphic's rest rotation for UpdateWheels.
		foreach(WheelDataTutorial wheel in wheels){
			if(wheel.graphic == null){
				Debug.Log("You need to assign all four wheels for the car script!");
			}
			if(!wheel.graphic.transform.IsChildOf(myTransform)){
				Debug.Log("Wheels need to be children of the Object with the car script");
			}
			wheel.originalRotation = wheel.graphic.localRotation;
			
			GameObject colliderObject = new GameObject("WheelCollider");
			colliderObject.transform.parent = myTransform;
			colliderObject.transform.position = wheel.graphic.position;
			wheel.coll = (colliderObject.AddComponent(typeof(WheelCollider)) as WheelCollider);
			// suspensionSpring is a struct property, so it is copied, changed and assigned back;
			// the second read picks up the new spring before the damper is set.
			JointSpring suspensionSpring = wheel.coll.suspensionSpring;
			suspensionSpring.spring = springs;
			wheel.coll.suspensionSpring = suspensionSpring;
			suspensionSpring = wheel.coll.suspensionSpring;
			suspensionSpring.damper = dampers;
			wheel.coll.suspensionSpring = suspensionSpring;
			WheelFrictionCurve forwardFriction = wheel.coll.forwardFriction;
			// With zero stiffness in both directions the colliders give no tyre grip, so
			// acceleration, braking and cornering come only from the forces HandlePhysics adds.
			forwardFriction.stiffness = 0;
			wheel.coll.forwardFriction = forwardFriction;
			WheelFrictionCurve sidewaysFriction = wheel.coll.sidewaysFriction;
			sidewaysFriction.stiffness = 0;
			wheel.coll.sidewaysFriction = sidewaysFriction;
			// These hard-coded values replace suspensionDistance and wheelRadius for the
			// colliders; GoDown shrinks the radius and restores exactly 1.7, so both places must
			// agree. CalcEngine still uses wheelRadius (0.6) for torque.
			wheel.coll.suspensionDistance = 0.4f;
			wheel.coll.radius = 1.7f;
			wheel.coll.mass = 2f;
			// These assignments override the inspector values for mass and the engine and shift
			// fields, the same on every pass of the loop.
			GetComponent<Rigidbody>().mass = 10000f;
			maxTorque = 6600;
			minRPM =	1400;
			maxRPM =	6400;
			shiftDownRPM =	1900;
			shiftUpRPM =	5900;
			changelanespeed =  0.21f;

		}

		print("CurrentCar = " + CurrentCar);
		// Rest height of the front-left graphic, used by HandlePhysics as the height where driving
		// forces are applied.
		wheelY = wheels[0].graphic.localPosition.y;
		// centerOfMass is a struct, so it is copied, its height set to cogY and written back.
		Vector3 centerOfMass = GetComponent<Rigidbody>().centerOfMass;
		centerOfMass.y = cogY;
		GetComponent<Rigidbody>().centerOfMass = centerOfMass;
		
		gear = 1;

		// Releases the car after one second; until then FixedUpdate keeps it still.
		StartCoroutine(WaitForASecond());

		curseconds = Time.time;
		
		// Initial kick of 40 along negative z, the direction the car travels; each swipe adds
		// another 40.
		Vector3 startVelocity = GetComponent<Rigidbody>().velocity;
		startVelocity.z -= 40;
		GetComponent<Rigidbody>().velocity = startVelocity;
		
		
		
	}

	
	// Update is called once per frame
	public virtual void  Update (){

	
		if(queryUserInput)
		{
			// seconds is time since the current minute began; when it reaches 60, minutes goes up
			// and the next frame's value falls back below 60. At 75.4 seconds with minutes 1, both
			// seconds and secondsconverted are 15.
			seconds = (int)(Time.time-curseconds-(60*minutes));
			
			secondsconverted = (int)((Time.time-curseconds) % 60);
			
			if(seconds>=60) minutes ++;
			if(minutes>=60)
			{
				minutes = 0;
				hours ++;
			}
			
			// No zero padding: 65 seconds shows as 1:5.
			curtime.text = minutes + ":" + secondsconverted ;
			
			// Speed in units per second scaled by 2.237 and truncated; 20 gives 44.
			myspeed = (int)(GetComponent<Rigidbody>().velocity.magnitude * 2.237f);
			myspeedgui.text = string.Empty + myspeed + "/kmh";

			// Falling below y = -5 ends the run; the smashed check stops a new coroutine being
			// started each frame.
			if(myTransform.position.y<-5 && !smashed) StartCoroutine(Detonate());


			
			// Adding distance travelled
			distanceTravelled += (myTransform.position - lastPosition).magnitude;
			lastPosition = myTransform.position;
			
			
			trip = Mathf.Round((distanceTravelled/100)*10)/10;
			if(trip>tripdistance)
			{
				if(ShowedUnlockMessage)
				{
					StartCoroutine(ShowUnlockMessage());
					ShowedUnlockMessage = false;
				}
			}
			mySpeedGUI.text = string.Empty + trip + "km";

			if(flying)
			{
				if(Time.time>nextFire1)
				{
					nextFire1 = Time.time + fireRate1;

					accelerationfire.Emit();
				}
			}
			
			if(steer>1) steer = 1;
			if(steer<-1) steer = -1;
			
			// The car drives itself: full throttle, no steering, no braking; sideways movement
			// comes only from the lane easing in FixedUpdate, which makes the clamp above moot.
			if(!smashed && !Paused)
			{
				motor = 1;
				steer = 0;
				brake = 0;
			}
		}

	}
	
	
	


	
	/// <summary>
	/// Needs the car grounded, not smashed, and CanSwipeRight armed by the Tutorial01 trigger; it
	/// consumes the flag, unpauses, adds 40 of speed along negative z and hides the prompt.
	/// </summary>
	public virtual void  GoRight (){

		if(onGround && !smashed && CanSwipeRight)
		{		
			CanSwipeRight = false;
			
			Paused = false;
			
			GetComponent<AudioSource>().Play();
			Vector3 velocity = GetComponent<Rigidbody>().velocity;
			velocity.z -= 40;
			GetComponent<Rigidbody>().velocity = velocity;

			TutorialWindow.SetActive(false);

			
			// Middle moves to Right and Left moves to Middle; already in Right, the lane stays and
			// z velocity gains 5, so that swipe adds a net 35 instead of 40.
			if(LeftOrRight=="Middle") LeftOrRight = "Right"; else if(LeftOrRight=="Left") LeftOrRight = "Middle";
			else
			{
				velocity = GetComponent<Rigidbody>().velocity;
				velocity.z += 5;
				GetComponent<Rigidbody>().velocity = velocity;
			}
			
			// SendMessage without DontRequireReceiver, so camera1 needs a RotateLeft receiver or
			// Unity logs an error.
			camera1.SendMessage("RotateLeft");
			
			
			accelerationfire.Emit();
			GetComponent<AudioSource>().pitch = 1;
			GetComponent<AudioSource>().volume = 1;
			GetComponent<AudioSource>().PlayOneShot(accelerationexplode);
		}
	}
	/// <summary>
	/// Mirror of GoRight, armed by the Tutorial02 trigger: Middle moves to Left, Right to Middle,
	/// and in Left it only softens the push by 5.
	/// </summary>
	public virtual void GoLeft (){


		if(onGround && !smashed && CanSwipeLeft){	
			
			CanSwipeLeft = false;
			
			Paused = false;
			
			GetComponent<AudioSource>().Play();
			Vector3 velocity = GetComponent<Rigidbody>().velocity;
			velocity.z -= 40;
			GetComponent<Rigidbody>().velocity = velocity;
			
			TutorialWindow.SetActive(false);

			if(LeftOrRight=="Middle") LeftOrRight = "Left"; else if(LeftOrRight=="Right") LeftOrRight = "Middle";
			else
			{
				velocity = GetComponent<Rigidbody>().velocity;
				velocity.z += 5;
				GetComponent<Rigidbody>().velocity = velocity;
			}
			
			camera1.SendMessage("RotateRight");
			
			accelerationfire.Emit();
			GetComponent<AudioSource>().pitch = 1;
			GetComponent<AudioSource>().volume = 1;
			GetComponent<AudioSource>().PlayOneShot(accelerationexplode);
		}

	}
	
	
	
	/// <summary>
	/// Returns an IEnumerator, so its body runs only when started as a coroutine; the goup check
	/// keeps a second hop from starting while one is active.
	/// </summary>
	public virtual IEnumerator GoUp (){
		
		if(!goup && onGround && !smashed && CanSwipeUp){
			
			CanSwipeUp = false;
			
			Paused = false;

			GetComponent<AudioSource>().Play();
			
			Vector3 velocity = GetComponent<Rigidbody>().velocity;
			velocity.z -= 40;
			GetComponent<Rigidbody>().velocity = velocity;
			
			TutorialWindow.SetActive(false);
			
			// FixedUpdate holds y velocity at 3 while gouptimer is ahead of the clock, giving a
			// half-second rise, then clears goup.
			gouptimer = Time.time+0.5f;
			goup = true;

			
			accelerationfire.Emit();
			GetComponent<AudioSource>().pitch = 1;
			GetComponent<AudioSource>().volume = 1;

			GetComponent<AudioSource>().PlayOneShot(accelerationexplode);

			yield return new WaitForSeconds(2);
			
			// This swipe ends the tutorial: two seconds after the hop, audio and the car are
			// paused, the end window shows, and three seconds later Scene01 loads.
			AudioListener.pause = true;
			Paused = true;
			
			TutorialEndWindow.SetActive(true);
			
			yield return new WaitForSeconds(3);
			
			Application.LoadLevel("Scene01");

		}
		
	}
	
	/// <summary>
	/// Armed by the Tutorial03 trigger: for 1.5 seconds the wheel colliders drop to 0.85, the wheel
	/// graphics and the capsule collider shrink, then all are set back.
	/// </summary>
	public virtual IEnumerator  GoDown (){
		
		if(onGround && !smashed && CanSwipeDown)
		{
			CanSwipeDown = false;
			
			Paused = false;
			
			GetComponent<AudioSource>().Play();
			Vector3 velocity = GetComponent<Rigidbody>().velocity;
			velocity.z -= 40;
			GetComponent<Rigidbody>().velocity = velocity;
			TutorialWindow.SetActive(false);
			for(int a = 0;a < wheels.Length;a++)
			{
				wheels[a].coll.radius = 0.85f;
			}
			wheelFR.localScale = wheelFR.localScale /2;
			wheelFL.localScale = wheelFL.localScale /2;
			wheelBR.localScale = wheelBR.localScale /2;
			wheelBL.localScale = wheelBL.localScale /2;
			mycollider.radius = 0.5f;
			yield return new WaitForSeconds(1.5f);
			
			// The restore values are hard-coded, so they must match the 1.7 wheel radius set in
			// Start and the capsule radius set in the scene.
			mycollider.radius = 2.5f;
			for(int b = 0;b < wheels.Length;b++)
			{
				wheels[b].coll.radius = 1.7f;
			}
			
			wheelFR.localScale = wheelFR.localScale * 2;
			wheelFL.localScale = wheelFL.localScale * 2;
			wheelBR.localScale = wheelBR.localScale * 2;
			wheelBL.localScale = wheelBL.localScale * 2;
		}
		
	}
	

	
	/// <summary>
	/// Plays the click and pauses all audio; no scene is loaded here.
	/// </summary>
	public virtual void Menu (){
		GetComponent<AudioSource>().PlayOneShot(click);
		
		AudioListener.pause = true;
	}
	
	public virtual void Restart (){
		// The engine loop is stopped before the click, so the click is not cut off; loadrestart
		// reloads the current scene half a second later.
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().PlayOneShot(click);
		StartCoroutine(loadrestart());
	}

	/// <summary>
	/// Started from Update once trip passes tripdistance: shows the end window for five seconds,
	/// then loads Scene01.
	/// </summary>
	public virtual IEnumerator ShowUnlockMessage (){

		TutorialEndWindow.SetActive(true);
		
		yield return new WaitForSeconds(5);
		
		Application.LoadLevel("Scene01");
		
	}
	

	// Get info and apply it to the car up in the chunk meter
	// Handle physics here.
	public virtual void  FixedUpdate (){
		
		// Jump window set by GoUp: y velocity is forced to 3 each step; the small upward force
		// hardly matters against a mass of 10000.
		if(gouptimer>Time.time)
		{
			GetComponent<Rigidbody>().AddForce(Vector3.up * 3);
			GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x,3,GetComponent<Rigidbody>().velocity.z);	
		}
		else
		{
			goup = false;
		}
		
		Vector3 position;
			
		// After Detonate the car is held in its lane centre (Right at -9, Left at 9, Middle at 0)
		// with the motor off and full brake.
		if(smashed)
		{

			motor = 0;
			brake = 1;
			if(LeftOrRight=="Right")
			{
				position = myTransform.position;
				position.x = -9;
				myTransform.position = position;
			}
			else if(LeftOrRight=="Left")
			{
				position = myTransform.position;
				position.x = 9;
				myTransform.position = position;
			}			
			else if(LeftOrRight=="Middle")
			{
				position = myTransform.position;
				position.x = 0;
				myTransform.position = position;
			}
		}
		else if(!Paused)
		{
			// Normal driving: full throttle, x clamped to the lanes, and rotation reset each step
			// before HandlePhysics adds its yaw, so the car cannot build up a turn or roll.
			motor = 1;
			steer = 0;
			brake = 0;
			
			if(myTransform.position.x<-9)
			{
				position = myTransform.position;
				position.x = -9;
				myTransform.position = position;
			}
			else if(myTransform.position.x>9)
			{
				position = myTransform.position;
				position.x = 9;
				myTransform.position = position;
			}
	
			myTransform.rotation = Quaternion.identity;					
		}
		
		// Calc how much torque should be applied to the wheels and get ground checks and slip for steering help
		
		if(onGround && !Paused) HandlePhysics();else if(!Paused) CalcEngine();

		// Update wheel graphics
		if(CarIsReady && !Paused)
		{
			UpdateWheels();
			if(GetComponent<Rigidbody>().velocity.y>5)
			{
				Vector3 velocity = GetComponent<Rigidbody>().velocity;
				velocity.y = 5;
				GetComponent<Rigidbody>().velocity = velocity;
			}
		}
		else
		{
			// While the car is not yet ready or is paused it is held still every physics step.
			GetComponent<Rigidbody>().velocity = Vector3.zero;
		}
		
		
		// -------------- Making sure that the engine sound kicks up off the floor -----------
		
		if(!skidding && !chatter && !smashed)
		{
		// Pitch rises with throttle and RPM: motor 1 and engineRPM 3200 of 6400 gives 0.5 + 0.2 +
		// 0.4 = 1.1.
		GetComponent<AudioSource>().pitch = (0.5f + 0.2f * (motor)  + 0.8f * engineRPM / (maxRPM));
		GetComponent<AudioSource>().volume = (0.5f  + 0.8f * motor  + 0.2f * engineRPM / (maxRPM) );
		
		}
		else
		{
		GetComponent<AudioSource>().pitch = 1;
		GetComponent<AudioSource>().volume = 1;
		}
		
		
		// Move left or right
		
		if(LeftOrRight=="Right")
		{
			if(myTransform.position.x>-9)
			{
				position = myTransform.position;
				// Lerp moves x 21% of the remaining gap per physics step: from 0 toward -9 it goes
				// to -1.89, then about -3.38, closing in without overshoot.
				position.x = Mathf.Lerp(myTransform.position.x, rightposition, changelanespeed);
				myTransform.position = position;
	
			}
			else
			{
				brake = 0;														
				motor = 1.0f;									
			}
		}
		else if(LeftOrRight=="Left")
		{
			if(myTransform.position.x<9)
			{
				position = myTransform.position;
				position.x = Mathf.Lerp(myTransform.position.x, leftposition, changelanespeed);
				myTransform.position = position;
	
			}
			else
			{
				brake = 0;														
				motor = 1.0f;	
				
			}
		}
		else if(LeftOrRight=="Middle")
		{
			// Middle counts as reached within 0.1 of zero, since easing only approaches the
			// target.
			if(myTransform.position.x >= -0.1f && myTransform.position.x <= 0.1f)
			{
				brake = 0;														
				motor = 1.0f;	
				
			}
			else
			{
				position = myTransform.position;
				position.x = Mathf.Lerp(myTransform.position.x, 0, changelanespeed);
				myTransform.position = position;
			}
		}

	}


	/// <summary>
	/// Current car position for other scripts that follow or aim at the car.
	/// </summary>
	public virtual Vector3 Target (){
		return myTransform.position;
	}
	
	
	
	/// <summary>
	/// Dust burst now, the skid clip at full pitch and volume 0.3 seconds later, and skidding
	/// cleared after another 0.2 seconds.
	/// </summary>
	public virtual IEnumerator  ChangePosition(){
		
		groundDustEffect.GetComponent<ParticleEmitter>().Emit();

		yield return new WaitForSeconds(0.3f);
		GetComponent<AudioSource>().pitch = 1;
		GetComponent<AudioSource>().volume = 1;
				
		GetComponent<AudioSource>().PlayOneShot(carskid);


		yield return new WaitForSeconds(0.2f);
		
		skidding = false;

	}
	
	// Simulate wheel rotation and look for slip/skid and do skidding sound
	public virtual void  UpdateWheels (){

		// Handbrake slip grows with speed and is capped at 1: handbrake 1 at 25 units per second
		// gives 2.5, cut to 1.
		float conHandbrake = handbrake * GetComponent<Rigidbody>().velocity.magnitude * 0.1f;
		
		if(conHandbrake>1) conHandbrake = 1;
		float totalSlip = 0;
		// onGround is rebuilt here each step and becomes true if any wheel touches ground;
		// HandlePhysics and the swipe handlers read it.
		onGround = false;
		foreach(WheelDataTutorial wheel in wheels){
			// Spin in degrees per step from wheel RPM: 600 RPM is 10 turns a second, 3600 degrees
			// a second, 72 degrees at a 0.02 step; Repeat keeps the angle in 0 to 360.
			wheel.rotation += (wheelRPM / 60 * -rev * 360) * Time.fixedDeltaTime;
			wheel.rotation = Mathf.Repeat(wheel.rotation, 360);
			wheel.graphic.localRotation = Quaternion.Euler(0, wheel.maxSteerAngle * steer, wheel.rotation) * wheel.originalRotation;
			if(wheel.coll.isGrounded){
				onGround = true;

				// Every wheel overwrites flying, so its final value comes from the last wheel
				// checked (back-right): a grounded front with an airborne back leaves it true.
				flying = false;
				
				flue = true;

			}else if(enabled){
				flying = true;

			}
			
			slip = cornerSlip + (!wheel.powered ? 0 : driveSlip) + (!wheel.handbraked ? 0 : conHandbrake);
			
			totalSlip += slip;

			WheelHit wheelHit;
			WheelCollider myTemp;
			myTemp = wheel.coll;
			if(myTemp.GetGroundHit(out wheelHit)){

				// Moves the graphic along the car's up axis so its centre sits one collider radius
				// above the contact point: 2.0 above with radius 1.7 moves it down 0.3.
				float newY = wheel.graphic.localPosition.y -(Vector3.Dot(wheel.graphic.position - wheelHit.point, myTransform.up) - wheel.coll.radius);
				Vector3 newVec = wheel.graphic.localPosition;
				newVec.y = newY;
				wheel.graphic.localPosition = newVec;

				// Dust rate grows with slip above 0.5: slip 0.9 gives 1.2 on both emission bounds.
				if(skidding && slip > 0.5f)
				{
					groundDustEffect.position = wheelHit.point;
					groundDustEffect.GetComponent<ParticleEmitter>().worldVelocity = GetComponent<Rigidbody>().velocity * 0.5f;
					groundDustEffect.GetComponent<ParticleEmitter>().minEmission = (slip - 0.5f) * 3;
					groundDustEffect.GetComponent<ParticleEmitter>().maxEmission = (slip - 0.5f) * 3;
					groundDustEffect.GetComponent<ParticleEmitter>().Emit();
				}
			}else{
				groundDustEffect.GetComponent<ParticleEmitter>().emit = false;
			}			
		}
		
		totalSlip /= wheels.Length;

	}
	
	// A simple automatic gearbox
	public virtual void AutomaticTransmission (){
		// Shifts at most one gear per call and only in forward gears: up above shiftUpRPM until
		// the last ratio, down below shiftDownRPM but never below 1.
		if(gear > 0){
			if(engineRPM > shiftUpRPM && gear < (gearRatios.Length - 1)){
				gear++;
			}
			if(engineRPM < shiftDownRPM && gear > 1){
				gear--;
			}
		}
	}
	
	// Attempt to create a somewhat realistic engine torque/rpm curve and gearbox so we can approximate the amount of acceleration/traction the car will have
	public virtual float CalcEngine (){	//Calculates the engine torque and RPM independently of the wheels. Used when the car is in the air or when slipping		
		
		if((brake + handbrake) > 0.1f) motor = 0;			//No acceleration for you if you're slamming on the brakes		
		
		float output;											//Calculated torque to apply
		if(!onGround){//If we are off the ground, we could be spinning the wheels, which would increase RPM without moving the car					
			// With motor 1 and a 0.02 step, RPM climbs by 350 per step until the clamp.
			engineRPM += (motor - 0.3f) *25000 *Time.deltaTime;	//Approximate engine acceleration		
			engineRPM =  Mathf.Clamp(engineRPM, minRPM, maxRPM);//Make sure the RPM is sensible
			
			output = 0;										//Don't apply torque to wheels if we are off the ground
		}//Otherwise, engine speed is determined by wheel speed and gear ratio and the car will be able to accelerate						
		else{						
			// Shifts on last step's RPM before recomputing it from the wheels below.
			AutomaticTransmission();										//Because we're using a simple automated gearbox to simulate an engine
			
			// Gear 1 (2.66), final drive 3.4 and wheelRPM 600 give about 5426 RPM, below the 5900
			// up-shift point.
			engineRPM = (wheelRPM * gearRatios[gear]) * finalDriveRatio;	//Determine RPM from current gear and wheel speed
			
			if(engineRPM < minRPM) engineRPM = minRPM;	//Floor RPM to minimum
			
			if(engineRPM < maxRPM){		//The lower the engine RPM, the lower the torque. This gives a realistic powerband			
				float normRPM = 2 * (engineRPM / maxRPM) - 1;			//Normalised RPM between -1 and 1				
				// Peaks at 1 when engineRPM is half of maxRPM and falls to 0.5 at either end; 5426
				// of 6400 gives normRPM 0.696 and a modifier of about 0.758.
				float torqueModifier = 0.5f * (-normRPM * normRPM + 2);//Modifier for engine torque, between 0 (min RPM) and 1 (max)				
				float conversion = gearRatios[gear] * finalDriveRatio / wheelRadius; //Convert engine torque to wheel torque (metres to radians c/o wheel radius)				
				// Continuing the example: conversion 2.66 * 3.4 / 0.6 is about 15.07, so full
				// throttle with maxTorque 6600 gives about 75,400.
				output = motor * maxTorque * torqueModifier * conversion;	//Calculated wheel torque			
			}
			else output = 0;			//If wheel torque exceeds maxRPM, decrease to zero (simulate fuel cutoff)		
		}		
		return output;													//Return the torque output for the wheels to spin
	}
	
	// Handle the physics of the car and the acceleration, cornering and drifting
	public virtual void  HandlePhysics (){
		Vector3 vel = GetComponent<Rigidbody>().velocity;   						//Cache the car velocity	
		// Speed 20 gives wheelRPM 600, which feeds CalcEngine and the wheel spin in UpdateWheels.
		wheelRPM = vel.magnitude * 60 * 0.5f;							//Get the wheel RPM from the speed of the car (car goes at half wheel speed)
		
		GetComponent<Rigidbody>().angularVelocity = new Vector3(GetComponent<Rigidbody>().angularVelocity.x, 0, GetComponent<Rigidbody>().angularVelocity.z); //Prevent yaw rotation	
		
		//Find which direction the wheels are pointing
		Vector3 wheelDir = -myTransform.TransformDirection(Vector3.forward);
		Vector3 wheelDirN = Vector3.Normalize(new Vector3(wheelDir.x, 0, wheelDir.z));
		Vector3 velN = new Vector3(vel.x, 0, vel.z);
		
		rev = Mathf.Sign(Vector3.Dot(velN, wheelDirN));
		// Drops into reverse when braking while moving backwards or nearly stopped (horizontal
		// speed under about 0.71).
		if(rev < 0 || velN.sqrMagnitude < 0.5f) if(brake > 0.1f)gear = 0;
		
		//If we are in reverse, swap brake and motor
		if(gear == 0){
			float temp = brake;
			// In gear 0 brake and motor are swapped so brake input drives backwards; the check
			// below returns to gear 1 once moving forward or stopped with the swapped brake held.
			brake = motor;
			motor = temp;
			
			if(rev > 0 || velN.sqrMagnitude < 0.5f) if(brake > 0.1f)gear = 1;	//Start moving forward
		}				
		
		Vector3 engine = wheelDirN * CalcEngine();						//Work out engine (acceleration) force
		
		//Limit brake strength so that the car can't brake in the opposite direction
		float conBrake = brake + (handbrake * 0.5f);
		if(conBrake > 1) conBrake = 1;

		// Opposes horizontal velocity: mass 10000, maxBrakeAccel 10 and full brake give 100,000.
		Vector3 brakeF = -velN.normalized * conBrake * GetComponent<Rigidbody>().mass * maxBrakeAccel; //Work out brake force
		// Builds the velocity the car would have if it moved exactly where the wheels point,
		// turned by up to 30 degrees of steer; its difference from the real velocity is the
		// sideways slide.
		wheelDirN *= velN.magnitude;		//Apply steering			
		wheelDirN = (Quaternion.AngleAxis(steer * 30, Vector3.up)) * wheelDirN;
		wheelDirN *= rev;
		
		//Work out how much sideways movement the car has		
		float sideways = (velN - wheelDirN).magnitude;					//Find how much sideways speed there is
		
		float velF = maxCornerAccel;								//Determine maximum speed of turning/drift
		if(velF > sideways) velF = sideways;								//Can't be faster than the sideways velocity
		 
		// Cancels sideways motion by at most maxCornerAccel; cornerSlip is that fraction cubed, so
		// a slide of 5 against a limit of 10 gives 0.125.
		Vector3 corner = -(velN - wheelDirN).normalized * velF * GetComponent<Rigidbody>().mass;	//Cancel sideways movement
		cornerSlip = Mathf.Pow(velF / maxCornerAccel, 3);				//Work out how much slip the tyres have (affects friction and the skidmark sound)
		
		//Apply brake...Engine and cornering forces to the car
		GetComponent<Rigidbody>().AddForceAtPosition(brakeF + engine + corner, myTransform.position + myTransform.up * wheelY);
		
		
		//Simulate steering and handling
		float torqueBonus = 1 + (handbrake * 4);
		
		// Handbrake boosts turning only when moving forward.
		if(rev < 0) torqueBonus = 1;
		
		// Damps steering at speed: at 20 units per second this is 15 / 41 + 1, about 1.37.
		float velBF = ((15 / (2 * vel.magnitude + 1)) + 1) * torqueBonus;					//Steering is less sensitive at higher speeds (no play here!)
		
		//Work out "tendency" for the car to want to go straight. This prevents contant small corrections when driving straight
		//as the wheels fight the "natural" movement of the car.
		float tendency = 1 - (handlingTendency * cornerSlip);
		
		// When the steer direction opposes the current yaw rate, the straight-line damping is
		// dropped so counter-steering responds fully.
		if(rev * steer * steerVelo < 0) tendency = 1;
		// At a 0.02 step with no bonus and no damping, the yaw rate is capped at 0.04 radians per
		// step.
		float maxAngVel = 2 * Time.fixedDeltaTime * torqueBonus * tendency;

		float speedMod = vel.magnitude;
		if(speedMod >= 1){
			// Above 1 the steering target grows slowly with speed: 20 gives about 2.46.
			speedMod = Mathf.Pow(vel.magnitude, 0.3f);
		}
		
		float velB = rev * steer * speedMod * 0.5f * Time.fixedDeltaTime * torqueBonus;
		
		if(vel.magnitude < 0.1f) velB = 0;
		
		// steerVelo moves toward the target by a small step each call and stops on the target
		// instead of overshooting it.
		if(velB > steerVelo){
			steerVelo += 0.02f * Time.fixedDeltaTime * velBF;
			if(velB < steerVelo) steerVelo = velB;
		}
		else{
			steerVelo -= 0.02f * Time.fixedDeltaTime * velBF;
			if(velB > steerVelo) steerVelo = velB;
		}
		
		steerVelo = Mathf.Clamp(steerVelo, -maxAngVel, maxAngVel);
		
		// steerVelo is in radians; 57.2957795 converts it to the degrees Rotate expects.
		myTransform.Rotate(Vector3.up * steerVelo * 57.2957795f);
		
		
	}

	/// <summary>
	/// Releases the car one second after Start and restarts the run clock; the check keeps a later
	/// call from resetting the clock.
	/// </summary>
	public virtual IEnumerator  WaitForASecond (){
		yield return new WaitForSeconds(1);
		if(CarIsReady==false)
		{
			CarIsReady = true;
			curseconds = Time.time;
		}
	}
	
	public virtual void  endrace (){
		
		print("endrace");

	}



	
	/// <summary>
	/// Hitting an object tagged Cars calls BrakeApart on its Cardamage2 component when contact
	/// points exist; GetCoin only prints, so no cash is added.
	/// </summary>
	public virtual void  OnCollisionEnter ( Collision collision ){
		
		if(collision.gameObject!=null)
		{
			if(collision.gameObject.tag=="Cars")
			{
				
				Cardamage2 damage = (collision.gameObject.GetComponent("Cardamage2") as Cardamage2);
				
				if(collision.contacts.Length>0) damage.BrakeApart();
				
				GetCoin(12);
			}
		}

	}



	/// <summary>
	/// Raises both the balance and this run's total; the coin display and PlayerPrefs are not
	/// updated here.
	/// </summary>
	public virtual void  AddCash ( int val ){
		
		Cash+=val;
		CashEarned+=val;

	}
	



	public virtual void  CarDamaged (){
		carsleft++;
		
		
	}

	/// <summary>
	/// Returns IEnumerator, so Unity runs each trigger entry as its own coroutine and the timed
	/// pickups below can wait without blocking anything else.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter ( Collider other ){
		
		if(other.gameObject!=null)
		{
			
			// Tutorial checkpoints are matched by object name: each arms one swipe, shows its
			// prompt, pauses the car and stops the engine sound until that swipe arrives.
			if(other.gameObject.name=="Tutorial01")
			{
				CanSwipeRight = true;
				TutorialWindow.SetActive(true);
				TutorialMessage.text = "Swipe Right";
				Paused = true;
				GetComponent<AudioSource>().Stop();
			}
			if(other.gameObject.name=="Tutorial02")
			{
				CanSwipeLeft = true;
				TutorialWindow.SetActive(true);
				TutorialMessage.text = "Swipe Left";
				Paused = true;
				GetComponent<AudioSource>().Stop();
			}
			if(other.gameObject.name=="Tutorial03")
			{
				CanSwipeDown = true;
				TutorialWindow.SetActive(true);
				TutorialMessage.text = "Swipe Down";
				Paused = true;
				GetComponent<AudioSource>().Stop();
			}
			if(other.gameObject.name=="Tutorial04")
			{
				CanSwipeUp = true;
				TutorialWindow.SetActive(true);
				TutorialMessage.text = "Swipe Up";
				Paused = true;
				GetComponent<AudioSource>().Stop();
			}
			// The last checkpoint pauses and shows the end window; no scene is loaded from here.
			if(other.gameObject.name=="Tutorial05")
			{
				TutorialEndWindow.SetActive(true);
				Paused = true;
				GetComponent<AudioSource>().Stop();
			}
			// Pickups are matched by tag in an else-if chain, so one trigger object gives at most
			// one effect.
			if(other.gameObject.tag=="Coin")
			{

				
				GetComponent<AudioSource>().volume = 1;
				GetComponent<AudioSource>().pitch = 1;
				
				GetComponent<AudioSource>().PlayOneShot(CoinSound);
				
				
				// Each coin adds CoinsValue (from the CashVal keys, default 5) to the balance and
				// the run total, then the coin icon plays a one-shot scale animation and returns
				// to its loop five seconds later.
				Cash+=CoinsValue;
				CashEarned+=CoinsValue;
				
				Destroy(other.gameObject);
				newpos = myTransform.position;
				newpos.z = newpos.z -40f;
				
				CoinAnim.wrapMode = WrapMode.Once;
				CoinAnim.Play("CoinAnimScale");
				
				CoinsGUI.text = string.Empty + Cash;
				
				
				yield return new WaitForSeconds(5);
				
				CoinAnim.wrapMode = WrapMode.Loop;
				CoinAnim.Play("CoinAnim");
				
			}
			else if(other.gameObject.tag=="PickUpMagnitize")
			{
				
				GetComponent<AudioSource>().volume = 1;
				GetComponent<AudioSource>().pitch = 1;
				GetComponent<AudioSource>().PlayOneShot(PickUpSound);				
				
				Destroy(other.gameObject);
				newpos = myTransform.position;
				newpos.z = newpos.z -40f;

				// MagnitizeMe stays true for YieldDuration seconds: the icon is steady for
				// YieldDuration - 6 seconds, then blinks through twelve half-second waits (6
				// seconds). With the default 10 that is 4 steady and 6 blinking.
				MagnitizeMe = true;
				YieldGUI.SetActive(true);
				yield return new WaitForSeconds(YieldDuration-6);
				
				
				YieldGUI.SetActive(false);
				yield return new WaitForSeconds(0.5f);			
				YieldGUI.SetActive(true);
				yield return new WaitForSeconds(0.5f);				
				YieldGUI.SetActive(false);
				yield return new WaitForSeconds(0.5f);			
				YieldGUI.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				YieldGUI.SetActive(false);
				yield return new WaitForSeconds(0.5f);			
				YieldGUI.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				YieldGUI.SetActive(false);
				yield return new WaitForSeconds(0.5f);			
				YieldGUI.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				YieldGUI.SetActive(false);
				yield return new WaitForSeconds(0.5f);			
				YieldGUI.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				YieldGUI.SetActive(false);
				yield return new WaitForSeconds(0.5f);			
				YieldGUI.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				
				MagnitizeMe = false;
				YieldGUI.SetActive(false);
				
			}
			else if(other.gameObject.tag=="PickUpInvisible")
			{
				
				GetComponent<AudioSource>().volume = 1;
				GetComponent<AudioSource>().pitch = 1;
				GetComponent<AudioSource>().PlayOneShot(PickUpSound);				
				
				Destroy(other.gameObject);
				newpos = myTransform.position;
				newpos.z = newpos.z -40f;

				// Invisibility: turbo renderers on, 5 more speed along negative z, body shader
				// swapped and all five textures set to index 15, and the collider turned into a
				// trigger so other cars pass through.
				turbo1.enabled = true;
				turbo2.enabled = true;
				Vector3 velocity = GetComponent<Rigidbody>().velocity;
				velocity.z -= 5;
				GetComponent<Rigidbody>().velocity = velocity;
				CurrentlyInvisible = true;
				Shader curshader = carbody.GetComponent<Renderer>().material.shader;
				curshader = shader2;
				carbody.GetComponent<Renderer>().material.shader = curshader;
				// The texture swap waits for the end of the frame after the shader change.
				yield return new WaitForEndOfFrame();
				carbody.material.mainTexture = MyMaterial[15];
				carwheel01.material.mainTexture = MyMaterial[15];
				carwheel02.material.mainTexture = MyMaterial[15];
				carwheel03.material.mainTexture = MyMaterial[15];
				carwheel04.material.mainTexture = MyMaterial[15];
				InvisibleGUI.SetActive(true);
				GetComponent<Collider>().isTrigger = true;
				
				// Same timing as the magnet: InvisibleDuration - 6 seconds steady, then six
				// seconds of blinking.
				yield return new WaitForSeconds(InvisibleDuration-6);
				
				
				InvisibleGUI.SetActive(false);
				yield return new WaitForSeconds(0.5f);			
				InvisibleGUI.SetActive(true);
				yield return new WaitForSeconds(0.5f);				
				InvisibleGUI.SetActive(false);
				yield return new WaitForSeconds(0.5f);			
				InvisibleGUI.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				InvisibleGUI.SetActive(false);
				yield return new WaitForSeconds(0.5f);			
				InvisibleGUI.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				InvisibleGUI.SetActive(false);
				yield return new WaitForSeconds(0.5f);			
				InvisibleGUI.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				InvisibleGUI.SetActive(false);
				yield return new WaitForSeconds(0.5f);			
				InvisibleGUI.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				InvisibleGUI.SetActive(false);
				yield return new WaitForSeconds(0.5f);			
				InvisibleGUI.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				
				
				// Undoes each change in turn: speed back by 5, solid collider, original shader,
				// then the CarColor textures after the frame ends.
				turbo1.enabled = false;
				turbo2.enabled = false;
				velocity = GetComponent<Rigidbody>().velocity;
				velocity.z += 5;
				GetComponent<Rigidbody>().velocity = velocity;
				InvisibleGUI.SetActive(false);
				GetComponent<Collider>().isTrigger = false;
				CurrentlyInvisible = false;
				carbody.GetComponent<Renderer>().material.shader = shader1;
				yield return new WaitForEndOfFrame();
				carbody.material.mainTexture = MyMaterial[CarColor];
				carwheel01.material.mainTexture = MyMaterial[CarColor];
				carwheel02.material.mainTexture = MyMaterial[CarColor];
				carwheel03.material.mainTexture = MyMaterial[CarColor];
				carwheel04.material.mainTexture = MyMaterial[CarColor];
			}
			else if(other.gameObject.tag=="Glass")
			{
				// DontRequireReceiver lets glass without a BreakGlass handler be ignored.
				other.gameObject.SendMessage("BreakGlass", SendMessageOptions.DontRequireReceiver);
			}
			else if(other.gameObject.tag=="Cars")
			{
				
			}
			else if(other.gameObject.tag=="Zombie")
			{
				// Sends Die to the parent of the zombie's collider, so that object must have a
				// parent.
				other.gameObject.transform.parent.gameObject.SendMessage("Die");
			}

		}



	}
	
	
	public virtual void GetCoin ( int val ){
		print("got money!" + val);		

	}
			
	
	/// <summary>
	/// Runs its sequence only once because smashed is set first; FixedUpdate then pins the car to
	/// its lane with full brake.
	/// </summary>
	public virtual IEnumerator Detonate (){


		if(!smashed)
		{
			smashed = true;
			
			turbo1.enabled = false;
			turbo2.enabled = false;			

			
			GetComponent<AudioSource>().Stop();
			
			GetComponent<AudioSource>().PlayOneShot(carexplode);
			camera1.GetComponent<AudioSource>().Stop();			

			handbrake = 1.0f;
			motor = 0;
			
			GetComponent<AudioSource>().volume = 1;
			GetComponent<AudioSource>().pitch = 1;
			
			yield return new WaitForSeconds(0.5f);
			GetComponent<AudioSource>().loop = true;
			GetComponent<AudioSource>().clip = carburning;
			if(!GetComponent<AudioSource>().isPlaying) GetComponent<AudioSource>().Play();			

			// The fire effect is spawned 0.847 above the car's origin and parented to the car so
			// it follows it.
			Vector3 firepos = myTransform.position;
			
			firepos.y = firepos.y + 0.847f;
			
			GameObject clone = (GameObject)Instantiate(carfire, firepos, myTransform.rotation);
			
			clone.transform.parent = myTransform;
			
			
			GetComponent<AudioSource>().PlayOneShot(FinishFireWorksSND);

			handbrake = 1.0f;
			yield return new WaitForSeconds(1);
			GetComponent<AudioSource>().PlayOneShot(scorecount);
			// The tutorial window is reused as the result panel; each stat below appears half a
			// second after the last with a tick sound.
			TutorialWindow.SetActive(true);
			
			yield return new WaitForSeconds(0.5f);
			GetComponent<AudioSource>().PlayOneShot(scorecount);
			totaldistance.text = string.Empty + trip + " km";
			totaldistance.gameObject.SetActive(true);
		
			yield return new WaitForSeconds(0.5f);
			GetComponent<AudioSource>().PlayOneShot(scorecount);
			totaltime.text = minutes + ":" + secondsconverted ;
			totaltime.gameObject.SetActive(true);
			
			yield return new WaitForSeconds(0.5f);
			GetComponent<AudioSource>().PlayOneShot(scorecount);
			cashearned.text = "$"+CashEarned;
			cashearned.gameObject.SetActive(true);
			
			yield return new WaitForSeconds(0.5f);
			GetComponent<AudioSource>().PlayOneShot(scorecount);
			GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
			// Bonus is trip times whole minutes, rounded: 12.3 km after 2 minutes gives 24.6,
			// rounded to 25; it is added to Cash and saved.
			bonus.text = "$"+Mathf.RoundToInt(trip*minutes);
			bonus.gameObject.SetActive(true);
			Cash+=Mathf.RoundToInt(trip*minutes);
			PlayerPrefs.SetInt("Cash",Cash);
						
			camera1.gameObject.SendMessage("rotate",SendMessageOptions.DontRequireReceiver);
			
			Time.timeScale = 1;
			// Disabling the script stops Update and FixedUpdate, ending the run.
			enabled = false;
	
			
		}

	}
	
	public virtual void  WinGame (){
		endrace();

		// Saves the balance; endrace only prints.
		PlayerPrefs.SetInt("Cash",Cash);

	}
	
	
	/// <summary>
	/// Waits half a second, restores normal time scale because it is global, then loads the Menu
	/// scene.
	/// </summary>
	public virtual IEnumerator  loadmenu (){
		yield return new WaitForSeconds(0.5f);
		Time.timeScale = 1;
		Application.LoadLevel("Menu");
	}
	
	
	/// <summary>
	/// Same as loadmenu but reloads the current scene; Restart starts it.
	/// </summary>
	public virtual IEnumerator  loadrestart (){
		yield return new WaitForSeconds(0.5f);
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
	}
	public virtual void Main (){
	}
}

/*
 * Runs the player vehicle of a two-lane chase game. Start loads saved upgrade and vehicle values
 * from PlayerPrefs, picks traffic spacing and trip length from the scene name, and builds four
 * frictionless WheelColliders. Update reads touches that flip the target lane and refreshes the
 * HUD, siren and yield raycast. FixedUpdate applies the custom forces of HandlePhysics and
 * CalcEngine, animates the wheels and lerps x toward the chosen lane. NextCar picks a tagged car
 * to chase; collisions, triggers and GotAway either spawn replacement traffic beyond the farthest
 * vehicle or call Detonate, which ends the run, shows stats and saves Cash. The pickup spawners
 * run only through Main's InvokeRepeating calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Both components are fetched with GetComponent on every use, so these attributes make sure they
/// exist on the object.
/// </summary>
[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(Rigidbody))]
public class Car : MonoBehaviour{
    public GUITexture handbreak;
    public AudioClip carskid;
    public AudioClip carengine;
    public AudioClip crashsmall;
    public AudioClip crashbig;
    private float countup;
    private float countdown;
    private bool braking = false;
    private float fireRate = 3;
    private float nextFire = 0;
    /// <summary>
    /// Throttle for the airborne exhaust fire: while flying, Update emits accelerationfire at most
    /// once per 0.1 seconds of game time by pushing nextFire1 ahead.
    /// </summary>
    private float fireRate1 = 0.1f;
    private float nextFire1 = 0.0f;
    /// <summary>
    /// Siren blink period: while chasing, Update swaps the blue and red lights once per fireRate2
    /// seconds.
    /// </summary>
    private float fireRate2 = 1;
    private float nextFire2 = 0.0f;
    // Car data
    public float maxCornerAccel = 10;
    /// <summary>
    /// Braking deceleration at full brake. HandlePhysics turns it into a force of mass times this
    /// value, 30000 for the 3000-mass body set in Start.
    /// </summary>
    public float maxBrakeAccel = 10;
    /// <summary>
    /// Written into the Rigidbody's centerOfMass.y in Start.
    /// </summary>
    private float cogY = 0.5f;
    /// <summary>
    /// Start overwrites these RPM and torque values for vehicle indices 0 to 10, so the inspector
    /// values matter only for other indices.
    /// </summary>
    public int minRPM = 700, maxRPM = 6000;
    public int maxTorque = 400;
    public int shiftDownRPM = 2500, shiftUpRPM = 5500;
    /// <summary>
    /// Index 0 is the negative reverse ratio used when gear is 0. AutomaticTransmission keeps
    /// forward driving in gears 1 to Length-1.
    /// </summary>
    public float[] gearRatios = new float[]{-2.66f,2.66f,1.78f,1.30f,1.00f};
    public float finalDriveRatio = 3.4f;
    /// <summary>
    /// Fraction by which full cornerSlip weakens the heading correction in HandlePhysics. With 0.7
    /// and cornerSlip 1, the steering cap drops to 0.3 of its value.
    /// </summary>
    public float handlingTendency = 0.7f;
    public Transform wheelFR;
    public Transform wheelFL;
    public Transform wheelBR;
    public Transform wheelBL;
    /// <summary>
    /// Particle object moved to each skidding wheel's contact point. Its emit flag is off, and
    /// bursts are fired by Emit calls.
    /// </summary>
    public Transform groundDustEffect;
    // State data
    private bool queryUserInput = true;
    private float engineRPM = 0;
    /// <summary>
    /// Yaw turned per fixed step, in radians. HandlePhysics eases it toward the steering target and
    /// applies it with Rotate.
    /// </summary>
    private float steerVelo = 0;
    private float brake = 0;         // brake amount [0,1]
    private float handbrake = 0;     // handbrake amount [0,1]
    private float steer = 0;         // steer amount [-1,1]
    private float motor = 0;         // gas delivered to engine
    private float skidTime; // time since last skid sound
    private bool onGround = false;
    private float cornerSlip = 0;     // amount of cornering
    private float driveSlip = 0;      // amount of wheelspin while accelerating
    private float wheelRPM = 0;
    /// <summary>
    /// 0 means reverse. HandlePhysics switches between 0 and 1, and AutomaticTransmission moves
    /// between 1 and the top gear.
    /// </summary>
    private int gear = 1;         // current gear
    // Helper vars
    private WheelData[] wheels;
    /// <summary>
    /// Local height of the front-left wheel graphic at Start. HandlePhysics applies its combined
    /// force at this height along the car's up axis.
    /// </summary>
    private float wheelY;
    /// <summary>
    /// Set by HandlePhysics from Mathf.Sign. It is 1 when the horizontal velocity along the car's
    /// -forward axis is zero or positive, and -1 otherwise.
    /// </summary>
    private float rev;  // direction
    private float slip; // perceived slip
    /// <summary>
    /// Speed shown in the HUD: the Rigidbody's speed multiplied by 2.237 and truncated to an int.
    /// </summary>
    private int myspeed = 0;
    public GUIText myspeedgui;
    private bool bought = false;
    private bool skidding = false;

    /// <summary>
    /// Timer fields filled by Update from Time.time minus curseconds. hours is kept but is not part
    /// of the displayed text.
    /// </summary>
    private int seconds;
    private int secondsconverted;
    private int minutes;
    private int hours;
    public GUIText curtime;
    /// <summary>
    /// Number of objects tagged Cars when Start runs. WinGame divides by it, so a scene needs at
    /// least one.
    /// </summary>
    private int cars;
    /// <summary>
    /// Static, so Start zeroes it on each load. CarDamaged adds one to it, and Detonate shows it
    /// and multiplies it by trip for the bonus.
    /// </summary>
    public static int carsleft;
    public GUIText carsleftgui;
    /// <summary>
    /// Sum of per-frame position changes in world units, converted to trip in Update.
    /// </summary>
    private float distanceTravelled;
    private Vector3 lastPosition;
    public GUITexture turboarea;
    private float steercamera;
    public float wheelRadius = 0.45f;

    private float resetTimer = 0;
    private float resetTime = 5;
    public   float suspensionDistance = 0.3f;
    /// <summary>
    /// Copied into every WheelCollider's suspension spring and damper in Start.
    /// </summary>
    public int springs = 1000;
    public int dampers = 200;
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
    /// <summary>
    /// Static total, loaded from the MyCash key in Start (set to 0 there when the key is missing)
    /// and written back in Detonate and WinGame.
    /// </summary>
    public static int Cash;
    public GUIText CashGUI;
    public ParticleEmitter Sparkles01;
    public ParticleEmitter Sparkles02;
    public TextMesh Points3D;
    /// <summary>
    /// Set each fixed step by UpdateWheels. Every wheel overwrites it, so it ends up reflecting the
    /// last wheel in the array, back-right.
    /// </summary>
    private bool flying = false;
    /// <summary>
    /// Vehicle index from the MyTruck key. It selects the body and wheel texture in MyMaterial and
    /// the engine tuning in Start.
    /// </summary>
    private int mycars;
    /// <summary>
    /// Indexed by mycars for the vehicle textures, by 11 and 12 for the first-time overlay, by 13
    /// while invisible, and by 14 to 16 for the end-of-level overlay.
    /// </summary>
    public Texture[] MyMaterial;
    public GUITexture menu;
    public AudioClip click;
    public GUITexture restart;
    public GUITexture finishlinestats;
    public GUIText carsdestroyed;
    public GUIText cashearned;
    public GUIText totaltime;
    public GUIText bonus;
    /// <summary>
    /// Cash gained during this run only, shown by Detonate.
    /// </summary>
    private int CashEarned = 0;
    public AudioClip FinishFireWorksSND;
    public AudioClip scorecount;
    /// <summary>
    /// Time.time at Awake; the run timer counts from here.
    /// </summary>
    private float curseconds;
    private bool flue=false;
    public AudioClip CoinSound;
    private float distanceToGround;
    /// <summary>
    /// Percentage of the starting cars damaged, computed in WinGame.
    /// </summary>
    private float myvalue = 0;
    private int myvalueconverted = 0;

    public GameObject bluelight;
    public GameObject redlight;
    /// <summary>
    /// Snapshot of Cars-tagged objects taken in NextCar; whichcar indexes the chased car in it.
    /// </summary>
    private GameObject[] CurCar;
    private int whichcar;
    private int nextcar;
    /// <summary>
    /// True while a chase is running. Update uses it to drive the turbo renderers, the velocity
    /// push and the siren.
    /// </summary>
    private bool chasing = false;
    /// <summary>
    /// Colour to show on the next siren tick.
    /// </summary>
    private string sirencolor = "Blue";
    private Vector3 v;
    /// <summary>
    /// Target lane: Right steers x toward rightposition (-2.1), and Left steers it toward
    /// leftposition (2.1).
    /// </summary>
    private string LeftOrRight = "Right";
    public GameObject xn;
    public GameObject Bus;
    public GameObject Truck;
    /// <summary>
    /// Shared spawn position written by every spawner. MakeNew places the fireworks at its previous
    /// value before recomputing it.
    /// </summary>
    private Vector3 CarPos;
    private int randx ;
    /// <summary>
    /// Set once by Detonate. It stops the pickup spawners, keeps Update from restoring throttle and
    /// pins the car to its lane.
    /// </summary>
    private bool smashed = false;
    public GameObject sirensnd;
    public Renderer turbo1;
    public Renderer turbo2;
    /// <summary>
    /// Makes the -5 velocity.z kick happen once per chase. Update clears it when the kick is given
    /// and sets it again when the chase ends.
    /// </summary>
    private bool addpush = true;
    private float leftposition = 2.1f;
    private float rightposition = -2.1f;
    /// <summary>
    /// Distance in hundreds of world units, rounded to one decimal. It is compared with
    /// tripdistance and shown with a km suffix.
    /// </summary>
    private float trip;
    public GameObject FireWorks;
    public GameObject Coins;
    /// <summary>
    /// Start overwrites these spawn intervals and durations, along with CoinsValue, from
    /// PlayerPrefs or fixed defaults, so the inspector values are not used.
    /// </summary>
    public float CoinsHowOften = 15;
    public GameObject PickUpYield;
    public float PickUpYieldHowOften = 40;
    public GameObject PickUpInvisible;
    public float PickUpInvisibleHowOften = 70;
    private int CoinsSideCount = 0;
    private Vector3 CoinsPos;
    /// <summary>
    /// Set from the scene group in Start. NextCarRate (1 to 4) picks the delay before a chase, and
    /// MakeCarRate (1 to 12) picks the gap used when spawning traffic. Other scenes leave both at
    /// 0.
    /// </summary>
    private int NextCarRate = 0;
    private int MakeCarRate = 0;
    private Vector3 newpos;
    public AudioClip[] policechatter;
    private int whichchatter = 0;
    /// <summary>
    /// True from the start of NextCar until its radio clip has played. FixedUpdate then holds
    /// engine pitch and volume at 1.
    /// </summary>
    private bool chatter = false;
    private Transform myTransform;
    /// <summary>
    /// True when no FirstTime key exists. MakeCoins and NextCar then show tutorial overlays and
    /// pause the game.
    /// </summary>
    private bool FirstTime = false;
    public GUITexture firsttime;
    /// <summary>
    /// Counts dismissals of the first-time overlay; the third dismissal clears FirstTime.
    /// </summary>
    private int firsttimecounter = 0;
    public AudioClip PickUpSound;
    /// <summary>
    /// True during a Yield pickup. Update then raycasts ahead and sends GiveWay to the first car or
    /// bus hit.
    /// </summary>
    private bool YieldForMe = false;
    public int YieldDuration = 10;
    private RaycastHit hit;
    private Vector3 myypos;
    public GUITexture YieldGUI;
    public GUITexture InvisibleGUI;
    public int InvisibleDuration = 10;
    /// <summary>
    /// Opaque and transparent shaders, swapped on the body while the invisible pickup is active.
    /// </summary>
    private Shader shader1;
    private Shader shader2;
    private bool MadeFinishLine = false;
    public int CoinsValue = 5;
    /// <summary>
    /// Trip value at which MakeNew places the finish fireworks: 100 for Scene01, rising by 50 per
    /// scene to 650 for Scene12.
    /// </summary>
    private int tripdistance;
    /// <summary>
    /// Start sets exactly one of these for Scene01 to Scene12, depending on whether that level's
    /// Stars key exists. WinGame clears it and picks the overlay from it.
    /// </summary>
    private bool ShowUnlockLevelMessage = false;
    public ParticleEmitter collisionsmoke;
    public ParticleEmitter collisionglass;
    private bool ShowStarsOnly = false;
    /// <summary>
    /// Makes MakeNew spawn the finish fireworks once.
    /// </summary>
    private bool finishlineshowed = false;
    /// <summary>
    /// Fraction of the remaining distance to the target lane covered per fixed step. Start sets it
    /// from 0.2 to 0.30 by vehicle index.
    /// </summary>
    private float changelanespeed = 0.2f;
    public string[] OKCancel;

    /// <summary>
    /// Called repeatedly through Main's InvokeRepeating. While a Yield pickup is active, no coins
    /// are made. Otherwise five coins go in one lane, 70 units apart toward negative z (the
    /// direction traffic spawns in), starting 70 units from the car: with the car at z 0 they land
    /// at -70, -140, -210, -280 and -350.
    /// </summary>
    public void MakeCoins(){
        if (!smashed){
          if (!YieldForMe){
            // On first play, the coin tutorial overlay is shown and time, the listener and the
            // engine sound are paused until a touch on the overlay in Update resumes them.
            if (FirstTime){
                firsttime.texture = MyMaterial[11];
                firsttime.enabled = true;
                Time.timeScale =0;
                AudioListener.pause = true;
                this.GetComponent<AudioSource>().Stop();
            }

            CoinsPos.z = myTransform.position.z;
            CoinsPos.y = 1;
            // CoinsPos.x keeps its last value, so consecutive calls alternate lanes; the first
            // call finds x at 0 and picks -2.1. MakeInvisible and MakeYield also write CoinsPos,
            // so their choice changes where the next coins go.
            if (CoinsPos.x == -2.1f){
                CoinsPos.x = 2.1f;
            }else{
                CoinsPos.x = -2.1f;
            }
            for(int a = 0; a < 5; a++){
                CoinsPos.z = CoinsPos.z - 70;
                Instantiate(Coins,CoinsPos,Coins.transform.rotation);
            }
          }
        }else{
            // Once the car is smashed, the first spawner to fire cancels every Invoke on this
            // component, which stops all three spawners.
            CancelInvoke();
        }
    }

    /// <summary>
    /// Places one invisibility pickup 70 units toward negative z, in the lane opposite the car's
    /// current x. A car at exactly -2.1 gets one at 2.1; any other x gives -2.1.
    /// </summary>
    public void MakeInvisible(){
        if (!smashed){
            CoinsPos = myTransform.position;
            CoinsPos.y = 1;
            if (CoinsPos.x == -2.1f){
                CoinsPos.x = 2.1f;
            }else{
                CoinsPos.x = -2.1f;
            }
            CoinsPos.z = CoinsPos.z - 70;
            Instantiate(PickUpInvisible,CoinsPos,PickUpInvisible.transform.rotation);
        }else{
            CancelInvoke();
        }
    }

    /// <summary>
    /// Same placement rule as MakeInvisible, used for the yield pickup.
    /// </summary>
    public void MakeYield(){
        if (!smashed){
            CoinsPos = myTransform.position;
            CoinsPos.y = 1;
            if (CoinsPos.x == -2.1f){
                CoinsPos.x = 2.1f;
            }else{
                CoinsPos.x = -2.1f;
            }
            CoinsPos.z = CoinsPos.z - 70;
            Instantiate(PickUpYield,CoinsPos,PickUpYield.transform.rotation);
        }else{
            CancelInvoke();
        }
    }

    /// <summary>
    /// Takes object so it can be a SendMessage target; the argument must be a boxed bool or the
    /// cast throws. With false, Update skips the timer, HUD and touch handling and just holds full
    /// throttle.
    /// </summary>
    public void SetEnableUserInput (object enableInput) {
		queryUserInput = (bool)enableInput;
	}
	
	/// <summary>
	/// Locks the screen to landscape-left, resets time scale (WinGame leaves it at 0) and marks the
	/// timer origin.
	/// </summary>
	public void Awake () {
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.autorotateToPortrait = false;
		Screen.orientation = ScreenOrientation.LandscapeLeft;

		bought = false;
		Time.timeScale = 1;
		myTransform = transform;
		seconds = 0;
		secondsconverted = 0;
		minutes = 0;
		hours = 0;
        curseconds = Time.time;
	}

	/// <summary>
	/// Order matters here. Upgrade values and scene settings are read first, then the wheel
	/// colliders are built and tuned for the saved vehicle, and NextCar is started last.
	/// </summary>
	public void Start() {
        // Maximum torque for vehicle indices 0 to 10, used in the tuning chain inside the wheel
        // loop.
        int strength1 = 6000;
        int strength2 = 6400;
        int strength3 = 6600;
        int strength4 = 6800;
        int strength5 = 7000;
        int strength6 = 7200;
        int strength7 = 7400;
        int strength8 = 7600;
        int strength9 = 7800;
        int strength10 = 8000;
        int strength11 = 8200;

        changelanespeed = 0.2f;
        
        // For each upgrade, keys are tried from level 05 down to 01, so the highest stored level
        // wins; with no key the default applies. For example, CashHow03 alone gives its stored
        // interval, and no key at all gives 60 seconds.
        if (PlayerPrefs.HasKey("CashHow05")==true) {
            CoinsHowOften = PlayerPrefs.GetInt("CashHow05");
        }else if (PlayerPrefs.HasKey("CashHow04")==true) {
            CoinsHowOften = PlayerPrefs.GetInt("CashHow04");
        }else if (PlayerPrefs.HasKey("CashHow03")==true) {
            CoinsHowOften = PlayerPrefs.GetInt("CashHow03");
        }else if (PlayerPrefs.HasKey("CashHow02")==true) {
            CoinsHowOften = PlayerPrefs.GetInt("CashHow02");
        }else if (PlayerPrefs.HasKey("CashHow01")==true) {
            CoinsHowOften = PlayerPrefs.GetInt("CashHow01");
        }else{
            CoinsHowOften = 60;
        }
        
        if (PlayerPrefs.HasKey("CashVal05")==true) {
            CoinsValue = PlayerPrefs.GetInt("CashVal05");
        }else if (PlayerPrefs.HasKey("CashVal04")==true) {
            CoinsValue = PlayerPrefs.GetInt("CashVal04");
        }else if (PlayerPrefs.HasKey("CashVal03")==true) {
            CoinsValue = PlayerPrefs.GetInt("CashVal03");
        }else if (PlayerPrefs.HasKey("CashVal02")==true) {
            CoinsValue = PlayerPrefs.GetInt("CashVal02");
        }else if (PlayerPrefs.HasKey("CashVal01")==true) {
            CoinsValue = PlayerPrefs.GetInt("CashVal01");
        }else{
            CoinsValue = 5;
        }

        if (PlayerPrefs.HasKey("InvisibleHow05")==true) {
            PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow05");
        }else if (PlayerPrefs.HasKey("InvisibleHow04")==true) {
            PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow04");
        }else if (PlayerPrefs.HasKey("InvisibleHow03")==true) {
            PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow03");
        }else if (PlayerPrefs.HasKey("InvisibleHow02")==true) {
            PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow02");
        }else if (PlayerPrefs.HasKey("InvisibleHow01")==true) {
            PickUpInvisibleHowOften = PlayerPrefs.GetInt("InvisibleHow01");
        }else{
            PickUpInvisibleHowOften = 70;
        }

        if (PlayerPrefs.HasKey("InvisibleDur05")==true) {
            InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur05");
        }else if (PlayerPrefs.HasKey("InvisibleDur04")==true) {
            InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur04");
        }else if (PlayerPrefs.HasKey("InvisibleDur03")==true) {
            InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur03");
        }else if (PlayerPrefs.HasKey("InvisibleDur02")==true) {
            InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur02");
        }else if (PlayerPrefs.HasKey("InvisibleDur01")==true) {
            InvisibleDuration = PlayerPrefs.GetInt("InvisibleDur01");
        }else{
            InvisibleDuration = 10;
        }

        if (PlayerPrefs.HasKey("YieldHow05")==true) {
            PickUpYieldHowOften = PlayerPrefs.GetInt("YieldHow05");
        }else if (PlayerPrefs.HasKey("YieldHow04")==true) {
            PickUpYieldHowOften = PlayerPrefs.GetInt("YieldHow04");
        }else if (PlayerPrefs.HasKey("YieldHow03")==true) {
            PickUpYieldHowOften = PlayerPrefs.GetInt("YieldHow03");
        }else if (PlayerPrefs.HasKey("YieldHow02")==true) {
            PickUpYieldHowOften = PlayerPrefs.GetInt("YieldHow02");
        }else if (PlayerPrefs.HasKey("YieldHow01")==true) {
            PickUpYieldHowOften = PlayerPrefs.GetInt("YieldHow01");
        }else{
            PickUpYieldHowOften = 40;
        }

        if (PlayerPrefs.HasKey("YieldDur05")==true) {
            YieldDuration = PlayerPrefs.GetInt("YieldDur05");
        }else if (PlayerPrefs.HasKey("YieldDur04")==true) {
            YieldDuration = PlayerPrefs.GetInt("YieldDur04");
        }else if (PlayerPrefs.HasKey("YieldDur03")==true) {
            YieldDuration = PlayerPrefs.GetInt("YieldDur03");
        }else if (PlayerPrefs.HasKey("YieldDur02")==true) {
            YieldDuration = PlayerPrefs.GetInt("YieldDur02");
        }else if (PlayerPrefs.HasKey("YieldDur01")==true) {
            YieldDuration = PlayerPrefs.GetInt("YieldDur01");
        }else{
            YieldDuration = 10;
        }

        
        // Scenes come in groups of three that share NextCarRate; within a group, MakeCarRate and
        // tripdistance rise per scene. A level with no saved Stars key shows the unlock overlay at
        // the finish, and one with the key shows stars only. Scene names outside Scene01 to
        // Scene12 set nothing here.
        if (Application.loadedLevelName == "Scene01" || Application.loadedLevelName == "Scene02" || Application.loadedLevelName == "Scene03"){
           NextCarRate = 1;
           if (Application.loadedLevelName == "Scene01"){
               MakeCarRate = 1;
               tripdistance = 100;
               if (PlayerPrefs.HasKey("FloridaLevel1Stars")==false){
                    ShowUnlockLevelMessage = true;
               }else{
                    ShowStarsOnly = true;
               }
           }else if (Application.loadedLevelName == "Scene02"){
               MakeCarRate = 2;
               tripdistance = 150;
               if (PlayerPrefs.HasKey("FloridaLevel2Stars")==false){
                    ShowUnlockLevelMessage = true;
               }else{
                    ShowStarsOnly = true;
               }
           }else if (Application.loadedLevelName == "Scene03"){
               MakeCarRate = 3;
               tripdistance = 200;
               if (PlayerPrefs.HasKey("FloridaLevel3Stars")==false){
                    ShowUnlockLevelMessage = true;
               }else{
                    ShowStarsOnly = true;
               }
           }
        }else if (Application.loadedLevelName == "Scene04" || Application.loadedLevelName == "Scene05" || Application.loadedLevelName == "Scene06"){
        NextCarRate = 2;
           if (Application.loadedLevelName == "Scene04"){
               MakeCarRate = 4;
               tripdistance = 250;
               if (PlayerPrefs.HasKey("CaliforniaLevel1Stars")==false){
                    ShowUnlockLevelMessage = true;
               }else{
                    ShowStarsOnly = true;
               }
           }else if (Application.loadedLevelName == "Scene05"){
               MakeCarRate = 5;
               tripdistance = 300;
               if (PlayerPrefs.HasKey("CaliforniaLevel2Stars")==false){
                    ShowUnlockLevelMessage = true;
               }else{
                    ShowStarsOnly = true;
               }
           }else if (Application.loadedLevelName == "Scene06"){
               MakeCarRate = 6;
               tripdistance = 350;
               if (PlayerPrefs.HasKey("CaliforniaLevel3Stars")==false){
                    ShowUnlockLevelMessage = true;
               }else{
                    ShowStarsOnly = true;
               }
           }
        }else if (Application.loadedLevelName == "Scene07" || Application.loadedLevelName == "Scene08" || Application.loadedLevelName == "Scene09"){
        NextCarRate = 3;
           if (Application.loadedLevelName == "Scene07"){
               MakeCarRate = 7;
               tripdistance = 400;
               if (PlayerPrefs.HasKey("TexasLevel1Stars")==false){
                    ShowUnlockLevelMessage = true;
               }else{
                    ShowStarsOnly = true;
               }
           }else if (Application.loadedLevelName == "Scene08"){
               MakeCarRate = 8;
               tripdistance = 450;
               if (PlayerPrefs.HasKey("TexasLevel2Stars")==false){
                    ShowUnlockLevelMessage = true;
               }else{
                    ShowStarsOnly = true;
               }
           }else if (Application.loadedLevelName == "Scene09"){
               MakeCarRate = 9;
               tripdistance = 500;
               if (PlayerPrefs.HasKey("TexasLevel3Stars")==false){
                    ShowUnlockLevelMessage = true;
               }else{
                    ShowStarsOnly = true;
               }
           }
        }else if (Application.loadedLevelName == "Scene10" || Application.loadedLevelName == "Scene11" || Application.loadedLevelName == "Scene12"){
           NextCarRate = 4;
           if (Application.loadedLevelName == "Scene10"){
               MakeCarRate = 10;
               tripdistance = 550;
               if (PlayerPrefs.HasKey("ColoradoLevel1Stars")==false){
                    ShowUnlockLevelMessage = true;
               }else{
                    ShowStarsOnly = true;
               }
           }else if (Application.loadedLevelName == "Scene11"){
               MakeCarRate = 11;
               tripdistance = 600;
               if (PlayerPrefs.HasKey("ColoradoLevel2Stars")==false){
                    ShowUnlockLevelMessage = true;
               }else{
                    ShowStarsOnly = true;
               }
           }else if (Application.loadedLevelName == "Scene12"){
               MakeCarRate = 12;
               tripdistance = 650;
               if (PlayerPrefs.HasKey("ColoradoLevel3Stars")==false){
                    ShowUnlockLevelMessage = true;
               }else{
                    ShowStarsOnly = true;
               }
           }
        }
        // The car starts with the right lane (x -2.1) as its target, with the pickup indicators
        // and the end-of-run panel hidden.
        leftposition = 2.1f;
        rightposition = -2.1f;
        LeftOrRight = "Right";
        YieldGUI.enabled = false;
        InvisibleGUI.enabled = false;
        shader1 = Shader.Find ("Specular");
        shader2 = Shader.Find ("Transparent/Specular");
        finishlinestats.enabled = false;
        carsdestroyed.enabled = false;
        cashearned.enabled = false;
        totaltime.enabled = false;
        bonus.enabled = false;
                    // The saved vehicle index must be a valid MyMaterial index; it selects the
                    // texture for the body and all four wheels.
                    if (PlayerPrefs.HasKey("MyTruck")==true) {
                        mycars = PlayerPrefs.GetInt("MyTruck");
                    }else{
                        mycars = 0;
                    }
                    carbody.material.mainTexture = MyMaterial[mycars];
                    carwheel01.material.mainTexture = MyMaterial[mycars];
                    carwheel02.material.mainTexture = MyMaterial[mycars];
                    carwheel03.material.mainTexture = MyMaterial[mycars];
                    carwheel04.material.mainTexture = MyMaterial[mycars];
                    
                     // A missing MyCash key is created with 0.
                     if (PlayerPrefs.HasKey("MyCash")==true) {
                         Cash = PlayerPrefs.GetInt("MyCash");
                     }else{
                         Cash = 0;
                         PlayerPrefs.SetInt("MyCash", Cash);
                     }


		// carsleft is static and survives reloads, so it is reset here.
		carsleft = 0;
		cars = GameObject.FindGameObjectsWithTag("Cars").Length;
		lastPosition = myTransform.position;
		// Continuous dust is off; UpdateWheels and ChangePosition fire bursts with Emit.
		groundDustEffect.GetComponent<ParticleEmitter>().emit = false;
		// All four wheels are powered and handbraked. Only the front pair gets a steer angle, 40
		// degrees, for the wheel graphics.
		wheels = new WheelData[4];
		for (var i = 0; i < 4; i++) {
			wheels[i] = new WheelData();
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
		
		// Each wheel graphic gets a new GameObject, parented to this car, holding a WheelCollider
		// at the graphic's position.
		for (var d = 0; d < wheels.Length; d++){
            if (wheels[d].graphic == null) {
                Debug.Log("You need to assign all four wheels for the car script!");
            }
            if (!wheels[d].graphic.transform.IsChildOf(myTransform)) {
                Debug.Log("Wheels need to be children of the Object with the car script");
            }
            // originalRotation is the rest pose that UpdateWheels multiplies its spin and steer
            // rotation onto.
            wheels[d].originalRotation = wheels[d].graphic.localRotation;
            var collgraphics = new GameObject("WheelCollider");
            collgraphics.transform.parent = myTransform;
            collgraphics.transform.position = wheels[d].graphic.position;
            wheels[d].coll = collgraphics.AddComponent<WheelCollider>();
            // suspensionSpring is a struct, so it is copied, edited and assigned back. Reading it
            // again for the damper keeps the spring value just written.
            JointSpring springs2 = collgraphics.GetComponent<WheelCollider>().suspensionSpring;
            springs2.spring = springs;
            collgraphics.GetComponent<WheelCollider>().suspensionSpring = springs2;
            JointSpring dampers2 = collgraphics.GetComponent<WheelCollider>().suspensionSpring;
            dampers2.damper = dampers;
            collgraphics.GetComponent<WheelCollider>().suspensionSpring = dampers2;
            WheelFrictionCurve forwardFriction = collgraphics.GetComponent<WheelCollider>().forwardFriction;
            // Zero stiffness removes the colliders' tyre friction, so grip, drive and braking come
            // only from the forces HandlePhysics applies. The colliders give suspension and ground
            // contact.
            forwardFriction.stiffness = 0;
            collgraphics.GetComponent<WheelCollider>().forwardFriction = forwardFriction;
            WheelFrictionCurve sidewaysFriction = collgraphics.GetComponent<WheelCollider>().sidewaysFriction;
            sidewaysFriction.stiffness = 0;
            collgraphics.GetComponent<WheelCollider>().sidewaysFriction = sidewaysFriction;
            collgraphics.GetComponent<WheelCollider>().suspensionDistance = 0.1f;
            collgraphics.GetComponent<WheelCollider>().radius = 0.4f;
            // Per-vehicle tuning: each index raises torque and the RPM band by a fixed step. For
            // example, mycars 3 gives torque 6800, 1600 to 6600 RPM, shifts at 2100 and 6100, and
            // lane speed 0.23. The chain sits inside the wheel loop, so it runs four times with
            // the same result. Indices above 10 keep the inspector values.
            if (mycars == 0){
                this.GetComponent<Rigidbody>().mass = 3000;
			    maxTorque = strength1;
			    minRPM = 1000;
			    maxRPM = 6000;
			    shiftDownRPM = 1500;
			    shiftUpRPM = 5500;
                changelanespeed = 0.2f;
            }else if (mycars == 1){
                this.GetComponent<Rigidbody>().mass = 3000;
			    maxTorque = strength2;
			    minRPM = 1200;
			    maxRPM = 6200;
			    shiftDownRPM = 1700;
			    shiftUpRPM = 5700;
                changelanespeed = 0.21f;
            }else if (mycars == 2){
                this.GetComponent<Rigidbody>().mass = 3000;
			    maxTorque = strength3;
			    minRPM = 1400;
			    maxRPM = 6400;
			    shiftDownRPM = 1900;
			    shiftUpRPM = 5900;
                changelanespeed = 0.22f;
            }else if (mycars == 3){
                this.GetComponent<Rigidbody>().mass = 3000;
			    maxTorque = strength4;
			    minRPM = 1600;
			    maxRPM = 6600;
			    shiftDownRPM = 2100;
			    shiftUpRPM = 6100;
                changelanespeed = 0.23f;
            }else if (mycars == 4){
                this.GetComponent<Rigidbody>().mass = 3000;
			    maxTorque = strength5;
			    minRPM = 1800;
			    maxRPM = 6800;
			    shiftDownRPM = 2300;
			    shiftUpRPM = 6300;
                changelanespeed = 0.24f;
            }else if (mycars == 5){
                this.GetComponent<Rigidbody>().mass = 3000;
			    maxTorque = strength6;
			    minRPM = 2000;
			    maxRPM = 7000;
			    shiftDownRPM = 2500;
			    shiftUpRPM = 6500;
                changelanespeed = 0.25f;
            }else if (mycars == 6){
                this.GetComponent<Rigidbody>().mass = 3000;
			    maxTorque = strength7;
			    minRPM = 2200;
			    maxRPM = 7200;
			    shiftDownRPM = 2700;
			    shiftUpRPM = 6700;
                changelanespeed = 0.26f;
            }else if (mycars == 7){
                this.GetComponent<Rigidbody>().mass = 3000;
			    maxTorque = strength8;
			    minRPM = 2400;
			    maxRPM = 7400;
			    shiftDownRPM = 2900;
			    shiftUpRPM = 6900;
                changelanespeed = 0.27f;
            }else if (mycars == 8){
                this.GetComponent<Rigidbody>().mass = 3000;
			    maxTorque = strength9;
			    minRPM = 2600;
			    maxRPM = 7600;
			    shiftDownRPM = 3100;
			    shiftUpRPM = 7100;
                changelanespeed = 0.28f;
            }else if (mycars == 9){
                this.GetComponent<Rigidbody>().mass = 3000;
			    maxTorque = strength10;
			    minRPM = 2800;
			    maxRPM = 7800;
			    shiftDownRPM = 3300;
			    shiftUpRPM = 7300;
                changelanespeed = 0.29f;
            }else if (mycars == 10){
                this.GetComponent<Rigidbody>().mass = 3000;
			    maxTorque = strength11;
			    minRPM = 3000;
			    maxRPM = 8000;
			    shiftDownRPM = 3500;
			    shiftUpRPM = 7500;
                changelanespeed = 0.30f;
            }
        }
        // Read after the loop, so the force height matches the front-left graphic's rest position.
        wheelY = wheels[0].graphic.localPosition.y;
        // centerOfMass is a struct property, so only its y is changed and the vector is written
        // back.
        Vector3 centerOfMass = GetComponent<Rigidbody>().centerOfMass;
        centerOfMass.y = cogY;
        GetComponent<Rigidbody>().centerOfMass = centerOfMass;
		gear = 1;
	// The FirstTime key is written in NextCar; until then, every load pauses on the first tutorial
	// overlay.
	if (PlayerPrefs.HasKey("FirstTime")==true) {
        FirstTime = false;
        firsttime.enabled = false;
	}else{
		FirstTime = true;
        firsttime.enabled = true;
        Time.timeScale =0;
        AudioListener.pause = true;
        this.GetComponent<AudioSource>().Stop();
	}
		// Runs as a coroutine on scaled time; the first chase begins after NextCar's delay.
		StartCoroutine("NextCar");
	}

	/// <summary>
	/// Runs every frame in this order: chase visuals and velocity push, siren blinking, cash text
	/// and the yield raycast, then timer, HUD and touch input, and finally lane pinning after a
	/// crash.
	/// </summary>
	public void Update() {
		// Starting a chase shows the turbo renderers and, once per chase, subtracts 5 from
		// velocity.z. Ending it hides them and adds the 5 back. Nothing changes once smashed.
		if (chasing == true && turbo1.enabled == false && smashed == false){
			turbo1.enabled = true;
			turbo2.enabled = true;
			if (addpush == true){
				Vector3 pushVelocity = GetComponent<Rigidbody>().velocity;
				pushVelocity.z = pushVelocity.z - 5;
				GetComponent<Rigidbody>().velocity = pushVelocity;
                addpush = false;
			}
		}else if (chasing == false && turbo1.enabled == true && smashed == false){
			turbo1.enabled = false;
			turbo2.enabled = false;
            addpush = true;
				Vector3 releaseVelocity = GetComponent<Rigidbody>().velocity;
				releaseVelocity.z = releaseVelocity.z + 5;
				GetComponent<Rigidbody>().velocity = releaseVelocity;
        }
		// While chasing, the lights swap every fireRate2 seconds. Because && binds tighter than
		// ||, the else branch turns both lights off whenever the chase is over and either light is
		// still active.
		if (Time.time > nextFire2 && chasing == true) {
			nextFire2 = Time.time + fireRate2;
			if (sirencolor == "Blue"){
				bluelight.SetActiveRecursively(true);
				redlight.SetActiveRecursively(false);
				sirencolor = "Red";
				}else{
				bluelight.SetActiveRecursively(false);
				redlight.SetActiveRecursively(true);
				sirencolor = "Blue";
			}
		}else if (chasing == false && bluelight.active || chasing == false && redlight.active){
			bluelight.SetActiveRecursively(false);
			redlight.SetActiveRecursively(false);
		}
        CashGUI.text = "$" + Cash;
        if (YieldForMe == true){
            myypos = myTransform.position;
            myypos.y = 1;
            // Casts 100 units along world -z from the car at height 1. Only the first collider hit
            // is checked, so any other object in front blocks the message.
            if(Physics.Raycast( myypos, -Vector3.forward , out hit, 100)) {
                if (hit.collider.gameObject.tag == "Cars" || hit.collider.gameObject.tag == "Buses"){
                    hit.collider.gameObject.SendMessage("GiveWay", SendMessageOptions.DontRequireReceiver);
                }
            }
        }
		// Timer, HUD and touch handling run only while queryUserInput is true.
		if (queryUserInput) {
			// seconds counts from scene start with the completed minutes removed; a minute is
			// added when it reaches 60. The text shows the time since scene start modulo 60.
			seconds = (int)(Time.time - curseconds - (60 * minutes));
			secondsconverted = (int)((Time.time - curseconds) % 60);

			// Crossing 60 bumps minutes, which makes the next frame's seconds fall back by 60. At
			// 61.5 s after curseconds, seconds is 61 and minutes becomes 1; afterwards seconds is
			// 1.
			if (seconds >= 60){
				minutes = minutes + 1;
			}
			if (minutes >= 60){
				minutes = 0;
				hours = hours + 1;
			}
			// The text has no zero padding, so 65 seconds shows as 1:5.
			curtime.text = "" + minutes + ":" + secondsconverted;
			myspeed = (int)(GetComponent<Rigidbody>().velocity.magnitude*2.237f);
			myspeedgui.text = "" + myspeed + "/kmh";
			// Distance accumulates frame-to-frame moves in any direction, including lane changes.
			distanceTravelled += (myTransform.position - lastPosition).magnitude;
			lastPosition = myTransform.position;
			// trip is the distance divided by 100, rounded to one decimal: 1234 units gives 123.4,
			// rounded to 123, then 12.3.
			trip = Mathf.Round(distanceTravelled/100*10)/10;
			carsleftgui.text = "" + trip + "km";
			if (flying == true){
                if (Time.time > nextFire1) {
                    nextFire1 = Time.time + fireRate1;
				    accelerationfire.Emit();
                }
			}
			// steer is kept within [-1,1] before any touch code runs.
			if (steer > 1 )
				steer = 1;
			if (steer < -1 )
				steer = -1;
			// Each touch in the Began or Moved phase is tested against the overlays in this order,
			// and only the first match acts.
			if (Input.touchCount > 0){
			for (int touch = 0; touch < Input.touchCount; touch++){
					Touch myTouch = Input.GetTouch(touch);
					if ((myTouch.phase == TouchPhase.Began || myTouch.phase == TouchPhase.Moved)){
						        // Dismissing the tutorial overlay resumes time, the listener and
						        // the engine sound. After three dismissals FirstTime is cleared,
						        // so MakeCoins and NextCar stop showing overlays.
						        if (firsttime.HitTest(myTouch.position) && firsttime.enabled == true){
                                    this.GetComponent<AudioSource>().Play ();
                                    Time.timeScale = 1;
                                    AudioListener.pause = false;
                                    firsttime.enabled = false;
                                    this.GetComponent<AudioSource>().PlayOneShot(click);
                                    firsttimecounter++;
                                    if (firsttimecounter >=3){
                                        FirstTime = false;
                                    }
                                    camera1.SendMessage("RemoveStars", SendMessageOptions.DontRequireReceiver);
								}else if (turboarea.HitTest (myTouch.position) && LeftOrRight == "Left"){
									skidding = true;				
									accelerationfire.Emit();
									this.GetComponent<AudioSource>().pitch = 1;
									this.GetComponent<AudioSource>().volume = 1;
									this.GetComponent<AudioSource>().PlayOneShot(accelerationexplode);
									LeftOrRight = "Right";
									StartCoroutine("ChangePosition");
								}else if (handbreak.HitTest (myTouch.position) && LeftOrRight == "Right"){
										skidding = true;
										accelerationfire.Emit();		
									this.GetComponent<AudioSource>().pitch = 1;
									this.GetComponent<AudioSource>().volume = 1;
									this.GetComponent<AudioSource>().PlayOneShot(accelerationexplode);
									LeftOrRight = "Left";
									StartCoroutine("ChangePosition");
								}else if (menu.HitTest (myTouch.position)){
									this.GetComponent<AudioSource>().Stop ();
                                    this.GetComponent<AudioSource>().PlayOneShot(click);
									AudioListener.pause = true;
								}else if (restart.HitTest (myTouch.position)){
									this.GetComponent<AudioSource>().Stop ();
                                    this.GetComponent<AudioSource>().PlayOneShot(click);
									StartCoroutine("loadrestart");
								}
					}
			}			
				}else{
                    if (!smashed){
						motor = 1;
						steer = 0;
						brake = 0;
                    }
				}
		}else{
           if (!smashed){
				motor = 1;
				steer = 0;
				brake = 0;
            }
        }
		// After a crash, x is pinned every frame to the lane the car was heading for.
		if (smashed){
				if (LeftOrRight == "Right"){
					Vector3 rightPosition = myTransform.position;
					rightPosition.x = -2.1f;
					myTransform.position = rightPosition;
				}else{
					Vector3 leftPosition = myTransform.position;
					leftPosition.x = 2.1f;
					myTransform.position = leftPosition;
				}
		}
	}

	/// <summary>
	/// onGround comes from the previous step's UpdateWheels. On the ground, HandlePhysics applies
	/// forces and calls CalcEngine itself. In the air, CalcEngine only revs the engine and its
	/// result is discarded.
	/// </summary>
	public void FixedUpdate() {
		if (onGround){
			HandlePhysics();
        }else{
			CalcEngine();
        }
		UpdateWheels();
       // Engine pitch and volume follow throttle and RPM: motor 1 at 3000 of 6000 RPM gives pitch
       // 0.5+0.2+0.4 = 1.1 and volume 0.5+0.8+0.1 = 1.4. Skids, radio chatter and crashes hold
       // both at 1.
       if (!skidding && chatter == false && !smashed){
			GetComponent<AudioSource>().pitch = 0.5f + 0.2f*motor + 0.8f*engineRPM/maxRPM;
			GetComponent<AudioSource>().volume = 0.5f + 0.8f*motor + 0.2f*engineRPM/maxRPM;
		}else{
			GetComponent<AudioSource>().pitch = 1;
			GetComponent<AudioSource>().volume = 1;
		}
		// Lane change: x covers changelanespeed of the remaining way per fixed step, so at 0.2 it
		// goes from 2.1 toward -2.1 as 1.26, then about 0.59. The else branch, reached once x is
		// at or past the lane, restores throttle and releases the brake.
		if (LeftOrRight == "Right"){
			if (myTransform.position.x > -2.1f){
				Vector3 position = myTransform.position;
				position.x = Mathf.Lerp(myTransform.position.x,rightposition, changelanespeed);
				myTransform.position = position;
				if (myTransform.position.x > 2){
					motor = 0;
					brake = 1;
				}
			}else{
				brake = 0;
				motor = 1;
			}
		}else if (LeftOrRight == "Left"){
			if (myTransform.position.x < 2.1f){
				Vector3 position = myTransform.position;
				position.x = Mathf.Lerp(myTransform.position.x,leftposition, changelanespeed);
				myTransform.position = position;
				if (myTransform.position.x < -2){
					motor = 0;
					brake = 1;
				}
			}else{
				brake = 0;
				motor = 1;
			}
		}
		// Final clamp keeps the car between the two lanes at ±2.1.
		if (myTransform.position.x < -2.1f){
			Vector3 clampedPosition = myTransform.position;
			clampedPosition.x = -2.1f;
			myTransform.position = clampedPosition;
		}else if (myTransform.position.x > 2.1f){
			Vector3 clampedPosition = myTransform.position;
			clampedPosition.x = 2.1f;
			myTransform.position = clampedPosition;
		}
	}
	
	public Vector3 Target () {
		return myTransform.position;
	}

	/// <summary>
	/// Lane-change effects run in sequence: a dust burst at once, the skid clip 0.3 seconds later,
	/// then skidding is cleared after another 0.2 seconds. That returns FixedUpdate's engine sound
	/// to its RPM mix and stops UpdateWheels' skid dust.
	/// </summary>
	public IEnumerator ChangePosition () {
		groundDustEffect.GetComponent<ParticleEmitter>().Emit();
		yield return new WaitForSeconds(0.3f);
		this.GetComponent<AudioSource>().pitch = 1;
		this.GetComponent<AudioSource>().volume = 1;
		this.GetComponent<AudioSource>().PlayOneShot(carskid);
		yield return new WaitForSeconds(0.2f);
		skidding = false;
	}

	/// <summary>
	/// Runs every fixed step after the physics. It spins and steers the wheel graphics, recomputes
	/// onGround for the next step, sets each graphic's height from its ground contact and emits
	/// skid dust.
	/// </summary>
	public void UpdateWheels() {
		// update wheel meshes
		float handb = handbrake*GetComponent<Rigidbody>().velocity.magnitude*0.1f;
		if (handb > 1)
			handb = 1;
		float slipSum = 0;	// measure average slip level
		
		// foreach wheel
		onGround = false;
		for (var i = 0; i < wheels.Length; i++) {
			// Spin in degrees is wheelRPM/60 turns per second, times -rev*360, times the step,
			// wrapped to 0..360. At wheelRPM 300, rev 1 and a 0.02 step, that is -36 degrees per
			// step.
			wheels[i].rotation = Mathf.Repeat(wheels[i].rotation + wheelRPM / 60*-(rev*360)*Time.fixedDeltaTime, 360);
			// Spin about x, then steer about y scaled by steer, applied on top of the rest pose.
			wheels[i].graphic.localRotation = Quaternion.Euler(wheels[i].rotation, wheels[i].maxSteerAngle * steer, 0) * wheels[i].originalRotation;
			if (wheels[i].coll.isGrounded) {
				onGround = true;
				flying = false;
				flue = true;
			}else if (this.enabled == true){
				flying = true;
			}
			
			// just for tuning slip of wheelspin and cornering for emulation
			slip = cornerSlip +						// slip from cornering
					(wheels[i].powered ? driveSlip : 0) +	// slip from wheelspin
					(wheels[i].handbraked ? handb : 0);	// slip from handbrake
			slipSum += slip;
			
			// Position wheels according to suspension state
			WheelHit whh;
			WheelCollider coll = wheels[i].coll;
            if (coll.GetGroundHit(out whh)) {
                // The wheel centre's height above the contact along the car's up axis, minus the
                // radius, is the gap to close. Local y 0.3, a centre 0.55 above the hit and radius
                // 0.4 give a gap of 0.15, so the graphic moves to 0.15.
                float y = wheels[i].graphic.localPosition.y-(Vector3.Dot(wheels[i].graphic.position - whh.point,myTransform.up) - wheels[i].coll.radius);
                Vector3 graphicPosition = wheels[i].graphic.localPosition;
                graphicPosition.y = y;
                wheels[i].graphic.localPosition = graphicPosition;
                // Create skidding effect on ground
				if (skidding && slip > 0.5f ) {	// skid if slip is > 0.5
					groundDustEffect.position = whh.point;
					groundDustEffect.GetComponent<ParticleEmitter>().worldVelocity = GetComponent<Rigidbody>().velocity*0.5f;
					groundDustEffect.GetComponent<ParticleEmitter>().minEmission = (slip-0.5f)*3;
					groundDustEffect.GetComponent<ParticleEmitter>().maxEmission = (slip-0.5f)*3;
					groundDustEffect.GetComponent<ParticleEmitter>().Emit();
				}
			}else { 
				// A wheel off the ground turns continuous dust emission off.
				groundDustEffect.GetComponent<ParticleEmitter>().emit = false;
			}
		}
		
		// assign wheelslip for sound mixing
		slipSum /= wheels.Length;
	}

	/// <summary>
	/// Acts only in forward gears. Above shiftUpRPM it shifts up unless already in the top gear
	/// (Length-1, 4 with the default ratios); below shiftDownRPM it shifts down but never below 1.
	/// Gear 0 is left to HandlePhysics.
	/// </summary>
	public void AutomaticTransmission () {
		// if shifting is a-ok then
		if (gear > 0) {
			if (engineRPM > shiftUpRPM && gear < gearRatios.Length-1)
				gear++;
			if (engineRPM < shiftDownRPM && gear > 1)
				gear--;
		}
	}

	/// <summary>
	/// Returns the drive force magnitude that HandlePhysics multiplies along the travel direction,
	/// or 0. It also updates engineRPM and, on the ground, the gear.
	/// </summary>
	public float CalcEngine () {
		// Brake plus handbrake above 0.1 cuts throttle, and the zero stays in motor until
		// something writes it again.
		if ( brake+handbrake > 0.1f )
			motor = 0;
	
		float drag = 0;
		// In the air RPM free-revs: motor above 0.3 raises it and below lowers it, by 25000 per
		// second per unit of difference, clamped to the RPM band. Called from FixedUpdate,
		// Time.deltaTime is the fixed step, so motor 1 at 0.02 climbs 350 per step.
		if (!onGround){
			engineRPM = Mathf.Clamp(engineRPM + (motor-0.3f)*25000*Time.deltaTime, minRPM, maxRPM);
            drag=0;
		}else{
			// On the ground, RPM follows the wheels: 10 units per second gives wheelRPM 300 and,
			// in gear 1, 300*2.66*3.4 ≈ 2713. In reverse the negative ratio makes it negative, so
			// the next check lifts it to minRPM.
			AutomaticTransmission();
		// calculate engine RPM from wheel RPM
			engineRPM = wheelRPM*gearRatios[gear]*finalDriveRatio;
			if (engineRPM < minRPM)
				engineRPM = minRPM;
			if (engineRPM < maxRPM){
			// Torque curve: x maps 0..maxRPM onto -1..1, and gr = 0.5*(2-x²) peaks at 1 at half of
			// maxRPM and drops to 0.5 at either end. 3000 of 6000 RPM gives x 0 and gr 1.
			float x = 2*(engineRPM/maxRPM)-1;
			float gr = 0.5f*(-x*x+2);
            // calc motor torque
            var to = gearRatios[gear] * finalDriveRatio / wheelRadius;  // calc torque output
            // Force is throttle × maxTorque × curve × ratio/radius. Gear 1 gives 2.66*3.4/0.45 ≈
            // 20.1, so full throttle, 6000 torque and gr 1 give about 120600. The reverse ratio
            // makes it negative, pushing backward.
            drag = motor * maxTorque * gr * to;
			}else{
				drag = 0;
			}
		}
		return drag;
	}

	/// <summary>
	/// Force model run each grounded fixed step. It estimates wheel RPM, handles reverse, adds
	/// engine, brake and cornering forces at one point, then turns the car by a damped yaw instead
	/// of letting physics rotate it.
	/// </summary>
	public void HandlePhysics () {
	// forces
		var vel = GetComponent<Rigidbody>().velocity;
		// Wheel RPM is estimated as speed times 30, so 10 units per second gives 300.
		wheelRPM = vel.magnitude*60*0.5f;	// estimate wheel RPM
		// Yaw rate is zeroed so only the Rotate call at the end turns the car; pitch and roll stay
		// with the physics.
		GetComponent<Rigidbody>().angularVelocity = new Vector3(GetComponent<Rigidbody>().angularVelocity.x,0,GetComponent<Rigidbody>().angularVelocity.z);
		
		// current velocity direction
            Vector3 vel3 = -myTransform.TransformDirection(Vector3.forward);
            
            Vector3 vel3flat;
            vel3flat = new Vector3(vel3.x,0,vel3.z);
		    var velN = Vector3.Normalize(vel3flat);
		    var horVel = new Vector3(vel.x, 0, vel.z);
		    rev = Mathf.Sign(Vector3.Dot(horVel, velN));
		    // Braking while rolling backward or nearly stopped (speed below about 0.71) selects
		    // reverse gear.
		    if (rev < 0 || horVel.sqrMagnitude < 0.5f){
			    if (brake > 0.1f)
				    gear = 0;
		    }
		    // In reverse, brake and motor are swapped each step, so the brake input drives
		    // backward. Stopped with brake 1 and motor 0, gear becomes 0, then motor is 1 and
		    // brake 0, and CalcEngine's negative ratio pushes backward. Throttle while moving
		    // forward or slow is swapped into brake above 0.1 and returns to gear 1.
		    if (gear == 0){
			    // HACK! blending between neutral and reverse is tricky
			    float brakeTemp = brake;
			    brake = motor;
			    motor = brakeTemp;
			    if (rev > 0 || horVel.sqrMagnitude < 0.5f){
				    if (brake > 0.1f)
					    gear = 1;
			    }
		    }
		    var drag = velN*CalcEngine();
		    // The brake force opposes horizontal velocity with mass × maxBrakeAccel × (brake +
		    // half handbrake, capped at 1); full brake on 3000 mass gives 30000. At zero velocity,
		    // normalized gives a zero vector and no force.
		    var handb = brake + handbrake*0.5f;
		    if (handb > 1) handb = 1;
		    var friction = -horVel.normalized*handb*GetComponent<Rigidbody>().mass*maxBrakeAccel;
		    // corner force (adjust this for better turning!)
		    velN *= horVel.magnitude;
		    velN = Quaternion.AngleAxis(steer*30, Vector3.up) * velN;
		    velN *= rev;
		    var deltaV = (horVel-velN).magnitude;
		    var maxAccel = maxCornerAccel;
		    if (maxAccel > deltaV) maxAccel = deltaV;      
		    var cornerForce = -(horVel-velN).normalized*maxAccel*GetComponent<Rigidbody>().mass;
		    // cornerSlip = (capped acceleration / maxCornerAccel)³: a difference of 5 gives 0.125,
		    // and one of 10 or more gives 1.
		    cornerSlip = Mathf.Pow(maxAccel/maxCornerAccel, 3);
		    // apply forces
		    GetComponent<Rigidbody>().AddForceAtPosition(friction + drag + cornerForce, myTransform.position + myTransform.up*wheelY);
		    
		    // Make heading go towards velocity
		    float handlingf = 1 + handbrake*4;
		    if (rev >= 0)
		    	handlingf = 1;
		    // Heading damping falls with speed: 16 at rest, 2 at 7 units per second.
		    var headingDamper = (15 / (2*vel.magnitude + 1)+1)*handlingf;
		    var tendency = 1-handlingTendency*cornerSlip;
		    // Steering that opposes the current yaw direction ignores the slip penalty.
		    if (rev*steer*steerVelo < 0)
		    	tendency = 1;
		    // Cap on yaw per step is 2 × step × handling × tendency, which is 0.04 radians at a
		    // 0.02 step with both factors at 1.
		    var maxSteer =  2*Time.fixedDeltaTime*handlingf*tendency;
		    var potentialVel = vel.magnitude;
		    if (vel.magnitude < 1)
		    {	// hack to increase the correctional forces when slow
		    	// Below 1 unit per second, speed is raised to speed^0.3, so 0.5 becomes about
		    	// 0.81.
		    	potentialVel = Mathf.Pow(vel.magnitude, 0.3f);
		    }
		    // Target yaw per step scales with steer and speed: steer 1 at 10 units per second and
		    // a 0.02 step gives 0.1 radians before the clamp. Below 0.1 units per second it is 0.
		    var steerV = rev*steer*potentialVel*0.5f*Time.fixedDeltaTime*handlingf;
		    if (vel.magnitude < 0.1f)
		    	steerV = 0;
		    // steerVelo approaches steerV by 0.02 × step × headingDamper per step without passing
		    // it.
		    if (steerV > steerVelo){
		    	steerVelo += 0.02f*Time.fixedDeltaTime*headingDamper;
		    	if (steerV < steerVelo)
		    		steerVelo = steerV;
		    }else{
		    	steerVelo -= 0.02f*Time.fixedDeltaTime*headingDamper;
		    	if (steerV > steerVelo)
		    		steerVelo = steerV;
		    }
		    // clamp it so we don't over correct
		    steerVelo = Mathf.Clamp(steerVelo,-maxSteer, maxSteer);
		    // steerVelo is in radians; Rad2Deg converts it for Rotate.
		    myTransform.Rotate(Vector3.up*steerVelo*Mathf.Rad2Deg);
    }

	public void endrace(){
	}

	/// <summary>
	/// Radio chatter, then a chase. It waits a scene-dependent random whole number of seconds
	/// (integer Random.Range excludes the maximum, so 15 to 19 for NextCarRate 1), plays a chatter
	/// clip, waits 4 seconds, then sends Choosen to a Cars-tagged object. All waits run on scaled
	/// time, so pauses stretch them.
	/// </summary>
	public IEnumerator NextCar() {
        chatter = true;
        if (NextCarRate == 1){
            yield return new WaitForSeconds(Random.Range(15, 20));
        }else if (NextCarRate == 2){
            yield return new WaitForSeconds(Random.Range(12, 17));
            }else if (NextCarRate == 3){
            yield return new WaitForSeconds(Random.Range(10, 15));
        }else{
            yield return new WaitForSeconds(Random.Range(8, 12));
        }
        // The index is 1 to 8, so policechatter needs at least 9 entries and entry 0 is never
        // played.
        whichchatter = Random.Range(1, 9);
        this.GetComponent<AudioSource>().Stop();
        camera1.GetComponent<AudioSource>().Stop();
        this.GetComponent<AudioSource>().volume = 1;
        this.GetComponent<AudioSource>().pitch = 1;
        this.GetComponent<AudioSource>().PlayOneShot(policechatter[whichchatter]);
        yield return new WaitForSeconds(4);
        camera1.SendMessage("AdjustSmoothTime", SendMessageOptions.DontRequireReceiver);
        // On first play this shows overlay 12 and writes the FirstTime key, so later loads skip
        // the tutorials.
        if (FirstTime){
            firsttime.texture = MyMaterial[12];
            firsttime.enabled = true;
            PlayerPrefs.SetString("FirstTime","True");
            Time.timeScale =0;
            AudioListener.pause = true;
            this.GetComponent<AudioSource>().Stop();
        }
        this.GetComponent<AudioSource>().Play();
		chatter= false;
		CurCar = GameObject.FindGameObjectsWithTag("Cars");
		// The chased car is index 2 or higher in the snapshot, so its first two entries are never
		// chosen.
		if (CurCar.Length > 0 && !smashed) {
			sirensnd.GetComponent<AudioSource>().Play();
			whichcar = Random.Range(2, CurCar.Length);
			nextcar = whichcar;
			CurCar[whichcar].SendMessage("Choosen", SendMessageOptions.DontRequireReceiver);
			chasing=true;
			}
	}

	/// <summary>
	/// Reported when a car gets away. Losing the chased car ends the chase and detonates the
	/// player; any other car is replaced by a new one beyond the farthest vehicle.
	/// </summary>
	public void GotAway (GameObject gotawaycar) {
		if (chasing==true){
			if (gotawaycar.gameObject == CurCar[whichcar].gameObject){
				chasing = false;
				StartCoroutine("Detonate");
			}else{
				CarPos = FindFarthest().transform.position;
                // The spawn gap beyond the farthest vehicle shrinks with MakeCarRate, from 80 to
                // 85 units for Scene01 to 50 to 55 for Scene12, the last range also covering
                // unlisted scenes, which leave MakeCarRate at 0. Float Random.Range includes both
                // ends.
                if (MakeCarRate == 1){
                    CarPos.z = CarPos.z - Random.Range(80f, 85f);
                }else if (MakeCarRate == 2){
                    CarPos.z = CarPos.z - Random.Range(75f, 80f);
                }else if (MakeCarRate == 3){
                    CarPos.z = CarPos.z - Random.Range(70f, 75f);
                }else if (MakeCarRate == 4){
                    CarPos.z = CarPos.z - Random.Range(66f, 71f);
                }else if (MakeCarRate == 5){
                    CarPos.z = CarPos.z - Random.Range(64f, 69f);
                }else if (MakeCarRate == 6){
                    CarPos.z = CarPos.z - Random.Range(62f, 67f);
                }else if (MakeCarRate == 7){
                    CarPos.z = CarPos.z - Random.Range(60f, 65f);
                }else if (MakeCarRate == 8){
                    CarPos.z = CarPos.z - Random.Range(58f, 63f);
                }else if (MakeCarRate == 9){
                    CarPos.z = CarPos.z - Random.Range(56f, 61f);
                }else if (MakeCarRate == 10){
                    CarPos.z = CarPos.z - Random.Range(54f, 59f);
                }else if (MakeCarRate == 11){
                    CarPos.z = CarPos.z - Random.Range(52f, 57f);
                }else{
                    CarPos.z = CarPos.z - Random.Range(50f, 55f);
                }
				// randx is 0 to 9, so each lane has an equal chance.
				randx = Random.Range(0, 10);
				if (randx < 5){
					CarPos.x = -2.1f;
				}else{
					CarPos.x = 2.1f;
				}
				Instantiate(xn,CarPos,xn.transform.rotation);
			}
		}else{
				// Without a chase, every escaped car is replaced the same way.
				CarPos = FindFarthest().transform.position;
                if (MakeCarRate == 1){
                    CarPos.z = CarPos.z - Random.Range(80f, 85f);
                }else if (MakeCarRate == 2){
                    CarPos.z = CarPos.z - Random.Range(75f, 80f);
                }else if (MakeCarRate == 3){
                    CarPos.z = CarPos.z - Random.Range(70f, 75f);
                }else if (MakeCarRate == 4){
                    CarPos.z = CarPos.z - Random.Range(66f, 71f);
                }else if (MakeCarRate == 5){
                    CarPos.z = CarPos.z - Random.Range(64f, 69f);
                }else if (MakeCarRate == 6){
                    CarPos.z = CarPos.z - Random.Range(62f, 67f);
                }else if (MakeCarRate == 7){
                    CarPos.z = CarPos.z - Random.Range(60f, 65f);
                }else if (MakeCarRate == 8){
                    CarPos.z = CarPos.z - Random.Range(58f, 63f);
                }else if (MakeCarRate == 9){
                    CarPos.z = CarPos.z - Random.Range(56f, 61f);
                }else if (MakeCarRate == 10){
                    CarPos.z = CarPos.z - Random.Range(54f, 59f);
                }else if (MakeCarRate == 11){
                    CarPos.z = CarPos.z - Random.Range(52f, 57f);
                }else{
                    CarPos.z = CarPos.z - Random.Range(50f, 55f);
                }
				randx = Random.Range(0, 10);
				if (randx < 5){
					CarPos.x = -2.1f;
				}else{
					CarPos.x = 2.1f;
				}
				Instantiate(xn,CarPos,xn.transform.rotation);
		}
	}

	/// <summary>
	/// Spawns a bus with the same gap and lane rules as new cars.
	/// </summary>
	public void MakeNewBus() {
				CarPos = FindFarthest().transform.position;
                if (MakeCarRate == 1){
                    CarPos.z = CarPos.z - Random.Range(80f, 85f);
                }else if (MakeCarRate == 2){
                    CarPos.z = CarPos.z - Random.Range(75f, 80f);
                }else if (MakeCarRate == 3){
                    CarPos.z = CarPos.z - Random.Range(70f, 75f);
                }else if (MakeCarRate == 4){
                    CarPos.z = CarPos.z - Random.Range(66f, 71f);
                }else if (MakeCarRate == 5){
                    CarPos.z = CarPos.z - Random.Range(64f, 69f);
                }else if (MakeCarRate == 6){
                    CarPos.z = CarPos.z - Random.Range(62f, 67f);
                }else if (MakeCarRate == 7){
                    CarPos.z = CarPos.z - Random.Range(60f, 65f);
                }else if (MakeCarRate == 8){
                    CarPos.z = CarPos.z - Random.Range(58f, 63f);
                }else if (MakeCarRate == 9){
                    CarPos.z = CarPos.z - Random.Range(56f, 61f);
                }else if (MakeCarRate == 10){
                    CarPos.z = CarPos.z - Random.Range(54f, 59f);
                }else if (MakeCarRate == 11){
                    CarPos.z = CarPos.z - Random.Range(52f, 57f);
                }else{
                    CarPos.z = CarPos.z - Random.Range(50f, 55f);
                }
				randx = Random.Range(0, 10);
				if (randx < 5){
					CarPos.x = -2.1f;
				}else{
					CarPos.x = 2.1f;
				}
				Instantiate(Bus,CarPos,Bus.transform.rotation);
	}

	public void MakeNewTruck() {
				CarPos = FindFarthest().transform.position;
                if (MakeCarRate == 1){
                    CarPos.z = CarPos.z - Random.Range(80f, 85f);
                }else if (MakeCarRate == 2){
                    CarPos.z = CarPos.z - Random.Range(75f, 80f);
                }else if (MakeCarRate == 3){
                    CarPos.z = CarPos.z - Random.Range(70f, 75f);
                }else if (MakeCarRate == 4){
                    CarPos.z = CarPos.z - Random.Range(66f, 71f);
                }else if (MakeCarRate == 5){
                    CarPos.z = CarPos.z - Random.Range(64f, 69f);
                }else if (MakeCarRate == 6){
                    CarPos.z = CarPos.z - Random.Range(62f, 67f);
                }else if (MakeCarRate == 7){
                    CarPos.z = CarPos.z - Random.Range(60f, 65f);
                }else if (MakeCarRate == 8){
                    CarPos.z = CarPos.z - Random.Range(58f, 63f);
                }else if (MakeCarRate == 9){
                    CarPos.z = CarPos.z - Random.Range(56f, 61f);
                }else if (MakeCarRate == 10){
                    CarPos.z = CarPos.z - Random.Range(54f, 59f);
                }else if (MakeCarRate == 11){
                    CarPos.z = CarPos.z - Random.Range(52f, 57f);
                }else{
                    CarPos.z = CarPos.z - Random.Range(50f, 55f);
                }
				randx = Random.Range(0, 10);
				if (randx < 5){
					// Trucks use lanes at ±2.5 instead of ±2.1.
					CarPos.x = -2.5f;
				}else{
					CarPos.x = 2.5f;
				}
				Instantiate(Truck,CarPos,Truck.transform.rotation);
	}

	/// <summary>
	/// Called when the chased car is caught. Once trip reaches tripdistance, the finish fireworks
	/// are placed once at the last spawn position (CarPos before it is recomputed), then a
	/// replacement car is spawned beyond the farthest vehicle.
	/// </summary>
	public void MakeNew() {
        if (trip >= tripdistance){
           if (ShowUnlockLevelMessage && finishlineshowed == false){
            Instantiate(FireWorks,CarPos,FireWorks.transform.rotation);
            finishlineshowed = true;
           }else if (ShowStarsOnly && finishlineshowed == false){
            Instantiate(FireWorks,CarPos,FireWorks.transform.rotation);
            finishlineshowed = true;
           }
        }
		FindFarthest();
		CarPos = FindFarthest().transform.position;
        if (MakeCarRate == 1){
            CarPos.z = CarPos.z - Random.Range(80f, 85f);
        }else if (MakeCarRate == 2){
            CarPos.z = CarPos.z - Random.Range(75f, 80f);
        }else if (MakeCarRate == 3){
            CarPos.z = CarPos.z - Random.Range(70f, 75f);
        }else if (MakeCarRate == 4){
            CarPos.z = CarPos.z - Random.Range(66f, 71f);
        }else if (MakeCarRate == 5){
            CarPos.z = CarPos.z - Random.Range(64f, 69f);
        }else if (MakeCarRate == 6){
            CarPos.z = CarPos.z - Random.Range(62f, 67f);
        }else if (MakeCarRate == 7){
            CarPos.z = CarPos.z - Random.Range(60f, 65f);
        }else if (MakeCarRate == 8){
            CarPos.z = CarPos.z - Random.Range(58f, 63f);
        }else if (MakeCarRate == 9){
            CarPos.z = CarPos.z - Random.Range(56f, 61f);
        }else if (MakeCarRate == 10){
            CarPos.z = CarPos.z - Random.Range(54f, 59f);
        }else if (MakeCarRate == 11){
            CarPos.z = CarPos.z - Random.Range(52f, 57f);
        }else{
            CarPos.z = CarPos.z - Random.Range(50f, 55f);
        }
		randx = Random.Range(0, 10);
		if (randx < 5){
			CarPos.x = -2.1f;
		}else{
			CarPos.x = 2.1f;
		}
		Instantiate(xn,CarPos,xn.transform.rotation);
	}

	/// <summary>
	/// Returns the Cars-tagged object with the largest z distance from the player. Outside Scene01
	/// to Scene03, Buses-tagged objects compete too and win ties. It returns null when nothing lies
	/// at a nonzero distance, and every caller reads its transform, so at least one such vehicle
	/// must exist.
	/// </summary>
	public GameObject FindFarthest () {
		GameObject[] CurCar; 
		float farthestDist = 0.0f;
		CurCar = GameObject.FindGameObjectsWithTag("Cars");
		GameObject farthest = null;
        GameObject notmax;
		foreach (GameObject obj in CurCar)
		{
			float dist = Mathf.Abs(obj.transform.position.z - myTransform.position.z);
		
			if (dist > farthestDist)
			{
				farthest = obj;
				farthestDist = dist;
			}
		}
        if (Application.loadedLevelName != "Scene01" && Application.loadedLevelName != "Scene02" && Application.loadedLevelName != "Scene03"){
			GameObject farthest2 = null;
			GameObject[] CurCar2; 
			float farthestDist1 = 0.0f;
			CurCar2 = GameObject.FindGameObjectsWithTag("Buses");
			foreach (GameObject obj2 in CurCar2){
				float dist1 = Mathf.Abs(obj2.transform.position.z - myTransform.position.z);
			
				if (dist1 > farthestDist1){
					farthest2 = obj2;
					farthestDist1 = dist1;
				}
			}
            if (farthestDist > farthestDist1){
                notmax = farthest;
            }else{
                farthest = farthest2;
                notmax = farthest;
            }
		}else{
            notmax = farthest;
        }
		return notmax;
	}

	/// <summary>
	/// A coroutine, so effects can be staggered. DeathCollider and bus hits always detonate.
	/// Hitting the chased car during a chase catches it, stops the siren, sends Smashed and spawns
	/// a replacement; hitting any other car detonates. Detonate's smashed check makes repeat calls
	/// do nothing.
	/// </summary>
	public IEnumerator OnCollisionEnter(Collision collision) {
		if(collision.gameObject != null)
		{
            if (collision.gameObject.tag == "DeathCollider"){
                StartCoroutine("Detonate");
            }
            if (collision.gameObject.tag == "Cars"){
                if (chasing==true){
                    if (collision.gameObject == CurCar[whichcar].gameObject){
                        chasing = false;
                        sirensnd.GetComponent<AudioSource>().Stop();
                        collision.gameObject.SendMessage("Smashed", SendMessageOptions.DontRequireReceiver);
                        MakeNew();
                    }else{
                        StartCoroutine("Detonate");
                    }
                }else{
                    StartCoroutine("Detonate");
                }
                Sparkles01.Emit();
                Sparkles02.Emit();
                // Sparks appear at impact, and smoke and glass follow 0.1 seconds later.
                yield return new WaitForSeconds(0.1f);
                collisionsmoke.Emit();
                collisionglass.Emit();
            }
            if (collision.gameObject.tag == "Buses"){
                Sparkles01.Emit();
                Sparkles02.Emit();
                yield return new WaitForSeconds(0.1f);
                collisionsmoke.Emit();
                collisionglass.Emit();
                StartCoroutine("Detonate");
            }
		}
	}

	/// <summary>
	/// Adds to both the saved total and the run's earnings.
	/// </summary>
	public void AddCash(int val){
		Cash = Cash + val;
		CashEarned = CashEarned + val;
	}

	/// <summary>
	/// Adds one to the static carsleft count used by the stats and by WinGame's rating.
	/// </summary>
	public void CarDamaged () {
		carsleft = carsleft+1;
	}

	/// <summary>
	/// Shows floating text 40 units toward negative z from the car, facing the camera. The text is
	/// set on Points3D itself before it is instantiated.
	/// </summary>
	public void HitCar(int gotpoints){
        newpos = myTransform.position;
        newpos.z = newpos.z - 40;
		int damage = gotpoints;
		Points3D.text = "Smashed $" + damage;
		Instantiate(Points3D,newpos,camera1.transform.rotation);
		Cash = Cash + damage;
		CashEarned = CashEarned + damage;
	}

	/// <summary>
	/// Handles trigger contacts, including those made while the car's own collider is a trigger
	/// during invisibility. Coins add CoinsValue, pickups start timed powers, glass and finish
	/// contacts are forwarded, and the chased car can still be caught.
	/// </summary>
	public IEnumerator OnTriggerEnter (Collider other) {
			if(other.gameObject != null)
			{
					if (other.gameObject.tag == "Coin"){
						this.GetComponent<AudioSource>().volume = 1;
						this.GetComponent<AudioSource>().pitch = 1;
						this.GetComponent<AudioSource>().PlayOneShot(CoinSound);
						Cash = Cash + CoinsValue;
						CashEarned = CashEarned + CoinsValue;
						Destroy(other.gameObject);
	                    newpos = myTransform.position;
	                    newpos.z = newpos.z - 40;
						Points3D.text = "Cash $" + CoinsValue;
						Instantiate(Points3D,newpos,camera1.transform.rotation);
					}else if (other.gameObject.tag == "PickUpYield"){
						this.GetComponent<AudioSource>().volume = 1;
						this.GetComponent<AudioSource>().pitch = 1;
						this.GetComponent<AudioSource>().PlayOneShot(PickUpSound);
						Destroy(other.gameObject);
	                    newpos = myTransform.position;
	                    newpos.z = newpos.z - 40;
						Points3D.text = "Yield";
						Instantiate(Points3D,newpos,camera1.transform.rotation);
                        // Yield lasts YieldDuration seconds: YieldDuration-6 steady, then twelve
                        // 0.5-second waits while the indicator blinks. A duration of 10 gives 4
                        // plus 6.
                        YieldForMe = true;
                        YieldGUI.enabled = true;
                        yield return new WaitForSeconds(YieldDuration-6);
                        YieldGUI.enabled = false;
                        yield return new WaitForSeconds(0.5f);
                        YieldGUI.enabled = true;
                        yield return new WaitForSeconds(0.5f);
                        YieldGUI.enabled = false;
                        yield return new WaitForSeconds(0.5f);
                        YieldGUI.enabled = true;
                        yield return new WaitForSeconds(0.5f);
                        YieldGUI.enabled = false;
                        yield return new WaitForSeconds(0.5f);
                        YieldGUI.enabled = true;
                        yield return new WaitForSeconds(0.5f);
                        YieldGUI.enabled = false;
                        yield return new WaitForSeconds(0.5f);
                        YieldGUI.enabled = true;
                        yield return new WaitForSeconds(0.5f);
                        YieldGUI.enabled = false;
                        yield return new WaitForSeconds(0.5f);
                        YieldGUI.enabled = true;
                        yield return new WaitForSeconds(0.5f);
                        YieldGUI.enabled = false;
                        yield return new WaitForSeconds(0.5f);
                        YieldGUI.enabled = true;
                        yield return new WaitForSeconds(0.5f);
						YieldForMe = false;
                        YieldGUI.enabled = false;
					}else if (other.gameObject.tag == "PickUpInvisible"){
						this.GetComponent<AudioSource>().volume = 1;
						this.GetComponent<AudioSource>().pitch = 1;
						this.GetComponent<AudioSource>().PlayOneShot(PickUpSound);
						Destroy(other.gameObject);
	                    newpos = myTransform.position;
	                    newpos.z = newpos.z - 40;
						Points3D.text = "Invisible";
						Instantiate(Points3D,newpos,camera1.transform.rotation);
						// Invisibility swaps the body to the transparent shader and texture 13 and
						// makes this collider a trigger, so vehicles are passed through instead of
						// hit. The timing matches the yield pickup, using InvisibleDuration.
						carbody.GetComponent<Renderer>().material.shader = shader2;
                        carbody.material.mainTexture = MyMaterial[13];
                        carwheel01.material.mainTexture = MyMaterial[13];
                        carwheel02.material.mainTexture = MyMaterial[13];
                        carwheel03.material.mainTexture = MyMaterial[13];
                        carwheel04.material.mainTexture = MyMaterial[13];
                        InvisibleGUI.enabled = true;
						GetComponent<Collider>().isTrigger = true;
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
						// Restores the solid collider, the opaque shader and the saved vehicle
						// texture.
						GetComponent<Collider>().isTrigger = false;
						carbody.GetComponent<Renderer>().material.shader = shader1;
                        carbody.material.mainTexture = MyMaterial[mycars];
                        carwheel01.material.mainTexture = MyMaterial[mycars];
                        carwheel02.material.mainTexture = MyMaterial[mycars];
                        carwheel03.material.mainTexture = MyMaterial[mycars];
                        carwheel04.material.mainTexture = MyMaterial[mycars];
					}else if (other.gameObject.tag == "Glass"){
							other.gameObject.SendMessage("BreakGlass", SendMessageOptions.DontRequireReceiver);
						}else if (other.gameObject.tag == "Finish"){
							other.gameObject.SendMessage("EmitFireWorks", SendMessageOptions.DontRequireReceiver);
                            // Reaching the finish ends the level through WinGame.
                            WinGame();
                        }else if (other.gameObject.tag == "Cars"){
                            if (chasing == true){
                                if (other.gameObject == CurCar[whichcar].gameObject){
                                    chasing = false;
                                    sirensnd.GetComponent<AudioSource>().Stop();
                                    other.gameObject.SendMessage("Smashed", SendMessageOptions.DontRequireReceiver);
                                    MakeNew();
                                }
                            }
						}
			}
	}
	
	/// <summary>
	/// Ends the run once. It tells every car to StopAll, kills the siren and turbo, sets smashed
	/// and plays the explosion. After 0.5 seconds it loops the burning sound and attaches fire
	/// 0.847 above the car, then reveals the stats panel line by line every 0.5 seconds, ending
	/// with the bonus and saving Cash.
	/// </summary>
	public IEnumerator Detonate() {
        if (!smashed){
            GameObject[] ExistCar = GameObject.FindGameObjectsWithTag("Cars");
                for (int i = 0, c = ExistCar.Length; i < c; i++) {
                    ExistCar[i].SendMessage("StopAll", SendMessageOptions.DontRequireReceiver);
                }
		    bluelight.SetActiveRecursively(false);
		    redlight.SetActiveRecursively(false);
            sirensnd.GetComponent<AudioSource>().Stop ();
            smashed = true;
            turbo1.enabled = false;
            turbo2.enabled = false;
		    this.GetComponent<AudioSource>().Stop();
		    this.GetComponent<AudioSource>().PlayOneShot(carexplode);
            camera1.GetComponent<AudioSource>().Stop ();
            // handbrake 1 and motor 0 stop the car, and smashed keeps Update from restoring
            // throttle.
            handbrake = 1;
            motor = 0;
		    this.GetComponent<AudioSource>().volume = 1;
		    this.GetComponent<AudioSource>().pitch = 1;
		    yield return new WaitForSeconds(0.5f);
		    this.GetComponent<AudioSource>().loop =true;
		    this.GetComponent<AudioSource>().clip = carburning;
		    if (this.GetComponent<AudioSource>().isPlaying == false) {
			    this.GetComponent<AudioSource>().Play();
		    }
		    Vector3 firepos;
		    firepos = myTransform.position;
		    firepos.y = firepos.y + 0.847f;
		    GameObject clone = (GameObject)Instantiate(carfire, firepos, myTransform.rotation);
		    clone.transform.parent = myTransform;
		    this.GetComponent<AudioSource>().PlayOneShot(FinishFireWorksSND);
		    handbrake = 1;
		    yield return new WaitForSeconds (1);
            this.GetComponent<AudioSource>().PlayOneShot(scorecount);
	    	finishlinestats.enabled = true;
            yield return new WaitForSeconds (0.5f);
            this.GetComponent<AudioSource>().PlayOneShot(scorecount);
		    carsdestroyed.text = "" + carsleft;
            carsdestroyed.enabled = true;
            yield return new WaitForSeconds (0.5f);
            this.GetComponent<AudioSource>().PlayOneShot(scorecount);
		    cashearned.text = "$" + CashEarned;
            cashearned.enabled = true;
            yield return new WaitForSeconds (0.5f);
            this.GetComponent<AudioSource>().PlayOneShot(scorecount);
		    totaltime.text = "" + minutes + ":" + secondsconverted;
            totaltime.enabled = true;
            yield return new WaitForSeconds (0.5f);
            this.GetComponent<AudioSource>().PlayOneShot(scorecount);
		    GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
            // The bonus is carsleft × trip, rounded: 7 cars over a trip of 12.3 gives 86.
            bonus.text = "$" + Mathf.RoundToInt(carsleft*trip);
            bonus.enabled = true;
		    Cash = Cash + Mathf.RoundToInt(carsleft*trip);
            PlayerPrefs.SetInt("MyCash", Cash);
		    camera1.gameObject.SendMessage("rotate", SendMessageOptions.DontRequireReceiver);
		    // Disabling the component stops Update and FixedUpdate, freezing the lane and engine
		    // logic.
		    this.enabled = false;
        }
	}

	/// <summary>
	/// Shows the end overlay, rates the run and freezes time. The overlay is 14 after a first clear
	/// of a non-final scene, 15 for a first clear of Scene03, 06, 09 or 12, and 16 when stars
	/// already existed.
	/// </summary>
	public void WinGame () {
        endrace ();
        if (ShowUnlockLevelMessage){
            ShowUnlockLevelMessage = false;
            if (Application.loadedLevelName != "Scene03" && Application.loadedLevelName != "Scene06" && Application.loadedLevelName != "Scene09" && Application.loadedLevelName != "Scene12"){
                firsttime.texture = MyMaterial[14];
            }else{
                firsttime.texture = MyMaterial[15];
            }
        }else if (ShowStarsOnly){
                ShowStarsOnly = false;
                firsttime.texture = MyMaterial[16];
        }
        firsttime.enabled = true;
        // Integer division happens before storing: 15 of 16 cars gives 1500/16 = 93 and one star,
        // 47 of 50 gives 94 and two, and all cars give 100 and three.
        myvalue = carsleft*100/cars;
        if (myvalue == 100){
            myvalueconverted = 3;
        }else if (myvalue >= 94){
            myvalueconverted = 2;
        }else{
            myvalueconverted = 1;
        }
        // The rating goes to the camera object by SendMessage, then Cash is saved and time scale
        // is set to 0.
        camera1.SendMessage("TotalDamage", myvalueconverted, SendMessageOptions.DontRequireReceiver);
        PlayerPrefs.SetInt("MyCash", Cash);
        Time.timeScale = 0;
	}

	public IEnumerator loadmenu() {
		yield return new WaitForSeconds(0.5f);
		Time.timeScale = 1;
		Application.LoadLevel("Menu");
	}

	/// <summary>
	/// Time scale is restored before the wait because WaitForSeconds uses scaled time and WinGame
	/// may have set it to 0. The current scene then reloads.
	/// </summary>
	public IEnumerator loadrestart() {
		Time.timeScale = 1;
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(Application.loadedLevel);
	}

	/// <summary>
	/// Starts the three pickup spawners, and each first fires after one interval: with
	/// CoinsHowOften 60, coins appear at 60, 120 and so on seconds. After a crash, MakeCoins,
	/// MakeInvisible or MakeYield cancel them all.
	/// </summary>
	public void Main () {
        InvokeRepeating("MakeCoins",CoinsHowOften,CoinsHowOften);	
		InvokeRepeating("MakeInvisible",PickUpInvisibleHowOften,PickUpInvisibleHowOften);	
		InvokeRepeating("MakeYield",PickUpYieldHowOften,PickUpYieldHowOften);	
	}
}

/*
 * Runs a racing scene's HUD and race flow. Awake locks landscape orientation and loads saved
 * progress from PlayerPrefs. The first Update sorts the IRDS drivers into one player car and up to
 * four AI cars. Until the start button is pressed the camera flies along the waypoints; pressing
 * it starts a timed light countdown that enables racing. While racing, each frame updates the
 * timer, distance, speed, leaderboard, drag gauges, wrong-way warning and jump coin rewards. When
 * the player finishes, or the coin-collect timer ends, it rates 1–5 stars, saves missions, stars
 * and cash, and shows the results panel; much of this branches on the loaded scene name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Works as a MonoBehaviour whose Update drives the whole race. Most state lives in fields shared
/// between Update, SignStart, the CoinCollect coroutine and the button handlers, so any change to
/// one flag needs checking against each of these readers.
/// </summary>
public class Stats : MonoBehaviour
{
    /// <summary>
    /// Filled by FindDrivers from stats.GetAllDrivers(). Its Length picks the leaderboard layout in
    /// Update (3 or 5) and how many rows StartRaceButtonClick turns on (3, 4 or 5).
    /// </summary>
    public IRDSCarControllerAI[] drivers;
    public IRDSStatistics stats;
    /// <summary>
    /// Holds the first driver whose car inputs report a pilot. Timer, distance, jump, end-of-race
    /// and controller code all read it, so it must be set before racing begins.
    /// </summary>
    public IRDSCarControllerAI playerCar;
    /// <summary>
    /// AI slots are filled in the order GetAllDrivers returns them. A slot with no driver stays
    /// null, its foundAI flag stays false and its radar marker is destroyed.
    /// </summary>
    public IRDSCarControllerAI AICar01;
	public IRDSCarControllerAI AICar02;
	public IRDSCarControllerAI AICar03;
	public IRDSCarControllerAI AICar04;
    //GUI UI Labels + line trigger
    public UILabel PlayerPosition;
    public UILabel PlayerLaps;
    public UILabel PlayerSpeed;
    /// <summary>
    /// Live distance readout in "M", built from distancetravelled and hidden when the results show.
    /// </summary>
    public UILabel Distace;
    /// <summary>
    /// Counts up during races. In the coin-collect scene it shows 300 - (Time.time - elapsedTime)
    /// instead.
    /// </summary>
    public UILabel Timer;

    /// <summary>
    /// Leaderboard rows, one per race position. Each row is rewritten by whichever driver currently
    /// holds that position, so a row keeps stale text until some driver takes that place.
    /// </summary>
    public UILabel FirstPlayer;
    public UILabel SecondPlayer;
    public UILabel ThirdPlayer;
    public UILabel FourthPlayer;
    public UILabel FifthPlayer;

    /// <summary>
    /// Text inside the Unlocked_Next_Mission popup. It shows the jump height, "Wrong Way!", the
    /// collected coin count or the time bonus.
    /// </summary>
    public UILabel JumpLabel;
    /// <summary>
    /// Earliest Time.time at which another jump can start, set 7 seconds after each jump is
    /// detected.
    /// </summary>
    private float JumpTime;

    public IRDSCarCamera carCamera;
    public GameObject CameraViewButton;
    /// <summary>
    /// Set once a results sequence begins. Both the Update end-of-race block and EndTheRace check
    /// it, so the rewards are paid once.
    /// </summary>
    private bool RoadCamera;

    /// <summary>
    /// True while the car is still climbing in the current jump. It is cleared on the first frame
    /// the height drops, and that frame pays the coins.
    /// </summary>
    private bool GetCoin;
    /// <summary>
    /// Start time of the current jump, or time of the last payout. The climb must peak within 4
    /// seconds of it to earn coins.
    /// </summary>
    private float GetCoinTime;

    /// <summary>
    /// Follows Time.time every frame until racing is allowed (Time.time + 300 in the coin scene).
    /// It then freezes, so Time.time - elapsedTime is the time since the GO frame.
    /// </summary>
    private float elapsedTime;
    /// <summary>
    /// Sum of the player car's per-frame straight-line displacement while racing, shown in "M".
    /// </summary>
    private float distancetravelled;

    /// <summary>
    /// Shared popup for jump rewards, the wrong-way warning and coin pickups. The CoinCollect
    /// coroutine hides it when its payout finishes.
    /// </summary>
    public GameObject Unlocked_Next_Mission;

    public GameObject GameOverPanel;
    public GameObject StartRaceButton;
    public UILabel StartButtonLabel;

    public GameObject Brake;
    public GameObject Turbo;

    public UILabel CoinsLabel;
    public GameObject CoinGold;
    public AudioClip CoinSound;
    Animation CoinGoldAnimation;
    /// <summary>
    /// Loaded from PlayerPrefs "Cash" in FindDrivers. It grows with coin payouts and race rewards,
    /// and is written back when the results show.
    /// </summary>
    int Cash;

    /// <summary>
    /// Player position on the previous frame, used for the distance deltas. FindDrivers seeds it,
    /// so the first delta is zero.
    /// </summary>
    private Vector3 LastPosition = Vector3.zero;
    /// <summary>
    /// Highest y the player car has reached in the current jump. The reward tier is chosen from it,
    /// and it is reset to 0 after payout.
    /// </summary>
    private float LastCarPos;

    public UILabel DistaceLabel;
    public UILabel Timelabel;
    public UILabel CashLabel;
    public UILabel HeaderLabel;
    public String[] Buttons;

    /// <summary>
    /// Start lights. The red one is also turned back on when the player reaches the final lap.
    /// </summary>
    public GameObject Reds;
    public GameObject Green;
    public GameObject yellow;
    public AudioClip SignSound;

    /// <summary>
    /// Countdown step marker that moves "Red" → "Yellow" → "Green" → "Non". A light's beep plays
    /// only when the marker matches, so each beep sounds once even though SignStart runs every
    /// frame.
    /// </summary>
    private string Soundplayed;
    public UILabel Counter;

    /// <summary>
    /// Set by the start button. Before that, Update flies the camera along the waypoints; after it,
    /// Update runs SignStart.
    /// </summary>
    bool SignStarted;
    /// <summary>
    /// Time.time when the start button was pressed. Every countdown window, and the 7.0–7.5 s
    /// counter hide, is measured from it.
    /// </summary>
    float TimeOfStart;

    /// <summary>
    /// Seconds a car must stay tilted before Check_If_Car_Is_Flipped calls Flip.
    /// </summary>
    public float resetTime = 3.0f;
    public bool respawnAtWP = true;
    /// <summary>
    /// Height above the waypoint used by Flip, which then adds 4 more units.
    /// </summary>
    public float spawnHeight = 2.0f;
    /// <summary>
    /// Makes FindDrivers run only on the first Update rather than in Start.
    /// </summary>
    bool DriversFounded;
    private float resetTimer;

    /// <summary>
    /// Parallel to drivers: index b holds the navigation component of drivers[b], and carAI_List[b]
    /// holds its AI controller.
    /// </summary>
    IRDSNavigateTWaypoints[] NVwp_List;
    IRDSCarControllerAI[] carAI_List;
    public GameObject SpawnButton;
    /// <summary>
    /// True from jump detection until the CoinCollect payout drains. It blocks a new jump and stops
    /// the wrong-way code from hiding the reward popup.
    /// </summary>
    bool jumpprogress;
    /// <summary>
    /// Coins still waiting to be paid out by CoinCollect, each worth 3 cash. Jump tiers and
    /// CoinCollectExternal add to it.
    /// </summary>
    int currCoins;
    /// <summary>
    /// Jump count. On a win it scales the bonus in lap scenes; drag and sprint wins overwrite it
    /// with a fixed payout shown in JumpsLabel.
    /// </summary>
    int Jumps;
    public UILabel JumpsLabel;
    public UILabel BonusLabel;
    public MobileCarController mobilecontroller;
    /// <summary>
    /// 0 until the first post-race Continue press opens GameOverPanel; the next press loads the
    /// menu.
    /// </summary>
    int clickcounter;

    public GameObject sliderBar01;
    public GameObject sliderBar02;

    public FlipCar FlipCarScript;

    /// <summary>
    /// Highest lap number seen across all drivers. It makes the lap beep play once per new lap
    /// above 1, whichever car gets there first.
    /// </summary>
    int previouslap;
    /// <summary>
    /// Target of the pre-race camera flyover: the position of waypoint CurCount raised 15 units.
    /// </summary>
    Vector3 nextMarker;
    /// <summary>
    /// Waypoint index the flyover is heading to.
    /// </summary>
    int CurCount;
    /// <summary>
    /// Camera pose captured in Start and restored by the start button, so the race begins from the
    /// scene's camera spot and not where the flyover left it.
    /// </summary>
    Vector3 carCameraOrignalPos;
    Quaternion carCameraOrignalRot;

    public Drivetrain ThisDriveTrain;
    // Drag race
    public GameObject DragRaceWheel;
    public GameObject DragRaceWheelShiftUp;
    public GameObject DragRaceWheelShiftDown;
    public UILabel RPM;
    public UILabel GEAR;
    public GameObject Needle;
    public float tachoMeterNeedleAngle; // Public, We can use this from another script
    /// <summary>
    /// Needle rotation in degrees, rpm × 0.04687573; for example, 6000 rpm gives 281.25.
    /// </summary>
    float actualtachoMeterNeedleAngle;

    // Coin Collector
    public TriggerEnterSimpleScript CoinCollectLevel;
    public GameObject Coin;
    /// <summary>
    /// Number of coins spawned in the coin-collect scene.
    /// </summary>
    int CoinAMount;
    Vector3 CoinPos;
    /// <summary>
    /// Coins picked up through CoinCollectExternal. Reaching 300 ends the coin level early, and the
    /// count sets its stars and cash multiplier.
    /// </summary>
    int CurCollectedCoins;
    /// <summary>
    /// Cached transform of playerCar, used for distance, jump height and race start.
    /// </summary>
    Transform playerCarTrs;

    /// <summary>
    /// Mission number from PlayerPrefs. It picks the star time brackets and is decremented before
    /// being used as the "MissionStars" key suffix.
    /// </summary>
    int CurrentMission;
    public GameObject Loading;
    /// <summary>
    /// Highest mission recorded as unlocked. A win on a higher CurrentMission raises it.
    /// </summary>
    int UnlockedMissions;

    /// <summary>
    /// Set only by EndTheRace. It stops the timer, distance and jump code, and disables the mobile
    /// controller every frame.
    /// </summary>
    bool RaceEnded;
    /// <summary>
    /// Running sum of the best stars saved per mission, kept in PlayerPrefs "TotalStars".
    /// </summary>
    int TotalStars;
    /// <summary>
    /// Star rating, 1 to 5, from finish time or coin count. It also sets how many stars the reveal
    /// shows.
    /// </summary>
    int CurStars;
    /// <summary>
    /// Set when an AI slot is filled. Radar and leaderboard code check them because unfilled slots
    /// have no car and no radar marker.
    /// </summary>
    bool foundAI01 = false;
    bool foundAI02 = false;
    bool foundAI03 = false;
    bool foundAI04 = false;
    bool foundPlayer = false;

    /// <summary>
    /// Fetched the first time its car is processed in the Update leaderboard loop. Its power values
    /// are raised while the player leads.
    /// </summary>
    public Drivetrain AI01drivetrain;
    public Drivetrain AI02drivetrain;
    public Drivetrain AI03drivetrain;
    public Drivetrain AI04drivetrain;

    bool gotAI01drivetrain = false;
    bool gotAI02drivetrain = false;
    bool gotAI03drivetrain = false;
    bool gotAI04drivetrain = false;

    /// <summary>
    /// Next Time.time at which the matching AI drivetrain may get another power boost.
    /// </summary>
    float checkposTimer01;
    float checkposTimer02;
    float checkposTimer03;
    float checkposTimer04;

    /// <summary>
    /// Markers moved to the car positions each frame. Per the field name, RadarCamera shows them
    /// and is turned off at race end.
    /// </summary>
    public Transform PlayerRadar;
    public Transform AI01Radar;
    public Transform AI02Radar;
    public Transform AI03Radar;
    public Transform AI04Radar;

    /// <summary>
    /// Player position from stats.GetCurrentCarPosition, used to pick the player's leaderboard row.
    /// </summary>
    int playerCurPos;
    int AI01CurPos;
    int AI02CurPos;
    int AI03CurPos;
    int AI04CurPos;

    public GameObject RadarCamera;

    public UISprite Stars;
    /// <summary>
    /// Turned on by the first Continue press after a win. Update then reveals the stars one at a
    /// time.
    /// </summary>
    bool ShowStars;
    /// <summary>
    /// Time.time after which the next star may be revealed, spaced 0.7 seconds apart.
    /// </summary>
    float ShowStarsTimer;

    /// <summary>
    /// Zero-based count of stars already revealed. A reveal sets sprite "Stars0" + (StarToShow +
    /// 1).
    /// </summary>
    int StarToShow;
    public AudioClip StarsSound;
    public ParticleEmitter StarsParticle;

    void Awake()
    {
        // Turning off all four auto-rotation flags and setting LandscapeLeft keeps the screen from
        // rotating during the race.
        Screen.autorotateToLandscapeRight = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToLandscapeLeft = false;
        Screen.orientation = ScreenOrientation.LandscapeLeft;

        Jumps = 0;
        // The loading overlay stays hidden until Restart or the second Continue press shows it
        // before a level load.
        NGUITools.SetActive(Loading, false);
        // Without a saved key, progress starts from zero.
        if (PlayerPrefs.HasKey("TotalStars"))
            TotalStars = PlayerPrefs.GetInt("TotalStars");
        else
            TotalStars = 0;

        RaceEnded = false;


        // Drag gauges and shift buttons start hidden. StartRaceButtonClick shows them, and the
        // results code hides them again.
        if ((Application.loadedLevelName == "SceneDrag01") || (Application.loadedLevelName == "SceneDrag02"))
        {
            if (DragRaceWheelShiftUp)
            {
                NGUITools.SetActive(DragRaceWheelShiftUp, false);
            }
            if (DragRaceWheelShiftDown)
            {
                NGUITools.SetActive(DragRaceWheelShiftDown, false);
            }
            if (DragRaceWheel)
            {
                NGUITools.SetActive(DragRaceWheel, false);
            }
            if (RPM)
            {
                NGUITools.SetActive(RPM.gameObject, false);
            }
            if (GEAR)
            {
                NGUITools.SetActive(GEAR.gameObject, false);
            }
            if (Needle)
            {
                NGUITools.SetActive(Needle, false);
            }
        }
        // Without the key, CurrentMission keeps its default 0. Then no star bracket in Update
        // matches, and CurStars stays as it was.
        if (PlayerPrefs.HasKey("CurrentMission"))
            CurrentMission = PlayerPrefs.GetInt("CurrentMission");

        if (PlayerPrefs.HasKey("UnlockedMissions"))
            UnlockedMissions = PlayerPrefs.GetInt("UnlockedMissions");
        else
            UnlockedMissions = 0;
    }
    // Use this for initialization
    void Start()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        // Needs an object tagged "Player" that has a MobileCarController. This reference is the
        // one disabled while RaceEnded is set.
        mobilecontroller = GameObject.FindGameObjectWithTag("Player").GetComponent<MobileCarController>();

        clickcounter = 0;
        // Saved so the start button can undo the flyover's camera movement.
        carCameraOrignalPos = carCamera.transform.position;
        carCameraOrignalRot = carCamera.transform.rotation;
        if (Application.loadedLevelName == "SceneCoinCollect01")
        {
            // Spawns 300 coin copies at height 4, at random x from -100 to 200 and random z from
            // -180 to 200, using the prefab's own rotation.
            CoinAMount = 300;
            for (int i = 0; i < CoinAMount; i++)
            {
                CoinPos = new Vector3(UnityEngine.Random.Range(-100f, 200f), 4, UnityEngine.Random.Range(-180f, 200f));
                Instantiate(Coin, CoinPos, Coin.transform.rotation);
            }
        }
    }
    // Find drivers After the tag has been changed
    void FindDrivers()
    {
        // Runs once from the first Update. It loads Cash, finds the scene's IRDSStatistics and
        // sets up the player, AI slots, lists, lights and per-car components. playerCar must end
        // up set, because later code here dereferences it.
        CoinGoldAnimation = CoinGold.GetComponent<Animation>();
        Cash = PlayerPrefs.GetInt("Cash");
        CoinsLabel.text = Cash.ToString();
        //Find all Drivers
        stats = FindObjectOfType(typeof(IRDSStatistics)) as IRDSStatistics;
        // FindObjectOfType returns null if the scene has no IRDSStatistics, and the next call
        // would then fail.
        drivers = stats.GetAllDrivers();

        print("stats.GetAllDrivers () " + stats.GetAllDrivers().Length);

        // The first driver whose inputs report a pilot becomes the player. Every other driver,
        // including any further pilot, takes the first free AI slot in order. Drivers after the
        // fourth AI get no slot, and each filled slot puts its radar marker at its car.
        foreach (IRDSCarControllerAI AIc in stats.GetAllDrivers())
        {
            //Set Player and AI Cars
            if (AIc.GetCarInputs().GetCarPilot() && !foundPlayer)
            {
                playerCar = AIc;
                foundPlayer = true;
                PlayerRadar.position = playerCar.transform.position;
                print("found player" + AIc.GetDriverName());

            }
            else if (!foundAI01)
            {
                AICar01 = AIc;
                foundAI01 = true;
                AI01Radar.position = AICar01.transform.position;
                print("found AI01" + AIc.GetDriverName());
            }
            else if (!foundAI02)
            {
                AICar02 = AIc;
                foundAI02 = true;
                AI02Radar.position = AICar02.transform.position;
                print("found AI02" + AIc.GetDriverName());
            }
            else if (!foundAI03)
            {
                AICar03 = AIc;
                foundAI03 = true;
                AI03Radar.position = AICar03.transform.position;
                print("found AI03" + AIc.GetDriverName());
            }
            else if (!foundAI04)
            {
                AICar04 = AIc;
                foundAI04 = true;
                AI04Radar.position = AICar04.transform.position;
                print("found AI04" + AIc.GetDriverName());
            }
        }
        // Markers for unfilled AI slots are destroyed, so later code must check the foundAI flags
        // before touching them.
        if (!foundAI01)
        {
            Destroy(AI01Radar.gameObject);
        }
        if (!foundAI02)
        {
            Destroy(AI02Radar.gameObject);
        }
        if (!foundAI03)
        {
            Destroy(AI03Radar.gameObject);
        }
        if (!foundAI04)
        {
            Destroy(AI04Radar.gameObject);
        }
        //Set the Driver variables
        NVwp_List = new IRDSNavigateTWaypoints[drivers.Length];
        // Both arrays follow the index order of drivers and are filled with GetComponent on each
        // driver.
        carAI_List = new IRDSCarControllerAI[drivers.Length];

        for (int b = 0; b < drivers.Length; b++)
        {
            NVwp_List[b] = drivers[b].GetComponent<IRDSNavigateTWaypoints>();
            carAI_List[b] = drivers[b].GetComponent<IRDSCarControllerAI>();
        }
        //Set the player car variable
        playerCarTrs = playerCar.transform;
        // Hides the popup and panel before racing and seeds LastPosition, so the first distance
        // delta is zero.
        Unlocked_Next_Mission.SetActive(false);
        GameOverPanel.SetActive(false);
        LastPosition = playerCarTrs.position;
        carCamera.changeTarget(1);
        Green.SetActive(false);
        yellow.SetActive(false);
        // Resets the countdown marker to its first step, so the red beep can play.
        Soundplayed = "Red";
        Counter.enabled = false;
        // FlipCar on the player is turned on when the race ends.
        FlipCarScript = playerCar.GetComponent<FlipCar>();
        ThisDriveTrain = playerCar.GetComponent<Drivetrain>();
        // Only the coin scene enables the player's trigger script.
        if (Application.loadedLevelName == "SceneCoinCollect01")
        {
            CoinCollectLevel = playerCar.GetComponent<TriggerEnterSimpleScript>();
            CoinCollectLevel.enabled = true;
        }
    }
    void SignStart()
    {
        // Called every frame by Update after the start button, while racing is not yet allowed.
        // Time windows from TimeOfStart: 0.5–1 s red and "3", 2–3 s yellow and "2", 4–5 s green
        // and "1", 6–7 s "GO!". Between windows the lights stay as they were. At 0 s, when the
        // button handler calls it directly, no window matches.
        if (!IRDSStatistics.GetCanRace())
        {
            // The red light is reapplied every frame in this window, but the Soundplayed check
            // lets the beep play only once.
            if (((Time.time - TimeOfStart) >= 0.5f) && ((Time.time - TimeOfStart) < 1.0f))
            {
                Reds.SetActive(true);
                if (Soundplayed == "Red")
                {
                    Counter.text = "3";
                    GetComponent<AudioSource>().pitch = 0.8f;
                    GetComponent<AudioSource>().PlayOneShot(SignSound);
                    Soundplayed = "Yellow";
                }
            }
            else if (((Time.time - TimeOfStart) <= 3.0f) && ((Time.time - TimeOfStart) > 2.0f))
            {
                yellow.SetActive(true);
                Reds.SetActive(false);
                Green.SetActive(false);
                if (Soundplayed == "Yellow")
                {
                    Counter.text = "2";
                    GetComponent<AudioSource>().pitch = 0.8f;
                    GetComponent<AudioSource>().PlayOneShot(SignSound);
                    Soundplayed = "Green";
                }
            }
            else if (((Time.time - TimeOfStart) <= 5.0f) && ((Time.time - TimeOfStart) > 4.0f))
            {
                Green.SetActive(true);
                Reds.SetActive(false);
                yellow.SetActive(false);
                if (Soundplayed == "Green")
                {
                    Counter.text = "1";
                    GetComponent<AudioSource>().pitch = 0.8f;
                    GetComponent<AudioSource>().PlayOneShot(SignSound);
                    Soundplayed = "Non";
                }
            }
            // A separate if rather than an else. Once SetCanRace(true) runs here, Update stops
            // calling SignStart, so this block runs in a single frame.
            if (((Time.time - TimeOfStart) <= 7.0f) && ((Time.time - TimeOfStart) > 6.0f))
            {
                if ((Application.loadedLevelName == "SceneDrag01") || (Application.loadedLevelName == "SceneDrag02"))
                {
                    // Gear 2 shows as "1" on the GEAR label, so drag races start in first gear.
                    ThisDriveTrain.gear = 2;
                }
                Counter.text = "GO!";
                GetComponent<AudioSource>().pitch = 0.9f;
                IRDSStatistics.SetCanRace(true);//Set can race
                // Releases the camera from free mode and hands control to the player car as racing
                // begins.
                carCamera.forceFreeCamera = false;
                carCamera.freeCamera = false;
                playerCar.GetComponent<MobileCarController>().CanRace = true;
                carCamera.ChangeToPlayerCar();
            }

        }
    }
    void Update()
    {
        // Every 0.7 s it moves the particle emitter to the star slot (1 → -0.17, 2 → 0, 3 → 0.16,
        // 4 → 0.33; 0 keeps its x), emits, and advances the sprite. With CurStars 3, reveals run
        // at StarToShow 0, 1 and 2, showing Stars01 to Stars03, then the 3 == 3 check stops them.
        if (ShowStars)
        {
            if (Time.time > ShowStarsTimer)
            {
                if (StarToShow == 1)
                {
                    StarsParticle.gameObject.transform.position = new Vector3(-0.17f, StarsParticle.gameObject.transform.position.y, StarsParticle.gameObject.transform.position.z);
                }
                else if (StarToShow == 2)
                {
                    StarsParticle.gameObject.transform.position = new Vector3(0f, StarsParticle.gameObject.transform.position.y, StarsParticle.gameObject.transform.position.z);
                }
                else if (StarToShow == 3)
                {
                    StarsParticle.gameObject.transform.position = new Vector3(0.16f, StarsParticle.gameObject.transform.position.y, StarsParticle.gameObject.transform.position.z);
                }
                else if (StarToShow == 4)
                {
                    StarsParticle.gameObject.transform.position = new Vector3(0.33f, StarsParticle.gameObject.transform.position.y, StarsParticle.gameObject.transform.position.z);
                }
                StarsParticle.Emit();
                Stars.spriteName = "Stars0" + (StarToShow + 1);
                ShowStarsTimer = Time.time + 0.7f;
                print("showing stars Total " + CurStars + " Current " + StarToShow);
                StarToShow++;
                GetComponent<AudioSource>().PlayOneShot(StarsSound);
            }
            if (StarToShow == CurStars)
            {
                ShowStars = false;
                print("ShowStars is Off Now");
            }
        }
        // Disabled every frame after EndTheRace, so the controller stays off.
        if (RaceEnded)
        {
            mobilecontroller.enabled = false;
        }

        // Move the camera before the start of the race
        if (!SignStarted)
        {
            // dir is taken from the previous target before nextMarker is refreshed. The camera
            // moves 20% of the way toward the marker each frame and turns toward the waypoint's
            // rotation. Within 5 units it moves to the next waypoint, wrapping to 0 after index
            // Count-2, so index Count-1 is never targeted.
            Vector3 dir = carCamera.transform.position - nextMarker;
            nextMarker = IRDSWPManager.GetWaypointsList()[CurCount].position;
            nextMarker += Vector3.up * 15;
            carCamera.transform.position = Vector3.Lerp(carCamera.transform.position, nextMarker, 0.2f);
            carCamera.transform.rotation = Quaternion.Slerp(carCamera.transform.rotation, IRDSWPManager.GetWaypointsList()[CurCount].rotation, Time.deltaTime * 5);
            if (dir.magnitude <= 5)
            {
                if (CurCount < (IRDSWPManager.GetWaypointsList().Count - 2))
                {
                    CurCount++;
                }
                else
                {
                    CurCount = 0;
                }
                nextMarker = IRDSWPManager.GetWaypointsList()[CurCount].position;
            }
        }
        //Find all drivers
        if (!DriversFounded)
        {
            // Runs after the flyover step on the first frame. The player car and stats are not
            // used before this point in Update.
            FindDrivers();
            DriversFounded = true;
        }

        if (SignStarted)
        {
            if (!IRDSStatistics.GetCanRace())
            {
                SignStart();
            }
        }

        // The "GO!" counter is hidden during the half second after the 7-second mark, once racing
        // is allowed.
        if ((Time.time - TimeOfStart <= 7.5f) && (Time.time - TimeOfStart > 7.0f))
        {
            if (IRDSStatistics.GetCanRace())
            {
                Counter.enabled = false;
            }
        }
        // While racing is blocked, elapsedTime follows the clock, so it freezes at the GO frame.
        // In the coin scene the extra 300 makes the countdown expression start at 600.
        if (IRDSStatistics.GetCanRace() == false)
        {
            if (Application.loadedLevelName == "SceneCoinCollect01") // Coin Collecting Level
            {
                elapsedTime = Time.time + 300;
            }
            else
            {
                elapsedTime = Time.time;
            }
        }
        else
        {
           
            //Get the total amount of elapsed game time
            if (!playerCar.GetEndRace() && !RaceEnded)
            {
                // Distance, timer and the wrong-way check stop once the IRDS race ends for the
                // player or EndTheRace sets RaceEnded.
                distancetravelled += (playerCarTrs.position - LastPosition).magnitude;
                LastPosition = playerCarTrs.position;
                if (Application.loadedLevelName == "SceneCoinCollect01") // Coin Collecting Level
                {
                    Timer.text = timeFormat_New(300 - (Time.time - elapsedTime));

                    // When the countdown expression reaches 0, the player goes to neutral, racing
                    // is blocked and the coin results run.
                    if ((300 - (Time.time - elapsedTime)) <= 0)
                    {
                        ThisDriveTrain.gear = 1;
                        IRDSStatistics.SetCanRace(false);
                        EndTheRace();
                    }
                    // Collecting all 300 coins adds remaining seconds × 100 cash; with 50 s left
                    // that is 5000. EndTheRace then adds the 3X coin bonus on top.
                    if (CurCollectedCoins == 300)
                    {
                        HeaderLabel.text = "Collected All";
                        JumpLabel.text = "Time Bonus" + (300 - (Time.time - elapsedTime)) * 100;
                        Cash += Convert.ToInt32((300 - (Time.time - elapsedTime)) * 100);
                        EndTheRace();
                    }
                }
                else
                {
                    Timer.text = timeFormat_New(Time.time - elapsedTime);
                }
                // Distance is rounded to two decimals; speed is labelled "ML".
                Distace.text = System.Math.Round(distancetravelled, 2) + " M";
                PlayerSpeed.text = Math.Round(playerCar.GetCarSpeed(), 2) + " ML";
                if ((Application.loadedLevelName == "SceneDrag01") || (Application.loadedLevelName == "SceneDrag02"))
                {
                    // The RPM label shows rpm × 0.04687573 rounded to an int, so 6000 rpm reads
                    // 281.
                    RPM.text = "" + Convert.ToInt32((ThisDriveTrain.rpm) * 0.04687573f);
                    // Gear indices map 0 → R, 1 → N, and 2 to 5 → forward gears 1 to 4. Any other
                    // index leaves the label unchanged.
                    if (ThisDriveTrain.gear == 0)
                    {
                        GEAR.text = "R";
                    }
                    else if (ThisDriveTrain.gear == 1)
                    {
                        GEAR.text = "N";
                    }
                    else if (ThisDriveTrain.gear == 2)
                    {
                        GEAR.text = "1";
                    }
                    else if (ThisDriveTrain.gear == 3)
                    {
                        GEAR.text = "2";
                    }
                    else if (ThisDriveTrain.gear == 4)
                    {
                        GEAR.text = "3";
                    }
                    else if (ThisDriveTrain.gear == 5)
                    {
                        GEAR.text = "4";
                    }
                    // The needle uses the same scale as the RPM label and turns clockwise through
                    // a negative z angle.
                    actualtachoMeterNeedleAngle = (ThisDriveTrain.rpm * 0.4687573f) / 10;
                    Needle.transform.eulerAngles = new Vector3(0, 0, -actualtachoMeterNeedleAngle);
                }

                // The wrong-way warning appears only in scenes other than free run, coin collect
                // and obstacles. The popup is hidden only when no jump payout is running, so a
                // reward message is not cut off.
                if ((Application.loadedLevelName != "SceneFreeRun01") && (Application.loadedLevelName != "SceneCoinCollect01") && (Application.loadedLevelName != "SceneObstacles01"))
                {
                    if (playerCar.wrongWay && !Unlocked_Next_Mission.activeSelf)
                    {
                        Unlocked_Next_Mission.SetActive(true);
                        JumpLabel.text = "Wrong Way! ";
                    }
                    else if (!playerCar.wrongWay && Unlocked_Next_Mission.activeSelf && !jumpprogress)
                    {
                        Unlocked_Next_Mission.SetActive(false);
                    }
                }
            }

            // Markers follow their cars in every scene except coin collect and free run. AI
            // markers move only for filled slots, since the others were destroyed.
            if ((Application.loadedLevelName != "SceneCoinCollect01") && (Application.loadedLevelName != "SceneFreeRun01"))
            {
                PlayerRadar.position = playerCar.transform.position;
                if (foundAI01)
                {
                    AI01Radar.position = AICar01.transform.position;
                }
                if (foundAI02)
                {
                    AI02Radar.position = AICar02.transform.position;
                }
                if (foundAI03)
                {
                    AI03Radar.position = AICar03.transform.position;
                }
                if (foundAI04)
                {
                    AI04Radar.position = AICar04.transform.position;
                }
            }
            //The race is over
            if (playerCar.GetEndRace() && !RoadCamera && !RaceEnded)
            {
                // Runs once when IRDS reports the player finished, guarded by RoadCamera. The
                // RaceEnded check keeps this block out of the coin scene's EndTheRace path.
                RadarCamera.SetActive(false);
                RoadCamera = true;
                carCamera.ActivateRoadCamera();
                FlipCarScript.enabled = true;
                playerCar.GetComponent<MobileCarController>().CanRace = false;

                // Stars come from finish time, Time.time - elapsedTime. Each pair of missions has
                // its own 5-star cutoff, with 5-second steps below it. For mission 1, a 170 s
                // finish misses 168.3 but is within 173.3, so it gets 4 stars.
                if (CurrentMission == 1 || CurrentMission == 3)
                {
                    if (Time.time - elapsedTime <= 168.3f)
                        CurStars = 5;
                    else if (Time.time - elapsedTime <= 173.3f)
                        CurStars = 4;
                    else if (Time.time - elapsedTime <= 178.3f)
                        CurStars = 3;
                    else if (Time.time - elapsedTime <= 183.3f)
                        CurStars = 2;
                    else
                        CurStars = 1;
                }
                else if (CurrentMission == 5 || CurrentMission == 7)
                {
                    if (Time.time - elapsedTime <= 193.3f)
                        CurStars = 5;
                    else if (Time.time - elapsedTime <= 198.3f)
                        CurStars = 4;
                    else if (Time.time - elapsedTime <= 203.3f)
                        CurStars = 3;
                    else if (Time.time - elapsedTime <= 208.3f)
                        CurStars = 2;
                    else
                        CurStars = 1;
                }
                else if (CurrentMission == 10 || CurrentMission == 12)
                {
                    if (Time.time - elapsedTime <= 182.7f)
                        CurStars = 5;
                    else if (Time.time - elapsedTime <= 187.7f)
                        CurStars = 4;
                    else if (Time.time - elapsedTime <= 192.7f)
                        CurStars = 3;
                    else if (Time.time - elapsedTime <= 197.7f)
                        CurStars = 2;
                    else
                        CurStars = 1;
                }
                else if (CurrentMission == 14 || CurrentMission == 16)
                {
                    if (Time.time - elapsedTime <= 173.6f)
                        CurStars = 5;
                    else if (Time.time - elapsedTime <= 178.6f)
                        CurStars = 4;
                    else if (Time.time - elapsedTime <= 183.6f)
                        CurStars = 3;
                    else if (Time.time - elapsedTime <= 188.6f)
                        CurStars = 2;
                    else
                        CurStars = 1;
                }

                else if (CurrentMission == 19 || CurrentMission == 21)
                {
                    if (Time.time - elapsedTime <= 205f)
                        CurStars = 5;
                    else if (Time.time - elapsedTime <= 210f)
                        CurStars = 4;
                    else if (Time.time - elapsedTime <= 215f)
                        CurStars = 3;
                    else if (Time.time - elapsedTime <= 220f)
                        CurStars = 2;
                    else
                        CurStars = 1;
                }

                else if (CurrentMission == 23 || CurrentMission == 25)
                {
                    if (Time.time - elapsedTime <= 343.4f)
                        CurStars = 5;
                    else if (Time.time - elapsedTime <= 348.4f)
                        CurStars = 4;
                    else if (Time.time - elapsedTime <= 353.4f)
                        CurStars = 3;
                    else if (Time.time - elapsedTime <= 358.4f)
                        CurStars = 2;
                    else
                        CurStars = 1;
                }

                else if (CurrentMission == 28 || CurrentMission == 30)
                {
                    if (Time.time - elapsedTime <= 300.7f)
                        CurStars = 5;
                    else if (Time.time - elapsedTime <= 305.7f)
                        CurStars = 4;
                    else if (Time.time - elapsedTime <= 310.7f)
                        CurStars = 3;
                    else if (Time.time - elapsedTime <= 315.7f)
                        CurStars = 2;
                    else
                        CurStars = 1;
                }

                else if (CurrentMission == 32 || CurrentMission == 34)
                {
                    if (Time.time - elapsedTime <= 302.4f)
                        CurStars = 5;
                    else if (Time.time - elapsedTime <= 307.4f)
                        CurStars = 4;
                    else if (Time.time - elapsedTime <= 312.4f)
                        CurStars = 3;
                    else if (Time.time - elapsedTime <= 317.4f)
                        CurStars = 2;
                    else
                        CurStars = 1;
                }
                else if (CurrentMission == 37 || CurrentMission == 39)
                {
                    if (Time.time - elapsedTime <= 302.7f)
                        CurStars = 5;
                    else if (Time.time - elapsedTime <= 307.7f)
                        CurStars = 4;
                    else if (Time.time - elapsedTime <= 312.7f)
                        CurStars = 3;
                    else if (Time.time - elapsedTime <= 317.7f)
                        CurStars = 2;
                    else
                        CurStars = 1;
                }
                else if (CurrentMission == 41 || CurrentMission == 43)
                {
                    if (Time.time - elapsedTime <= 329.8f)
                        CurStars = 5;
                    else if (Time.time - elapsedTime <= 334.8f)
                        CurStars = 4;
                    else if (Time.time - elapsedTime <= 339.8f)
                        CurStars = 3;
                    else if (Time.time - elapsedTime <= 344.8f)
                        CurStars = 2;
                    else
                        CurStars = 1;
                }

                //EASY MISSIONS
                else if (CurrentMission == 2 || CurrentMission == 6 || CurrentMission == 11 || CurrentMission == 15 || CurrentMission == 20 || CurrentMission == 24 ||
                            CurrentMission == 29 || CurrentMission == 33 || CurrentMission == 38 || CurrentMission == 42)
                {
                    // Listed easy missions use one-second steps. An 18 s finish misses 17.85 but
                    // is within 18.85, so it gets 3 stars.
                    if (Time.time - elapsedTime <= 16.85f)
                        CurStars = 5;
                    else if (Time.time - elapsedTime <= 17.85f)
                        CurStars = 4;
                    else if (Time.time - elapsedTime <= 18.85f)
                        CurStars = 3;
                    else if (Time.time - elapsedTime <= 19.85f)
                        CurStars = 2;
                    else
                        CurStars = 1;
                }
                //Hard Missions
                else if (CurrentMission == 4 || CurrentMission == 8 || CurrentMission == 13 || CurrentMission == 17 || CurrentMission == 22 || CurrentMission == 26 ||
                           CurrentMission == 31 || CurrentMission == 35 || CurrentMission == 40 || CurrentMission == 44)
                {
                    // Listed hard missions use a 187 s cutoff with 5-second steps. A mission
                    // number in no list leaves CurStars unchanged.
                    if (Time.time - elapsedTime <= 187f)
                        CurStars = 5;
                    else if (Time.time - elapsedTime <= 192f)
                        CurStars = 4;
                    else if (Time.time - elapsedTime <= 197f)
                        CurStars = 3;
                    else if (Time.time - elapsedTime <= 202f)
                        CurStars = 2;
                    else
                        CurStars = 1;
                }


                // Outside the coin scene, cash and progress are given only when stats reports
                // position 1.
                if (Application.loadedLevelName != "SceneCoinCollect01")
                {
                    //Player Won
                    if (stats.GetCurrentCarPosition() == 1)
                    {
                        HeaderLabel.text = "You Won!";
                        if ((Application.loadedLevelName == "SceneDrag01") || (Application.loadedLevelName == "SceneDrag02"))
                        {
                            // Drag win: the bonus label shows 50 × stars while Cash gets 30 ×
                            // stars, plus a flat 800. With 4 stars the label reads $200 and Cash
                            // grows by 920.
                            BonusLabel.text = "$" + Convert.ToInt32(50 * CurStars);
                            Cash += Convert.ToInt32(30 * CurStars);
                            Jumps = 800;
                            JumpsLabel.text = "$" + Jumps;
                            Cash += 800;
                        }
                        else if ((Application.loadedLevelName == "SceneSprint01") || (Application.loadedLevelName == "SceneSprint02"))
                        {
                            // Sprint win: 100 × stars plus a flat 1500. With 3 stars Cash grows by
                            // 1800.
                            BonusLabel.text = "$" + Convert.ToInt32(100 * CurStars);
                            Cash += Convert.ToInt32(100 * CurStars);
                            Jumps = 1500;
                            JumpsLabel.text = "$" + Jumps;
                            Cash += 1500;
                        }
                        else
                        {
                            // Other wins pay Jumps × 30 × stars; 4 jumps with 3 stars pay 360.
                            BonusLabel.text = "$" + Jumps * 30 * CurStars;
                            Cash += Jumps * 30 * CurStars;
                            JumpsLabel.text = "" + Jumps;
                        }

                        // First clear: the mission is stored as unlocked, and all its stars are
                        // saved under MissionStars(CurrentMission-1) and added to the total.
                        // Replay: only an improvement counts; old 2 and new 4 adds 2 to
                        // TotalStars.
                        if (CurrentMission > UnlockedMissions)
                        {
                            PlayerPrefs.SetInt("UnlockedMissions", CurrentMission);
                            CurrentMission--;
                            PlayerPrefs.SetInt("MissionStars" + CurrentMission, CurStars);
                            TotalStars += CurStars;
                            PlayerPrefs.SetInt("TotalStars", TotalStars);
                        }
                        else
                        {
                            CurrentMission--;
                            int OldStars = PlayerPrefs.GetInt("MissionStars" + CurrentMission);
                            if (CurStars > OldStars)
                            {
                                PlayerPrefs.SetInt("MissionStars" + CurrentMission, CurStars);
                                TotalStars += (CurStars - OldStars);
                                PlayerPrefs.SetInt("TotalStars", TotalStars);
                            }
                        }
                    }
                    else
                    {
                        // A loss saves no stars and adds no reward, but the summary labels are
                        // still filled.
                        HeaderLabel.text = "You Lost!";
                    }
                    DistaceLabel.text = Convert.ToInt32(distancetravelled) + " M";
                    Timelabel.text = timeFormat_New(Time.time - elapsedTime);
                    CashLabel.text = "$ " + Cash.ToString();
                }
                else // Coin Level
                {

                    // The coin level finished through IRDS end-race uses the same count brackets
                    // as EndTheRace: above 280 gives 5 stars, above 200 gives 4, above 150 gives
                    // 3, above 100 gives 2.
                    if (CurCollectedCoins > 280)
                        CurStars = 5;
                    else if (CurCollectedCoins > 200)
                        CurStars = 4;
                    else if (CurCollectedCoins > 150)
                        CurStars = 3;
                    else if (CurCollectedCoins > 100)
                        CurStars = 2;
                    else
                        CurStars = 1;

                    if (CurrentMission > UnlockedMissions)
                    {
                        PlayerPrefs.SetInt("UnlockedMissions", CurrentMission);
                        CurrentMission--;
                        PlayerPrefs.SetInt("MissionStars" + CurrentMission, CurStars);
                        TotalStars += CurStars;
                        PlayerPrefs.SetInt("TotalStars", TotalStars);
                    }
                    else
                    {
                        CurrentMission--;
                        int OldStars = PlayerPrefs.GetInt("MissionStars" + CurrentMission);
                        if (CurStars > OldStars)
                        {
                            PlayerPrefs.SetInt("MissionStars" + CurrentMission, CurStars);
                            TotalStars += (CurStars - OldStars);
                            PlayerPrefs.SetInt("TotalStars", TotalStars);
                        }
                    }

                    DistaceLabel.text = "" + CurCollectedCoins;

                    // Multiplier: above 280 coins pays 3X, above 200 pays 2X, above 100 pays 1X.
                    // At 100 or fewer this branch adds nothing and leaves those labels unchanged.
                    if (CurCollectedCoins > 280)
                    {
                        Timelabel.text = "3X";
                        Cash += (CurCollectedCoins * 3);
                        CashLabel.text = "" + (CurCollectedCoins * 3);
                    }
                    else if (CurCollectedCoins > 200)
                    {
                        Timelabel.text = "2X";
                        Cash += (CurCollectedCoins * 2);
                        CashLabel.text = "" + (CurCollectedCoins * 2);
                    }
                    else if (CurCollectedCoins > 100)
                    {
                        Timelabel.text = "1X";
                        Cash += CurCollectedCoins;
                        CashLabel.text = "" + CurCollectedCoins;
                    }

                }
                // Cash is saved before the HUD switches to the results layout, where the start
                // button becomes "Continue".
                PlayerPrefs.SetInt("Cash", Cash);
                Timer.enabled = false;
                Distace.enabled = false;
                PlayerSpeed.enabled = false;
                PlayerPosition.enabled = false;
                PlayerLaps.enabled = false;
                FirstPlayer.enabled = false;
                SecondPlayer.enabled = false;
                ThirdPlayer.enabled = false;
                FourthPlayer.enabled = false;
                FifthPlayer.enabled = false;

                CameraViewButton.SetActive(false);
                SpawnButton.SetActive(false);
                StartRaceButton.SetActive(true);
                StartButtonLabel.text = "Continue";
                StartButtonLabel.enabled = true;
                sliderBar01.SetActive(false);
                sliderBar02.SetActive(false);
                Brake.SetActive(false);
                Turbo.SetActive(false);
                CoinsLabel.enabled = false;
                CoinGold.SetActive(false);
                Unlocked_Next_Mission.SetActive(false);

                // Both input controllers on the player car are turned off, so the car takes no
                // more input.
                AxisCarController sc = playerCar.GetComponent<AxisCarController>();
                MobileCarController cc = playerCar.GetComponent<MobileCarController>();
                sc.enabled = false;
                cc.enabled = false;

                if ((Application.loadedLevelName == "SceneDrag01") || (Application.loadedLevelName == "SceneDrag02"))
                {

                    if (DragRaceWheelShiftUp)
                    {
                        NGUITools.SetActive(DragRaceWheelShiftUp, false);
                    }
                    if (DragRaceWheelShiftDown)
                    {
                        NGUITools.SetActive(DragRaceWheelShiftDown, false);
                    }
                    if (DragRaceWheel)
                    {
                        NGUITools.SetActive(DragRaceWheel, false);
                    }
                    if (RPM)
                    {
                        NGUITools.SetActive(RPM.gameObject, false);
                    }
                    if (GEAR)
                    {
                        NGUITools.SetActive(GEAR.gameObject, false);
                    }
                    if (Needle)
                    {
                        NGUITools.SetActive(Needle, false);
                    }
                }
            }
        }


        // Leaderboard, lap and AI-tuning pass over every driver, run only while racing and before
        // the player finishes.
        if (IRDSStatistics.GetCanRace() && (!RaceEnded) && (!playerCar.GetEndRace()))
        {
            foreach (IRDSCarControllerAI AIc in stats.GetAllDrivers())
            { // name
                string name = AIc.GetDriverName();

                // position
                int pos = AIc.racePosition;

                // current lap time
                float time = AIc.GetCurrentLapTime();

                // current lap time string
                string ctime = AIc.GetCurrentLapTimeString();

                // fastest lap
                float fastest = AIc.GetFastestLapTime();

                // fastest lap string
                string ftime = AIc.GetFastestLapTimeString();

                //current lap
                int curlap = AIc.GetLap();
                // previouslap is shared by all drivers, so the beep plays the first time any car
                // reaches lap 2, lap 3 and so on. Lap 1 is skipped so the start does not beep.
                if (curlap > previouslap)
                {
                    if (curlap != 1)
                    {
                        previouslap = curlap;
                        GetComponent<AudioSource>().PlayOneShot(SignSound);
                    }
                }
                // end race
                bool end = AIc.GetEndRace();
                //Check if the car is the player car
                //Update the player details
                if (AIc == playerCar)
                {
                    if (IRDSStatistics.GetCanRace())
                    {
                        // The player's row comes from stats.GetCurrentCarPosition. Rows are
                        // written only for 3- and 5-driver fields.
                        PlayerPosition.text = "Pos " + stats.GetCurrentCarPosition() + "/ " + drivers.Length;
                        playerCurPos = stats.GetCurrentCarPosition();
                        if (drivers.Length == 3)
                        {
                            if (playerCurPos == 1)
                            {
                                FirstPlayer.text = "1- " + playerCar.GetDriverName() + "   " + playerCar.GetEllapsedTimeString();
                            }
                            else if (playerCurPos == 2)
                            {
                                SecondPlayer.text = "2- " + playerCar.GetDriverName() + "   " + playerCar.GetEllapsedTimeString();
                            }
                            else if (playerCurPos == 3)
                            {
                                ThirdPlayer.text = "3- " + playerCar.GetDriverName() + "   " + playerCar.GetEllapsedTimeString();
                            }
                        }
                        else if (drivers.Length == 5)
                        {
                            if (playerCurPos == 1)
                            {
                                FirstPlayer.text = "1- " + playerCar.GetDriverName() + "   " + playerCar.GetEllapsedTimeString();
                            }
                            else if (playerCurPos == 2)
                            {
                                SecondPlayer.text = "2- " + playerCar.GetDriverName() + "   " + playerCar.GetEllapsedTimeString();
                            }
                            else if (playerCurPos == 3)
                            {
                                ThirdPlayer.text = "3- " + playerCar.GetDriverName() + "   " + playerCar.GetEllapsedTimeString();
                            }
                            else if (playerCurPos == 4)
                            {
                                FourthPlayer.text = "4- " + playerCar.GetDriverName() + "   " + playerCar.GetEllapsedTimeString();
                            }
                            else if (playerCurPos == 5)
                            {
                                FifthPlayer.text = "5- " + playerCar.GetDriverName() + "   " + playerCar.GetEllapsedTimeString();
                            }
                        }
                    }
                    // The lap counter shows the IRDS total laps.
                    PlayerLaps.text = "Lap " + curlap + "/ " + IRDSStatistics.GetTotalLaps();

                    // On the final lap the red light comes back, except in SceneDrag01.
                    if (curlap == IRDSStatistics.GetTotalLaps())
                    {
                        if (Application.loadedLevelName != "SceneDrag01")
                        {
                            Green.SetActive(false);
                            Reds.SetActive(true);
                            yellow.SetActive(false);
                        }
                    }
                }
                else
                {
                    // With 3 drivers, only AI slots 1 and 2 can exist. Each AI's racePosition
                    // decides which row it overwrites.
                    if (drivers.Length == 3)
                    {

                        if (AIc == AICar01)
                        {
                            // Each AI drivetrain is fetched once, the first time that car is
                            // processed.
                            if (foundAI01 && !gotAI01drivetrain)
                            {
                                AI01drivetrain = AIc.GetComponent<Drivetrain>();
                                gotAI01drivetrain = true;
                            }
                            AI01CurPos = pos;
                            if (AI01CurPos == 1)
                            {
                                FirstPlayer.text = "1- " + AICar01.GetDriverName() + "   " + AICar01.GetEllapsedTimeString();
                            }
                            else if (AI01CurPos == 2)
                            {
                                SecondPlayer.text = "2- " + AICar01.GetDriverName() + "   " + AICar01.GetEllapsedTimeString();
                            }
                            else if (AI01CurPos == 3)
                            {
                                ThirdPlayer.text = "3- " + AICar01.GetDriverName() + "   " + AICar01.GetEllapsedTimeString();
                            }
                        }
                        
                        if (AIc == AICar02)
                        {
                            if (foundAI02 && !gotAI02drivetrain)
                            {
                                AI02drivetrain = AIc.GetComponent<Drivetrain>();
                                gotAI02drivetrain = true;
                            }
                            AI02CurPos = pos;
                            if (AI02CurPos == 1)
                            {
                                FirstPlayer.text = "1- " + AICar02.GetDriverName() + "   " + AICar02.GetEllapsedTimeString();
                            }
                            else if (AI02CurPos == 2)
                            {
                                SecondPlayer.text = "2- " + AICar02.GetDriverName() + "   " + AICar02.GetEllapsedTimeString();
                            }
                            else if (AI02CurPos == 3)
                            {
                                ThirdPlayer.text = "3- " + AICar02.GetDriverName() + "   " + AICar02.GetEllapsedTimeString();
                            }
                        }
                    }
                    else if (drivers.Length == 5)
                    {
                        if (AIc == AICar01)
                        {
                            if (foundAI01 && !gotAI01drivetrain)
                            {
                                AI01drivetrain = AIc.GetComponent<Drivetrain>();
                                gotAI01drivetrain = true;
                            }
                            AI01CurPos = pos;
                            if (foundAI01)
                            {
                                if (AI01CurPos == 1)
                                {
                                    FirstPlayer.text = "1- " + AICar01.GetDriverName() + "   " + AICar01.GetEllapsedTimeString();
                                }
                                else if (AI01CurPos == 2)
                                {
                                    SecondPlayer.text = "2- " + AICar01.GetDriverName() + "   " + AICar01.GetEllapsedTimeString();
                                }
                                else if (AI01CurPos == 3)
                                {
                                    ThirdPlayer.text = "3- " + AICar01.GetDriverName() + "   " + AICar01.GetEllapsedTimeString();
                                }
                                else if (AI01CurPos == 4)
                                {
                                    FourthPlayer.text = "4- " + AICar01.GetDriverName() + "   " + AICar01.GetEllapsedTimeString();
                                }
                                else if (AI01CurPos == 5)
                                {
                                    FifthPlayer.text = "5- " + AICar01.GetDriverName() + "   " + AICar01.GetEllapsedTimeString();
                                }
                            }
                        }
                        if (AIc == AICar02)
                        {
                            if (foundAI02 && !gotAI02drivetrain)
                            {
                                AI02drivetrain = AIc.GetComponent<Drivetrain>();
                                gotAI02drivetrain = true;
                            }
                            AI02CurPos = pos;
                            if (foundAI02)
                            {
                                if (AI02CurPos == 1)
                                {
                                    FirstPlayer.text = "1- " + AICar02.GetDriverName() + "   " + AICar02.GetEllapsedTimeString();
                                }
                                else if (AI02CurPos == 2)
                                {
                                    SecondPlayer.text = "2- " + AICar02.GetDriverName() + "   " + AICar02.GetEllapsedTimeString();
                                }
                                else if (AI02CurPos == 3)
                                {
                                    ThirdPlayer.text = "3- " + AICar02.GetDriverName() + "   " + AICar02.GetEllapsedTimeString();
                                }
                                else if (AI02CurPos == 4)
                                {
                                    FourthPlayer.text = "4- " + AICar02.GetDriverName() + "   " + AICar02.GetEllapsedTimeString();
                                }
                                else if (AI02CurPos == 5)
                                {
                                    FifthPlayer.text = "5- " + AICar02.GetDriverName() + "   " + AICar02.GetEllapsedTimeString();
                                }
                            }
                        }
                        if (AIc == AICar03)
                        {
                            if (foundAI03 && !gotAI03drivetrain)
                            {
                                AI03drivetrain = AIc.GetComponent<Drivetrain>();
                                gotAI03drivetrain = true;
                            }
                            AI03CurPos = pos;
                            if (foundAI03)
                            {
                                if (AI03CurPos == 1)
                                {
                                    FirstPlayer.text = "1- " + AICar03.GetDriverName() + "   " + AICar03.GetEllapsedTimeString();
                                }
                                else if (AI03CurPos == 2)
                                {
                                    SecondPlayer.text = "2- " + AICar03.GetDriverName() + "   " + AICar03.GetEllapsedTimeString();
                                }
                                else if (AI03CurPos == 3)
                                {
                                    ThirdPlayer.text = "3- " + AICar03.GetDriverName() + "   " + AICar03.GetEllapsedTimeString();
                                }
                                else if (AI03CurPos == 4)
                                {
                                    FourthPlayer.text = "4- " + AICar03.GetDriverName() + "   " + AICar03.GetEllapsedTimeString();
                                }
                                else if (AI03CurPos == 5)
                                {
                                    FifthPlayer.text = "5- " + AICar03.GetDriverName() + "   " + AICar03.GetEllapsedTimeString();
                                }
                            }
                        }
                        if (AIc == AICar04)
                        {
                            if (foundAI04 && !gotAI04drivetrain)
                            {
                                AI04drivetrain = AIc.GetComponent<Drivetrain>();
                                gotAI04drivetrain = true;
                            }
                            AI04CurPos = pos;
                            if (foundAI04)
                            {
                                if (AI04CurPos == 1)
                                {
                                    FirstPlayer.text = "1- " + AICar04.GetDriverName() + "   " + AICar04.GetEllapsedTimeString();
                                }
                                else if (AI04CurPos == 2)
                                {
                                    SecondPlayer.text = "2- " + AICar04.GetDriverName() + "   " + AICar04.GetEllapsedTimeString();
                                }
                                else if (AI04CurPos == 3)
                                {
                                    ThirdPlayer.text = "3- " + AICar04.GetDriverName() + "   " + AICar04.GetEllapsedTimeString();
                                }
                                else if (AI04CurPos == 4)
                                {
                                    FourthPlayer.text = "4- " + AICar04.GetDriverName() + "   " + AICar04.GetEllapsedTimeString();
                                }
                                else if (AI04CurPos == 5)
                                {
                                    FifthPlayer.text = "5- " + AICar04.GetDriverName() + "   " + AICar04.GetEllapsedTimeString();
                                }
                            }
                        }
                    }
                    // While the player leads, each fetched AI drivetrain gains 100 torque, 10
                    // power and 100 on both RPM peaks. The boost repeats no more often than every
                    // 3 s plus a powerMultiplier value, so a multiplier of 1 allows it every 4 s.
                    // It runs once per AI iteration, but the timers gate it.
                    if (stats.GetCurrentCarPosition() == 1)
                    {
                        if (gotAI01drivetrain)
                        {
                            if (checkposTimer01 < Time.time)
                            {
                                AI01drivetrain.maxTorque += 100;
                                AI01drivetrain.maxPower += 10;
                                AI01drivetrain.maxPowerRPM += 100;
                                AI01drivetrain.maxTorqueRPM += 100;

                                checkposTimer01 = Time.time + 3 + AI01drivetrain.powerMultiplier;
                            }
                        }
                        if (gotAI02drivetrain)
                        {
                            if (checkposTimer02 < Time.time)
                            {
                                AI02drivetrain.maxTorque += 100;
                                AI02drivetrain.maxPower += 10;
                                AI02drivetrain.maxPowerRPM += 100;
                                AI02drivetrain.maxTorqueRPM += 100;

                                checkposTimer02 = Time.time + 3 + AI01drivetrain.powerMultiplier;
                            }
                        }
                        if (gotAI03drivetrain)
                        {
                            if (checkposTimer03 < Time.time)
                            {
                                AI03drivetrain.maxTorque += 100;
                                AI03drivetrain.maxPower += 10;
                                AI03drivetrain.maxPowerRPM += 100;
                                AI03drivetrain.maxTorqueRPM += 100;

                                checkposTimer03 = Time.time + 3 + AI01drivetrain.powerMultiplier;
                            }
                        }
                        if (gotAI04drivetrain)
                        {
                            if (checkposTimer04 < Time.time)
                            {
                                AI04drivetrain.maxTorque += 100;
                                AI04drivetrain.maxPower += 10;
                                AI04drivetrain.maxPowerRPM += 100;
                                AI04drivetrain.maxTorqueRPM += 100;

                                checkposTimer04 = Time.time + 3 + AI01drivetrain.powerMultiplier;
                            }
                        }
                    }
                }
                // A finished driver's cornering speed factor is set to 20 once.
                if (end && AIc.GetCorneringSpeedFactor() != 20)
                {
                    AIc.SetCorneringSpeedFactor(20);
                }
            }
        }
       
        //Update the current car details
        if (IRDSStatistics.GetCurrentCar() != null)
        {
            // name
            string name = IRDSStatistics.GetCurrentCar().GetDriverName();

            // time
            float ellapsed = Time.time - IRDSStatistics.GetCurrentCar().GetStartTime();

            // time string
            string elapse = timeFormat(ellapsed);

            // position
            int currpos = stats.GetCurrentCarPosition();
            // The value from GetCurrentCarPosition is replaced by the current car's racePosition.
            // These locals only read values and change no fields.
            currpos = IRDSStatistics.GetCurrentCar().racePosition;

            // total time
            float totaltime = stats.GetCurrentCarTotalTime();

            // total time string
            string totaltimestring = stats.GetCurrentCarTotalTimeString();

            // end race
            bool endrace = stats.GetCurrentCarEndRace();

            // total laps
            int totallaps = IRDSStatistics.GetCurrentCar().GetLap();

            // Here currlap gets the race's total lap count, and totallaps the car's current lap.
            int currlap = IRDSStatistics.GetTotalLaps();
        }
        //Update Player Stats
        if ((playerCar != null) && (!RaceEnded))
        {
            // name
            string name = playerCar.GetDriverName();

            // time
            float ellapsed = Time.time - playerCar.GetStartTime();

            // time string
            string elapse = timeFormat(ellapsed);

            // fastest lap
            float fastest = playerCar.GetFastestLapTime();

            // fastest lap string
            string ftime = playerCar.GetFastestLapTimeString();

            // position
            int currpos = playerCar.racePosition;

            // total time
            float totaltime = playerCar.GetTotalTime();

            // total time string
            string totaltimestring = playerCar.GetTotalTimeString();

            // end race
            bool endrace = playerCar.GetEndRace();

            // total laps
            int totallaps = playerCar.GetLap();

            // As above, currlap is the total lap count here.
            int currlap = IRDSStatistics.GetTotalLaps();


            // A jump starts when the player rises above y 10 with no jump in progress and the
            // 7-second cooldown over. Free-run and obstacle scenes never start jumps.
            if ((IRDSStatistics.GetCanRace()) && (!playerCar.GetEndRace()))
            {
                if ((Application.loadedLevelName != "SceneFreeRun01") && (Application.loadedLevelName != "SceneObstacles01"))
                {
                    if (playerCarTrs.position.y > 10 && jumpprogress == false && Time.time > JumpTime)
                    {
                        GetCoin = true;
                        GetCoinTime = Time.time;
                        LastCarPos = playerCarTrs.position.y;
                        jumpprogress = true;
                        JumpTime = Time.time + 7.0f;
                        Jumps++;
                    }
                    
                }
                // Within 4 s of the jump start, the peak height is tracked. The first frame the
                // car drops pays coins by peak: above 22 gives 19, 19 gives 15, 17 gives 10, 15
                // gives 7, 12 gives 5 and 10 gives 3. A peak of 18 earns 10.
                if (((Time.time - GetCoinTime) < 4) && jumpprogress == true && GetCoin == true)
                {

                    if (playerCarTrs.position.y >= LastCarPos && GetCoin == true)
                    {
                        LastCarPos = playerCarTrs.position.y;
                    }
                    else
                    {
                        GetCoin = false;
                        if (LastCarPos > 22 && GetCoin == false)
                        {
                            // Coins add to any still pending. Resetting GetCoinTime and clearing
                            // GetCoin prevents a second payout for this jump.
                            currCoins += 19;
                            GetCoinTime = Time.time;
                            StartCoroutine(CoinCollect(currCoins));
                        }
                        else if (LastCarPos > 19 && GetCoin == false)
                        {
                            currCoins += 15;
                            GetCoinTime = Time.time;
                            StartCoroutine(CoinCollect(currCoins));
                        }
                        else if (LastCarPos > 17 && GetCoin == false)
                        {
                            currCoins += 10;
                            GetCoinTime = Time.time;
                            StartCoroutine(CoinCollect(currCoins));
                        }
                        else if (LastCarPos > 15 && GetCoin == false && jumpprogress == true)
                        {
                            currCoins += 7;
                            GetCoinTime = Time.time;
                            StartCoroutine(CoinCollect(currCoins));
                        }
                        else if (LastCarPos > 12 && GetCoin == false && jumpprogress == true)
                        {
                            currCoins += 5;
                            GetCoinTime = Time.time;
                            StartCoroutine(CoinCollect(currCoins));
                        }
                        else if (LastCarPos > 10 && GetCoin == false && jumpprogress == true)
                        {
                            currCoins += 3;
                            GetCoinTime = Time.time;
                            StartCoroutine(CoinCollect(currCoins));
                        }

                    }
                }
            }
        }
    }
    IEnumerator CoinCollect(int curval)
    {
        // Every payout call adds one second of turbo, up to 9, before any coins are counted.
        if (mobilecontroller.TurboDuration < 9)
        {
            mobilecontroller.TurboDuration++;
        }
        // Callers pass the current currCoins, so this keeps the pending total. Overlapping
        // coroutines decrement this same field, so together they drain one shared pool.
        currCoins = curval;
      
        Unlocked_Next_Mission.SetActive(true);
        if (Application.loadedLevelName == "SceneCoinCollect01")
        {
            // The coin scene shows the collected count. Jumps show the peak minus 5, so an 18-unit
            // peak reads "Jumped 13M".
            JumpLabel.text = "" + CurCollectedCoins;
        }
        else
        {
            JumpLabel.text = "Jumped " + Convert.ToInt32(LastCarPos - 5).ToString() + "M";
        }
        
        while (currCoins > 0)
        {
            GetComponent<AudioSource>().PlayOneShot(CoinSound);
            // Each coin adds 3 cash every 0.2 s, so a 10-coin jump pays 30 over 2 s. In the coin
            // scene, CoinCollectExternal has already added howmany to Cash before this.
            Cash += 3;
            CoinsLabel.text = Cash.ToString();
            CoinGoldAnimation.wrapMode = WrapMode.Once;
            CoinGoldAnimation.Play("CoinAnimScale");
            currCoins--;
            yield return new WaitForSeconds(0.2f);
            // Once drained, it ends the jump, resets the peak, returns the coin icon to its
            // looping animation and hides the popup.
            if (currCoins <= 0)
            {
                jumpprogress = false;
                LastCarPos = 0;
                CoinGoldAnimation.wrapMode = WrapMode.Loop;
                CoinGoldAnimation.Play("CoinAnim");
                Unlocked_Next_Mission.SetActive(false);
            }
        }
    }
    string timeFormat_New(float ellapsedTime)
    {
        // Formats minutes:seconds:milliseconds, where milliseconds (0–999) can print three digits,
        // so 75.25 s gives "01:15:250". From one hour up, TotalHours leads: 3725.5 s gives
        // "01:02:05:500".
        TimeSpan e = TimeSpan.FromSeconds(ellapsedTime);
        int eDays = Mathf.FloorToInt((float)Math.Truncate(e.TotalDays));
        int eHours = Mathf.FloorToInt((float)Math.Truncate(e.TotalHours));
        int eMinutes = e.Minutes;
        int eSeconds = e.Seconds;
        int eMilliSeconds = e.Milliseconds;
        if (eDays == 0)
        {
            if (eHours == 0)
            {
                return string.Format("{0:00}:{1:00}:{2:00}", eMinutes, eSeconds, eMilliSeconds);
            }
            return string.Format("{0:00}:{1:00}:{2:00}:{3:00}", eHours, eMinutes, eSeconds, eMilliSeconds);
        }
        return string.Format("{0:00}:{1:00}:{2:00}:{3:00}:{4:00}", eDays, eHours, eMinutes, eSeconds, eMilliSeconds);
    }
    // format the time to string
    string timeFormat(float ellapsedTime)
    {

        // Under a day the result always has four fields, starting with hours: 75.25 s gives
        // "00:01:15:250".
        TimeSpan time = TimeSpan.FromSeconds(ellapsedTime);

        int eD = Mathf.FloorToInt((float)Math.Truncate(time.TotalDays));
        int eH = Mathf.FloorToInt((float)Math.Truncate(time.TotalHours));
        int eM = (time.Minutes);
        int eS = (time.Seconds);
        int eMS = (time.Milliseconds);

        if (eD == 0)
        {
            return string.Format("{0:00}:{1:00}:{2:00}:{3:00}", eH, eM, eS, eMS);
        }
        else
        {
            if (eH == 0)
            {
                return string.Format("{0:00}:{1:00}:{2:00}", eM, eS, eMS);
            }
            return string.Format("{0:00}:{1:00}:{2:00}:{3:00}:{4:00}", eD, eH, eM, eS, eMS);
        }

    }

    //Resets the car once it has been upside down for longer than resetTime
    void Check_If_Car_Is_Flipped(Transform myTransform, IRDSNavigateTWaypoints NVwp, IRDSCarControllerAI carAI)
    {
        // A local z tilt between 80° and 280° counts as upside down and adds to resetTimer; any
        // other tilt clears it. With resetTime 3, the car is reset after 3 s inverted.
        if (myTransform.localEulerAngles.z > 80 && myTransform.localEulerAngles.z < 280)
        {
            resetTimer += Time.deltaTime;
        }
        else
        {
            resetTimer = 0;
        }

        if (resetTimer > resetTime)
        {
            Flip(myTransform, NVwp, carAI);
        }


    }
    //Resets the car, Set the transform to the same as the waypoint at the waypoint index - 5
    public void Flip(Transform myTransform, IRDSNavigateTWaypoints NVwp, IRDSCarControllerAI carAI)
    {
        // With a navigator, the car faces the waypoint five behind its current one, wrapping
        // around the list: current 2 in a 100-waypoint list uses index 97. Without one,
        // LookRotation keeps the heading and drops the roll.
        if (NVwp)
        {
            if (carAI.GetCurrentWaypoint() - 5 >= 0)
            {
                myTransform.rotation = Quaternion.LookRotation(IRDSWPManager.GetWaypointsList()[carAI.GetCurrentWaypoint() - 5].forward);
            }
            else
            {
                myTransform.rotation = Quaternion.LookRotation(IRDSWPManager.GetWaypointsList()[carAI.GetCurrentWaypoint() - 5 + IRDSWPManager.GetWaypointsList().Count].forward);
            }
        }
        else
        {
            myTransform.rotation = Quaternion.LookRotation(myTransform.forward);
        }
        // Uses the same wrapped index for the position.
        if (carAI.GetCurrentWaypoint() - 5 >= 0)
        {
            myTransform.position = IRDSWPManager.GetWaypointsList()[carAI.GetCurrentWaypoint() - 5].position + Vector3.up * spawnHeight;
        }
        else
        {
            myTransform.position = IRDSWPManager.GetWaypointsList()[carAI.GetCurrentWaypoint() - 5 + IRDSWPManager.GetWaypointsList().Count].position + Vector3.up * spawnHeight;
        }
        // The car lands spawnHeight + 4 above the waypoint; 6 units with the default of 2.
        myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y + 4, myTransform.position.z);
        // Velocities, throttle and overtake offsets are cleared so the car does not keep its crash
        // motion.
        carAI.GetComponent<Rigidbody>().velocity = Vector3.zero;
        carAI.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        carAI.GetCarInputs().setThrottleInput(0.0f);
        carAI.ResetOvertakeOffsets();
    }
    void SpawnClick()
    {
        // The player's respawn goes through MobileCarController.Flip, not this class's Flip.
        playerCar.GetComponent<MobileCarController>().Flip();
    }
    void Restart()
    {
        // Restores timeScale to 1 and shows the loading overlay before reloading the current
        // level.
        GetComponent<AudioSource>().Stop();
        Time.timeScale = 1;

        NGUITools.SetActive(Loading, true);
        Application.LoadLevel(Application.loadedLevel);
    }
    void Menu()
    {
        Application.LoadLevel("Menu");
    }
    void StartRaceButtonClick()
    {
        // One button with two roles. Before racing it restores the camera pose, shows the counter,
        // hides itself, records TimeOfStart, enables the leaderboard rows and shows the drag
        // controls, then starts the countdown. After the race it is "Continue": the first press
        // opens GameOverPanel, the second loads the menu.
        if (!IRDSStatistics.GetCanRace())
        {
            carCamera.transform.position = carCameraOrignalPos;
            carCamera.transform.rotation = carCameraOrignalRot;
            Counter.enabled = true;
            StartRaceButton.SetActive(false);
            StartButtonLabel.enabled = false;
            SignStarted = true;
            TimeOfStart = Time.time;

            // Rows match the field size. Another driver count enables no rows.
            if (drivers.Length == 5)
            {
                FirstPlayer.enabled = true;
                SecondPlayer.enabled = true;
                ThirdPlayer.enabled = true;
                FourthPlayer.enabled = true;
                FifthPlayer.enabled = true;
            }
            else if (drivers.Length == 4)
            {
                FirstPlayer.enabled = true;
                SecondPlayer.enabled = true;
                ThirdPlayer.enabled = true;
                FourthPlayer.enabled = true;
            }
            else if (drivers.Length == 3)
            {
                FirstPlayer.enabled = true;
                SecondPlayer.enabled = true;
                ThirdPlayer.enabled = true;
            }
            if ((Application.loadedLevelName == "SceneDrag01") || (Application.loadedLevelName == "SceneDrag02"))
            {
                if (DragRaceWheelShiftUp)
                {
                    NGUITools.SetActive(DragRaceWheelShiftUp, true);
                }
                if (DragRaceWheelShiftDown)
                {
                    NGUITools.SetActive(DragRaceWheelShiftDown, true);
                }
                if (DragRaceWheel)
                {
                    NGUITools.SetActive(DragRaceWheel, true);
                }
                if (RPM)
                {
                    NGUITools.SetActive(RPM.gameObject, true);
                }
                if (GEAR)
                {
                    NGUITools.SetActive(GEAR.gameObject, true);
                }
                if (Needle)
                {
                    NGUITools.SetActive(Needle, true);
                }
            }
            // At 0 s no countdown window matches, so the lights begin in later Update frames.
            SignStart();
        }
        else
        {
            if (clickcounter == 0)
            {
                GameOverPanel.SetActive(true);
                clickcounter = 1;
                // The star reveal starts only when the player finished first.
                if (stats.GetCurrentCarPosition() == 1)
                {
                    ShowStars = true;
                }
            }
            else
            {
                GetComponent<AudioSource>().Stop();
                Time.timeScale = 1;
                NGUITools.SetActive(Loading, true);
                Application.LoadLevel("Menu");
            }
        }
    }
    void CameraChangeView()
    {
        carCamera.changeView();
    }
    public void CoinCollectExternal(int howmany)
    {
        // Entry point for coin pickups, ignored once RaceEnded is set. With howmany 1 and 2 coins
        // pending, currCoins becomes 3, and the new coroutine pays 3 cash for each.
        if (!RaceEnded)
        {
            currCoins += howmany;
            Cash += howmany;
            CurCollectedCoins += howmany;
            StartCoroutine(CoinCollect(currCoins));
        }
    }
    void EndTheRace()
    {
        // Coin-scene finish, reached when the timer runs out or all coins are collected, and
        // guarded by RoadCamera so it runs once. It mirrors the coin branch of Update, but sets
        // RaceEnded, puts the player in neutral and sets the star sprite directly.
        if (!RoadCamera)
        {
            ThisDriveTrain.gear = 1;
            RaceEnded = true;
            RoadCamera = true;
            carCamera.ActivateRoadCamera();
            FlipCarScript.enabled = true;
            mobilecontroller.CanRace = false;
            mobilecontroller.enabled = false;
            if (CurCollectedCoins > 280)
                CurStars = 5;
            else if (CurCollectedCoins > 200)
                CurStars = 4;
            else if (CurCollectedCoins > 150)
                CurStars = 3;
            else if (CurCollectedCoins > 100)
                CurStars = 2;
            else
                CurStars = 1;
            // No reveal animation here: 4 stars sets "Stars04" at once.
            Stars.spriteName = "Stars0" + CurStars;
            // Same progression rules as a race win: a first clear stores the unlock and all stars,
            // and a replay adds only the gain over the saved rating.
            if (CurrentMission > UnlockedMissions)
            {
                PlayerPrefs.SetInt("UnlockedMissions", CurrentMission);
                CurrentMission--;
                PlayerPrefs.SetInt("MissionStars" + CurrentMission, CurStars);
                TotalStars += CurStars;
                PlayerPrefs.SetInt("TotalStars", TotalStars);
            }
            else
            {
                CurrentMission--;
                int OldStars = PlayerPrefs.GetInt("MissionStars" + CurrentMission);
                if (CurStars > OldStars)
                {
                    PlayerPrefs.SetInt("MissionStars" + CurrentMission, CurStars);
                    TotalStars += (CurStars - OldStars);
                    PlayerPrefs.SetInt("TotalStars", TotalStars);
                }
            }

            DistaceLabel.text = "" + CurCollectedCoins;

            // Unlike the Update path, 100 coins or fewer still pay 1X; 250 coins pay 2X, which is
            // 500 cash.
            if (CurCollectedCoins > 280)
            {
                Timelabel.text = "3X";
                Cash += (CurCollectedCoins * 3);
                CashLabel.text = "" + (CurCollectedCoins * 3);
            }
            else if (CurCollectedCoins > 200)
            {
                Timelabel.text = "2X";
                Cash += (CurCollectedCoins * 2);
                CashLabel.text = "" + (CurCollectedCoins * 2);
            }
            else
            {
                Timelabel.text = "1X";
                Cash += CurCollectedCoins;
                CashLabel.text = "" + CurCollectedCoins;
            }

            // Saved before the HUD is hidden and the "Continue" button appears.
            PlayerPrefs.SetInt("Cash", Cash);
            Timer.enabled = false;
            Distace.enabled = false;
            PlayerSpeed.enabled = false;
            PlayerPosition.enabled = false;
            PlayerLaps.enabled = false;
            FirstPlayer.enabled = false;
            SecondPlayer.enabled = false;
            ThirdPlayer.enabled = false;
            FourthPlayer.enabled = false;
            FifthPlayer.enabled = false;

            CameraViewButton.SetActive(false);
            SpawnButton.SetActive(false);
            StartRaceButton.SetActive(true);
            StartButtonLabel.text = "Continue";
            StartButtonLabel.enabled = true;
            sliderBar01.SetActive(false);
            sliderBar02.SetActive(false);
            Brake.SetActive(false);
            Turbo.SetActive(false);
            CoinsLabel.enabled = false;
            CoinGold.SetActive(false);
            Unlocked_Next_Mission.SetActive(false);

            // Both player input controllers are disabled, as in the Update path.
            AxisCarController sc = playerCar.GetComponent<AxisCarController>();
            MobileCarController cc = playerCar.GetComponent<MobileCarController>();
            sc.enabled = false;
            cc.enabled = false;
            if ((Application.loadedLevelName == "SceneDrag01") || (Application.loadedLevelName == "SceneDrag02"))
            {

                if (DragRaceWheelShiftUp)
                {
                    NGUITools.SetActive(DragRaceWheelShiftUp, false);
                }
                if (DragRaceWheelShiftDown)
                {
                    NGUITools.SetActive(DragRaceWheelShiftDown, false);
                }
                if (DragRaceWheel)
                {
                    NGUITools.SetActive(DragRaceWheel, false);
                }
                if (RPM)
                {
                    NGUITools.SetActive(RPM.gameObject, false);
                }
                if (GEAR)
                {
                    NGUITools.SetActive(GEAR.gameObject, false);
                }
                if (Needle)
                {
                    NGUITools.SetActive(Needle, false);
                }
            }
        }
    }
}

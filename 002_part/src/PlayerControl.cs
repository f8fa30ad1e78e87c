/*
 * Runs the player in a lane-based runner. Start restores saved cash, coin value, jetpack time and
 * equipment from PlayerPrefs and shows the matching parts of the `items` array. Update moves the
 * CharacterController forward under gravity and eases the body toward the lanes at x = -3.5, 0 and
 * 3.5. It also tracks run time, distance and level, reads touch buttons and drives the held-fire
 * weapons and the jetpack. Main schedules the spawn methods through InvokeRepeating, and each one
 * places a prefab at a smaller z than the player. Hits from obstacles or enemies strip one layer
 * of gear, or else end the run with a timed score screen. The static Cash and Dead are read across
 * the whole class and saved or reset around scene loads.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerControl : MonoBehaviour
{

	 /// <summary>
	 /// Forward speed in units per second. Start sets it to 0, Update raises it by 0.2 each frame
	 /// while it is below 18, and each level step adds 3 on top.
	 /// </summary>
	 float speed;
     /// <summary>
     /// Subtracted from moveDirection.y once per second of frame time, but only while the jetpack
     /// is off.
     /// </summary>
     float gravity = 20f;
     CharacterController controller;
     /// <summary>
     /// Keeps its value between frames. The horizontal part is rebuilt only while grounded, so in
     /// the air the vertical part keeps building up under gravity.
     /// </summary>
     Vector3 moveDirection = Vector3.zero;
     /// <summary>
     /// Upward speed written into moveDirection.y while goup is true and the jetpack is off.
     /// </summary>
     float jumpSpeed = 12.0f;
     public Animation MyAnimation;
     /// <summary>
     /// Static, so the value lives on after a scene reload; Start sets it back to false at the
     /// beginning of each run.
     /// </summary>
     [System.NonSerialized]
     public static bool Dead;
     /// <summary>
     /// Lane-change flags. Each Go* method sets exactly one of them and clears the other three, and
     /// Update clears a flag once its target x is passed.
     /// </summary>
     bool gomediumright = false;
     bool goleftmedium = false;
     bool gomediumleft = false;
     bool gorightmedium = false;
     bool goback = false;
     bool goup = false;
	 float currot;
     Transform myTransform;
    public AudioClip DeathSND;
	public AudioClip CoinCollect;
	/// <summary>
	/// Main passes this value to InvokeRepeating as the obstacle interval. InstantiateObstibles
	/// rolls a new value for the current level on every call.
	/// </summary>
	int ObsticlesHowOften = 3;
	public GameObject[] Obsticles;
	int whichobsticle;
	GameObject curobsticle;
	Vector3 curobsticlepos;
	public AudioClip GunShot;
	public GameObject ObsticleParticles;
	public AudioClip ObsticleDestroySND;
	
	bool shooting = false;
	public GameObject EnemyParticles;
	public AudioClip EnemyDestroySND;
	public GameObject[] Enemies;
	int whichenemy;
	GameObject curenemy;
	Vector3 curenemypos;
	int EnemyHowOften = 8;
	public GameObject[] Cones;
	int whichcone;
	GameObject curcone;
	Vector3 curconepos;
	int ConeHowOften = 4;
    public GUITexture restart;
    public GUITexture menu;
    public AudioClip click;
	/// <summary>
	/// Clock for the run. seconds and minutes come from Time.time minus curseconds, and hours
	/// counts rollovers of minutes.
	/// </summary>
	int seconds = 0;
	int secondsconverted = 0;
	int minutes = 0;
	int hours = 0;
	public GUIText curtime;
	int enemies;
	/// <summary>
	/// Total path length in world units, summed frame by frame from lastPosition.
	/// </summary>
	float distanceTravelled = 0;
	Vector3 lastPosition;
	/// <summary>
	/// Persistent money. It is loaded in Start, raised by every kill, coin and bonus, and written
	/// to PlayerPrefs on death, restart and menu.
	/// </summary>
	[System.NonSerialized]
	public static int Cash;
	public GUIText CashGUI;
	public TextMesh Points3D;
	public GUITexture finishlinestats;
	public GUIText enemieskilled;
	public GUIText cashearned;
	public GUIText totaltime;
	public GUIText bonus;
	/// <summary>
	/// Cash paid per enemy, per obstacle (DeathColliderValue) and per coin. Start can override
	/// CoinsValue from the "coinvalue" key.
	/// </summary>
	int EnemyValue = 10;
	int CoinsValue = 5;
	int DeathColliderValue = 8;
	/// <summary>
	/// Money earned in this run only, shown on the death screen. Cash, by contrast, carries the
	/// saved total.
	/// </summary>
	int CashEarned;
	public AudioClip scorecount;
	/// <summary>
	/// Time.time at Start, used as the zero point for the run clock.
	/// </summary>
	float curseconds;
	/// <summary>
	/// Distance in km rounded to one decimal place. It decides the level changes, the enemy spawn
	/// gate and the death bonus.
	/// </summary>
	float trip;
	public GUIText distancegui;
	Vector3 newpos;
	int EnemiesKilled;
	int CoinsHowOften = 5;
	Vector3 CoinsPos;
	int CoinsPosRand;
	public GameObject Coins;
	// item stuff
	public GameObject[] items;
	/// <summary>
	/// Index of the equipped weapon, 0 to 9. Throughout the class, weapon + 9 selects the weapon
	/// model in `items` (10 to 18) and its icon in warbottextures (9 to 18). The other fixed
	/// `items` slots used here are 0 to 6 for armor, 6 and 7 for helmets, 8 and 9 for shields, 19
	/// for the jetpack, 20 for hair and 21 for the hand.
	/// </summary>
	int weapon;
	int armor;
	int helmet;
	int shield;
	int warbot;
	int misc;
	/// <summary>
	/// Slots 0 to 8 are body textures picked by warbot 1 to 9; slots 9 to 18 are weapon icons for
	/// changeweapon.
	/// </summary>
	public Texture2D[] warbottextures;
	public Renderer Body;
	// weapon stuff
	public GameObject muzzleflash;
	public Transform positionpistol;
	public GameObject muzzleflash2;
	public AudioClip riflegunsnd;
	public Transform positionrifle;
	public Transform pistol1raycaster;
	public Transform pistol2raycaster;
	public Transform rifleraycaster;
	public Transform shotgunraycaster;
	public AudioClip shotgunsnd;
	public Transform positionshotgun;
	public AudioClip snipersnd;
	public Transform positionsniper;
	public AudioClip machinegunsnd;
	public Transform positionmachinegun;
	/// <summary>
	/// Minimum gap in seconds between machine-gun rays; nextFire holds the earliest Time.time of
	/// the next ray.
	/// </summary>
	float fireRate = 0.15f;
    float nextFire;
	bool shootingmachinegun;
	Vector3 machinegunplayatposition;
	public Rigidbody Grenade;
	public AudioClip grenadesnd;
	public GUITexture changeweapon;
	public AudioClip weaponchangesnd;
	/// <summary>
	/// Ownership flags, set in Start only when the matching PlayerPrefs key exists. ChangeWeapon
	/// skips any weapon whose flag is false.
	/// </summary>
	bool weapon01;
	bool weapon02;
	bool weapon03;
	bool weapon04;
	bool weapon05;
	bool weapon06;
	bool weapon07;
	bool weapon08;
	bool weapon09;
	/// <summary>
	/// Ends the search loop in ChangeWeapon. RemoveAllWeapons sets it back to false, and the loop
	/// only runs when that has happened first.
	/// </summary>
	bool foundnextweapon;
	/// <summary>
	/// Ownership flags read in Start from key presence. They decide which shield or helmet level is
	/// saved back after the worn one breaks.
	/// </summary>
	bool shield01;
	bool shield02;
	bool helmet01;
	bool helmet02;
	bool armor01;
	bool armor02;
	bool armor03;
	bool armor04;
	bool armor05;
	bool armor06;
	/// <summary>
	/// Hits absorbed by each piece so far. Each piece breaks at its own threshold, and the counters
	/// are not saved between runs.
	/// </summary>
	int shield01damagecount;
	int shield02damagecount;
	int armor06damagecount;
	int armor05damagecount;
	int armor04damagecount;
	int armor03damagecount;
	int helmet02damagecount;
	/// <summary>
	/// True while the jetpack is flying. It stops jumps, shooting and every spawner except coins,
	/// and it doubles forward speed.
	/// </summary>
	bool FlyingJetPack;
	public GameObject jetpackparticle01;
	public GameObject jetpackparticle02;
	/// <summary>
	/// Latches once the climb reaches y 10, after which Update holds y at 10 until FlyJetPack ends
	/// the flight.
	/// </summary>
	bool Reachedhighenough;
	/// <summary>
	/// The jetpack timer ticks once per fireRate2 seconds, so jetpacktimer counts whole seconds in
	/// flight.
	/// </summary>
	float fireRate2 = 1.0f;
    float nextFire2;
	int jetpacktimer = 0;
	public GameObject flamethrowerflame;
	bool flamethroweron;
	public Rigidbody rocket;
	public AudioClip rocketsnd;
	/// <summary>
	/// Flight length in ticks, loaded from "jetpacktimer" with 10 as the default. The flight ends
	/// on the tick where jetpacktimer equals this value.
	/// </summary>
	int JetPackTimer;
	/// <summary>
	/// Random offset added to the end point of the energy-weapon beam, up to ±0.5 on x and z.
	/// </summary>
	Vector3 zapNoise = Vector3.zero;
	Vector3 zapNoise2 = Vector3.zero;
	public AudioClip energyweaponsnd;
	// 3 levels and different obsticle sets with faster speed at later levels
	public int Level = 0;
	public GameObject Bridge01;
	public GameObject Bridge02;
	public GameObject Bridge03;
	public GameObject GateLevel02;
	public GameObject GateLevel03;
	public GameObject[] Level2Obsticles;
	public GameObject[] Level3Enemies;
	/// <summary>
	/// Intervals for the level 2 obstacle and level 3 enemy spawners. Main reads them, and each of
	/// those spawners rolls a new value from 4 to 9.
	/// </summary>
	int Level2ObsticlesHowOften = 3;
	int Level3EnemiesHowOften = 3;
	GameObject level2curobsticle;
	GameObject level3curenemy;
	int level2whichobsticle;
	int level3whichenemy;
	Vector3 level2obsticlepos;
	Vector3 level3enemypos;

	/// <summary>
	/// Read in Awake and printed only; nothing else in the class uses it.
	/// </summary>
	int qualityLevel;
	
	public virtual void  Awake ()
	{
		// Logs the current quality setting twice and changes nothing.
		qualityLevel = QualitySettings.GetQualityLevel();
		print ("Current Quality Level = " + qualityLevel);
		print ("Adjected Quality Level = " + qualityLevel);


	}

	/// <summary>
	/// Resets per-run state and rebuilds the saved loadout from PlayerPrefs. Each equipment value
	/// switches on its models in `items`. A missing key gives a default, and a saved value outside
	/// the checked cases shows no extra model.
	/// </summary>
	public virtual void  Start (){
		muzzleflash.SetActiveRecursively(false);
		muzzleflash2.SetActiveRecursively(false);
		shootingmachinegun = false;
		FlyingJetPack = false;
		flamethroweron = false;
		Level = 1;
		// When there is no saved cash, 0 is written at once so the key exists for later runs.
		if(PlayerPrefs.HasKey("Cash") == true)
		Cash = PlayerPrefs.GetInt("Cash");
		else
		{
		Cash = 0;
		PlayerPrefs.SetInt("Cash", Cash);
		}
		// A saved coin value replaces the default of 5. The jetpack timer below works the same way
		// with a default of 10.
		if(PlayerPrefs.HasKey("coinvalue") == true)
		CoinsValue = PlayerPrefs.GetInt("coinvalue");
		else
		CoinsValue = 5;
		if(PlayerPrefs.HasKey("jetpacktimer") == true)
		JetPackTimer = PlayerPrefs.GetInt("jetpacktimer");
		else
		JetPackTimer = 10;
		// Only the presence of these keys counts; their stored values are not read.
		if(PlayerPrefs.HasKey("shield01") == true)
		shield01 = true;
		if(PlayerPrefs.HasKey("shield02") == true)
		shield02 = true;
		if(PlayerPrefs.HasKey("helmet01") == true)
		helmet01 = true;
		if(PlayerPrefs.HasKey("helmet02") == true)
		helmet02 = true;
		// Armor levels stack: level n shows every lower piece too. For example, armor 3 shows
		// items 0, 1 and 2, and level 6 adds items 5 and 6. Each level also sets its own armorNN
		// flag.
		if(PlayerPrefs.HasKey("Armor") == true)
		armor = PlayerPrefs.GetInt("Armor");
		else
		armor = 0;
		if(armor == 1) 
		{
			//Armorbottom1
			items[0].SetActiveRecursively(true);
			armor01 = true;
		}
		if(armor == 2) 
		{
			//Armorbottom1
			items[0].SetActiveRecursively(true);
			//Armorbottom2
			items[1].SetActiveRecursively(true);
			armor02 = true;
		}
		if(armor == 3) 
		{
			//Armorbottom1
			items[0].SetActiveRecursively(true);
			//Armorbottom2
			items[1].SetActiveRecursively(true);
			//Armorbody
			items[2].SetActiveRecursively(true);
			armor03 = true;
		}
		if(armor == 4) 
		{
			//Armorbottom1
			items[0].SetActiveRecursively(true);
			//Armorbottom2
			items[1].SetActiveRecursively(true);
			//Armorbody
			items[2].SetActiveRecursively(true);
			//Armormiddle
			items[3].SetActiveRecursively(true);
			armor04 = true;
		}
		if(armor == 5) 
		{
			//Armorbottom1
			items[0].SetActiveRecursively(true);
			//Armorbottom2
			items[1].SetActiveRecursively(true);
			//Armorbody
			items[2].SetActiveRecursively(true);
			//Armormiddle
			items[3].SetActiveRecursively(true);
			//Armortop
			items[4].SetActiveRecursively(true);
			armor05 = true;
		}
		if(armor == 6) 
		{
			//Armorbottom1
			items[0].SetActiveRecursively(true);
			//Armorbottom2
			items[1].SetActiveRecursively(true);
			//Armorbody
			items[2].SetActiveRecursively(true);
			//Armormiddle
			items[3].SetActiveRecursively(true);
			//Armortop
			items[4].SetActiveRecursively(true);
			items[5].SetActiveRecursively(true);
			//Armor
			items[6].SetActiveRecursively(true);
			armor06 = true;
		}
		// Picks the saved weapon, sets its icon (weapon 3 gives texture 12), and then shows its
		// model at items[weapon + 9]. Weapon 1 keeps the hand visible. Weapons 2 to 9 hide the
		// hand at items[21], and weapons 2 to 5 also move muzzleflash to one of the position
		// transforms.
		if(PlayerPrefs.HasKey("Weapon") == true)
		weapon = PlayerPrefs.GetInt("Weapon");
		else
		weapon = 0;
		// Pistol
		changeweapon.texture = warbottextures[weapon + 9];
		print ("current weapon is " + weapon);
		if(weapon == 1) 
		{
			//Pistol
			items[weapon + 9].SetActiveRecursively(true);
		}
		// Pistol 2x
		else if(weapon == 2) 
		{
			//pistol 2x
			items[weapon + 9].SetActiveRecursively(true);
			//hand
			items[21].SetActiveRecursively(false);
			muzzleflash.transform.position = positionrifle.position;
		}
		// Rifle
		else if(weapon == 3) 
		{
			//Rifle
			items[weapon + 9].SetActiveRecursively(true);
			//hand
			items[21].SetActiveRecursively(false);
			muzzleflash.transform.position = positionshotgun.position;
		}
		// Shotgun
		else if(weapon == 4) 
		{
			//Shotgun
			items[weapon + 9].SetActiveRecursively(true);
			//hand
			items[21].SetActiveRecursively(false);
			muzzleflash.transform.position = positionsniper.position;
		}
		// Sniper
		else if(weapon == 5) 
		{
			//Sniper
			items[weapon + 9].SetActiveRecursively(true);
			//hand
			items[21].SetActiveRecursively(false);
			muzzleflash.transform.position = positionmachinegun.position;
		}
		// Machine Gun
		else if(weapon == 6) 
		{
			//Machine Gun
			items[weapon + 9].SetActiveRecursively(true);
			//hand
			items[21].SetActiveRecursively(false);
		}
		// Flamethrower
		else if(weapon == 7) 
		{
			//Flamethrower
			items[weapon + 9].SetActiveRecursively(true);
			//hand
			items[21].SetActiveRecursively(false);
		}
		// Energy Weapon
		else if(weapon == 8) 
		{
			//EnergyWeapon
			items[weapon + 9].SetActiveRecursively(true);
			//hand
			items[21].SetActiveRecursively(false);
		}
		// Rocket Launcher
		else if(weapon == 9) 
		{
			//Rocket Launcher
			items[weapon + 9].SetActiveRecursively(true);
			//hand
			items[21].SetActiveRecursively(false);
		}
		if(PlayerPrefs.HasKey("Helmet") == true)
		helmet = PlayerPrefs.GetInt("Helmet");
		else
		helmet = 0;
		// Helmet 1 shows items[6] and hides the hair; helmet 2 shows items[6] and items[7].
		if(helmet == 1) 
		{
			// Helmet
			items[helmet + 5].SetActiveRecursively(true);
			//hair
			items[20].SetActiveRecursively(false);
		}
		if(helmet == 2) 
		{
			//Helmet2
			items[helmet + 4].SetActiveRecursively(true);
			//Helmet
			items[helmet + 5].SetActiveRecursively(true);
			//hair
			items[20].SetActiveRecursively(false);
		}
		if(PlayerPrefs.HasKey("Shield") == true)
		shield = PlayerPrefs.GetInt("Shield");
		else
		shield = 0;
		// Shield 1 shows items[8] and shield 2 shows items[9].
		if(shield == 1) 
		{
			//shield arm1
			items[shield + 7].SetActiveRecursively(true);
		}
		if(shield == 2) 
		{
			//shield arm2
			items[shield + 7].SetActiveRecursively(true);
		}
		if(PlayerPrefs.HasKey("Misc") == true)
		misc = PlayerPrefs.GetInt("Misc");
		else
		misc = 0;
		// The jetpack model appears with its particle objects off; FlyJetPack switches them on.
		if(misc == 1) 
		{
			//jetpack
			items[misc + 18].SetActiveRecursively(true);
			jetpackparticle01.SetActiveRecursively(false);
			jetpackparticle02.SetActiveRecursively(false);
		}
		if(PlayerPrefs.HasKey("Warbot") == true)
		warbot = PlayerPrefs.GetInt("Warbot");
		else
		warbot = 0;
		// Warbot n applies body texture n - 1, so warbot 4 uses warbottextures[3]. Warbot 0 keeps
		// the material's current texture.
		if(warbot == 1) 
		{
		Body.material.mainTexture = warbottextures[0];
		}
		if(warbot == 2) 
		{
		Body.material.mainTexture = warbottextures[1];
		}
		if(warbot == 3) 
		{
		Body.material.mainTexture = warbottextures[2];
		}
		if(warbot == 4) 
		{
		Body.material.mainTexture = warbottextures[3];
		}
		if(warbot == 5) 
		{
		Body.material.mainTexture = warbottextures[4];
		}
		if(warbot == 6) 
		{
		Body.material.mainTexture = warbottextures[5];
		}
		if(warbot == 7) 
		{
		Body.material.mainTexture = warbottextures[6];
		}
		if(warbot == 8) 
		{
		Body.material.mainTexture = warbottextures[7];
		}
		if(warbot == 9) 
		{
		Body.material.mainTexture = warbottextures[8];
		}
		
		// Ownership depends only on whether each weaponNN key exists.
		if(PlayerPrefs.HasKey("weapon01") == true)
		weapon01 = true;
		if(PlayerPrefs.HasKey("weapon02") == true)
		weapon02 = true;
		if(PlayerPrefs.HasKey("weapon03") == true)
		weapon03 = true;
		if(PlayerPrefs.HasKey("weapon04") == true)
		weapon04 = true;
		if(PlayerPrefs.HasKey("weapon05") == true)
		weapon05 = true;
		if(PlayerPrefs.HasKey("weapon06") == true)
		weapon06 = true;
		if(PlayerPrefs.HasKey("weapon07") == true)
		weapon07 = true;
		if(PlayerPrefs.HasKey("weapon08") == true)
		weapon08 = true;
		if(PlayerPrefs.HasKey("weapon09") == true)
		weapon09 = true;
		
		// Dead is static and may still be true from the last run, so it must be reset before
		// Update or the hit handlers run.
		Dead = false;
		controller = GetComponent(typeof(CharacterController)) as CharacterController;
		// Starting at 0 means Update ramps the run up to speed and the run animation speed with
		// it.
		speed = 0f;
        MyAnimation.wrapMode = WrapMode.Loop;
        MyAnimation.Play("run");
        myTransform = transform;
        // The player starts in the centre lane, x = 0.
        currot = 0;
		float x = 0;
		Vector3 temp = myTransform.position;
		temp.x = x;
		myTransform.position = temp;
		shooting = false;
		seconds = 0;
		secondsconverted = 0;
		minutes = 0;
		hours = 0;
		// The clock baseline, the hidden score screen and lastPosition must all be set here, or
		// the first frame would count time and distance from elsewhere.
		curseconds = Time.time;
		finishlinestats.enabled = false;
		enemieskilled.enabled = false;
		cashearned.enabled = false;
		totaltime.enabled = false;
		bonus.enabled = false;
		lastPosition = myTransform.position;
		
	}	
	
	
	
	/// <summary>
	/// Each frame, while alive, this updates the HUD clock, distance and level, ramps speed, and
	/// moves the controller with gravity and jump. It then eases the lane change, reads touch
	/// buttons even when dead, and runs the held weapons and the jetpack climb.
	/// </summary>
	public virtual void  Update (){
		Vector3 dir = Vector3.zero;
		
		dir.x = -Input.acceleration.y;
		dir.z = Input.acceleration.x;
		
		if (dir.sqrMagnitude > 1)
		dir.Normalize();
		
		dir *= Time.deltaTime;
		dir *= speed * 500;
		
        if (!Dead){
		CashGUI.text = "$" + Cash;
		// seconds counts from the last counted minute. For example, 125 s after Start with minutes
		// = 2 gives seconds = 5. When it reaches 60, minutes goes up by one.
		seconds = (int) (Time.time - curseconds - 60 * minutes);
    	// The displayed seconds count from the same baseline, modulo 60.
    	secondsconverted = (int) ((Time.time - curseconds) % 60);
    	if (seconds >= 60)
    	minutes ++;
		// Sixty minutes roll into hours; the HUD below shows only minutes and seconds.
		if (minutes >= 60)
		{
		minutes = 0;
		hours ++;
		}
		// No zero padding is added, so 2 minutes 5 seconds shows as "2:5".
		curtime.text = minutes + ":" + secondsconverted;
		
		// Every move counts toward the distance, including lane shifts and vertical motion, not
		// just forward travel.
		distanceTravelled += (myTransform.position-lastPosition).magnitude;
		lastPosition = myTransform.position;
		// Converts units to km with one decimal. For example, 4937 units gives 49.37, Round(493.7)
		// = 494, and the result is 49.4.
		trip = Mathf.Round((distanceTravelled/100)*10)/10f;
		
		// Fires on any frame where trip rounds to exactly 50 or 100. Level2 and Level3 check the
		// current Level, so repeated frames at the same value advance the level only once.
		if (trip == 50)
		{
		Level2();
		}
		if (trip == 100)
		{
		Level3();
		}
		distancegui.text = "" + trip + "km";
		
		// The ramp is per frame, not per second: from 0 it takes about 90 frames to reach 18. Once
		// a level step pushes speed past 18, the ramp and the animation update here stop.
		if (speed < 18) {
		speed += .2f;
		
		MyAnimation["run"].speed = speed/16;
		}
		
		
        // If we are grounded, allow up

        if (controller.isGrounded) {	
			// The looping run animation comes back only when no jump, shot, held weapon or flight
			// is using the Animation.
			if (!goup && !shooting && !shootingmachinegun && !FlyingJetPack && !flamethroweron)
			{
			MyAnimation ["run"].speed = speed/16;
			MyAnimation.wrapMode = WrapMode.Loop;
            MyAnimation.Play("run");
			}

			// The jetpack doubles forward speed. The local forward vector is turned into world
			// space by the player's rotation.
			if(FlyingJetPack)
			moveDirection = new Vector3 (0, 0,  speed*2);
			else
			moveDirection = new Vector3(0, 0, speed);
			moveDirection = transform.TransformDirection(moveDirection);
			// The jump speed is set only on grounded frames. The same assignment later in the
			// frame keeps y at jumpSpeed after each Move, so the climb lasts as long as GoUp keeps
			// goup true.
			if(goup && !FlyingJetPack)
			moveDirection.y = jumpSpeed;

       	 }
		 
		 // Gravity is left out while flying, so the vertical climb in the jetpack block is the
		 // only height change then.
		 if(!FlyingJetPack)
		 moveDirection.y -= gravity * Time.deltaTime;
		 // Move the controller
       	 controller.Move(moveDirection * Time.deltaTime);

		//medium right
		if(gomediumright) {
			// Each frame covers 30% of the gap to a target just past the lane. The target of -3.51
			// lets x cross -3.5 and clear the flag. From x = 0: -1.053, then -1.790, and so on.
			// Position is written directly, bypassing the controller.
			if(myTransform.position.x > -3.5) {
			Vector3 temp = myTransform.position;
    		temp.x = Mathf.Lerp(myTransform.position.x, -3.51f, .3f);
    		myTransform.position = temp;
			}
			else
			gomediumright = false;
		}
		//left medium
		if(goleftmedium) {
			// Eases from the left lane toward 0.01, stopping once x is no longer above 0.
			if(myTransform.position.x > 0) {
			Vector3 temp = myTransform.position;
    		temp.x = Mathf.Lerp(myTransform.position.x, 0.01f, .3f);
    		myTransform.position = temp;
			}
			else
			goleftmedium = false;
		}
		//right medium
		if(gorightmedium) {
			// Eases from the right lane toward -0.01, stopping once x is no longer below 0.
			if(myTransform.position.x < 0) {
			Vector3 temp = myTransform.position;
    		temp.x = Mathf.Lerp(myTransform.position.x, -0.01f, .3f);
    		myTransform.position = temp;
			}
			else
			gorightmedium = false;
		}
		//medium left
		if(gomediumleft) {
			// Eases toward 3.51, stopping once x reaches 3.5.
			if(myTransform.position.x < 3.5) {
			Vector3 temp = myTransform.position;
    		temp.x = Mathf.Lerp(myTransform.position.x, 3.51f, .3f);
    		myTransform.position = temp;
			}
			else
			gomediumleft = false;
		}

		// jump up when in the air
		if(goup && !FlyingJetPack)
		moveDirection.y = jumpSpeed;
		
		}
		
		
		// Only touches in their Began phase count. The buttons are tested in the order restart,
		// menu, weapon change, and only the first hit button acts. The weapon button is ignored
		// after death.
		if(Input.touchCount > 0) {
			for (int i = 0; i < Input.touchCount; i++) {
				Touch touch = Input.GetTouch(i);
				if(touch.phase == TouchPhase.Began) {
					if(restart.HitTest(touch.position) && restart.enabled == true) {
						GetComponent<AudioSource>().PlayOneShot(click);
						Restart();
					} else if(menu.HitTest(touch.position) && menu.enabled == true) {
						GetComponent<AudioSource>().PlayOneShot(click);
						Menu();
					} else if(changeweapon.HitTest(touch.position) && changeweapon.enabled == true && !Dead) {
						GetComponent<AudioSource>().PlayOneShot(weaponchangesnd);
						ChangeWeapon();
					}
				}
			}
		}
		
		// Held fire: while alive and not jumping, one 30-unit ray along world -z is cast every
		// fireRate seconds. An obstacle hit is destroyed for DeathColliderValue cash; an enemy hit
		// gets a "Die" message and pays EnemyValue.
		if(shootingmachinegun && !Dead && !goup) {
			print ("i am shooting MachineGun right now!");
			muzzleflash.SetActiveRecursively(true);
			MyAnimation.wrapMode = WrapMode.Once;
			// The shot clip plays once and restarts only when nothing is playing, so it does not
			// cut into itself.
			if (!MyAnimation.isPlaying)
			{
			MyAnimation ["run_shot_machine_gun"].speed = speed/16;
            MyAnimation.Play("run_shot_machine_gun");
			}
			if (Time.time > nextFire ) {
				nextFire = Time.time + fireRate;
				muzzleflash.transform.Rotate(Vector3.forward * Time.deltaTime * 100);
				GetComponent<AudioSource>().PlayOneShot(machinegunsnd);
				RaycastHit hit = new RaycastHit();
				if(Physics.Raycast(transform.position, -Vector3.forward, out hit, 30.0f)) {
				if (hit.collider.gameObject.tag == "DeathCollider") {
				 // Destroy takes effect at the end of the frame, so the lines after it can still
				 // read the object's position.
				 Destroy(hit.collider.gameObject);
				 Instantiate(ObsticleParticles, hit.collider.gameObject.transform.position, ObsticleParticles.transform.rotation);
				 GetComponent<AudioSource>().PlayOneShot(ObsticleDestroySND);
     			Cash = Cash + DeathColliderValue;
				CashEarned = CashEarned + DeathColliderValue;
				newpos = hit.collider.gameObject.transform.position;
				newpos.z = myTransform.position.z -10;
				// The text is set on the Points3D template before it is cloned, so each popup
				// shows its own amount. It is placed 10 units past the player on z.
				Points3D.text = "Cash $" + DeathColliderValue;
				Instantiate(Points3D, newpos, Camera.main.transform.rotation);
				}
				if (hit.collider.gameObject.tag == "Enemy") {
				hit.collider.gameObject.SendMessage("Die");
				Instantiate(EnemyParticles, hit.collider.gameObject.transform.position, EnemyParticles.transform.rotation);
				AudioSource.PlayClipAtPoint(EnemyDestroySND, hit.collider.gameObject.transform.position);
				EnemiesKilled ++;
				Cash = Cash + EnemyValue;
				CashEarned = CashEarned + EnemyValue;
				newpos = hit.collider.gameObject.transform.position;
				newpos.z = myTransform.position.z -10;
				Points3D.text = "Cash $" + EnemyValue;
				Instantiate(Points3D, newpos, Camera.main.transform.rotation);
				}
				}
			}
		}
		// Held flamethrower: every frame, with no rate limit, a capsule the size of the controller
		// is swept 20 units along transform.forward. Every obstacle and enemy it touches is
		// removed and paid for.
		if(flamethroweron && !Dead && !goup) {
			MyAnimation.wrapMode = WrapMode.Once;
			if (!MyAnimation.isPlaying)
			{
			MyAnimation ["run_shot_flamethrower"].speed = speed/16;
            MyAnimation.Play("run_shot_flamethrower");
			}
			RaycastHit[] hits = null;
			CharacterController charCtrl = GetComponent(typeof(CharacterController)) as CharacterController;
			// p1 is the bottom of the controller capsule and p2 the top, both offset by the
			// controller's center.
			Vector3 p1 = transform.position + charCtrl.center + Vector3.up * (-charCtrl.height * 0.5F);
			Vector3 p2 = p1 + Vector3.up * charCtrl.height;
			hits = Physics.CapsuleCastAll(p1,p2,charCtrl.radius,transform.forward,20);
				for (int i = 0; i < hits.Length; i++) {
					RaycastHit hit = hits[i];
					if (hit.collider.gameObject.tag == "DeathCollider") {
					 Destroy(hit.collider.gameObject);
					 Instantiate(ObsticleParticles, hit.collider.gameObject.transform.position, ObsticleParticles.transform.rotation);
					GetComponent<AudioSource>().PlayOneShot(ObsticleDestroySND);
     				Cash = Cash + DeathColliderValue;
					CashEarned = CashEarned + DeathColliderValue;
					newpos = hit.collider.gameObject.transform.position;
					newpos.z = myTransform.position.z -10;
					Points3D.text = "Cash $" + DeathColliderValue;
					Instantiate(Points3D, newpos, Camera.main.transform.rotation);
					}
					if (hit.collider.gameObject.tag == "Enemy") {
					hit.collider.gameObject.SendMessage("Die");
					Instantiate(EnemyParticles, hit.collider.gameObject.transform.position, EnemyParticles.transform.rotation);
					AudioSource.PlayClipAtPoint(EnemyDestroySND, hit.collider.gameObject.transform.position);
					EnemiesKilled ++;
					Cash = Cash + EnemyValue;
					CashEarned = CashEarned + EnemyValue;
				newpos = hit.collider.gameObject.transform.position;
					newpos.z = myTransform.position.z -10;
					Points3D.text = "Cash $" + EnemyValue;
					Instantiate(Points3D, newpos, Camera.main.transform.rotation);
				}
			}
		}
		// StartFlying
		if(FlyingJetPack) {
			// Once per second the flight timer ticks. When the count equals JetPackTimer,
			// FlyJetPack ends the flight and the jetpack model at items[19] is hidden.
			if (Time.time > nextFire2 ) {
				nextFire2 = Time.time + fireRate2;
				jetpacktimer ++;
							if(jetpacktimer == JetPackTimer) {
							//stop flying jetpack
							FlyJetPack();
							items[19].SetActiveRecursively(false);
							}
			}
			// Climbs at 5 units per second until y passes 10. After that, y is pinned at 10 for
			// the rest of the flight.
			if(myTransform.position.y <= 10 && !Reachedhighenough) {
			transform.Translate(Vector3.up * Time.deltaTime * 5, Space.World);
			}
			else {
			Reachedhighenough = true;
			Vector3 temp = myTransform.position;
    		temp.y = 10f;
    		myTransform.position = temp;
			}
			
		}
}
	/// <summary>
	/// Moves only from level 1 to level 2. It adds 3 to speed, sends "Level2" to the three bridge
	/// objects and places the level 2 gate 84 units past the player on z.
	/// </summary>
	public virtual void  Level2 (){
		if(Level == 1) {
			Level = 2;
			speed = speed + 3;
			Bridge01.SendMessage("Level2");
			Bridge02.SendMessage("Level2");
			Bridge03.SendMessage("Level2");
			Instantiate(GateLevel02, new Vector3 (0, 3.429589f, myTransform.position.z - 84), GateLevel02.transform.rotation);
		}
	}
	public virtual void  Level3 (){
		if(Level == 2) {
			Level = 3;
			speed = speed + 3;
			// The bridge references are looked up again by tag before "Level3" is sent to them.
			Bridge01 = GameObject.FindWithTag ("Bridge01");
			Bridge02 = GameObject.FindWithTag ("Bridge02");
			Bridge03 = GameObject.FindWithTag ("Bridge03");
			Bridge01.SendMessage("Level3");
			Bridge02.SendMessage("Level3");
			Bridge03.SendMessage("Level3");
			// The level 3 gate goes 117 units past the player on z.
			Instantiate(GateLevel03, new Vector3 (0, 3.429589f, myTransform.position.z - 117), GateLevel03.transform.rotation);
		}
	}
	
	/// <summary>
	/// Handles contact with the controller. A coin is removed and pays CoinsValue. An obstacle or
	/// enemy either breaks one layer of gear or, with no gear left, kills the player and plays the
	/// timed score screen.
	/// </summary>
	public virtual IEnumerator  OnControllerColliderHit ( ControllerColliderHit hit  ){
		if (hit.gameObject.tag == "Coin" && !Dead) {
				Destroy(hit.gameObject);
				GetComponent<AudioSource>().PlayOneShot(CoinCollect);
     			Cash = Cash + CoinsValue;
				CashEarned = CashEarned + CoinsValue;
				newpos = hit.collider.gameObject.transform.position;
				newpos.z = myTransform.position.z -10;
				Points3D.text = "Cash $" + CoinsValue;
				Instantiate(Points3D, newpos, Camera.main.transform.rotation);
		}
		if (hit.gameObject.tag == "DeathCollider" && !Dead || hit.gameObject.tag == "Enemy" && !Dead) {
		// With any gear, the thing hit is destroyed, and an enemy counts toward EnemiesKilled. No
		// cash is paid on this path.
		if (helmet > 0 || armor > 0 || shield > 0) {//set the players items invis
			if (hit.collider.gameObject.tag == "DeathCollider") {
				 Destroy(hit.collider.gameObject);
				 Instantiate(ObsticleParticles, hit.collider.gameObject.transform.position, ObsticleParticles.transform.rotation);
				GetComponent<AudioSource>().PlayOneShot(ObsticleDestroySND);
			}
			if (hit.collider.gameObject.tag == "Enemy") {
			hit.collider.gameObject.SendMessage("Die");
			Instantiate(EnemyParticles, hit.collider.gameObject.transform.position, EnemyParticles.transform.rotation);
			AudioSource.PlayClipAtPoint(EnemyDestroySND, hit.collider.gameObject.transform.position);
			EnemiesKilled ++;
			}
			// Only one piece takes each hit, in this order: shield, then armor from the top level
			// down, then helmet. Shield 1 breaks on its 4th hit; the saved Shield becomes 2 if the
			// second shield is owned, else 0. The shield in play stays at 0 for the rest of the
			// run.
			if(shield == 1) {
			shield01damagecount ++;
			if(shield01damagecount >= 4) {
			//shield arm1
			items[8].SetActiveRecursively(false);
			shield = 0;
			PlayerPrefs.DeleteKey("shield01");
			if(shield02)
			PlayerPrefs.SetInt("Shield", 2);
			else
			PlayerPrefs.SetInt("Shield", 0);
			}
			}
			else if(shield == 2) {
			// Shield 2 breaks on its 6th hit and falls back to shield 1 in the saved data if that
			// is owned.
			shield02damagecount ++;
			if(shield02damagecount >= 6) {
			//shield arm2
			items[9].SetActiveRecursively(false);
			shield = 0;
			PlayerPrefs.DeleteKey("shield02");
			if(shield01)
			PlayerPrefs.SetInt("Shield", 1);
			else
			PlayerPrefs.SetInt("Shield", 0);
			}
			}
			else if(armor == 6) {
			// Armor steps down one level per break. Levels 6 and 5 need 3 hits, levels 4 and 3
			// need 2, and levels 2 and 1 break on the first hit. The saved Armor value is lowered
			// to match.
			armor06damagecount ++;
			if(armor06damagecount >= 3) {
			items[5].SetActiveRecursively(false);
			armor = 5;
			PlayerPrefs.DeleteKey("armor06");
			PlayerPrefs.SetInt("Armor", 5);
			}
			}
			else if(armor == 5) {
			armor05damagecount ++;
			if(armor05damagecount >= 3) {
			items[4].SetActiveRecursively(false);
			armor = 4;
			PlayerPrefs.DeleteKey("armor05");
			PlayerPrefs.SetInt("Armor", 4);
			}
			}
			else if(armor == 4) {
			armor04damagecount ++;
			if(armor04damagecount >= 2) {
			items[3].SetActiveRecursively(false);
			armor = 3;
			PlayerPrefs.DeleteKey("armor04");
			PlayerPrefs.SetInt("Armor", 3);
			}
			}
			else if(armor == 3) {
			armor03damagecount ++;
			if(armor03damagecount >= 2) {
			items[2].SetActiveRecursively(false);
			armor = 2;
			PlayerPrefs.DeleteKey("armor03");
			PlayerPrefs.SetInt("Armor", 2);
			}
			}
			else if(armor == 2) {
			items[1].SetActiveRecursively(false);
			armor = 1;
			PlayerPrefs.DeleteKey("armor02");
			PlayerPrefs.SetInt("Armor", 1);
			}
			else if(armor == 1) {
			items[0].SetActiveRecursively(false);
			armor = 0;
			PlayerPrefs.DeleteKey("armor01");
			PlayerPrefs.SetInt("Armor", 0);
			}
			else if(helmet == 2) {
			// Helmet 2 breaks after 2 hits and drops to helmet 1. Helmet 1 breaks on its first
			// hit, brings the hair back, and saves 2 or 0 depending on helmet02.
			helmet02damagecount ++;
			if(helmet02damagecount >= 2) {
			items[7].SetActiveRecursively(false);
			helmet = 1;
			PlayerPrefs.DeleteKey("helmet02");
			helmet02 = false;
			if(helmet01)
			PlayerPrefs.SetInt("Helmet", 1);
			else
			PlayerPrefs.SetInt("Helmet", 0);
			}
			}
			else if(helmet == 1) {
			items[6].SetActiveRecursively(false);
			items[20].SetActiveRecursively(true);
			helmet = 0;
			PlayerPrefs.DeleteKey("helmet01");
			if(helmet02)
			PlayerPrefs.SetInt("Helmet", 2);
			else
			PlayerPrefs.SetInt("Helmet", 0);
			}
			}
		else if (!Dead) {
		// Death: stops the held weapons and audio, plays the death clip, and saves Cash before the
		// first wait. The later waits reveal the stats panel, kills, run earnings and distance at
		// 1.0 s and then 0.5 s steps.
		Dead = true;
		Camera.main.SendMessage("AudioStop");
		shootingmachinegun = false;
		muzzleflash.SetActiveRecursively(false);
		flamethroweron = false;
		flamethrowerflame.SetActiveRecursively(false);
		MyAnimation ["death_02"].speed = 1;
		MyAnimation.wrapMode = WrapMode.Once;
        MyAnimation.Play("death_02");

		GetComponent<AudioSource>().Stop();
		PlayerPrefs.SetInt("Cash", Cash);
		GetComponent<AudioSource>().PlayOneShot(DeathSND);
		yield return new WaitForSeconds (1.0f);
		GetComponent<AudioSource>().PlayOneShot(scorecount);
		finishlinestats.enabled = true;
		
		yield return new WaitForSeconds (0.5f);
		
		GetComponent<AudioSource>().PlayOneShot(scorecount);
		enemieskilled.text = "" + EnemiesKilled;
		enemieskilled.enabled = true;
		
		yield return new WaitForSeconds (0.5f);
		
		GetComponent<AudioSource>().PlayOneShot(scorecount);
		cashearned.text = "$" + CashEarned;
		cashearned.enabled = true;
		
		yield return new WaitForSeconds (0.5f);
		
		GetComponent<AudioSource>().PlayOneShot(scorecount);
		totaltime.text = "" + trip + "m";
		totaltime.enabled = true;
		
		yield return new WaitForSeconds (0.5f);
		
		GetComponent<AudioSource>().PlayOneShot(scorecount);
		// The bonus is kills times trip, rounded. For example, 12 kills over 3.4 km gives 40.8,
		// which rounds to 41. It is added to Cash and saved again.
		bonus.text = "$" + Mathf.RoundToInt(EnemiesKilled * trip);
		bonus.enabled = true;
		Cash = Cash + Mathf.RoundToInt(EnemiesKilled * trip);
		PlayerPrefs.SetInt("Cash", Cash);
		}
		}
			
				

	}
	
	/// <summary>
	/// Cycles to the next owned weapon. It stops held fire, hides all weapon models, then steps
	/// weapon upward, wrapping after 9. Weapon 0 always matches, so the loop ends. For example,
	/// from 3 with only weapon 5 owned, it checks 4, then picks 5.
	/// </summary>
	public virtual void  ChangeWeapon (){
		if(shootingmachinegun || flamethroweron) {
		shootingmachinegun = false;
		muzzleflash.SetActiveRecursively(false);
		flamethroweron = false;
		flamethrowerflame.SetActiveRecursively(false);
		}
		muzzleflash.SetActiveRecursively(false);
		muzzleflash2.SetActiveRecursively(false);
		// Has to come before the loop, because it clears foundnextweapon; without that the loop
		// would not run.
		RemoveAllWeapons();
		while(!foundnextweapon) {
		weapon ++;
		if(weapon > 9)
		weapon = 0;
		if(weapon == 1 && weapon01) {
		//pistol
		items[weapon + 9].SetActiveRecursively(true);
		//hand
		items[21].SetActiveRecursively(true);
		foundnextweapon = true;
		}
		else if(weapon == 2 && weapon02) {
		//pistol 2x
		items[weapon + 9].SetActiveRecursively(true);
		foundnextweapon = true;
		}
		else if(weapon == 3 && weapon03) {
		//rifle
		items[weapon + 9].SetActiveRecursively(true);
		foundnextweapon = true;
		}
		else if(weapon == 4 && weapon04) {
		//shotgun
		items[weapon + 9].SetActiveRecursively(true);
		foundnextweapon = true;
		}
		else if(weapon == 5 && weapon05) {
		//sniper
		items[weapon + 9].SetActiveRecursively(true);
		foundnextweapon = true;
		}
		else if(weapon == 6 && weapon06) {
		//Machine Gun
		items[weapon + 9].SetActiveRecursively(true);
		foundnextweapon = true;
		}
		else if(weapon == 7 && weapon07) {
		//Flamethrower
		items[weapon + 9].SetActiveRecursively(true);
		foundnextweapon = true;
		}
		else if(weapon == 8 && weapon08) {
		//EnergyWeapon
		items[weapon + 9].SetActiveRecursively(true);
		foundnextweapon = true;
		}
		else if(weapon == 9 && weapon09) {
		//RocketLauncher
		items[weapon + 9].SetActiveRecursively(true);
		foundnextweapon = true;
		}
		else if(weapon == 0) {
		//hand
		items[21].SetActiveRecursively(true);
		// Weapon 0 shows just the hand; weapon 1 shows the hand alongside its model.
		foundnextweapon = true;
		}
		}
		// Icon index follows the same +9 offset as Start, so weapon 0 uses texture 9.
		changeweapon.texture = warbottextures[weapon + 9];
		print ("found next weapon at " + weapon);
	}
	
	/// <summary>
	/// Hides every weapon model (items 10 to 18) and the hand (21), stops the machine gun, and
	/// re-arms the search flag used by ChangeWeapon.
	/// </summary>
	public virtual void  RemoveAllWeapons (){
		//pistol
		items[10].SetActiveRecursively(false);
		//pistol 2x
		items[11].SetActiveRecursively(false);
		//rifle
		items[12].SetActiveRecursively(false);
		//shotgun
		items[13].SetActiveRecursively(false);
		//sniper
		items[14].SetActiveRecursively(false);
		//Machine Gun
		items[15].SetActiveRecursively(false);
		//Flamethrower
		items[16].SetActiveRecursively(false);
		//EnergyWeapon
		items[17].SetActiveRecursively(false);
		//RLauncher
		items[18].SetActiveRecursively(false);
		//hand
		items[21].SetActiveRecursively(false);
		
		shootingmachinegun = false;
		
		muzzleflash.SetActiveRecursively(false);
		
		foundnextweapon = false;
	}

	/// <summary>
	/// Only logs.
	/// </summary>
	public virtual void  HitWall (){      print ("I Hit a Wall!!!");    }	
	
	/// <summary>
	/// Each lane command sets its own flag and clears the others, so only one lane ease runs at a
	/// time. This one eases toward x = -3.5 while x is above -3.5.
	/// </summary>
	public virtual void  GoMediumRight (){
		gomediumright = true;
		goleftmedium = false;
		gomediumleft = false;
		gorightmedium = false;
		
	}	
	
	/// <summary>
	/// Eases from the positive side back to 0.
	/// </summary>
	public virtual void  GoLeftMedium (){
		gomediumright = false;
		goleftmedium = true;
		gomediumleft = false;
		gorightmedium = false;
	}	
	
	/// <summary>
	/// Eases toward x = 3.5.
	/// </summary>
	public virtual void  GoMediumLeft (){
		gomediumright = false;
		goleftmedium = false;
		gomediumleft = true;
		gorightmedium = false;
	}	
	
	/// <summary>
	/// Eases from the negative side back to 0.
	/// </summary>
	public virtual void  GoRightMedium (){
		gomediumright = false;
		goleftmedium = false;
		gomediumleft = false;
		gorightmedium = true;
	}	
	
	/// <summary>
	/// Takes effect only when not mid-jump.
	/// </summary>
	public virtual void  GoBack (){if (!goup) {goback = true;currot = 3.5f;}}
	
	/// <summary>
	/// Jump coroutine, ignored during flight. goup stays true for the length of the Animation's
	/// default clip, and Update holds the upward speed for that whole time.
	/// </summary>
	public virtual IEnumerator  GoUp (){
		if(!FlyingJetPack) {
		goup = true;
		
		MyAnimation ["jump"].speed = speed/16;
		MyAnimation.wrapMode = WrapMode.Once;
        MyAnimation.Play("jump");
		// Waits for MyAnimation.clip, the component's default clip, which need not be the jump
		// clip just started.
		yield return new WaitForSeconds (MyAnimation.clip.length);
		goup = false;
		}
	}
	
	/// <summary>
	/// Runs on its repeat schedule at every level but acts only at level 2 or 3, while alive and
	/// not flying. It places one of the two Level2Obsticles prefabs 70 to 80 units past the player
	/// at y 6.
	/// </summary>
	public virtual void  InstantiateObstiblesLevel2 (){
	if(!Dead && !FlyingJetPack && Level == 2 || !Dead && !FlyingJetPack && Level == 3) {
	// The integer Random.Range gives 0 to 9. Values 0 to 5 (60%) pick prefab 0 and 6 to 9 (40%)
	// pick prefab 1.
	level2whichobsticle = Random.Range(0, 10);
	if (level2whichobsticle <= 5)
        level2whichobsticle = 0;
    else
    	level2whichobsticle = 1;
	Level2ObsticlesHowOften = Random.Range (4, 10);
	level2curobsticle = Level2Obsticles[level2whichobsticle];
	level2obsticlepos = myTransform.position; 
	level2obsticlepos.z = level2obsticlepos.z - Random.Range(70f, 80f); 
	level2obsticlepos.y = 6; 
	// Prefab 0 goes in the centre. Prefab 1 goes to x 3.5 when the player's x equals -3.5 exactly,
	// and to -3.5 otherwise.
	if (level2whichobsticle == 0)
        level2obsticlepos.x = 0;
    else if (level2whichobsticle == 1 && level2obsticlepos.x == -3.5f)
    	level2obsticlepos.x = 3.5f;
    else
    	level2obsticlepos.x = -3.5f;

	Instantiate(level2curobsticle, level2obsticlepos, level2curobsticle.transform.rotation);
	}
	}
	
	/// <summary>
	/// Same pattern for level 3 only: a 60/40 pick between two enemies, 80 to 90 units ahead at y
	/// 6.5, with the same lane rule.
	/// </summary>
	public virtual void  InstantiateEnemiesLevel3 (){
	if(!Dead && !FlyingJetPack && Level == 3) {
	level3whichenemy = Random.Range(0, 10);
	if (level3whichenemy <= 5)
        level3whichenemy = 0;
    else
    	level3whichenemy = 1;
	Level3EnemiesHowOften = Random.Range (4, 10);
	level3curenemy = Level3Enemies[level3whichenemy];
	level3enemypos = myTransform.position; 
	level3enemypos.z = level3enemypos.z - Random.Range(80f, 90f); 
	level3enemypos.y = 6.5f; 
	if (level3whichenemy == 0)
        level3enemypos.x = 0;
    else if (level3whichenemy == 1 && level3enemypos.x == -3.5f)
    	level3enemypos.x = 3.5f;
    else
    	level3enemypos.x = -3.5f;

	// Uses curobsticle's rotation, so InstantiateObstibles must have picked a prefab before this
	// runs.
	Instantiate(level3curenemy, level3enemypos, curobsticle.transform.rotation);
	}
	}

	/// <summary>
	/// Places a regular obstacle while alive and not flying. The distance ahead and the height
	/// depend on the level, and the lane depends on the prefab index.
	/// </summary>
	public virtual void  InstantiateObstibles (){
	if(!Dead && !FlyingJetPack) {
	// The integer range excludes its upper bound, so the index runs from 0 to Obsticles.Length -
	// 2.
	whichobsticle = Random.Range(0, Obsticles.Length-1);
	// New interval by level, with the upper bound excluded: level 3 gives 2 to 4, level 2 gives 3
	// to 6, level 1 gives 4 to 9.
	if(Level == 3)
	ObsticlesHowOften = Random.Range (2, 5);
	else if(Level == 2)
	ObsticlesHowOften = Random.Range (3, 7);
	else
	ObsticlesHowOften = Random.Range (4, 10);
	curobsticle = Obsticles[whichobsticle];
	curobsticlepos = myTransform.position; 
	// Later levels spawn further ahead: 80 to 90, 70 to 80, or 60 to 70 units past the player.
	if(Level == 3)
	curobsticlepos.z = curobsticlepos.z - Random.Range(80f, 90f);
	else if(Level == 2)
	curobsticlepos.z = curobsticlepos.z - Random.Range(70f, 80f);
	else
	curobsticlepos.z = curobsticlepos.z - Random.Range(60f, 70f);
	if(Level == 3 || Level == 2)
	curobsticlepos.y = 6; 
	else
	curobsticlepos.y = 5; 
	// Lane comes from the index: 0 and 1 go in the centre, 2 goes to x 3.5, 3 and above go to
	// -3.5.
	if (whichobsticle <= 1)
        curobsticlepos.x = 0;
    else if (whichobsticle <= 2)
    	curobsticlepos.x = 3.5f;
    else
    	curobsticlepos.x = -3.5f;

	Instantiate(curobsticle, curobsticlepos, curobsticle.transform.rotation);
	}
	}
	
	/// <summary>
	/// Spawns enemies only once trip reaches 15 km, while alive and not flying. It uses the same
	/// distance and height scheme as obstacles.
	/// </summary>
	public virtual void  InstantiateEnemies (){
	if(!Dead && !FlyingJetPack && trip >= 15) {
	// Index 0 to Enemies.Length - 2. Intervals are 4 to 7 at level 3, 6 to 9 at level 2 and 8 to
	// 11 at level 1.
	whichenemy = Random.Range(0, Enemies.Length-1);
	if(Level == 3)
	EnemyHowOften = Random.Range (4, 8);
	else if(Level == 2)
	EnemyHowOften = Random.Range (6, 10);
	else
	EnemyHowOften = Random.Range (8, 12);
	curenemy = Enemies[whichenemy];
	curenemypos = myTransform.position; 
	if(Level == 3)
	curenemypos.z = curenemypos.z - Random.Range(80f, 90f);
	else if(Level == 2)
	curenemypos.z = curenemypos.z - Random.Range(70f, 80f);
	else
	curenemypos.z = curenemypos.z - Random.Range(60f, 70f);
	if(Level == 3 || Level == 2)
	curenemypos.y = 6; 
	else
	curenemypos.y = 5; 
	// Indexes 0 to 3 go to the centre, 4 to 6 to x 3.5, and 7 and above to -3.5.
	if (whichenemy <= 3)
        curenemypos.x = 0;
    else if (whichenemy <= 6)
    	curenemypos.x = 3.5f;
    else
    	curenemypos.x = -3.5f;

	Instantiate(curenemy, curenemypos, curenemy.transform.rotation);
	}
	}
	
	/// <summary>
	/// Places a cone prefab at y 20, closer than the obstacles: 65 to 75, 55 to 65 or 45 to 55
	/// units ahead by level. The lane rule matches the obstacles.
	/// </summary>
	public virtual void  InstantiateCones (){
	if(!Dead && !FlyingJetPack) {
	whichcone = Random.Range(0, Cones.Length-1);
	// A roll of 3 or 4, though Main schedules cones with EnemyHowOften instead.
	ConeHowOften = Random.Range (3, 5);
	curcone = Cones[whichcone];
	curconepos = myTransform.position; 
	if(Level == 3)
	curconepos.z = curconepos.z - Random.Range(65f, 75f);
	else if(Level == 2)
	curconepos.z = curconepos.z - Random.Range(55f, 65f);
	else
	curconepos.z = curconepos.z - Random.Range(45f, 55f);
	curconepos.y = 20; 
	if (whichcone <= 1)
        curconepos.x = 0;
    else if (whichcone <= 2)
    	curconepos.x = 3.5f;
    else
    	curconepos.x = -3.5f;
	Instantiate(curcone, curconepos, curcone.transform.rotation);
	}
	}
	/// <summary>
	/// Lays a row of five coins. Once the player is dead, it cancels every InvokeRepeating on this
	/// component, so all the spawners stop.
	/// </summary>
	public virtual void  MakeCoins (){
		if(!Dead) {
		if(Level == 3)
		CoinsHowOften = Random.Range(3, 6);
		else if(Level == 2)
		CoinsHowOften = Random.Range(3, 7);
		else
		CoinsHowOften = Random.Range(3, 8);
		// The integer range gives 50 to 69 units past the player.
		CoinsPos.z = myTransform.position.z -Random.Range(50, 70);
		// Coins rise to y 10 during flight, the height where the jetpack holds the player.
		if(FlyingJetPack)
		CoinsPos.y = 10;
		else if(Level == 3 || Level == 2)
		CoinsPos.y = 5.5f;
		else
		CoinsPos.y = 4.8f;
		// Lane weights: 0 to 3 (40%) go to x 3.5, 4 to 7 (40%) to the centre, 8 and 9 (20%) to
		// -3.5.
		CoinsPosRand = Random.Range(0, 10);
		if(CoinsPosRand <= 3)
		CoinsPos.x = 3.5f;
		else if(CoinsPosRand <= 7)
		CoinsPos.x = 0;
		else
		CoinsPos.x = -3.5f;
		// Each coin moves 1.5 further first. A roll of 60 ahead puts coins at 61.5, 63, 64.5, 66
		// and 67.5.
		for(int i = 0; i<5; i ++) {
		CoinsPos.z = CoinsPos.z - 1.5f;
		Instantiate(Coins, CoinsPos, Coins.transform.rotation);
		}
		}
		else
		CancelInvoke();
	}
	
	/// <summary>
	/// One shot per call, blocked while a shot is running, while dead or while flying. Each weapon
	/// has its own reach and hit test. Weapons 5 and 7 have no branch here, since ShootMachineGun
	/// toggles them. The flashes clear after 0.2 s, and the shooting flag clears after another
	/// default-clip length.
	/// </summary>
	public virtual IEnumerator  Shoot (){
		if (!Dead && !shooting && !FlyingJetPack) {
		shooting = true;
		print ("i am shooting right now!");
		if(weapon == 0) {
		RaycastHit hit0 = new RaycastHit();
			muzzleflash.SetActiveRecursively(true);
			MyAnimation ["run_action_1x-pistol"].speed = speed/16;
			MyAnimation.wrapMode = WrapMode.Once;
            MyAnimation.Play("run_action_1x-pistol");
			GetComponent<AudioSource>().PlayOneShot(GunShot);
		// Weapon 0 casts a single 30-unit ray along world -z from the player's centre.
		if(Physics.Raycast(transform.position, -Vector3.forward, out hit0, 30.0f)) {
				if (hit0.collider.gameObject.tag == "DeathCollider") {
				 Destroy(hit0.collider.gameObject);
				 Instantiate(ObsticleParticles, hit0.collider.gameObject.transform.position, ObsticleParticles.transform.rotation);
				GetComponent<AudioSource>().PlayOneShot(ObsticleDestroySND);
				Cash = Cash + DeathColliderValue;
				CashEarned = CashEarned + DeathColliderValue;
				newpos = hit0.collider.gameObject.transform.position;
				newpos.z = myTransform.position.z -10;
				Points3D.text = "Cash $" + DeathColliderValue;
				Instantiate(Points3D, newpos, Camera.main.transform.rotation);
				}
				if (hit0.collider.gameObject.tag == "Enemy") {
				hit0.collider.gameObject.SendMessage("Die");
				Instantiate(EnemyParticles, hit0.collider.gameObject.transform.position, EnemyParticles.transform.rotation);
				AudioSource.PlayClipAtPoint(EnemyDestroySND, hit0.collider.gameObject.transform.position);
				EnemiesKilled ++;
				Cash = Cash + EnemyValue;
				CashEarned = CashEarned + EnemyValue;
				newpos = hit0.collider.gameObject.transform.position;
				newpos.z = myTransform.position.z -10;
				Points3D.text = "Cash $" + EnemyValue;
				Instantiate(Points3D, newpos, Camera.main.transform.rotation);
				}
				}
		}
		
		// Extra rays are tried in turn with short-circuit OR. The first one that hits supplies
		// hit1, so one shot removes at most one target.
		if(weapon == 1) {
			RaycastHit hit1 = new RaycastHit();
			muzzleflash2.SetActiveRecursively(true);
			muzzleflash.SetActiveRecursively(true);
			MyAnimation ["run_action_2x-pistol"].speed = speed/16;
			MyAnimation.wrapMode = WrapMode.Once;
            MyAnimation.Play("run_action_2x-pistol");
			GetComponent<AudioSource>().PlayOneShot(GunShot);
			if(Physics.Raycast(transform.position, -Vector3.forward, out hit1, 30.0f) || Physics.Raycast(pistol1raycaster.position, -Vector3.forward, out hit1, 30.0f) || Physics.Raycast(pistol2raycaster.position, -Vector3.forward, out hit1, 30.0f)) {
				if (hit1.collider.gameObject.tag == "DeathCollider") {
				 Destroy(hit1.collider.gameObject);
				 Instantiate(ObsticleParticles, hit1.collider.gameObject.transform.position, ObsticleParticles.transform.rotation);
				GetComponent<AudioSource>().PlayOneShot(ObsticleDestroySND);
				Cash = Cash + DeathColliderValue;
				CashEarned = CashEarned + DeathColliderValue;
				newpos = hit1.collider.gameObject.transform.position;
				newpos.z = myTransform.position.z -10;
				Points3D.text = "Cash $" + DeathColliderValue;
				Instantiate(Points3D, newpos, Camera.main.transform.rotation);
				}
				if (hit1.collider.gameObject.tag == "Enemy") {
				hit1.collider.gameObject.SendMessage("Die");
				Instantiate(EnemyParticles, hit1.collider.gameObject.transform.position, EnemyParticles.transform.rotation);
				AudioSource.PlayClipAtPoint(EnemyDestroySND, hit1.collider.gameObject.transform.position);
				EnemiesKilled ++;
				Cash = Cash + EnemyValue;
				CashEarned = CashEarned + EnemyValue;
				newpos = hit1.collider.gameObject.transform.position;
				newpos.z = myTransform.position.z -10;
				Points3D.text = "Cash $" + EnemyValue;
				Instantiate(Points3D, newpos, Camera.main.transform.rotation);
				}
				}
			}
			else if(weapon == 2) {
			RaycastHit hit2 = new RaycastHit();
			muzzleflash.SetActiveRecursively(true);
			MyAnimation ["run_action_1x-pistol"].speed = speed/16;
			MyAnimation.wrapMode = WrapMode.Once;
            MyAnimation.Play("run_action_1x-pistol");
			GetComponent<AudioSource>().PlayOneShot(riflegunsnd);
			// Weapon 2 reaches 50 units with four rays, adding the rifle ray point.
			if(Physics.Raycast(transform.position, -Vector3.forward, out hit2, 50.0f) || Physics.Raycast(pistol1raycaster.position, -Vector3.forward, out hit2, 50.0f) || Physics.Raycast(pistol2raycaster.position, -Vector3.forward, out hit2, 50.0f) || Physics.Raycast(rifleraycaster.position, -Vector3.forward, out hit2, 50.0f)) {
				if (hit2.collider.gameObject.tag == "DeathCollider") {
				 Destroy(hit2.collider.gameObject);
				 Instantiate(ObsticleParticles, hit2.collider.gameObject.transform.position, ObsticleParticles.transform.rotation);
				GetComponent<AudioSource>().PlayOneShot(ObsticleDestroySND);
				Cash = Cash + DeathColliderValue;
				CashEarned = CashEarned + DeathColliderValue;
				newpos = hit2.collider.gameObject.transform.position;
				newpos.z = myTransform.position.z -10;
				Points3D.text = "Cash $" + DeathColliderValue;
				Instantiate(Points3D, newpos, Camera.main.transform.rotation);
				}
				if (hit2.collider.gameObject.tag == "Enemy") {
				hit2.collider.gameObject.SendMessage("Die");
				Instantiate(EnemyParticles, hit2.collider.gameObject.transform.position, EnemyParticles.transform.rotation);
				AudioSource.PlayClipAtPoint(EnemyDestroySND, hit2.collider.gameObject.transform.position);
				EnemiesKilled ++;
				Cash = Cash + EnemyValue;
				CashEarned = CashEarned + EnemyValue;
				newpos = hit2.collider.gameObject.transform.position;
				newpos.z = myTransform.position.z -10;
				Points3D.text = "Cash $" + EnemyValue;
				Instantiate(Points3D, newpos, Camera.main.transform.rotation);
				}
				}
			}
			else if(weapon == 3) {
			RaycastHit hit3 = new RaycastHit();
			muzzleflash.SetActiveRecursively(true);
			MyAnimation ["run_shot_shotgun"].speed = speed/16;
			MyAnimation.wrapMode = WrapMode.Once;
            MyAnimation.Play("run_shot_shotgun");
			GetComponent<AudioSource>().PlayOneShot(shotgunsnd);
			// Weapon 3 reaches 80 units with five rays, adding the shotgun ray point.
			if(Physics.Raycast(transform.position, -Vector3.forward, out hit3, 80.0f) || Physics.Raycast(pistol1raycaster.position, -Vector3.forward, out hit3, 80.0f) || Physics.Raycast(pistol2raycaster.position, -Vector3.forward, out hit3, 80.0f) || Physics.Raycast(rifleraycaster.position, -Vector3.forward, out hit3, 80.0f) || Physics.Raycast(shotgunraycaster.position, -Vector3.forward, out hit3, 80.0f)) {
				if (hit3.collider.gameObject.tag == "DeathCollider") {
				 Destroy(hit3.collider.gameObject);
				 Instantiate(ObsticleParticles, hit3.collider.gameObject.transform.position, ObsticleParticles.transform.rotation);
				GetComponent<AudioSource>().PlayOneShot(ObsticleDestroySND);
				Cash = Cash + DeathColliderValue;
				CashEarned = CashEarned + DeathColliderValue;
				newpos = hit3.collider.gameObject.transform.position;
				newpos.z = myTransform.position.z -10;
				Points3D.text = "Cash $" + DeathColliderValue;
				Instantiate(Points3D, newpos, Camera.main.transform.rotation);
				}
				if (hit3.collider.gameObject.tag == "Enemy") {
				hit3.collider.gameObject.SendMessage("Die");
				Instantiate(EnemyParticles, hit3.collider.gameObject.transform.position, EnemyParticles.transform.rotation);
				AudioSource.PlayClipAtPoint(EnemyDestroySND, hit3.collider.gameObject.transform.position);
				EnemiesKilled ++;
				Cash = Cash + EnemyValue;
				CashEarned = CashEarned + EnemyValue;
				newpos = hit3.collider.gameObject.transform.position;
				newpos.z = myTransform.position.z -10;
				Points3D.text = "Cash $" + EnemyValue;
				Instantiate(Points3D, newpos, Camera.main.transform.rotation);
				}
				}
			}
			else if(weapon == 4) {
			// Weapon 4 sweeps the controller-sized capsule 100 units forward and removes every
			// obstacle and enemy it passes through, not just the first.
			muzzleflash.SetActiveRecursively(true);
			MyAnimation ["run_shot_sniper"].speed = speed/16;
			MyAnimation.wrapMode = WrapMode.Once;
            MyAnimation.Play("run_shot_sniper");
			GetComponent<AudioSource>().PlayOneShot(snipersnd);
			RaycastHit[] hits = null;
			CharacterController charCtrl = GetComponent(typeof(CharacterController)) as CharacterController;
			Vector3 p1 = transform.position + charCtrl.center + Vector3.up * (-charCtrl.height * 0.5F);
			Vector3 p2 = p1 + Vector3.up * charCtrl.height;
			hits = Physics.CapsuleCastAll(p1,p2,charCtrl.radius,transform.forward,100);
				for (int i = 0; i < hits.Length; i++) {
					RaycastHit hit = hits[i];
					if (hit.collider.gameObject.tag == "DeathCollider") {
					 Destroy(hit.collider.gameObject);
					 Instantiate(ObsticleParticles, hit.collider.gameObject.transform.position, ObsticleParticles.transform.rotation);
					GetComponent<AudioSource>().PlayOneShot(ObsticleDestroySND);
					Cash = Cash + DeathColliderValue;
					CashEarned = CashEarned + DeathColliderValue;
					newpos = hit.collider.gameObject.transform.position;
					newpos.z = myTransform.position.z -10;
					Points3D.text = "Cash $" + DeathColliderValue;
					Instantiate(Points3D, newpos, Camera.main.transform.rotation);
					}
					if (hit.collider.gameObject.tag == "Enemy") {
					hit.collider.gameObject.SendMessage("Die");
					Instantiate(EnemyParticles, hit.collider.gameObject.transform.position, EnemyParticles.transform.rotation);
					AudioSource.PlayClipAtPoint(EnemyDestroySND, hit.collider.gameObject.transform.position);
					EnemiesKilled ++;
					Cash = Cash + EnemyValue;
					CashEarned = CashEarned + EnemyValue;
				newpos = hit.collider.gameObject.transform.position;
					newpos.z = myTransform.position.z -10;
					Points3D.text = "Cash $" + EnemyValue;
					Instantiate(Points3D, newpos, Camera.main.transform.rotation);
				}
			}
		}
		else if(weapon == 6) {
			// Weapon 6 launches a Grenade body at 40 units per second along the player's forward.
			Rigidbody clone = null;
			clone = Instantiate(Grenade, transform.position, transform.rotation) as Rigidbody;
       		clone.velocity = transform.TransformDirection(Vector3.forward * 40);
			MyAnimation ["run_shot_grenade_launcher"].speed = speed/16;
			MyAnimation.wrapMode = WrapMode.Once;
            MyAnimation.Play("run_shot_grenade_launcher");
			GetComponent<AudioSource>().PlayOneShot(grenadesnd);
			}
		 else
		 if(weapon == 9) {
		 // Weapon 9 spawns a rocket at the player, using the prefab's own rotation.
		 MyAnimation ["run_shot_rocket _launcher"].speed = speed/16;
			MyAnimation.wrapMode = WrapMode.Once;
            MyAnimation.Play("run_shot_rocket _launcher");
			GetComponent<AudioSource>().PlayOneShot(rocketsnd);
			Instantiate (rocket, myTransform.position, rocket.transform.rotation);
		 }
		 else
		if(weapon == 8) {
			// Weapon 8 strikes every object tagged DeathCollider, then every one tagged Enemy, in
			// the scene. A beam is drawn to each target for a short time before it is removed and
			// paid for.
			MyAnimation ["run_energy_weapon"].speed = speed/16;
			MyAnimation.wrapMode = WrapMode.Once;
            MyAnimation.Play("run_energy_weapon");
			GetComponent<AudioSource>().PlayOneShot(energyweaponsnd);
			GameObject[] gos3 = null;
			gos3 = GameObject.FindGameObjectsWithTag("DeathCollider");
			LineRenderer lineRenderer = GetComponent(typeof(LineRenderer)) as LineRenderer;
			lineRenderer.enabled = true;
			// stopTime is set once, before the loop. The first target still present uses up the
			// 0.2 s of beam frames. Every later target skips the wait and is removed on the same
			// frame. The line renderer is turned off after the first target and not turned on
			// again in this loop.
			float stopTime = Time.time + 0.2f;
			for (int i = 0; i < gos3.Length; ++i)
			{
				zapNoise = new Vector3(Random.Range(-1f, 1f), 0, Random.Range(-1f, 1f)) * 0.5F;
				// Destroyed objects compare as false in Unity, so targets already gone are
				// skipped, both here and in the reward check below.
				while (Time.time < stopTime && gos3[i])
				{
					lineRenderer.SetPosition(0, lineRenderer.transform.position);
					lineRenderer.SetPosition(1, gos3[i].transform.position + zapNoise);
					Vector2 offset = lineRenderer.sharedMaterial.mainTextureOffset;
					offset.x = Random.value;
					lineRenderer.sharedMaterial.mainTextureOffset = offset;
					yield return null;
				}
				lineRenderer.enabled = false;
				if(gos3[i]) {
				Destroy(gos3[i].GetComponent<Collider>().gameObject);
				Instantiate(ObsticleParticles, gos3[i].GetComponent<Collider>().gameObject.transform.position, ObsticleParticles.transform.rotation);
				GetComponent<AudioSource>().PlayOneShot(ObsticleDestroySND);
				Cash = Cash + DeathColliderValue;
				CashEarned = CashEarned + DeathColliderValue;
				newpos = gos3[i].GetComponent<Collider>().gameObject.transform.position;
				newpos.z = myTransform.position.z -10;
				Points3D.text = "Cash $" + DeathColliderValue;
				Instantiate(Points3D, newpos, Camera.main.transform.rotation);
				}
			}
			// The enemy pass gets its own fresh 0.2 s window.
			GameObject[] gos4 = null;
			gos4 = GameObject.FindGameObjectsWithTag("Enemy");
			float stopTime2 = Time.time + 0.2f;
			for (int i = 0; i < gos4.Length; ++i)
			{
				zapNoise2 = new Vector3(Random.Range(-1f, 1f), 0, Random.Range(-1f, 1f)) * 0.5F;
				while (Time.time < stopTime2 && gos4[i])
				{
					lineRenderer.SetPosition(0, lineRenderer.transform.position);
					lineRenderer.SetPosition(1, gos4[i].transform.position + zapNoise2);
					Vector2 offset = lineRenderer.sharedMaterial.mainTextureOffset;
					offset.x = Random.value;
					lineRenderer.sharedMaterial.mainTextureOffset = offset;
					yield return null;
				}
				lineRenderer.enabled = false;
				if(gos4[i]) {
				gos4[i].GetComponent<Collider>().gameObject.SendMessage("Die");
				Instantiate(EnemyParticles, gos4[i].GetComponent<Collider>().gameObject.transform.position, EnemyParticles.transform.rotation);
				AudioSource.PlayClipAtPoint(EnemyDestroySND, gos4[i].GetComponent<Collider>().gameObject.transform.position);
				EnemiesKilled ++;
				Cash = Cash + EnemyValue;
				CashEarned = CashEarned + EnemyValue;
				newpos = gos4[i].GetComponent<Collider>().gameObject.transform.position;
				newpos.z = myTransform.position.z -10;
				Points3D.text = "Cash $" + EnemyValue;
				Instantiate(Points3D, newpos, Camera.main.transform.rotation);
				}
			}	
		}

			// The flashes turn off after 0.2 s, and weapon 1 also uses the second flash.
			yield return new WaitForSeconds (0.2f);
			if(weapon == 1)
			muzzleflash2.SetActiveRecursively(false);
			muzzleflash.SetActiveRecursively(false);
			yield return new WaitForSeconds (MyAnimation.clip.length);
			shooting = false;	
		}
	}
	/// <summary>
	/// Toggles held fire for weapon 5 (machine gun) or weapon 7 (flamethrower); any other weapon
	/// does nothing. Turning on is refused during flight, but turning off works at any time.
	/// </summary>
	public virtual void  ShootMachineGun (){
		if(weapon == 5) {
		if(!shootingmachinegun && !FlyingJetPack) 
		shootingmachinegun = true;
		else {
		shootingmachinegun = false;
		muzzleflash.SetActiveRecursively(false);
		}
		}
		else if(weapon == 7) {
		if(!flamethroweron && !FlyingJetPack) {
		flamethroweron = true;
		flamethrowerflame.SetActiveRecursively(true);
		}
		else {
		flamethroweron = false;
		flamethrowerflame.SetActiveRecursively(false);
		}
		}
	}
	
	/// <summary>
	/// Toggles flight. Starting it shows the particles, plays the death_01 clip, removes every
	/// enemy and obstacle in the scene, and switches off any held weapon. Stopping it clears
	/// Reachedhighenough so the next flight climbs again.
	/// </summary>
	public virtual void  FlyJetPack (){
		if(!FlyingJetPack) {
		FlyingJetPack = true;
		jetpackparticle01.SetActiveRecursively(true);
		jetpackparticle02.SetActiveRecursively(true);
		MyAnimation ["death_01"].speed = speed/16;
		MyAnimation.wrapMode = WrapMode.Once;
        MyAnimation.Play("death_01");
		FindEnemies();
		FindObsticles();
		// ShootMachineGun toggles, so calling it while held fire is on turns it off.
		if(shootingmachinegun || flamethroweron)
		ShootMachineGun();
		}
		else {
		jetpackparticle01.SetActiveRecursively(false);
		jetpackparticle02.SetActiveRecursively(false);
		FlyingJetPack = false;
		Reachedhighenough = false;
		}
	}
	
	/// <summary>
	/// Destroys every object tagged Enemy and returns null. FindObsticles does the same for
	/// DeathCollider.
	/// </summary>
	public virtual GameObject  FindEnemies (){
		GameObject[] gos = null;
		gos = GameObject.FindGameObjectsWithTag("Enemy");
		foreach(GameObject go in gos)  
		 Destroy(go.gameObject);
		return null;
	}

	public virtual GameObject  FindObsticles (){
		GameObject[] gos = null;
		gos = GameObject.FindGameObjectsWithTag("DeathCollider");
		foreach(GameObject go in gos)  
		 Destroy(go.gameObject);
		return null;
	}

	/// <summary>
	/// Removes a given obstacle and pays for it as a shot kill would. The argument must be a
	/// GameObject, or the cast throws InvalidCastException.
	/// </summary>
	public virtual void  GrenadeExplodedObsticleDamage ( System.Object par1  ){
		GameObject go = (GameObject)par1;
		Destroy(go.gameObject);
		Instantiate(ObsticleParticles, go.gameObject.transform.position, ObsticleParticles.transform.rotation);
		GetComponent<AudioSource>().PlayOneShot(ObsticleDestroySND);
		Cash = Cash + DeathColliderValue;
		CashEarned = CashEarned + DeathColliderValue;
		newpos = go.gameObject.transform.position;
		newpos.z = myTransform.position.z -10;
		Points3D.text = "Cash $" + DeathColliderValue;
		Instantiate(Points3D, newpos, Camera.main.transform.rotation);
	}
	
	/// <summary>
	/// Sends "Die" to a given enemy and pays EnemyValue, with the same cast rule.
	/// </summary>
	public virtual void  GrenadeExplodedEnemyDamage ( System.Object par2  ){
		GameObject go = (GameObject)par2;
		go.gameObject.SendMessage("Die");
		Instantiate(EnemyParticles, go.gameObject.transform.position, EnemyParticles.transform.rotation);
		AudioSource.PlayClipAtPoint(EnemyDestroySND, go.gameObject.transform.position);
		EnemiesKilled ++;
		Cash = Cash + EnemyValue;
		CashEarned = CashEarned + EnemyValue;
		newpos = go.gameObject.transform.position;
		newpos.z = myTransform.position.z -10;
		Points3D.text = "Cash $" + EnemyValue;
		Instantiate(Points3D, newpos, Camera.main.transform.rotation);
	}

     /// <summary>
     /// Same gear and death logic as a collision, but nothing is destroyed on the other side. One
     /// piece takes the hit in the order shield, armor top down, helmet, with the same thresholds.
     /// With no gear left, the player dies and the timed score screen plays.
     /// </summary>
     public virtual IEnumerator  Die (){

	if(helmet > 0 || armor > 0 || shield > 0) {//set the players items invis
		if(shield == 1) {
			shield01damagecount ++;
			if(shield01damagecount >= 4) {
			//shield arm1
			items[8].SetActiveRecursively(false);
			shield = 0;
			PlayerPrefs.DeleteKey("shield01");
			if(shield02)
			PlayerPrefs.SetInt("Shield", 2);
			else
			PlayerPrefs.SetInt("Shield", 0);
			}
			}
			else if(shield == 2) {
			shield02damagecount ++;
			if(shield02damagecount >= 6) {
			//shield arm2
			items[9].SetActiveRecursively(false);
			shield = 0;
			PlayerPrefs.DeleteKey("shield02");
			if(shield01)
			PlayerPrefs.SetInt("Shield", 1);
			else
			PlayerPrefs.SetInt("Shield", 0);
			}
			}
			else if(armor == 6) {
			armor06damagecount ++;
			if(armor06damagecount >= 3) {
			items[5].SetActiveRecursively(false);
			armor = 5;
			PlayerPrefs.DeleteKey("armor06");
			PlayerPrefs.SetInt("Armor", 5);
			}
			}
			else if(armor == 5) {
			armor05damagecount ++;
			if(armor05damagecount >= 3) {
			items[4].SetActiveRecursively(false);
			armor = 4;
			PlayerPrefs.DeleteKey("armor05");
			PlayerPrefs.SetInt("Armor", 4);
			}
			}
			else if(armor == 4) {
			armor04damagecount ++;
			if(armor04damagecount >= 2) {
			items[3].SetActiveRecursively(false);
			armor = 3;
			PlayerPrefs.DeleteKey("armor04");
			PlayerPrefs.SetInt("Armor", 3);
			}
			}
			else if(armor == 3) {
			armor03damagecount ++;
			if(armor03damagecount >= 2) {
			items[2].SetActiveRecursively(false);
			armor = 2;
			PlayerPrefs.DeleteKey("armor03");
			PlayerPrefs.SetInt("Armor", 2);
			}
			}
			else if(armor == 2) {
			items[1].SetActiveRecursively(false);
			armor = 1;
			PlayerPrefs.DeleteKey("armor02");
			PlayerPrefs.SetInt("Armor", 1);
			}
			else if(armor == 1) {
			items[0].SetActiveRecursively(false);
			armor = 0;
			PlayerPrefs.DeleteKey("armor01");
			PlayerPrefs.SetInt("Armor", 0);
			}
			else if(helmet == 2) {
			helmet02damagecount ++;
			if(helmet02damagecount >= 2) {
			items[7].SetActiveRecursively(false);
			helmet = 1;
			PlayerPrefs.DeleteKey("helmet02");
			helmet02 = false;
			if(helmet01)
			PlayerPrefs.SetInt("Helmet", 1);
			else
			PlayerPrefs.SetInt("Helmet", 0);
			}
			}
			else if(helmet == 1) {
			items[6].SetActiveRecursively(false);
			items[20].SetActiveRecursively(true);
			helmet = 0;
			PlayerPrefs.DeleteKey("helmet01");
			if(helmet02)
			PlayerPrefs.SetInt("Helmet", 2);
			else
			PlayerPrefs.SetInt("Helmet", 0);
			}
			}
			else if(!Dead) {
		// Death sequence matching the collision path: stop weapons and audio, save Cash, reveal
		// the stats in timed steps, then add the rounded kills-times-trip bonus and save again.
		Dead = true;
		Camera.main.SendMessage("AudioStop");
		shootingmachinegun = false;
		muzzleflash.SetActiveRecursively(false);
		flamethroweron = false;
		flamethrowerflame.SetActiveRecursively(false);
		MyAnimation["death_02"].speed = 1f;
		MyAnimation.wrapMode = WrapMode.Once;
        MyAnimation.Play("death_02");

		GetComponent<AudioSource>().Stop();
		PlayerPrefs.SetInt("Cash", Cash);
		GetComponent<AudioSource>().PlayOneShot(DeathSND);
		yield return new WaitForSeconds (1.0f);
		GetComponent<AudioSource>().PlayOneShot(scorecount);
		finishlinestats.enabled = true;
		
		yield return new WaitForSeconds (0.5f);
		
		GetComponent<AudioSource>().PlayOneShot(scorecount);
		enemieskilled.text = "" + EnemiesKilled;
		enemieskilled.enabled = true;
		
		yield return new WaitForSeconds (0.5f);
		
		GetComponent<AudioSource>().PlayOneShot(scorecount);
		cashearned.text = "$" + CashEarned;
		cashearned.enabled = true;
		
		yield return new WaitForSeconds (0.5f);
		
		GetComponent<AudioSource>().PlayOneShot(scorecount);
		totaltime.text = "" + trip + "m";
		totaltime.enabled = true;
		
		yield return new WaitForSeconds (0.5f);
		
		GetComponent<AudioSource>().PlayOneShot(scorecount);
		bonus.text = "$" + Mathf.RoundToInt(EnemiesKilled * trip);
		bonus.enabled = true;
		Cash = Cash + Mathf.RoundToInt(EnemiesKilled * trip);
		PlayerPrefs.SetInt("Cash", Cash);
		}
		
	}
	
	/// <summary>
	/// Saves Cash, then reloads the current scene, which runs Start again.
	/// </summary>
	public virtual void  Restart (){
		PlayerPrefs.SetInt("Cash", Cash);
		Application.LoadLevel(Application.loadedLevel);
	}
	
	/// <summary>
	/// Saves Cash, then loads the scene named "Menu".
	/// </summary>
	public virtual void  Menu (){
		PlayerPrefs.SetInt("Cash", Cash);
		Application.LoadLevel("Menu");
	}
	
	/// <summary>
	/// Starts all the spawn loops. The first delays are 6 s for obstacles, 10 s for enemies and 4 s
	/// for cones. Coins and the level spawners wait one interval first. The level spawners run from
	/// the start but act only at their levels.
	/// </summary>
	public virtual void  Main (){
		// InvokeRepeating takes each interval's value at this call, so new rolls made inside the
		// spawners take effect only if Main runs again.
		InvokeRepeating ("InstantiateObstibles",6f, ObsticlesHowOften);
		InvokeRepeating("InstantiateEnemies",10f, EnemyHowOften);
		InvokeRepeating("InstantiateCones",4f, EnemyHowOften);
		InvokeRepeating("MakeCoins",CoinsHowOften, CoinsHowOften);
		InvokeRepeating("InstantiateObstiblesLevel2",Level2ObsticlesHowOften, Level2ObsticlesHowOften);
		InvokeRepeating("InstantiateEnemiesLevel3",Level3EnemiesHowOften, Level3EnemiesHowOften);
	}

} // End of Class

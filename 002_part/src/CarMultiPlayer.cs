/*
 * Drives a player-controlled vehicle in a touch-screen race against one enemy car, and runs its
 * HUD, sounds and end-of-race payout. Awake reads the chosen vehicle index and saved cash from
 * PlayerPrefs, builds one WheelCollider per wheel graphic and tunes the engine. Update refreshes
 * the cash and gear text, the blinking siren and the race position. FixedUpdate turns touches into
 * motor and brake values, then runs HandlePhysics (which calls CalcEngine) when grounded and
 * UpdateWheels on every step, and these share wheelRPM, rev, cornerSlip and onGround. Detonate,
 * OnTriggerEnter and WinNow are coroutines that end the race once, guarded by the lost and Won
 * flags, and the static Cash and carsleft are shared by every instance.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(Rigidbody))]
public class CarMultiPlayer : MonoBehaviour
{
	public GUITexture handbreak;
	public AudioClip carskid;
	public AudioClip carengine;
	public AudioClip crashsmall;
	public AudioClip crashbig;
	/// <summary>
	/// Throttle ramp held while the turbo area is touched; it rises by 0.1 per physics step up to 1
	/// and is not reset on release, so a later hold resumes from its last value.
	/// </summary>
	private float countup;
	/// <summary>
	/// Copied into brake and handbrake during a held touch; it is only ever set to 0 in this class.
	/// </summary>
	private float countdown;
	private bool braking;
	public float maxCornerAccel = 10f;
	public float maxBrakeAccel = 10f;
	public float cogY;
	public int minRPM = 700;
	public int maxRPM = 6000;
	public int maxTorque = 400;
	public int shiftDownRPM = 2500;
	public int shiftUpRPM = 5500;
	/// <summary>
	/// Index 0 is reverse, so its ratio is negative and CalcEngine then returns a backward force;
	/// indices 1 to 4 are the forward gears.
	/// </summary>
	public float[] gearRatios = new float[] { -2.66f, 2.66f, 1.78f, 1.3f, 1f };
	public float finalDriveRatio = 3.4f;
	public float handlingTendency = 0.7f;
	public Transform wheelFR;
	public Transform wheelFL;
	public Transform wheelBR;
	public Transform wheelBL;
	public float suspensionDistance = 0.3f;
	public int springs = 1000;
	public int dampers = 200;
	public float wheelRadius = 0.45f;
	public Transform groundDustEffect;
	/// <summary>
	/// When false, FixedUpdate zeroes the inputs and the velocities instead of reading touches.
	/// </summary>
	private bool queryUserInput = true;
	private float engineRPM;
	private float steerVelo;
	private float brake;
	private float handbrake;
	private float steer;
	private float motor;
	private float skidTime;
	private bool onGround;
	private float cornerSlip;
	private float driveSlip;
	private float wheelRPM;
	/// <summary>
	/// Current index into gearRatios; HandlePhysics switches it between 0 and 1, and
	/// AutomaticTransmission only moves it upward.
	/// </summary>
	private int gear = 1;
	private WheelDataMP[] wheels;
	private float wheelY;
	/// <summary>
	/// Sign of the horizontal velocity along the drive direction, set by HandlePhysics: +1 moving
	/// forward, -1 moving backward.
	/// </summary>
	private float rev;
	/// <summary>
	/// Written once per wheel in UpdateWheels, so between steps it holds the value for the last
	/// wheel in the array, the rear right.
	/// </summary>
	private float slip;
	private int myspeed;
	public GUIText myspeedgui;
	private bool bought;
	private bool skidding;
	private int seconds;
	private int secondsconverted;
	private int minutes;
	private int hours;
	public GUIText curtime;
	private int cars;
	[NonSerialized]
	public static int carsleft;
	public GUIText carsleftgui;
	private float distanceTravelled;
	private Vector3 lastPosition;
	public GUITexture turboarea;
	private float steercamera;
	private float resetTimer;
	private float resetTime = 5f;
	public AudioClip carexplode;
	public AudioClip carburning;
	public GameObject carfire;
	public GameObject camera1;
	public Renderer carbody;
	public Renderer carwheel01;
	public Renderer carwheel02;
	public Renderer carwheel03;
	public Renderer carwheel04;
	public GameObject carsparks;
	public AudioClip carscratch;
	public ParticleEmitter accelerationfire;
	public AudioClip accelerationexplode;
	[NonSerialized]
	public static int Cash;
	public GUIText CashGUI;
	public ParticleEmitter Sparkles01;
	public ParticleEmitter Sparkles02;
	public TextMesh Points3D;
	private bool flying;
	private int mycars;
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
	/// Cash gained during this race only, shown on the finish screen.
	/// </summary>
	private int CashEarned;
	public ParticleEmitter FinishFireWorks;
	public AudioClip FinishFireWorksSND;
	public AudioClip scorecount;
	private float curseconds;
	private WheelHit hit;
	private WheelCollider c;
	public RotatableGuiItem mphNeedle;
	public RotatableGuiItem2 mphNeedle2;
	private float curengine;
	private float heat;
	private string MyCar;
	private Vector3 waypointPosition;
	public GameObject waypoint;
	private Vector3 RelativeWaypointPosition;
	public GUIText myposition;
	public CarEnemyMultiPlayer enemy1;
	/// <summary>
	/// Seconds between siren colour swaps in Update.
	/// </summary>
	private float fireRate = 1f;
	private float nextFire;
	private float fireRate2 = 0.05f;
	private float nextFire2;
	/// <summary>
	/// Race position from whofirst: 0 until the two distances first differ, then 1 or 2.
	/// </summary>
	private int who;
	private bool lost;
	public GUITexture go;
	private float distanceToGround;
	public GameObject bluelight;
	public GameObject redlight;
	private string sirencolor = "Blue";
	public GUIText MyGear;
	public GameObject sirensnd;
	private bool Won;

	public virtual void SetEnableUserInput(object enableInput)
	{
		// Takes a boxed value so that callers can pass an untyped argument; the value must unbox
		// to a bool.
		queryUserInput = RuntimeServices.UnboxBoolean(enableInput);
	}

	public virtual void Awake()
	{
		// Per-vehicle maximum torque values; the branches below cast them to int and pick one by
		// the stored vehicle index.
		float single = 3000f;
		float single1 = 3100f;
		float single2 = 3200f;
		float single3 = 3300f;
		float single4 = 3400f;
		float single5 = 3500f;
		float single6 = 3600f;
		float single7 = 3700f;
		float single8 = 3800f;
		float single9 = 3900f;
		float single10 = 4000f;
		float single11 = 6000f;
		// A missing "MyTruck" key selects vehicle 0, and the index must be valid for MyMaterial
		// below.
		if (!PlayerPrefs.HasKey("MyTruck"))
		{
			mycars = 0;
		}
		else
		{
			mycars = PlayerPrefs.GetInt("MyTruck");
		}
		// Locks automatic rotation to landscape-left only, so the screen stays in the orientation
		// forced below.
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = false;
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		bought = false;
		waypointPosition = waypoint.transform.position;
		finishlinestats.enabled = false;
		carsdestroyed.enabled = false;
		cashearned.enabled = false;
		totaltime.enabled = false;
		bonus.enabled = false;
		// The same texture from MyMaterial is used for the body and all four wheels.
		carbody.material.mainTexture = MyMaterial[mycars];
		carwheel01.material.mainTexture = MyMaterial[mycars];
		carwheel02.material.mainTexture = MyMaterial[mycars];
		carwheel03.material.mainTexture = MyMaterial[mycars];
		carwheel04.material.mainTexture = MyMaterial[mycars];
		if (!PlayerPrefs.HasKey("MyCash"))
		{
			Cash = 0;
		}
		else
		{
			Cash = PlayerPrefs.GetInt("MyCash");
		}
		// Resets the shared counter at scene start, and cars records how many objects are tagged
		// "Cars" to act as the denominator of the HUD count and of the WinNow bonus.
		CarMultiPlayer.carsleft = 0;
		cars = Extensions.get_length(GameObject.FindGameObjectsWithTag("Cars"));
		lastPosition = transform.position;
		groundDustEffect.GetComponent<ParticleEmitter>().emit = false;
		wheels = new WheelDataMP[4];
		for (int i = 0; i < (int)wheels.Length; i++)
		{
			wheels[i] = new WheelDataMP();
		}
		// Array order is FL, FR, BL, BR; the front pair steers and is driven, and all four take
		// the handbrake.
		wheels[0].graphic = wheelFL;
		wheels[1].graphic = wheelFR;
		wheels[2].graphic = wheelBL;
		wheels[3].graphic = wheelBR;
		wheels[0].maxSteerAngle = 40f;
		wheels[1].maxSteerAngle = 40f;
		wheels[0].powered = true;
		wheels[1].powered = true;
		wheels[0].handbraked = true;
		wheels[1].handbraked = true;
		wheels[2].powered = false;
		wheels[3].powered = false;
		wheels[2].handbraked = true;
		wheels[3].handbraked = true;
		for (int j = 0; j < (int)wheels.Length; j++)
		{
			WheelDataMP wheelDatum = wheels[j];
			if (wheelDatum.graphic == null)
			{
				Debug.Log("You need to assign all four wheels for the car script!");
			}
			// Both checks only log, and the loop continues past them.
			if (!wheelDatum.graphic.transform.IsChildOf(transform))
			{
				Debug.Log("Wheels need to be children of the Object with the car script");
			}
			wheelDatum.originalRotation = wheelDatum.graphic.localRotation;
			// Each wheel gets its own child object with a WheelCollider, placed at the wheel
			// graphic's position.
			GameObject gameObject = new GameObject("WheelCollider");
			gameObject.transform.parent = transform;
			gameObject.transform.position = wheelDatum.graphic.position;
			wheelDatum.coll = (WheelCollider)gameObject.AddComponent(typeof(WheelCollider));
			int num = springs;
			// JointSpring and WheelFrictionCurve are structs, so each one is copied, edited and
			// written back; editing the property in place would not change the collider.
			JointSpring suspensionSpring = wheelDatum.coll.suspensionSpring;
			suspensionSpring.spring = (float)num;
			wheelDatum.coll.suspensionSpring = suspensionSpring;
			int num1 = dampers;
			JointSpring jointSpring = wheelDatum.coll.suspensionSpring;
			jointSpring.damper = (float)num1;
			wheelDatum.coll.suspensionSpring = jointSpring;
			int num2 = 0;
			// Friction stiffness is set to 0 on both axes, which leaves the collider for
			// suspension and ground contact while HandlePhysics applies the drive, braking and
			// cornering forces itself.
			WheelFrictionCurve forwardFriction = wheelDatum.coll.forwardFriction;
			forwardFriction.stiffness = (float)num2;
			wheelDatum.coll.forwardFriction = forwardFriction;
			int num3 = 0;
			WheelFrictionCurve sidewaysFriction = wheelDatum.coll.sidewaysFriction;
			sidewaysFriction.stiffness = (float)num3;
			wheelDatum.coll.sidewaysFriction = sidewaysFriction;
			wheelDatum.coll.radius = wheelRadius;
			// This selection runs inside the wheel loop, so it repeats once per wheel with the
			// same result; indices 0 to 10 have their own tuning and any other index falls to the
			// branch with 6000 torque.
			if (mycars == 0)
			{
				GetComponent<Rigidbody>().mass = 3000f;
				maxTorque = (int)single;
				minRPM = 1000;
				maxRPM = 6000;
				shiftDownRPM = 1500;
				shiftUpRPM = 5500;
				wheelRadius = 0.45f;
			}
			else if (mycars == 1)
			{
				GetComponent<Rigidbody>().mass = 3000f;
				maxTorque = (int)single1;
				minRPM = 1200;
				maxRPM = 6200;
				shiftDownRPM = 1700;
				shiftUpRPM = 5700;
				wheelRadius = 0.45f;
			}
			else if (mycars == 2)
			{
				GetComponent<Rigidbody>().mass = 3000f;
				maxTorque = (int)single2;
				minRPM = 1400;
				maxRPM = 6400;
				shiftDownRPM = 1900;
				shiftUpRPM = 5900;
				wheelRadius = 0.45f;
			}
			else if (mycars == 3)
			{
				GetComponent<Rigidbody>().mass = 3000f;
				maxTorque = (int)single3;
				minRPM = 1600;
				maxRPM = 6600;
				shiftDownRPM = 2100;
				shiftUpRPM = 6100;
				wheelRadius = 0.45f;
			}
			else if (mycars == 4)
			{
				GetComponent<Rigidbody>().mass = 3000f;
				maxTorque = (int)single4;
				minRPM = 1800;
				maxRPM = 6800;
				shiftDownRPM = 2300;
				shiftUpRPM = 6300;
				wheelRadius = 0.45f;
			}
			else if (mycars == 5)
			{
				GetComponent<Rigidbody>().mass = 3000f;
				maxTorque = (int)single5;
				minRPM = 2000;
				maxRPM = 7000;
				shiftDownRPM = 2500;
				shiftUpRPM = 6500;
				wheelRadius = 0.45f;
			}
			else if (mycars == 6)
			{
				GetComponent<Rigidbody>().mass = 3000f;
				maxTorque = (int)single6;
				minRPM = 2200;
				maxRPM = 7200;
				shiftDownRPM = 2700;
				shiftUpRPM = 6700;
				wheelRadius = 0.45f;
			}
			else if (mycars == 7)
			{
				GetComponent<Rigidbody>().mass = 3000f;
				maxTorque = (int)single7;
				minRPM = 2400;
				maxRPM = 7400;
				shiftDownRPM = 2900;
				shiftUpRPM = 6900;
				wheelRadius = 0.45f;
			}
			else if (mycars == 8)
			{
				GetComponent<Rigidbody>().mass = 3000f;
				maxTorque = (int)single8;
				minRPM = 2600;
				maxRPM = 7600;
				shiftDownRPM = 3100;
				shiftUpRPM = 7100;
				wheelRadius = 0.45f;
			}
			else if (mycars == 9)
			{
				GetComponent<Rigidbody>().mass = 3000f;
				maxTorque = (int)single9;
				minRPM = 2800;
				maxRPM = 7800;
				shiftDownRPM = 3300;
				shiftUpRPM = 7300;
				wheelRadius = 0.45f;
			}
			else if (mycars != 10)
			{
				GetComponent<Rigidbody>().mass = 3000f;
				maxTorque = (int)single11;
				minRPM = 1000;
				maxRPM = 6000;
				shiftDownRPM = 1500;
				shiftUpRPM = 5500;
				wheelRadius = 0.45f;
			}
			else
			{
				GetComponent<Rigidbody>().mass = 3000f;
				maxTorque = (int)single10;
				minRPM = 3000;
				maxRPM = 8000;
				shiftDownRPM = 3500;
				shiftUpRPM = 7500;
				wheelRadius = 0.45f;
			}
		}
		// Height of the front-left wheel, used by HandlePhysics as the point where forces are
		// applied.
		wheelY = wheels[0].graphic.localPosition.y;
		float single12 = cogY;
		Vector3 vector3 = GetComponent<Rigidbody>().centerOfMass;
		vector3.y = single12;
		Vector3 vector31 = vector3;
		GetComponent<Rigidbody>().centerOfMass = vector31;
		gear = 1;
		// Start time for the race clock, which FixedUpdate subtracts from Time.time.
		curseconds = Time.time;
	}

	public virtual void Start()
	{
		// Turns the vehicle index into its string form, for example 3 becomes "3".
		MyCar = RuntimeServices.op_Addition(string.Empty, mycars);
	}

	public virtual void Update()
	{
		CashGUI.text = "$" + Cash;
		MyGear.text = RuntimeServices.op_Addition("Gear: ", gear);
		// Swaps the active siren light once per fireRate seconds, so with fireRate 1 each colour
		// shows for about one second.
		if (Time.time > nextFire)
		{
			nextFire = Time.time + fireRate;
			if (sirencolor == "Blue")
			{
				bluelight.SetActive(true);
				redlight.SetActive(false);
				sirencolor = "Red";
			}
			else
			{
				bluelight.SetActive(false);
				redlight.SetActive(true);
				sirencolor = "Blue";
			}
		}
		// Position is refreshed every frame, not only on the physics steps.
		position1();
	}

	public virtual void FixedUpdate()
	{
		Vector3 vector3;
		Quaternion quaternion;
		string str;
		if (queryUserInput)
		{
			// Whole seconds since Awake, split into a clock; for example 125 seconds gives
			// secondsconverted 5, minutes 2, hours 0 and the text "0:2:5".
			seconds = (int)(Time.time - curseconds);
			secondsconverted = seconds % 60;
			minutes = seconds / 60;
			hours = minutes / 60;
			curtime.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, hours), ":"), minutes), ":"), secondsconverted);
			// 15000 / maxRPM is an integer division, so maxRPM 6000 gives 2, times 0.08 is 0.16,
			// which the clamp keeps between 0.1 and 0.25.
			curengine = 15000 / maxRPM * 0.08f;
			curengine = Mathf.Clamp(curengine, 0.1f, 0.25f);
			// Speed is the rigidbody's velocity magnitude times 2.237, truncated to an int; the
			// needle angle is that value plus 20.
			myspeed = (int)(GetComponent<Rigidbody>().velocity.magnitude * 2.237f);
			myspeedgui.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, myspeed), "/kmh");
			mphNeedle.angle = 20 + myspeed;
			// Exponential smoothing toward five times the per-step input; with curengine 0.16 and
			// engineRPM 3000 the input is about 17.9 and heat settles near 89.
			heat = 0.8f * heat + curengine * engineRPM * 0.0372f;
			mphNeedle2.angle = heat;
			carsleftgui.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, carsleft), "/"), cars);
			// steercamera keeps its last value while motor is not above 2.
			if (motor > 2f)
			{
				steercamera = Input.acceleration.y * 30f;
			}
			if (Input.acceleration.y > 0.01f)
			{
				transform.rotation = transform.rotation * Quaternion.Euler(steercamera, 0f, 0f);
			}
			if (steer > 1)
			{
				steer = 1;
			}
			if (steer < -1)
			{
				steer = -1;
			}
			if (Input.touchCount > 0)
			{
				for (int i = 0; i < Input.touchCount; i++)
				{
					Touch touch = Input.GetTouch(i);
					if (touch.phase == TouchPhase.Began)
					{
						// A new touch on the handbrake area shifts up one gear through
						// AutomaticTransmission.
						if (handbreak.HitTest(touch.position))
						{
							AutomaticTransmission();
						}
						// A new touch on the turbo area plays the flame burst and its sound and
						// hides the start prompt; the sustained throttle comes from the held-touch
						// branch below.
						if (turboarea.HitTest(touch.position))
						{
							accelerationfire.Emit();
							GetComponent<AudioSource>().pitch = 1f;
							GetComponent<AudioSource>().volume = 1f;
							GetComponent<AudioSource>().PlayOneShot(accelerationexplode);
							if (go.enabled)
							{
								go.enabled = false;
							}
						}
						if (menu.HitTest(touch.position))
						{
							GetComponent<AudioSource>().Stop();
							GetComponent<AudioSource>().PlayOneShot(click);
						}
					}
					else if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
					{
						// Only held touches over the turbo area change the inputs, so other held
						// touches are skipped.
						if (!turboarea.HitTest(touch.position))
						{
							continue;
						}
						braking = false;
						countdown = 0f;
						countup = Mathf.Clamp01(countup + 0.1f);
						// The skid sound starts once when slip goes above 0.5, and the skidding
						// flag stops it from replaying on every step.
						if (slip <= 0.5f)
						{
							skidding = false;
							groundDustEffect.GetComponent<ParticleEmitter>().emit = false;
						}
						else if (!skidding)
						{
							skidding = true;
							GetComponent<AudioSource>().pitch = 1f;
							GetComponent<AudioSource>().volume = 1f;
							GetComponent<AudioSource>().PlayOneShot(carskid);
						}
						handbrake = countdown;
						brake = countdown;
						motor = countup;
					}
				}
			}
			else
			{
				// With no touches the car coasts with full handbrake, and the centre of mass is
				// moved to z 0.2.
				motor = 0;
				steer = 0;
				brake = 0;
				handbrake = 1f;
				float single = 0.2f;
				Vector3 vector31 = GetComponent<Rigidbody>().centerOfMass;
				vector31.z = single;
				Vector3 vector32 = vector31;
				GetComponent<Rigidbody>().centerOfMass = vector32;
			}
		}
		else
		{
			motor = 0;
			steer = 0;
			brake = 0;
			handbrake = 1f;
			// Zeroing the velocities every step holds the car in place while input is off.
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		}
		// onGround was set by the previous UpdateWheels call, because UpdateWheels runs after this
		// step.
		if (onGround)
		{
			HandlePhysics();
		}
		else
		{
			// In the air only the engine revs are updated, and the returned force is not used.
			CalcEngine();
		}
		UpdateWheels();
		if (!skidding && !lost && !Won)
		{
			// Engine pitch and volume rise with throttle and revs; at full throttle and maxRPM
			// both reach 1.5, while skidding or a finished race holds both at 1.
			GetComponent<AudioSource>().pitch = 0.5f + 0.2f * motor + 0.8f * engineRPM / (float)maxRPM;
			GetComponent<AudioSource>().volume = 0.5f + 0.8f * motor + 0.2f * engineRPM / (float)maxRPM;
		}
		else
		{
			GetComponent<AudioSource>().pitch = 1f;
			GetComponent<AudioSource>().volume = 1f;
		}
		// Pins the car's world x coordinate, so it moves only in the y-z plane.
		float single1 = -7.137651f;
		Vector3 vector34 = transform.position;
		vector34.x = single1;
		transform.position = vector34;
		vector3 = transform.position;
		quaternion = transform.rotation;
		if (Time.time > nextFire2)
		{
			nextFire2 = Time.time + fireRate2;
			str = RuntimeServices.op_Addition(RuntimeServices.op_Addition(vector3.z, ","), GetComponent<Rigidbody>().velocity.z);
		}
	}

	/// <summary>
	/// Ranks the player by comparing horizontal distances to the shared waypoint: if the enemy is
	/// farther the player is 1, if closer 2, and if they are equal who keeps its previous value.
	/// </summary>
	public virtual int whofirst()
	{
		if (enemy1.RelativeWaypointPosition.magnitude > RelativeWaypointPosition.magnitude)
		{
			who = 1;
		}
		else if (enemy1.RelativeWaypointPosition.magnitude < RelativeWaypointPosition.magnitude)
		{
			who = 2;
		}
		return who;
	}

	public virtual void position1()
	{
		waypointPosition = waypoint.transform.position;
		// The waypoint is taken at the car's own height, so the measured distance is horizontal
		// only.
		RelativeWaypointPosition = transform.InverseTransformPoint(new Vector3(waypointPosition.x, transform.position.y, waypointPosition.z));
		whofirst();
		// Position text appears only after whofirst has first set who to 1 or 2.
		if (who > 0)
		{
			myposition.text = RuntimeServices.op_Addition("Pos:", who);
		}
	}

	public virtual void UpdateWheels()
	{
		// Handbrake slip grows with speed and is capped at 1; for example a handbrake of 1 at 5
		// m/s gives 0.5.
		float single = handbrake * GetComponent<Rigidbody>().velocity.magnitude * 0.1f;
		if (single > 1)
		{
			single = 1f;
		}
		float single1 = 0f;
		onGround = false;
		WheelDataMP[] wheelDatumArray = wheels;
		for (int i = 0; i < (int)wheelDatumArray.Length; i++)
		{
			WheelDataMP wheelDatum = wheelDatumArray[i];
			// wheelRPM / 60 is revolutions per second, times 360 degrees and the step length; the
			// minus rev turns the graphic the other way when the car moves backward, and Repeat
			// keeps the angle between 0 and 360.
			wheelDatum.rotation = wheelDatum.rotation + wheelRPM / 60f * -rev * 360f * Time.fixedDeltaTime;
			wheelDatum.rotation = Mathf.Repeat(wheelDatum.rotation, 360f);
			// Spin and steer are applied on top of the rotation stored in Awake, so the mesh keeps
			// its authored orientation.
			wheelDatum.graphic.localRotation = Quaternion.Euler(wheelDatum.rotation, wheelDatum.maxSteerAngle * steer, 0f) * wheelDatum.originalRotation;
			// One grounded wheel is enough to mark the car as on the ground for the next physics
			// step.
			if (wheelDatum.coll.isGrounded)
			{
				onGround = true;
				flying = false;
			}
			else if (enabled)
			{
				flying = true;
			}
			// Per-wheel slip is cornering slip, plus drive slip on powered wheels, plus the
			// handbrake term on handbraked wheels.
			slip = cornerSlip + (!wheelDatum.powered ? 0f : driveSlip) + (!wheelDatum.handbraked ? 0f : single);
			single1 = single1 + slip;
			WheelHit wheelHit = default(WheelHit);
			WheelCollider coll = null;
			coll = wheelDatum.coll;
			if (coll.GetGroundHit(out wheelHit))
			{
				// The dot product gives the distance from the wheel centre to the contact along
				// the car's up axis; subtracting the radius gives the gap, which is removed from
				// the local y so the graphic rests on the ground.
				float single2 = wheelDatum.graphic.localPosition.y - (Vector3.Dot(wheelDatum.graphic.position - wheelHit.point, transform.up) - wheelDatum.coll.radius);
				Vector3 vector3 = wheelDatum.graphic.localPosition;
				vector3.y = single2;
				wheelDatum.graphic.localPosition = vector3;
				if (skidding && slip > 0.5f)
				{
					groundDustEffect.position = wheelHit.point;
					groundDustEffect.GetComponent<ParticleEmitter>().worldVelocity = GetComponent<Rigidbody>().velocity * 0.5f;
					// Dust rate grows with slip above 0.5; slip 1.0 gives 1.5 for both the minimum
					// and maximum emission.
					groundDustEffect.GetComponent<ParticleEmitter>().minEmission = (slip - 0.5f) * 3f;
					groundDustEffect.GetComponent<ParticleEmitter>().maxEmission = (slip - 0.5f) * 3f;
					groundDustEffect.GetComponent<ParticleEmitter>().Emit();
				}
			}
			else
			{
				skidding = false;
				groundDustEffect.GetComponent<ParticleEmitter>().emit = false;
			}
		}
		single1 = single1 / (float)Extensions.get_length(wheels);
	}

	public virtual void AutomaticTransmission()
	{
		// Shifts up only from a forward gear below the last one: with five ratios gears 1 to 3
		// step up and gear 4 is the top, and reverse (0) never changes here.
		if (gear > 0 && gear < Extensions.get_length(gearRatios) - 1)
		{
			gear++;
		}
	}

	public virtual float CalcEngine()
	{
		float single;
		float single1;
		float single2;
		// Any brake or handbrake above 0.1 cuts the throttle, and this change to motor persists
		// for the rest of the step.
		if (brake + handbrake > 0.1f)
		{
			motor = 0;
		}
		if (!onGround)
		{
			// In the air revs climb 25000 per second per unit of throttle above 0.3, so at zero
			// throttle they fall 7500 per second, and the clamp keeps them between minRPM and
			// maxRPM.
			engineRPM = engineRPM + (motor - 0.3f) * 25000f * Time.deltaTime;
			engineRPM = Mathf.Clamp(engineRPM, (float)minRPM, (float)maxRPM);
			single = 0f;
		}
		else
		{
			// On the ground revs follow the wheels through the gear and final drive; in reverse
			// the product is negative, so it is raised to minRPM.
			engineRPM = wheelRPM * gearRatios[gear] * finalDriveRatio;
			if (engineRPM < (float)minRPM)
			{
				engineRPM = (float)minRPM;
			}
			if (engineRPM >= (float)maxRPM)
			{
				single = 0f;
			}
			else
			{
				// Maps revs onto -1..1 and uses 0.5 * (2 - x^2), a curve with its peak of 1 at
				// half of maxRPM and 0.5 at the ends; with motor 1, maxTorque 3000 and gear 1 the
				// force is 3000 * 2.66 * 3.4 / 0.45, about 60,300.
				single1 = 2f * (engineRPM / (float)maxRPM) - 1f;
				single2 = 0.5f * (-single1 * single1 + 2f);
				single = motor * (float)maxTorque * single2 * gearRatios[gear] * finalDriveRatio / wheelRadius;
			}
		}
		return single;
	}

	public virtual void HandlePhysics()
	{
		Vector3 velocity = GetComponent<Rigidbody>().velocity;
		// Wheel speed is taken as speed times 30, so 10 m/s gives 300.
		wheelRPM = velocity.magnitude * 60f * 0.5f;
		// Yaw spin from the physics engine is removed here, so turning comes only from the
		// steerVelo rotation at the end.
		GetComponent<Rigidbody>().angularVelocity = new Vector3(GetComponent<Rigidbody>().angularVelocity.x, 0f, GetComponent<Rigidbody>().angularVelocity.z);
		// The drive direction is the car's horizontal backward axis, and rev compares the velocity
		// with it; Mathf.Sign returns +1 for zero.
		Vector3 vector3 = Vector3.Normalize(new Vector3(-transform.TransformDirection(Vector3.forward).x, 0f, -transform.TransformDirection(Vector3.forward).z));
		Vector3 vector31 = new Vector3(velocity.x, 0f, velocity.z);
		rev = Mathf.Sign(Vector3.Dot(vector31, vector3));
		// Braking while moving backward or almost stopped (speed under about 0.71 m/s) selects
		// reverse.
		if (rev < 0f || vector31.sqrMagnitude < 0.5f)
		{
			if (brake > 0.1f)
			{
				gear = 0;
			}
		}
		// In reverse the brake and throttle inputs are swapped, so the brake drives the car
		// backward; pressing the throttle (now in brake) while moving forward or almost stopped
		// goes back to gear 1.
		if (gear == 0)
		{
			float single = brake;
			brake = motor;
			motor = single;
			if (rev > 0f || vector31.sqrMagnitude < 0.5f)
			{
				if (brake > 0.1f)
				{
					gear = 1;
				}
			}
		}
		Vector3 vector32 = vector3 * CalcEngine();
		float single1 = brake + handbrake * 0.5f;
		if (single1 > 1f)
		{
			single1 = 1f;
		}
		// Brake force opposes horizontal motion with strength mass * maxBrakeAccel * min(1, brake
		// + handbrake / 2).
		Vector3 vector33 = -vector31.normalized * single1 * GetComponent<Rigidbody>().mass * maxBrakeAccel;
		// The target velocity keeps the current speed, points along the drive direction turned by
		// steer * 30 degrees, and follows the sign of rev.
		vector3 = vector3 * vector31.magnitude;
		vector3 = Quaternion.AngleAxis(steer * 30f, Vector3.up) * vector3;
		vector3 = vector3 * rev;
		// The correction toward the target is capped at maxCornerAccel and cubed into cornerSlip;
		// needing 5 with a cap of 10 gives 0.125, and needing more than the cap gives 1.
		float single2 = (vector31 - vector3).magnitude;
		float single3 = maxCornerAccel;
		if (single3 > single2)
		{
			single3 = single2;
		}
		Vector3 mass = -(vector31 - vector3).normalized * single3 * GetComponent<Rigidbody>().mass;
		cornerSlip = Mathf.Pow(single3 / maxCornerAccel, 3f);
		// All three forces are applied together at wheel height, not at the centre of mass.
		GetComponent<Rigidbody>().AddForceAtPosition(vector33 + vector32 + mass, transform.position + transform.up * wheelY);
		// A handbrake of 1 multiplies the turning rates by 5, but only while moving forward.
		float single4 = 1f + handbrake * 4f;
		if (rev < 0)
		{
			single4 = 1f;
		}
		// How fast steerVelo may change falls with speed: (15 / (2v + 1) + 1) is 16 at rest and 2
		// at 7 m/s.
		float single5 = (15f / (2 * velocity.magnitude + 1) + 1f) * single4;
		// Yaw is limited more as cornerSlip grows, unless the turn goes against the current yaw
		// direction.
		float single6 = 1f - handlingTendency * cornerSlip;
		if (rev * steer * steerVelo < 0)
		{
			single6 = 1f;
		}
		float single7 = 2 * Time.fixedDeltaTime * single4 * single6;
		float single8 = velocity.magnitude;
		// The target yaw rate grows linearly below 1 m/s and with speed to the power 0.3 above,
		// and it is 0 under 0.1 m/s.
		float single9 = (single8 < 1f ? single8 : Mathf.Pow(velocity.magnitude, 0.3f));
		float single10 = rev * steer * single9 * 0.5f * Time.fixedDeltaTime * single4;
		if (velocity.magnitude < 0.1f)
		{
			single10 = 0f;
		}
		// steerVelo moves toward the target by at most 0.02 * step * single5 and stops on the
		// target without passing it.
		if (single10 > steerVelo)
		{
			steerVelo = steerVelo + 0.02f * Time.fixedDeltaTime * single5;
			if (single10 < steerVelo)
			{
				steerVelo = single10;
			}
		}
		else
		{
			steerVelo = steerVelo - 0.02f * Time.fixedDeltaTime * single5;
			if (single10 > steerVelo)
			{
				steerVelo = single10;
			}
		}
		steerVelo = Mathf.Clamp(steerVelo, -single7, single7);
		// steerVelo is in radians per step, so 57.295788 turns it into degrees for Rotate.
		transform.Rotate(Vector3.up * steerVelo * 57.295788f);
	}

	public virtual void Check_If_Car_Is_Flipped()
	{
		// A roll angle between 80 and 280 degrees counts as upside down; staying that way for more
		// than resetTime (5 s) triggers Detonate, and any upright step resets the timer.
		if (transform.localEulerAngles.z > 80f && transform.localEulerAngles.z < 280f)
		{
			resetTimer = resetTimer + Time.deltaTime;
		}
		else
		{
			resetTimer = 0f;
		}
		if (resetTimer > resetTime)
		{
			resetTimer = 0f;
			StartCoroutine_Auto(Detonate("true"));
		}
	}

	public virtual void FlipCar()
	{
		// LookRotation keeps the heading but makes world up the car's up, which clears the roll;
		// the car is then lifted 0.5 and stopped.
		transform.rotation = Quaternion.LookRotation(transform.forward);
		transform.position = transform.position + Vector3.up * 0.5f;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
	}

	/// <summary>
	/// These message handlers have empty bodies, so calls with these names do nothing on this car.
	/// </summary>
	public virtual void CheckPointPosition(object position)
	{
	}

	public virtual void CheckPointRotation(object rotation)
	{
	}

	public virtual void endrace()
	{
	}

	public virtual void shutaudio()
	{
	}

	public virtual void loadnextlevel()
	{
	}

	public virtual void StartFlag()
	{
	}

	/// <summary>
	/// Empty, so collisions start no scripted response here; the physics contact still happens.
	/// </summary>
	public virtual void OnCollisionEnter(Collision collision)
	{
	}

	public virtual System.Collections.IEnumerator Detonate(string val)
	{
		// The race ends only once, so a later win or loss call does nothing.
		if (!Won && !lost)
		{
			sirensnd.GetComponent<AudioSource>().Stop();
			bluelight.SetActive(false);
			redlight.SetActive(false);
			lost = true;
			GetComponent<AudioSource>().volume = 1f;
			GetComponent<AudioSource>().pitch = 1f;
			camera1.gameObject.SendMessage("LookAtMe");
			GetComponent<AudioSource>().Stop();
			GetComponent<AudioSource>().PlayOneShot(carexplode);
			camera1.GetComponent<AudioSource>().Stop();
			brake = 0;
			motor = 0;
			// Disabling the component stops Update and FixedUpdate, while this coroutine keeps
			// running.
			enabled = false;
			yield return new WaitForSeconds(0.5f);
			GetComponent<AudioSource>().loop = true;
			GetComponent<AudioSource>().clip = carburning;
			if (!GetComponent<AudioSource>().isPlaying)
			{
				GetComponent<AudioSource>().Play();
			}
			Vector3 firepos = transform.position;
			firepos.y = firepos.y + 0.847f;
			GameObject clone = (GameObject)UnityEngine.Object.Instantiate(carfire, firepos, transform.rotation);
			clone.transform.parent = transform;
			// WaitForSeconds counts scaled time, so at timeScale 0.3 the next 2-second wait lasts
			// about 6.7 real seconds.
			Time.timeScale = 0.3f;
			yield return new WaitForSeconds((float)2);
			GetComponent<Rigidbody>().isKinematic = true;
			handbrake = 1f;
			// Once the car is frozen, the enemy car and the camera are told that the race has
			// ended.
			enemy1.SendMessage("Detonate", "true");
			camera1.gameObject.SendMessage("rotate");
		}
	}

	public virtual void AddCash(int val)
	{
		// Cash is saved only at the finish, while CashEarned feeds this race's summary.
		CarMultiPlayer.Cash = CarMultiPlayer.Cash + val;
		CashEarned = CashEarned + val;
	}

	public virtual void CarDamaged()
	{
		// Despite its name, carsleft counts damaged cars; it is shown as the HUD count and as the
		// cars destroyed at the finish.
		CarMultiPlayer.carsleft++;
	}

	public virtual System.Collections.IEnumerator OnTriggerEnter(Collider other)
	{
		// Only a trigger tagged "Finish" ends the race, and only while neither Won nor lost is
		// set.
		if (other.gameObject.tag == "Finish" && !Won && !lost)
		{
			AddCash(500);
			sirensnd.GetComponent<AudioSource>().Stop();
			bluelight.SetActive(false);
			redlight.SetActive(false);
			GetComponent<AudioSource>().volume = 1f;
			GetComponent<AudioSource>().pitch = 1f;
			Won = true;
			GetComponent<AudioSource>().Stop();
			GetComponent<AudioSource>().PlayOneShot(scorecount);
			// Summary lines appear one at a time, 0.5 seconds apart, each with a scorecount sound.
			finishlinestats.enabled = true;
			yield return new WaitForSeconds(0.5f);
			GetComponent<AudioSource>().PlayOneShot(scorecount);
			carsdestroyed.text = RuntimeServices.op_Addition(string.Empty, carsleft);
			carsdestroyed.enabled = true;
			yield return new WaitForSeconds(0.5f);
			GetComponent<AudioSource>().PlayOneShot(scorecount);
			cashearned.text = RuntimeServices.op_Addition("$", CashEarned);
			cashearned.enabled = true;
			yield return new WaitForSeconds(0.5f);
			GetComponent<AudioSource>().PlayOneShot(scorecount);
			totaltime.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, hours), ":"), minutes), ":"), secondsconverted);
			totaltime.enabled = true;
			yield return new WaitForSeconds(0.5f);
			GetComponent<AudioSource>().PlayOneShot(scorecount);
			// Time bonus is 500 divided by whole race seconds, using integer division; 100 seconds
			// gives $5.
			bonus.text = RuntimeServices.op_Addition("$", 500 / seconds);
			bonus.enabled = true;
			CarMultiPlayer.Cash = CarMultiPlayer.Cash + 500 / seconds;
			// Saves the total including the 500 finish reward and the bonus.
			PlayerPrefs.SetInt("MyCash", CarMultiPlayer.Cash);
			FinishFireWorks.Emit();
			GetComponent<AudioSource>().PlayOneShot(FinishFireWorksSND);
			CarMultiPlayer.carsleft = 0;
			enemy1.SendMessage("Detonate", "true");
			// A won race earns full stars.
			camera1.SendMessage("TotalDamage", 3);
			brake = 0;
			motor = 0;
			enabled = false;
			GetComponent<Rigidbody>().isKinematic = true;
			handbrake = 1f;
		}
	}

	/// <summary>
	/// Ends the race as a win without crossing the finish trigger; unlike OnTriggerEnter it adds no
	/// 500 reward and leaves the siren running.
	/// </summary>
	public virtual System.Collections.IEnumerator WinNow(string val)
	{
		if (!Won && !lost)
		{
			GetComponent<AudioSource>().volume = 1f;
			GetComponent<AudioSource>().pitch = 1f;
			Won = true;
			GetComponent<AudioSource>().Stop();
			GetComponent<AudioSource>().PlayOneShot(scorecount);
			finishlinestats.enabled = true;
			yield return new WaitForSeconds(0.5f);
			GetComponent<AudioSource>().PlayOneShot(scorecount);
			carsdestroyed.text = RuntimeServices.op_Addition(string.Empty, carsleft);
			carsdestroyed.enabled = true;
			yield return new WaitForSeconds(0.5f);
			GetComponent<AudioSource>().PlayOneShot(scorecount);
			cashearned.text = RuntimeServices.op_Addition("$", CashEarned);
			cashearned.enabled = true;
			yield return new WaitForSeconds(0.5f);
			GetComponent<AudioSource>().PlayOneShot(scorecount);
			totaltime.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, hours), ":"), minutes), ":"), secondsconverted);
			totaltime.enabled = true;
			yield return new WaitForSeconds(0.5f);
			GetComponent<AudioSource>().PlayOneShot(scorecount);
			// Bonus scales with the share of damaged cars and falls with time; 3 of 10 cars in 60
			// seconds gives 300000 / 10 / 60 = $500, and Math.Max keeps a scene with no tagged
			// cars from dividing by zero.
			bonus.text = RuntimeServices.op_Addition("$", carsleft * 100000 / Math.Max(cars, 1) / seconds);
			bonus.enabled = true;
			CarMultiPlayer.Cash = CarMultiPlayer.Cash + carsleft * 100000 / Math.Max(cars, 1) / seconds;
			PlayerPrefs.SetInt("MyCash", CarMultiPlayer.Cash);
			FinishFireWorks.Emit();
			GetComponent<AudioSource>().PlayOneShot(FinishFireWorksSND);
			CarMultiPlayer.carsleft = 0;
			enemy1.SendMessage("Detonate", "true");
			camera1.SendMessage("TotalDamage", 3);
			brake = 0;
			motor = 0;
			enabled = false;
			GetComponent<Rigidbody>().isKinematic = true;
			handbrake = 1f;
		}
	}

	public virtual void Main()
	{
	}
}

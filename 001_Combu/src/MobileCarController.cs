/*
 * Turns on-screen touches and device tilt into driving inputs for a CarController-derived car, and
 * also handles a timed turbo, pickups, respawning and an end-of-game crash. Awake caches the
 * transform, the tagged pedal textures, the GameController and the Drivetrain, and GetInput relies
 * on these. Each GetInput call does four things in order: it settles the turbo, tests every touch
 * against the buttons, steers by tilt, and fades the buttons that were released. Steering writes
 * the yaw straight into the transform through requiredAngle. The EndGame flag, set by EndGameNow,
 * stops throttle, touch handling, tilt steering, Flip and Respawn.
 */
using System;
using UnityEngine;

public class MobileCarController : CarController {
	[Serializable]
	public class TouchButton {
		public GUITexture texture;
		public float alphaButtonDown = 0.2f;
		public float alphaButtonReleased = 0.3f;
	}
	
	public TouchButton throttleButton;
	public TouchButton brakeButton;
	public TouchButton handbrakeButton;
	public TouchButton gearUpButton;
	public TouchButton gearDownButton;
	public GameObject TurboLight;
	bool HaveEnoughTurbo;
	/// <summary>
	/// Seconds of boost left; GotTurbo adds to it, and GetInput drains it by Time.fixedDeltaTime
	/// per call while the turbo is on.
	/// </summary>
	public float TurboDuration;
	bool TurboOn;
	/// <summary>
	/// Time.time deadline for the current turbo window; once it passes, GetInput switches the light
	/// off and resets powerMultiplier to 1.
	/// </summary>
	float actualturbo;

	public int requiredTapCount = 1;
	public bool respawnAtWP = true;
	public float spawnHeight = 2;
	
	public Axles myaxles; 
	public IRDSCarCamera carCamera;
	bool spinning;
	float spinningtimer;
	public Wheel[] myWheels;
	
	float inAirTimer;
	bool inAir;
	
	Drivetrain myDriveTrain;
	
	bool TrickInProgress;
	float TrickTimer;
	string TrickDirection;
	Quaternion curRotation;

	float finishTrick;
	float TurboMultiplier;
	bool FreeDragSprint;
	
	public bool gearUp;
	public bool gearDown;
	/// <summary>
	/// Target yaw in degrees; after each write to the transform it is re-read from eulerAngles so
	/// it stays in Unity's 0 to 360 range.
	/// </summary>
	float requiredAngle;
	Transform myTransformMob;
	public bool CanRace;
	public float steerRate;
	
	public GameObject Explode;
	bool EndGame;
	float Healthvalue;
	public GameController gamecontroller;
	bool FreezeCar;
	/// <summary>
	/// Once FreezeCar is true and Time.time passes this value, GetInput zeroes the velocity on
	/// every call; EndGameNow sets it to 3 seconds ahead.
	/// </summary>
	float FreezeCarTimer;

	public void Awake () {	
		myTransformMob = transform;
		// Starting from the current yaw keeps the first tilt step from snapping the car to a
		// different heading.
		requiredAngle = myTransformMob.eulerAngles.y;
		CanRace = false;
		// Tagged scene objects replace any textures set in the inspector; if no object has the
		// tag, FindGameObjectWithTag returns null and GetComponent throws.
		brakeButton.texture = GameObject.FindGameObjectWithTag("PedalBrake").GetComponent<GUITexture>();
		throttleButton.texture = GameObject.FindGameObjectWithTag("PedalTurbo").GetComponent<GUITexture>();
		gamecontroller = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
	
		myDriveTrain = GetComponent<Drivetrain>();
		TurboOn = false;
		
		myaxles = this.gameObject.GetComponent<Axles>();
		spinning = false;
		spinningtimer = 0;
		inAir = false;
		finishTrick = 0;
		TurboMultiplier = 1;
		TurboDuration = 0;
		EndGame = false;
	}

	/// <summary>
	/// The throttle defaults to a constant 0.3 so the car keeps moving with no touch; touches then
	/// override that value.
	/// </summary>
	protected override void GetInput (out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput, out float clutchInput, out bool startEngineInput, out int targetGear) {
		clutchInput = 0;
		startEngineInput = false;
		steerInput = 0;
		if (!EndGame) {
			throttleInput = 0.3f;
		} else throttleInput = 0;
		if (FreezeCar && Time.time > FreezeCarTimer) GetComponent<Rigidbody>().velocity = Vector3.zero;
		brakeInput = 0;
		handbrakeInput = 0;
		gearUp = false;
		gearDown = false;

		// The expiry check runs before the start check, so each 0.1 s window ends and, while
		// TurboDuration is above 0, restarts in the same call. The boost therefore continues as a
		// chain of windows until the duration runs out.
		if (actualturbo < Time.time && TurboOn) {
			TurboLight.SetActive(false);
			TurboOn = false;
			myDriveTrain.powerMultiplier = 1;
		}
		
		if (TurboDuration > 0 && !EndGame) {
			
			if (!TurboOn) {
				TurboOn = true;
				// The first call of each window only arms the deadline; full throttle and draining
				// start on the next call.
				actualturbo =Time.time+0.1f;
				TurboLight.SetActive(true);
			} else {
				throttleInput = 1;
				TurboDuration -= Time.fixedDeltaTime;
			}
		}
		
		int fingers = Input.touchCount;
		
		if (!EndGame) {
			// Each touch is tested against every button in turn, and later buttons win. For
			// example, touches on both throttle and brake end with throttle 0 and brake 1.
			for (int i = 0 ; i < fingers ; i++) {
				Touch touch = Input.GetTouch(i);
			
				// Ended touches are skipped so that a lifted finger does not keep a pedal held.
				if (touch.phase != TouchPhase.Ended) {
					if (throttleButton != null && throttleButton.texture != null && throttleButton.texture.HitTest(touch.position)) {
						throttleInput = 1;
						brakeInput = 0;
						// A timeScale of 0 means paused, so no steering is applied then.
						if (myDriveTrain.gear > 0 && steerInput == 0 && Time.timeScale != 0) {
							// Example: a tilt of 0.5, a steerRate of 90 and a fixedDeltaTime of
							// 0.02 add 0.9 degrees of yaw.
							requiredAngle+= (Mathf.Clamp(Input.acceleration.x, -1, 1)*steerRate)*Time.fixedDeltaTime;
							myTransformMob.eulerAngles = new Vector3(myTransformMob.eulerAngles.x,requiredAngle,myTransformMob.eulerAngles.z);
							requiredAngle = myTransformMob.eulerAngles.y;
						} else {
							requiredAngle = myTransformMob.eulerAngles.y;
						}
						
						Color c = throttleButton.texture.color;
						c.a = throttleButton.alphaButtonDown;
						throttleButton.texture.color = c;
					}
					
					if (brakeButton != null && brakeButton.texture != null && brakeButton.texture.HitTest(touch.position)) {
						throttleInput = 0;
						brakeInput = 1;
						steerInput = Mathf.Clamp(Input.acceleration.x, -1, 1);
						// Tilt turns one way in gears above 0 and the opposite way in gear 0;
						// below 0 the yaw is left unchanged, though it is still rewritten.
						if (myDriveTrain.gear > 0 && Time.timeScale != 0) {
							requiredAngle+= (Mathf.Clamp(Input.acceleration.x, -1, 1)*steerRate)*Time.fixedDeltaTime;
						} else if (myDriveTrain.gear == 0 && Time.timeScale != 0) {
							requiredAngle-=(Mathf.Clamp(Input.acceleration.x,-1,1)*steerRate)*Time.fixedDeltaTime;
						}
						myTransformMob.eulerAngles = new Vector3(myTransformMob.eulerAngles.x,requiredAngle,myTransformMob.eulerAngles.z);
						requiredAngle = myTransformMob.eulerAngles.y;
						
						Color c = brakeButton.texture.color;
						c.a = brakeButton.alphaButtonDown;
						brakeButton.texture.color = c;
					}
					
					if (handbrakeButton != null && handbrakeButton.texture != null && handbrakeButton.texture.HitTest(touch.position)) {
						throttleInput = 0;
						handbrakeInput = 1;
						
						Color c = handbrakeButton.texture.color;
						c.a = handbrakeButton.alphaButtonDown;
						handbrakeButton.texture.color = c;
					}
					
					// Gear buttons react only when a touch begins, so holding a finger down does
					// not shift again on every call.
					if (touch.phase == TouchPhase.Began) {
						if (gearUpButton != null && gearUpButton.texture != null && gearUpButton.texture.HitTest(touch.position)) {
							gearUp = true;
							
							Color c = gearUpButton.texture.color;
							c.a = gearUpButton.alphaButtonDown;
							gearUpButton.texture.color = c;
						}
						
						if (gearDownButton != null && gearDownButton.texture != null && gearDownButton.texture.HitTest(touch.position)) {
							gearDown = true;
							
							Color c = gearDownButton.texture.color;
							c.a = gearDownButton.alphaButtonDown;
							gearDownButton.texture.color = c;
						}
					}
				}
			}
		}
		if (!EndGame) {
			if (throttleInput == 1 && brakeInput == 1) print("throttleInput -   "+throttleInput+"  brakeInput - "+brakeInput);
			// In a forward gear, tilt steers whenever the car is braking or below full throttle,
			// which includes the default 0.3.
			if ((myDriveTrain.gear > 0 && brakeInput != 0) || (myDriveTrain.gear > 0 && throttleInput != 1)) {
				steerInput = Mathf.Clamp(Input.acceleration.x,-1,1);
				// The yaw moves only above a Drivetrain velo of 1 in magnitude, so a car that is
				// nearly stopped does not spin in place.
				if (Mathf.Abs(myDriveTrain.velo) > 1 && Time.timeScale != 0) {
					requiredAngle+= (Mathf.Clamp(Input.acceleration.x, -1, 1)*steerRate)*Time.fixedDeltaTime;
					myTransformMob.eulerAngles = new Vector3(myTransformMob.eulerAngles.x,requiredAngle,myTransformMob.eulerAngles.z);
					requiredAngle = myTransformMob.eulerAngles.y;
				}
			} else {
				requiredAngle = myTransformMob.eulerAngles.y;
			}
		}
		targetGear = myDriveTrain.gear;
		// Pressing both shift buttons cancels out, and the current gear is kept.
		if (gearUp && !gearDown) {
			targetGear++;
		} else if (gearDown && !gearUp) {
			targetGear--;
		}
		// The Epsilon comparison treats an input that is effectively 0 as released.
		if (throttleButton != null && throttleButton.texture != null && throttleInput < Mathf.Epsilon) {
			Color color = throttleButton.texture.color;
			color.a = throttleButton.alphaButtonReleased;
			throttleButton.texture.color = color;
		}

		if (brakeButton != null && brakeButton.texture != null && brakeInput < Mathf.Epsilon) {
			Color color = brakeButton.texture.color;
			color.a = brakeButton.alphaButtonReleased;
			brakeButton.texture.color = color;
		}
	
		if (handbrakeButton != null && handbrakeButton.texture != null && handbrakeInput < Mathf.Epsilon) {
			Color color = handbrakeButton.texture.color;
			color.a = handbrakeButton.alphaButtonReleased;
			handbrakeButton.texture.color = color;
		}
	
		if (gearUpButton != null && gearUpButton.texture != null && !gearUp) {
			Color color = gearUpButton.texture.color;
			color.a = gearUpButton.alphaButtonReleased;
			gearUpButton.texture.color = color;
		}

		if (gearDownButton != null && gearDownButton.texture != null && !gearDown) {
			Color color = gearDownButton.texture.color;
			color.a = gearDownButton.alphaButtonReleased;
			gearDownButton.texture.color = color;
		}
	}

	/// <summary>
	/// The car is stood upright on its current heading and lifted by spawnHeight if it sits below y
	/// 2. Then x is set to 0, the car moves 1 unit forward along world z, and both velocities are
	/// cleared.
	/// </summary>
	public void Flip() {
		if (!EndGame) {
			myTransformMob.rotation = Quaternion.LookRotation(myTransformMob.forward);
			if (myTransformMob.position.y<2) myTransformMob.position += Vector3.up*spawnHeight;
			myTransformMob.position = new Vector3(0,myTransformMob.position.y,myTransformMob.position.z);
			myTransformMob.position += Vector3.forward*1;
			// Without this resync, the next tilt step would turn the car back to its old yaw.
			requiredAngle = myTransformMob.eulerAngles.y;
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			throttleInput = 0;
		}
	}

	/// <summary>
	/// Works like Flip but moves the car 5 units forward instead of 1.
	/// </summary>
	public void Respawn() {
		if (!EndGame) {
			myTransformMob.rotation = Quaternion.LookRotation(myTransformMob.forward);
			if (myTransformMob.position.y<2) myTransformMob.position += Vector3.up*spawnHeight;
			myTransformMob.position = new Vector3(0,myTransformMob.position.y,myTransformMob.position.z);
			myTransformMob.position += Vector3.forward*5;
			requiredAngle = myTransformMob.eulerAngles.y;
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			throttleInput = 0;
		}
	}

	public void Restart() {
		// Reloads the current scene by index, which resets all state.
		Application.LoadLevel(Application.loadedLevel);
	}

	/// <summary>
	/// The same value both extends the boost duration and becomes the drivetrain power multiplier.
	/// </summary>
	void GotTurbo(float val) {
		TurboDuration += val;
		myDriveTrain.powerMultiplier = val;
	}

	/// <summary>
	/// Shows the explosion object, throws the car up and forward with a spin about x, and starts
	/// the 3 second freeze countdown.
	/// </summary>
	void EndGameNow() {
		Explode.SetActive(true);
		GetComponent<Rigidbody>().velocity = Vector3.up*2;
		GetComponent<Rigidbody>().velocity += Vector3.forward*5;
		GetComponent<Rigidbody>().angularVelocity = Vector3.right*10;
		EndGame = true;
		FreezeCarTimer = Time.time+3f;
	}

	/// <summary>
	/// Each pickup is destroyed and reported to the GameController by SendMessage: coins with 1,
	/// health with 5, time with 10, and turbo with no argument.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Coin") {
			Destroy(other.gameObject);
			gamecontroller.gameObject.SendMessage("CoinCollect",1);
		} else if (other.gameObject.tag == "Health") {
			Destroy(other.gameObject);
			Healthvalue = 5f;
			gamecontroller.gameObject.SendMessage("IncreaseHealth",Healthvalue);
		} else if (other.gameObject.tag == "MoreTime") {
			Destroy(other.gameObject);
			gamecontroller.gameObject.SendMessage("IncreaseTimer",10f);
		} else if (other.gameObject.tag == "Turbo") {
			Destroy(other.gameObject);
			gamecontroller.gameObject.SendMessage("GotTurbo");
		}
	}
}

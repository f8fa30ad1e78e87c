/*
 * A touch-screen car controller that turns presses on GUITexture buttons and device tilt into the
 * driving inputs the base controller reads from GetInput. Awake must run first: it finds the brake
 * and throttle textures by tag and caches the Drivetrain that GetInput relies on. Tilt along x
 * both sets steerInput and directly rotates the car's yaw through requiredAngle, which is reread
 * from the transform after each write so that it stays in sync. Swipes from FingerGestures, taken
 * only while wheels 0 to 3 are all off the ground, record a two-second trick with a direction.
 * Flip rights and lifts the car, and Restart reloads the scene.
 */
using UnityEngine;
using System;
using System.Linq;

public class MobileCarControllerChaseSmash : CarController
{
	
	/// <summary>
	/// Alpha is 0.2 while a button is held and 0.3 after release, so a held button shows fainter.
	/// </summary>
	[Serializable]
	public class TouchButton
	{
		public GUITexture texture;
		public float alphaButtonDown = 0.2f;
		public float alphaButtonReleased = 0.3f;
	}
	
	public TouchButton throttleButton;
	public TouchButton brakeButton;
	public TouchButton handbrakeButton;
	public TouchButton gearUpButton;
	public TouchButton gearDownButton;

	bool HaveEnoughTurbo;
	public float TurboDuration;
	bool TurboOn ;
	float actualturbo;


	#region Inpector Variables
	public Axles myaxles;
	public UIProgressBar TurboBar;
	public IRDSCarCamera carCamera;

	#endregion
	#region Privates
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
	#endregion

	
	float TurboMultiplier;
	bool FreeDragSprint ;
	public bool gearUp;
	public bool gearDown;
	public int requiredTapCount = 1;
	public bool respawnAtWP=true;
    public float spawnHeight=2;

	/// <summary>
	/// Target yaw in degrees, kept equal to the transform's y angle between calls.
	/// </summary>
	float requiredAngle;
	public bool CanRace;

	#region Copied form Finger Input Controller


	Transform myTransformMob;
	#endregion



	public void Awake ()
	{
		myTransformMob = transform;
		requiredAngle = myTransformMob.eulerAngles.y;
		CanRace = false;
		// Needs objects tagged PedalBrake and PedalTurbo in the scene, or this line throws; the
		// inspector values for both textures are replaced.
		brakeButton.texture = GameObject.FindGameObjectWithTag ("PedalBrake").GetComponent<GUITexture> ();
		throttleButton.texture = GameObject.FindGameObjectWithTag ("PedalTurbo").GetComponent<GUITexture> ();
		myDriveTrain = GetComponent<Drivetrain>();
		TurboOn = false;
		myaxles = this.gameObject.GetComponent<Axles>();
		spinning = false;
		spinningtimer = 0;
		inAir = false;
		finishTrick = 0;
		TurboMultiplier = 1;
		// Overwrites any TurboDuration set in the inspector.
		TurboDuration = 2;
	}

	protected override void GetInput (
		out float throttleInput,
		out float brakeInput,
		out float steerInput,
		out float handbrakeInput,
		out float clutchInput,
		out bool startEngineInput,
		out int targetGear)
	{
		clutchInput = 0;
		startEngineInput = false;
		steerInput = 0;		
		throttleInput = 0;
		brakeInput = 0;
		handbrakeInput = 0;

		// Gear flags are cleared on every call, so a gear tap counts for one call only.
		gearUp = false;
		gearDown= false;
		
		int count = Input.touchCount;
		for (int i = 0; i < count; i++) {
			Touch touch = Input.GetTouch (i);
			if (touch.phase != TouchPhase.Ended && throttleButton != null && (throttleButton.texture != null) && throttleButton.texture.HitTest (touch.position)) {
				throttleInput = 1F;
				brakeInput = 0;
				if (myDriveTrain.gear > 0 && steerInput == 0) {
					// With x = 0.5 and a fixed step of 0.02 s this adds 0.5 * 100 * 0.02 = 1
					// degree; reading eulerAngles.y back keeps the angle within 0 to 360, so 361
					// becomes 1.
					requiredAngle += Mathf.Clamp (Input.acceleration.x, -1, 1) * 100 * Time.fixedDeltaTime;
					myTransformMob.eulerAngles = new Vector3 (myTransformMob.eulerAngles.x, requiredAngle, myTransformMob.eulerAngles.z);
					requiredAngle = myTransformMob.eulerAngles.y;
				} else {
					requiredAngle = myTransformMob.eulerAngles.y;
				}

				Color tempColor = throttleButton.texture.color;
				tempColor.a = throttleButton.alphaButtonDown;
				throttleButton.texture.color = tempColor;
			}
			
			if (touch.phase != TouchPhase.Ended && brakeButton != null && (brakeButton.texture != null) && brakeButton.texture.HitTest (touch.position)) {
				throttleInput = 0;
				brakeInput = 1F;
				
				steerInput = Mathf.Clamp (Input.acceleration.x, -1, 1);
				if (myDriveTrain.gear > 0) {
					requiredAngle += Mathf.Clamp (Input.acceleration.x, -1, 1) * 100 * Time.fixedDeltaTime;
				} else if (myDriveTrain.gear == 0) {
					requiredAngle -= Mathf.Clamp (Input.acceleration.x, -1, 1) * 100 * Time.fixedDeltaTime;
				}
				myTransformMob.eulerAngles = new Vector3 (myTransformMob.eulerAngles.x, requiredAngle, myTransformMob.eulerAngles.z);
				requiredAngle = myTransformMob.eulerAngles.y;

				Color tempColor = brakeButton.texture.color;
				tempColor.a = brakeButton.alphaButtonDown;
				brakeButton.texture.color = tempColor;
			}
			
			if (touch.phase != TouchPhase.Ended && handbrakeButton != null && (handbrakeButton.texture != null) && handbrakeButton.texture.HitTest (touch.position)) {
				throttleInput = 0;
				handbrakeInput = 1F;

				Color tempColor = handbrakeButton.texture.color;
				tempColor.a = handbrakeButton.alphaButtonDown;
				handbrakeButton.texture.color = tempColor;

			}

			// Gear buttons react only on TouchPhase.Began, so holding one shifts just once.
			if (touch.phase == TouchPhase.Began && gearUpButton != null && (gearUpButton.texture != null) && gearUpButton.texture.HitTest (touch.position)) {
				gearUp = true;

				Color tempColor = gearUpButton.texture.color;
				tempColor.a = gearUpButton.alphaButtonDown;
				gearUpButton.texture.color = tempColor;
			}

			if (touch.phase == TouchPhase.Began && gearDownButton != null && (gearDownButton.texture != null) && gearDownButton.texture.HitTest (touch.position)) {
				gearDown = true;

				Color tempColor = gearDownButton.texture.color;
				tempColor.a = gearDownButton.alphaButtonDown;
				gearDownButton.texture.color = tempColor;
			}
		}

		if (throttleInput == 1 && brakeInput == 1) {
			print ("throttleInput -   " + throttleInput + "  brakeInput - " + brakeInput);
		}

		// Runs in a forward gear unless the only input is full throttle. The yaw turns only above
		// a speed of 1 in either direction, so a car at rest does not spin in place.
		if (myDriveTrain.gear > 0 && brakeInput != 0 || myDriveTrain.gear > 0 && throttleInput != 1) {
			
			steerInput = Mathf.Clamp (Input.acceleration.x, -1, 1);
			if (Mathf.Abs (myDriveTrain.velo) > 1) {
				requiredAngle += Mathf.Clamp (Input.acceleration.x, -1, 1) * 100 * Time.fixedDeltaTime;
				myTransformMob.eulerAngles = new Vector3 (myTransformMob.eulerAngles.x, requiredAngle, myTransformMob.eulerAngles.z);
				requiredAngle = myTransformMob.eulerAngles.y;
			}
		} else {
			// Resyncs the target so a later turn starts from the car's current heading, not a
			// stale one.
			requiredAngle = myTransformMob.eulerAngles.y;
		}
		
		targetGear = myDriveTrain.gear;
		// Pressing both gear buttons in the same call cancels the shift.
		if (gearUp && !gearDown) {
			targetGear = targetGear + 1;
		} else if (gearDown && !gearUp) {
			targetGear = targetGear - 1;
		}

		//release buttons
		if (throttleButton != null && (throttleButton.texture != null) && throttleInput < Mathf.Epsilon) {
			Color tempColor = throttleButton.texture.color;
			tempColor.a = throttleButton.alphaButtonReleased;
			throttleButton.texture.color = tempColor;
		}
		
		if (brakeButton != null && (brakeButton.texture != null) && brakeInput < Mathf.Epsilon) {
			Color tempColor = brakeButton.texture.color;
			tempColor.a = brakeButton.alphaButtonReleased;
			brakeButton.texture.color = tempColor;
		}

		if (handbrakeButton != null && (handbrakeButton.texture != null) && handbrakeInput < Mathf.Epsilon) {
			Color tempColor = handbrakeButton.texture.color;
			tempColor.a = handbrakeButton.alphaButtonReleased;
			handbrakeButton.texture.color = tempColor;
		}

		if (gearUpButton != null && (gearUpButton.texture != null) && !gearUp) {
			Color tempColor = gearUpButton.texture.color;
			tempColor.a = gearUpButton.alphaButtonReleased;
			gearUpButton.texture.color = tempColor;
		}

		if (gearDownButton != null && (gearDownButton.texture != null) && !gearDown) {
			Color tempColor = gearDownButton.texture.color;
			tempColor.a = gearDownButton.alphaButtonReleased;
			gearDownButton.texture.color = tempColor;
		}
	}


	void OnEnable ()
	{
		Debug.Log ("Registering finger gesture events from C# script");
		// Subscribed here and removed in OnDisable, so a disabled controller gets no swipes and
		// re-enabling it does not subscribe the handler twice.
		FingerGestures.OnFingerSwipe += FingerGestures_OnFingerSwipe;
	}
	
	void OnDisable ()
	{
		FingerGestures.OnFingerSwipe -= FingerGestures_OnFingerSwipe;
	}


	void FingerGestures_OnFingerSwipe ( int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity )
	{
		// Needs at least four entries in myWheels; a swipe counts only while all four are off the
		// ground.
		if (!myWheels [0].onGroundDown && !myWheels [1].onGroundDown && !myWheels [2].onGroundDown && !myWheels [3].onGroundDown) {
			if (direction == FingerGestures.SwipeDirection.Right && !FreeDragSprint) {
				GoRight ();
				print ("i have swiped Right");
			} else if (direction == FingerGestures.SwipeDirection.Left && !FreeDragSprint) {
				GoLeft ();
				print ("i have swiped Left");
			}
		}
	}

	void GoRight ()
	{
		
		TrickInProgress = true;
		// Stores the time two seconds from now at which the trick ends.
		TrickTimer = Time.time + 2;
		TrickDirection = "Right";
	}

	void GoLeft ()
	{
		TrickInProgress = true;
		TrickTimer = Time.time + 2;
		TrickDirection = "Left";
	}

	#region Respawn Stuff
	public void Flip ()
	{
		// LookRotation with the default world up keeps the forward direction and clears any roll,
		// so a car on its side or roof is set upright.
		myTransformMob.rotation = Quaternion.LookRotation (myTransformMob.forward);
		myTransformMob.position += Vector3.up * spawnHeight;
		// Resyncs the target yaw so the next GetInput does not turn the car back to its old
		// heading.
		requiredAngle = myTransformMob.eulerAngles.y;
		GetComponent<Rigidbody> ().velocity = Vector3.zero;
		GetComponent<Rigidbody> ().angularVelocity = Vector3.zero;
		throttleInput = 0;
	}


	public void Restart ()
	{
		// Reloads the current scene by its index, which resets the state of every object in it.
		Application.LoadLevel (Application.loadedLevel);
	}
	#endregion

	
}

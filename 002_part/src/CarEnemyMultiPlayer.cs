using UnityEngine;

/// <summary>
/// The GetComponent&lt;AudioSource&gt; and GetComponent&lt;Rigidbody&gt; calls below depend on both
/// being present.
/// </summary>
[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(Rigidbody))]

[System.Serializable]
public class CarEnemyMultiPlayer : MonoBehaviour {

	private float fireRate = 3;
	private float nextFire = 0;
	public float maxCornerAccel = 10;
	public float maxBrakeAccel = 10; // how sharply the car can come to a full stop (measured in m/s/s)
	public float cogY; // the height of the center of gravity above the ground
	public int minRPM = 700; // the rpm at which the gear will shift down automatically
	public int maxRPM = 6000; // the rpm at which the gear will shift up automatically
	public int maxTorque = 400; // the maximum torque that will be needed at the wheels (units don't matter here)
	public int shiftDownRPM = 2500; // the rpm to shift down to (going into lower gears)
	public int shiftUpRPM = 5500; // the rpm to shift up to (going into higher gears)
	/// <summary>
	/// Index 0 is reverse; gear indexes this array directly, with forward gears from 1.
	/// </summary>
	public float[] gearRatios = new float[] { -2.66f, 2.66f, 1.78f, 1.3f, 1.0f }; // gear ratios
	public float finalDriveRatio = 3.4f; // the amount the torque is multiplied by before going to the wheels
	public float handlingTendency = 0.7f; // 0 - 1. Low value causes oversteer, max value stable. recommended to use mid-values for gameplay, 
	// and very high for realism.
	public Transform wheelFR;
	public Transform wheelFL;
	public Transform wheelBR;
	public Transform wheelBL;
	public float suspensionDistance = 0.3f;
	public int springs = 1000;
	public int dampers = 200;
	public float wheelRadius = 0.45f;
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
	private int gear = 1;
	private WheelDataMPEnemy[] wheels;
	private float wheelY;
	private float rev;
	private float slip;	
	public AudioClip carexplode;
	public AudioClip carburning;
	public GameObject carfire;
	public GameObject camera1;	
	public Renderer carbody;
	public Renderer carwheel01;
	public Renderer carwheel02;
	public Renderer carwheel03;
	public Renderer carwheel04;
	public ParticleEmitter accelerationfire;
	public AudioClip accelerationexplode;
	private bool flying;
	private int mycar;
	public Texture[] MyMaterial;
	private WheelHit hit;
	private WheelCollider c;
	private int receivedmycars;
	private string driverval = "0.0";
	private string mydata;
	private string[] parts;
	private float posx;
	private float posy;
	private float posz;
	private float rotx;
	private float roty;
	private float rotz;
	private float rotw;
	private Vector3 gotposition;
	private Quaternion gotrotation;
	private bool gotmessage;
	public GameObject waypoint;
	private Vector3 waypointPosition;
	public Vector3 RelativeWaypointPosition;
	public Vector3 gotvel;
	// Setup stuff in editor - the settings here will be close to universally applicable, but you can tweak if you need to.

	
	public virtual void Awake () {
	    // Slots are 0 front-left, 1 front-right, 2 back-left, 3 back-right. Only the fronts steer
	    // and take power, and all four are handbraked.
	    wheels=new WheelDataMPEnemy[4];
	    for(int a=0;a<4;a++)wheels[a]=new WheelDataMPEnemy();
		
		
		wheels[0].graphic=wheelFL;
		wheels[1].graphic=wheelFR;
		wheels[2].graphic=wheelBL;
		wheels[3].graphic=wheelBR;
		
		wheels[0].maxSteerAngle=40;
		wheels[1].maxSteerAngle=40;
		
		wheels[0].powered = true;
		wheels[1].powered = true;
		wheels[0].handbraked = true;
		wheels[1].handbraked = true;

		wheels[2].powered = false;
		wheels[3].powered = false;
		wheels[2].handbraked = true;
		wheels[3].handbraked = true;
		// create wheel colliders
		WheelDataMPEnemy[] g=wheels;
		// Each collider sits at its hub and keeps only suspension; zero friction stiffness leaves
		// all grip to HandlePhysics.
		for (int d=0,h=g.Length;d<h;d++){
			if (g[d].graphic==null) Debug.Log("You need to assign all four wheels for the car script!");
			if (!g[d].graphic.transform.IsChildOf(transform))Debug.Log("Wheels need to be children of the Object with the car script");
			g[d].originalRotation=g[d].graphic.localRotation;
			GameObject wheelObj= new GameObject("WheelCollider");
			wheelObj.transform.parent=transform;
			wheelObj.transform.position=g[d].graphic.position;
			WheelCollider c;
			g[d].coll = c = wheelObj.AddComponent(typeof(WheelCollider)) as WheelCollider;
			c.suspensionDistance = suspensionDistance;
			int i = springs;
			// JointSpring is a struct, so it is copied, changed and assigned back; setting
			// c.suspensionSpring.spring directly would not compile.
			JointSpring _spring = c.suspensionSpring;
			_spring.spring = i;
			c.suspensionSpring = _spring;
			int r = dampers;
			JointSpring _spring1 = c.suspensionSpring;
			_spring1.damper = r;
			c.suspensionSpring = _spring1;
			int t = 0;
			WheelFrictionCurve _forwardFriction = c.forwardFriction;
			_forwardFriction.stiffness = t;
			c.forwardFriction = _forwardFriction;
			int w = 0;
			WheelFrictionCurve _sidewaysFriction = c.sidewaysFriction;
			_sidewaysFriction.stiffness = w;
			c.sidewaysFriction = _sidewaysFriction;
			c.radius = wheelRadius;
			}
	    // Hub height of the front-left wheel; HandlePhysics applies its forces this far up from
	    // the pivot.
	    wheelY=wheels[0].graphic.localPosition.y;
	    
		float y1 = cogY;
		// centerOfMass is in local space, so cogY is measured from the object's pivot.
		Vector3 v3 = GetComponent<Rigidbody>().centerOfMass;
		v3.y = y1;
		GetComponent<Rigidbody>().centerOfMass = v3;
	    gear = 1;
	}




	public virtual void MoveTowards(Vector3 position){

		// Keeps the car's own x and y, so only the target's z differs from the car's position.
		RelativeWaypointPosition = transform.InverseTransformPoint (new Vector3(transform.position.x,transform.position.y,position.z));
	}


	public virtual void Start (){
	    waypointPosition = waypoint.transform.position;
	    float finalTime = Time.time;
	}
	
	
	public virtual void drivervalue (object driverval) {
		gotmessage = true;
		mydata = (string)driverval;
		
		// The message is "z,velocityZ"; fewer than two fields or a non-number throws here or just
		// below.
		parts		= mydata.Split(","[0]);
		
		// Same fixed x that FixedUpdate pins every step, so the car stays on this line.
		posx 		= 7.137651f;
		posz 		= float.Parse(parts[0]);	
		
		
		gotvel.z = float.Parse(parts[1]);
		
		
		// Height stays the car's current y; only z comes from the message.
		gotposition = new Vector3(posx, transform.position.y, posz);
		}




	/// <summary>
	/// The waypoint is flattened to the car's height before conversion to local space.
	/// </summary>
	public virtual void position1 (){
		waypointPosition = waypoint.transform.position;
		RelativeWaypointPosition = transform.InverseTransformPoint (new Vector3(waypointPosition.x,transform.position.y,waypointPosition.z));

	}
	
	
	
	public virtual void Update () {
		position1();
		

		}
	
	
	
	public virtual void FixedUpdate () {

		// Only z position and z velocity come from the network; x and y velocity stay with
		// physics.
		if (gotmessage == true){
			Vector3 velocity = GetComponent<Rigidbody>().velocity;
			velocity.z = gotvel.z;
			GetComponent<Rigidbody>().velocity = velocity;
			Vector3 position = transform.position;
			position.z = gotposition.z;
			transform.position = position;
		}

		// Pinned every step, even without a message, undoing sideways drift from the previous
		// step's forces.
		Vector3 lanePosition = transform.position;
		lanePosition.x = 7.137651f;
		transform.position = lanePosition;

		
		// onGround is the value UpdateWheels left on the previous step.
		if (onGround) HandlePhysics(); else CalcEngine();
		UpdateWheels();
    	
		// Example: motor 1 at 3000 of 6000 rpm gives pitch 0.5 + 0.2 + 0.4 = 1.1.
		GetComponent<AudioSource>().pitch = 0.5f + 0.2f * motor + 0.8f*engineRPM/maxRPM;
		GetComponent<AudioSource>().volume = 0.5f + 0.8f * motor + 0.2f*engineRPM/maxRPM;
	}

	
 
	public virtual void UpdateWheels (){ //function called later in fixed update, as it deals with graphics, this doesn't have any effect on handling
		// Grows 0.1 per m/s at full handbrake: 5 m/s gives 0.5, capped at 1 from 10 m/s.
		float handbrakeSkid=handbrake*GetComponent<Rigidbody>().velocity.magnitude*0.1f;
		handbrakeSkid=Mathf.Min(handbrakeSkid,1);
		float skidding=0;
		onGround=false;
		WheelDataMPEnemy[] i=wheels;
		for (int d=0,h=i.Length; d<h; d++){
			WheelDataMPEnemy w=i[d];
			// wheelRPM 600 is 10 rev/s, so 72 degrees per 0.02 s step; -rev sets the direction and
			// Repeat keeps 0 to 360.
			w.rotation=Mathf.Repeat(w.rotation+wheelRPM/60f*-rev*360f*Time.fixedDeltaTime,360); //Rotate the wheel graphics by get graphic RPM and the delta time 

			// Depending on how the wheel is handled - rotate it by its relevant handlebar angle, and rotate by wheel rotation:
			w.graphic.localRotation=Quaternion.Euler(w.rotation,w.maxSteerAngle*steer,0)*w.originalRotation;
			
			// work out the 'slip' for each of the wheels (where this value is greater, the wheel may screech and skid)
			if (w.coll.isGrounded){ //if we're touching the ground
				onGround=true;
				flying=false;
			} 
			else if (enabled) flying=true;
			
			// Cornering slip applies to every wheel, drive slip only to powered ones, handbrake
			// skid only to handbraked ones.
			slip = cornerSlip + (w.powered?driveSlip:0) +  (w.handbraked?handbrakeSkid:0);
			skidding+=slip;
			
			WheelHit hit;
			WheelCollider c;
			c=w.coll;
			if (c.GetGroundHit(out hit)){ // if we hit something:
				float finalPos=w.graphic.localPosition.y-(Vector3.Dot(w.graphic.position-hit.point,transform.up)-w.coll.radius); // get the distance between hub and contact point, this is our suspension distance:
				Vector3 hubPosition=w.graphic.localPosition;hubPosition.y=finalPos;w.graphic.localPosition=hubPosition; // and move the wheel hub to that point

			}
			
		}
		skidding/=wheels.Length; // make skidding the average of all four wheels


	}
	
	
	
	public virtual void AutomaticTransmission (){
		// Gear 0 is reverse and never shifts; forward gears run 1 to gearRatios.Length-1, so 1 to
		// 4 by default.
		if (gear>0){ // if we're not in reverse
			// Automatic shifting stuff:
			if (engineRPM>shiftUpRPM&&gear<gearRatios.Length-1) gear++; //shift up
			// Up and down thresholds differ, so a shift does not immediately undo itself.
			if (engineRPM<shiftDownRPM&&gear>1) gear--; //shift down
		}
	}
	
	
	// calculate engine RPM, wheel torque, and slip based on throttle and gear
	public virtual float CalcEngine () {
		// More than 0.1 combined brake cuts the throttle for this step.
		if(brake+handbrake>0.1f) motor=0;
		float torqueVal;
		if (onGround){ 
			// RPM is proportionate to wheel speed:
			engineRPM = wheelRPM*gearRatios[gear]*finalDriveRatio;
			if (engineRPM<minRPM){
				engineRPM=minRPM;
			}

			if (engineRPM<maxRPM){ // if we're over-revving we expect our torque to drop off
				// x runs from -1 at 0 rpm to 1 at maxRPM; the curve is 1.0 at half maxRPM and 0.5
				// at either end.
				float x = 2* (engineRPM / maxRPM) - 1;
				float powerCurve = 0.5f* (-x*x + 2); // dropoff isn't linear.
				float wheelsTorque = gearRatios[gear] * finalDriveRatio / wheelRadius; // torque is measured at the wheel:
				torqueVal= motor * maxTorque * powerCurve * wheelsTorque;
			}
			else torqueVal=0;
		}
		else{ // when the car is off the ground, the RPM is proportionate to throttle position
			// Airborne rpm climbs above 0.3 throttle and falls below it; at zero throttle it drops
			// 7500 rpm per second.
			engineRPM += (motor-0.3f)*25000*Time.deltaTime;
			engineRPM = Mathf.Clamp(engineRPM, minRPM, maxRPM);
			torqueVal=0;
		}
		return torqueVal;
	}
	
	
	public virtual void HandlePhysics () {
		bool on = true;
		// Runs only while the rigidbody is not kinematic; Detonate and the finish trigger make it
		// kinematic.
		if(GetComponent<Rigidbody>().isKinematic != on){
	    Vector3 localVelocity = GetComponent<Rigidbody>().velocity;
	    // Speed times 30, independent of wheelRadius: 10 m/s gives 300.
	    wheelRPM = localVelocity.magnitude * 60.0f * 0.5f;
	    // Yaw spin is cleared so heading changes only through transform.Rotate at the end.
	    GetComponent<Rigidbody>().angularVelocity=new Vector3(GetComponent<Rigidbody>().angularVelocity.x,0,GetComponent<Rigidbody>().angularVelocity.z);
	    // Taken opposite transform.forward and flattened next; rev, motor force and the steering
	    // target are all measured along it.
	    Vector3 TempVect=-transform.TransformDirection(Vector3.forward);
	    Vector3 TempVect2=Vector3.Normalize(new Vector3(TempVect.x,0,TempVect.z));
	    
	    Vector3 TempVect4=new Vector3(localVelocity.x,0,localVelocity.z);
	    
	    // Mathf.Sign(0) is 1, so a stationary car counts as moving ahead.
	    rev = Mathf.Sign(Vector3.Dot(TempVect4,TempVect2));
	    
	    // Enters reverse with brake above 0.1 when moving backwards or slower than about 0.71 m/s
	    // (squared speed 0.5).
	    if (rev < 0 || !(TempVect4.sqrMagnitude >= 0.5f))if(!(brake <= 0.1f)) gear = 0;
		
		// After the swap brake holds the throttle, so throttle above 0.1 while moving ahead or
		// slowly returns to gear 1.
		if (gear==0){
			float t=brake;
			brake=motor;
			motor=t;
		// if we're in reverse gear, swap brake and motor parameters
			if (rev > 0 || !(TempVect4.sqrMagnitude >= 0.5f))if(!(brake <= 0.1f)) gear = 1;
		}
		Vector3 motorAccel=(TempVect2*CalcEngine()); // acceleration force is the product of wheel torque and forward vector
		// Handbrake counts half: brake 0.8 with full handbrake gives 1.3, capped to 1.
		float brakeVal=brake+handbrake/2;
		if (brakeVal > 1)brakeVal = 1;
		// Full braking is mass × maxBrakeAccel against the travel direction; zero velocity
		// normalizes to zero, so there is no force at rest.
		Vector3 torqueBraking=-TempVect4.normalized  // acceleration from braking is opposed to churning direction
			*brakeVal*GetComponent<Rigidbody>().mass*maxBrakeAccel; // proportional to braking and mass.
		float vectorLength = TempVect4.magnitude;
   		// Target velocity is the current flat speed along the heading, turned steer × 30 degrees
   		// and flipped by rev.
   		TempVect2*=vectorLength;
		TempVect2 = Quaternion.AngleAxis(steer*30,Vector3.up)*TempVect2; // simulate forward vector rotated to the steering direction
		TempVect2*=rev;
	    // Below function is the acceleration vector required to maintain its path.
		float vectorDiff=(TempVect4 - TempVect2).magnitude;
		// Correction is limited to maxCornerAccel; a gap of 4 with limit 10 gives cornerSlip 0.4³
		// = 0.064, reaching 1 at the limit.
		float maxCornerAccelVal = maxCornerAccel;
		if(maxCornerAccelVal> vectorDiff )maxCornerAccelVal = vectorDiff;
		Vector3 centripetalVector=-((TempVect4-TempVect2).normalized) // acceleration vector should be along the vector between input direction and desired direction
			*maxCornerAccelVal*GetComponent<Rigidbody>().mass; // max centripetal acceleration caused by handling points toward the given slip target,
			// proportionate to max cornering acceleration and vehicle mass

		// use max corner acceleration and velocity difference to calculate slip point
		cornerSlip=Mathf.Pow(maxCornerAccelVal/maxCornerAccel,3);
		GetComponent<Rigidbody>().AddForceAtPosition(torqueBraking+motorAccel+centripetalVector, transform.position+transform.up*wheelY);
		// Important! apply forces at just above the wheel height(low down CoG). used to simulate back wheels receiving force from the centripetal/
		// dynamic friction
		// TRICKY!!!! REALLY HACKY!!!
		float tendencyCoeff=1+handbrake*4;
		if(rev<0)tendencyCoeff = 1;
		// 16 × tendencyCoeff at rest and 2 × tendencyCoeff at 7 m/s, so steering eases in faster
		// at low speed.
		float powerFactor=(15 / (2 * localVelocity.magnitude + 1) + 1) * tendencyCoeff;
		float handlingControl=(1-handlingTendency*cornerSlip);
		// Steering against the current turn keeps full control, so slip does not damp the
		// countersteer.
		if(rev*steer*steerVelo < 0) handlingControl = 1;

		// Example: a 0.02 s step with both factors 1 caps the turn at 0.04 rad per step.
		float steerMaxVariable=2*Time.fixedDeltaTime*tendencyCoeff*handlingControl;
		float vel=GetComponent<Rigidbody>().velocity.magnitude;
		// Above 1 m/s speed is compressed to its 0.3 power, 10 m/s giving about 2; below, raw
		// speed keeps the curve continuous at 1.
		float velMagnitude = (vel >= 1 ? Mathf.Pow(GetComponent<Rigidbody>().velocity.magnitude, 0.3f) : vel);
		float targetSteerVelo=rev*steer*velMagnitude*0.5f*Time.fixedDeltaTime*tendencyCoeff;
		if(GetComponent<Rigidbody>().velocity.magnitude < 0.1f)targetSteerVelo = 0;

		if(targetSteerVelo>steerVelo){ // steering smoothing
			steerVelo+=0.02f*Time.fixedDeltaTime*powerFactor;
			if(targetSteerVelo<steerVelo)steerVelo=targetSteerVelo; // essential to limit to specific values, so we don't get overspeeding
		}
		else{
			steerVelo-=0.02f*Time.fixedDeltaTime*powerFactor;
			if(targetSteerVelo>steerVelo)steerVelo=targetSteerVelo;
		}
		steerVelo = Mathf.Clamp(steerVelo, -steerMaxVariable, steerMaxVariable);

		// steerVelo is radians per physics step.
		transform.Rotate(Vector3.up*steerVelo*Mathf.Rad2Deg);
	}
	}



	public virtual void FlipCar () {
	    // The default up vector keeps the heading but clears roll and pitch; the lift clears the
	    // ground.
	    transform.rotation = Quaternion.LookRotation(transform.forward);
	    transform.position = transform.position + Vector3.up * 0.5f;
	    GetComponent<Rigidbody>().velocity = Vector3.zero;
	    GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
	}
	




public virtual void Detonate(string val){
	// A kinematic body stops HandlePhysics from running.
	GetComponent<Rigidbody>().isKinematic = true;
	GetComponent<AudioSource>().Stop();
	handbrake = 1;
	}




	public virtual void OnTriggerEnter (Collider other){
		if (other.gameObject.tag == "Finish") {
			GetComponent<AudioSource>().Stop();
			brake = 0;
			motor = 0;
			// Disabling the component stops further Update and FixedUpdate calls.
			this.enabled = false;
			GetComponent<Rigidbody>().isKinematic = true;
			handbrake = 1;
			}
	}




public virtual void MyCars (string val){
	float enginetorquemiata = 3000;
	float enginetorquemr2 = 3100;
	float enginetorqueminire = 3200;
	float enginetorqueportrait = 3300;
	float enginetorquesvj = 3400;
	float enginetorquesti = 3500;
	float enginetorquecop = 3600;
	float enginetorquegalant = 3700;
	float enginetorqueultima = 3800;
	float enginetorquentc002 = 3900;
	float enginetorqueluge = 4000;
	float enginetorquefactory = 6000;
	// Parsed as float then truncated, so "2.9" selects 2; the id indexes MyMaterial before any
	// branch, so it must be in range.
	receivedmycars = (int)float.Parse(val);
	int myvar = receivedmycars;

	carbody.material.mainTexture = MyMaterial[myvar];
	carwheel01.material.mainTexture = MyMaterial[myvar];
	carwheel02.material.mainTexture = MyMaterial[myvar];
	carwheel03.material.mainTexture = MyMaterial[myvar];
	carwheel04.material.mainTexture = MyMaterial[myvar];

	
WheelDataMPEnemy[] g=wheels;
for (int d=0,h=g.Length;d<h;d++)

if (myvar == 0){
	// Each id adds 100 torque and 200 to both rpm limits, with shift points 500 inside them.
	// wheelRadius only feeds the torque formula; colliders keep their Awake radius.
	GetComponent<Rigidbody>().mass = 3000;
	maxTorque = (int)enginetorquemiata;
	minRPM = 1000;
	maxRPM = 6000;
	shiftDownRPM = 1500;
	shiftUpRPM = 5500;
	wheelRadius = 0.45f;
	}

else if (myvar == 1){
	GetComponent<Rigidbody>().mass = 3000;
	maxTorque = (int)enginetorquemr2;
	minRPM = 1200;
	maxRPM = 6200;
	shiftDownRPM = 1700;
	shiftUpRPM = 5700;
	wheelRadius = 0.45f;
	}

else if (myvar == 2){
	GetComponent<Rigidbody>().mass = 3000;
	maxTorque = (int)enginetorqueminire;
	minRPM = 1400;
	maxRPM = 6400;
	shiftDownRPM = 1900;
	shiftUpRPM = 5900;
	wheelRadius = 0.45f;
	}

else if (myvar == 3){
	GetComponent<Rigidbody>().mass = 3000;
	maxTorque = (int)enginetorqueportrait;
	minRPM = 1600;
	maxRPM = 6600;
	shiftDownRPM = 2100;
	shiftUpRPM = 6100;
	wheelRadius = 0.45f;
	}

else if (myvar == 4){
	GetComponent<Rigidbody>().mass = 3000;
	maxTorque = (int)enginetorquesvj;
	minRPM = 1800;
	maxRPM = 6800;
	shiftDownRPM = 2300;
	shiftUpRPM = 6300;
	wheelRadius = 0.45f;
	}

else if (myvar == 5){
	GetComponent<Rigidbody>().mass = 3000;
	maxTorque = (int)enginetorquesti;
	minRPM = 2000;
	maxRPM = 7000;
	shiftDownRPM = 2500;
	shiftUpRPM = 6500;
	wheelRadius = 0.45f;
	}

else if (myvar == 6){
	GetComponent<Rigidbody>().mass = 3000;
	maxTorque = (int)enginetorquecop;
	minRPM = 2200;
	maxRPM = 7200;
	shiftDownRPM = 2700;
	shiftUpRPM = 6700;
	wheelRadius = 0.45f;
	}

else if (myvar == 7){
	GetComponent<Rigidbody>().mass = 3000;
	maxTorque = (int)enginetorquegalant;
	minRPM = 2400;
	maxRPM = 7400;
	shiftDownRPM = 2900;
	shiftUpRPM = 6900;
	wheelRadius = 0.45f;
	}

else if (myvar == 8){
	GetComponent<Rigidbody>().mass = 3000;
	maxTorque = (int)enginetorqueultima;
	minRPM = 2600;
	maxRPM = 7600;
	shiftDownRPM = 3100;
	shiftUpRPM = 7100;
	wheelRadius = 0.45f;
	}

else if (myvar == 9){
	GetComponent<Rigidbody>().mass = 3000;
	maxTorque = (int)enginetorquentc002;
	minRPM = 2800;
	maxRPM = 7800;
	shiftDownRPM = 3300;
	shiftUpRPM = 7300;
	wheelRadius = 0.45f;
	}

else if (myvar == 10){
	GetComponent<Rigidbody>().mass = 3000;
	maxTorque = (int)enginetorqueluge;
	minRPM = 3000;
	maxRPM = 8000;
	shiftDownRPM = 3500;
	shiftUpRPM = 7500;
	wheelRadius = 0.45f;
	}

else{
	// Unlisted ids reuse id 0's rpm limits with 6000 torque.
	GetComponent<Rigidbody>().mass = 3000;
	maxTorque = (int)enginetorquefactory;
	minRPM = 1000;
	maxRPM = 6000;
	shiftDownRPM = 1500;
	shiftUpRPM = 5500;
	wheelRadius = 0.45f;
	}

}



public virtual void SetEnableUserInput(object enableInput) {
	// Accepts a bool, a number or a "True"/"False" string; other strings throw.
	queryUserInput = System.Convert.ToBoolean(enableInput);
}






public virtual void Main () {}
}

/*
 * Drives a computer-controlled car along a chain of waypoint transforms. A Rigidbody carries
 * hand-computed engine, brake and cornering forces, while the WheelColliders supply only
 * suspension and ground contact. Each physics step, MoveTowards chooses steer, motor and brake
 * from waypoint look-ahead or the nearest obstacle. HandlePhysics, which runs only if a wheel
 * touched ground in the previous step, turns those values into forces and yaw. UpdateWheels then
 * spins and seats the wheel meshes and refreshes onGround. Start must run first to fill the
 * waypoint list and build the wheel records and colliders; timers put the car upright when it
 * stays tilted or airborne.
 */
using WheelData2 = WheelData;
[System.Serializable]
[UnityEngine.RequireComponent(typeof(UnityEngine.AudioSource))]
[UnityEngine.RequireComponent(typeof(UnityEngine.Rigidbody))]
public class AICar_Script : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Every Transform under this object, apart from the container itself, becomes a waypoint in
    /// hierarchy order. This must be assigned before Start runs.
    /// </summary>
    public UnityEngine.GameObject waypointContainer;
    private UnityEngine.Transform[] waypoints;
    /// <summary>
    /// Index into waypoints; MoveTowards wraps it back to 0 after the last entry.
    /// </summary>
    private int currentWaypoint;
    private bool hitsomething;
    /// <summary>
    /// Seconds the car has spent rolled past 80 degrees; once it exceeds resetTime (3 s),
    /// Check_If_Car_Is_Flipped calls FlipCar.
    /// </summary>
    private float resetTimer;
    private float resetTime = 3f;
    private float resetTimer2;
    private float resetTime2 = 2f;
    /// <summary>
    /// Seconds the car has spent with no wheel grounded; after resetTime3 (6 s), MoveTowards calls
    /// FlipCar.
    /// </summary>
    private float resetTimer3;
    private float resetTime3 = 6f;
    private float resetTimer4;
    private float resetTime4 = 3f;
    private float resetTimer5;
    private float resetTime5 = 2f;
    public int checkpoints;
    public UnityEngine.AudioClip carskid;
    public UnityEngine.AudioClip crashsmall;
    public UnityEngine.AudioClip crashbig;
    private float countup;
    private float countdown;
    private bool playedskid;
    private UnityEngine.GameObject respawn;
    private float fireRate = 0.3f;
    private float nextFire;
    public int rounds = 3;
    public float maxCornerAccel = 10f;
    public float maxBrakeAccel = 10f;
    public float cogY;
    public int minRPM = 700;
    public int maxRPM = 6000;
    private int maxTorque;
    public int shiftDownRPM = 2500;
    public int shiftUpRPM = 5500;
    /// <summary>
    /// Index 0 is the reverse ratio and 1 onward are forward ratios. AutomaticTransmission moves
    /// only between 1 and Length-1, and HandlePhysics enters and leaves gear 0.
    /// </summary>
    public float[] gearRatios = new float[] {-2.66f, 2.66f, 1.78f, 1.3f, 1f};
    public float finalDriveRatio = 3.4f;
    /// <summary>
    /// Scales how much cornering slip slows steering: handlingFactor = 1 - 0.7 * cornerSlip.
    /// </summary>
    public float handlingTendency = 0.7f;
    public UnityEngine.Transform wheelFR;
    public UnityEngine.Transform wheelFL;
    public UnityEngine.Transform wheelBR;
    public UnityEngine.Transform wheelBL;
    public float suspensionDistance = 0.3f;
    public int springs = 1000;
    public int dampers = 200;
    public float wheelRadius = 0.45f;
    public UnityEngine.Transform groundDustEffect;
    private bool queryUserInput = true;
    private float engineRPM;
    /// <summary>
    /// Yaw applied per physics step, in radians. It is eased toward a target and clamped in
    /// HandlePhysics, then converted to degrees for Rotate.
    /// </summary>
    private float steerVelo;
    private float brake;
    private float handbrake;
    private float steer;
    /// <summary>
    /// Throttle from 0 to 1, set by MoveTowards. CalcEngine zeroes it when brakes are applied, and
    /// HandlePhysics swaps it with brake while in reverse gear.
    /// </summary>
    public float motor;
    private float skidTime;
    private bool onGround;
    /// <summary>
    /// Ranges 0 to 1 as the cube of the used fraction of maxCornerAccel; it feeds both steering
    /// limits and dust emission.
    /// </summary>
    private float cornerSlip;
    private float driveSlip;
    private float wheelRPM;
    private int gear = 1;
    /// <summary>
    /// Order is front-left, front-right, back-left, back-right. The front pair steers and the rear
    /// pair is driven and handbraked.
    /// </summary>
    private WheelData2[] wheels;
    /// <summary>
    /// Local height of the front-left wheel mesh, used as the height at which HandlePhysics applies
    /// its combined force.
    /// </summary>
    private float wheelY;
    /// <summary>
    /// +1 when flat velocity points along driveDirection and -1 when it points against it;
    /// Mathf.Sign returns 1 for zero.
    /// </summary>
    private float rev;
    private int count;
    private UnityEngine.Vector3 RelativeWaypointPosition2;
    /// <summary>
    /// steer2 to steer4 are steering values for the next one to three waypoints. Near the end of
    /// the list they keep their last computed values.
    /// </summary>
    private float steer2;
    private UnityEngine.Vector3 RelativeWaypointPosition3;
    private float steer3;
    private UnityEngine.Vector3 RelativeWaypointPosition4;
    private float steer4;
    public UnityEngine.LayerMask LayersChecked;
    public float _detectionRadius = 10f;
    private UnityEngine.Collider[] obstecles;
    private bool _drawGizmos = true;
    private bool detectedobstecle;
    public UnityEngine.Transform ObstecleDetectionArea;
    private UnityEngine.Vector3 relativePos;
    private UnityEngine.Quaternion target;
    private float targety;
    private float steerto;
    private UnityEngine.GameObject[] walls;
    private bool flipped;
    /// <summary>
    /// Expects a boxed bool, which is unboxed through the Boo runtime.
    /// </summary>
    public virtual void SetEnableUserInput(object enableInput) => queryUserInput = Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(enableInput);
    public virtual void Start() {
        GetWaypoints();
        // A random torque between 1000 and 1500, truncated to an int, so each car pulls a little
        // differently.
        maxTorque = (int)UnityEngine.Random.Range(1000f, 1500f);
        wheels = new WheelData2[4];
        for (int index = 0; index < 4; index++) wheels[index] = new WheelData2();
        wheels[0].graphic = wheelFL;
        wheels[1].graphic = wheelFR;
        wheels[2].graphic = wheelBL;
        wheels[3].graphic = wheelBR;
        wheels[0].maxSteerAngle = 40f;
        wheels[1].maxSteerAngle = 40f;
        wheels[2].powered = true;
        wheels[3].powered = true;
        wheels[2].handbraked = true;
        wheels[3].handbraked = true;
        // Creates one WheelCollider child per wheel at the mesh position and copies the suspension
        // settings onto it.
        for (int index = 0; index < wheels.Length; index++) {
            if (wheels[index].graphic == null) UnityEngine.Debug.Log("You need to assign all four wheels for the car script!");
            if (!wheels[index].graphic.transform.IsChildOf(this.transform)) UnityEngine.Debug.Log("Wheels need to be children of the Object with the car script");
            wheels[index].originalRotation = wheels[index].graphic.localRotation;
            UnityEngine.GameObject colliderObject = new UnityEngine.GameObject("WheelCollider");
            colliderObject.transform.parent = this.transform;
            colliderObject.transform.position = wheels[index].graphic.position;
            wheels[index].coll = (UnityEngine.WheelCollider)colliderObject.AddComponent(typeof(UnityEngine.WheelCollider));
            wheels[index].coll.suspensionDistance = suspensionDistance;
            // JointSpring is a struct, so it has to be read, changed and written back; this is
            // done once for the spring and once for the damper.
            UnityEngine.JointSpring spring = wheels[index].coll.suspensionSpring;
            spring.spring = springs;
            wheels[index].coll.suspensionSpring = spring;
            spring = wheels[index].coll.suspensionSpring;
            spring.damper = dampers;
            wheels[index].coll.suspensionSpring = spring;
            // Both friction stiffnesses are set to zero so the colliders give no grip; all
            // traction comes from the forces in HandlePhysics.
            UnityEngine.WheelFrictionCurve friction = wheels[index].coll.forwardFriction;
            friction.stiffness = 0;
            wheels[index].coll.forwardFriction = friction;
            friction = wheels[index].coll.sidewaysFriction;
            friction.stiffness = 0;
            wheels[index].coll.sidewaysFriction = friction;
            wheels[index].coll.radius = wheelRadius;
        }
        wheelY = wheels[0].graphic.localPosition.y;
        // The centre of mass keeps its x and z, and only its local height is replaced with cogY.
        UnityEngine.Vector3 centerOfMass = this.GetComponent<UnityEngine.Rigidbody>().centerOfMass;
        centerOfMass.y = cogY;
        this.GetComponent<UnityEngine.Rigidbody>().centerOfMass = centerOfMass;
        gear = 1;
    }
    public virtual System.Collections.IEnumerator HandbrakeMe() {
        // Applies full handbrake for one second of game time, then releases it.
        handbrake = 1f;
        yield return new UnityEngine.WaitForSeconds(1);
        handbrake = 0;
    }
    public virtual void Check_If_Car_Is_Flipped() {
        // localEulerAngles.z lies in 0 to 360, so the range 80 to 280 means rolled more than 80
        // degrees either way: z = 90 counts, while z = 350 (a 10-degree lean) does not.
        float tilt = this.transform.localEulerAngles.z;
        if (tilt > 80 && tilt < 280) {
            resetTimer += UnityEngine.Time.deltaTime;
        } else {
            resetTimer = 0;
        }
        if (resetTimer > resetTime) {
            resetTimer = 0;
            FlipCar();
        }
    }
    public virtual void FlipCar() {
        // LookRotation with the default world up keeps the current facing but clears the roll. The
        // car is then lifted 0.5 and all motion is stopped.
        this.transform.rotation = UnityEngine.Quaternion.LookRotation(this.transform.forward);
        this.transform.position = this.transform.position + UnityEngine.Vector3.up * 0.5f;
        this.GetComponent<UnityEngine.Rigidbody>().velocity = UnityEngine.Vector3.zero;
        this.GetComponent<UnityEngine.Rigidbody>().angularVelocity = UnityEngine.Vector3.zero;
    }
    public virtual void UpdateWheels() {
        // Scales with speed and is capped at 1; full handbrake at 8 m/s gives 0.8.
        float handbrakeSlip = handbrake * this.GetComponent<UnityEngine.Rigidbody>().velocity.magnitude * 0.1f;
        if (handbrakeSlip > 1) handbrakeSlip = 1;
        float totalSlip = 0;
        onGround = false;
        for (int index = 0; index < wheels.Length; index++) {
            // Spin in degrees per step is rpm / 60 * 360 * dt, with its sign set by -rev; 300 rpm
            // over 0.02 s gives 36 degrees.
            wheels[index].rotation = wheels[index].rotation + wheelRPM / 60f * -rev * 360f * UnityEngine.Time.fixedDeltaTime;
            wheels[index].rotation = UnityEngine.Mathf.Repeat(wheels[index].rotation, 360f);
            // The wheel spins about x and yaws by maxSteerAngle * steer, and both are applied on
            // top of the rest rotation saved in Start.
            wheels[index].graphic.localRotation = UnityEngine.Quaternion.Euler(wheels[index].rotation, wheels[index].maxSteerAngle * steer, 0f) * wheels[index].originalRotation;
            if (wheels[index].coll.isGrounded) onGround = true;
            float slip = cornerSlip + (wheels[index].powered ? driveSlip : 0) + (wheels[index].handbraked ? handbrakeSlip : 0);
            totalSlip += slip;
            UnityEngine.WheelHit hit;
            if (wheels[index].coll.GetGroundHit(out hit)) {
                UnityEngine.Vector3 graphicPosition = wheels[index].graphic.localPosition;
                // Moves the mesh along local y so its centre sits one collider radius above the
                // contact point, measured along the car's up axis.
                graphicPosition.y = graphicPosition.y - (UnityEngine.Vector3.Dot(wheels[index].graphic.position - hit.point, this.transform.up) - wheels[index].coll.radius);
                wheels[index].graphic.localPosition = graphicPosition;
                // Dust appears only when slip is above 0.5 on colliders tagged "Dusty"; slip 0.9
                // gives an emission of 1.2.
                if (slip > 0.5f && hit.collider.tag == "Dusty") {
                    groundDustEffect.position = hit.point;
                    groundDustEffect.GetComponent<UnityEngine.ParticleEmitter>().worldVelocity = this.GetComponent<UnityEngine.Rigidbody>().velocity * 0.5f;
                    groundDustEffect.GetComponent<UnityEngine.ParticleEmitter>().minEmission = (slip - 0.5f) * 3;
                    groundDustEffect.GetComponent<UnityEngine.ParticleEmitter>().maxEmission = (slip - 0.5f) * 3;
                    groundDustEffect.GetComponent<UnityEngine.ParticleEmitter>().Emit();
                }
            }
        }
        totalSlip /= wheels.Length;
    }
    public virtual void AutomaticTransmission() {
        // Shifts only in forward gears and by at most one gear per call; reverse is handled in
        // HandlePhysics.
        if (gear > 0) {
            if (engineRPM > shiftUpRPM && gear < gearRatios.Length - 1) gear++;
            if (engineRPM < shiftDownRPM && gear > 1) gear--;
        }
    }
    public virtual float CalcEngine() {
        // A combined brake above 0.1 cancels throttle before torque is computed.
        if (brake + handbrake > 0.1f) motor = 0;
        float torque;
        if (!onGround) {
            // In the air, the engine revs freely: full throttle over 0.02 s adds (1 - 0.3) * 25000
            // * 0.02 = 350 rpm, and zero throttle lets it fall.
            engineRPM += (motor - 0.3f) * 25000f * UnityEngine.Time.deltaTime;
            engineRPM = UnityEngine.Mathf.Clamp(engineRPM, (float)minRPM, (float)maxRPM);
            torque = 0;
        } else {
            AutomaticTransmission();
            // On the ground, rpm is locked to wheel speed, so 300 wheel rpm in first gear gives
            // 300 * 2.66 * 3.4 ≈ 2713.
            engineRPM = wheelRPM * gearRatios[gear] * finalDriveRatio;
            if (engineRPM < minRPM) engineRPM = minRPM;
            if (engineRPM < maxRPM) {
                // Maps 0..maxRPM to -1..1. The curve 0.5 * (2 - n²) peaks at 1 at half of maxRPM
                // and drops to 0.5 at both ends; at 3000 of 6000 rpm, n = 0 and the curve is 1.
                float normalizedRPM = 2 * (engineRPM / maxRPM) - 1;
                float torqueCurve = 0.5f * (-normalizedRPM * normalizedRPM + 2);
                // The negative reverse ratio makes torque negative, so reverse pushes opposite to
                // the forward gears.
                float gearFactor = gearRatios[gear] * finalDriveRatio / wheelRadius;
                torque = motor * maxTorque * torqueCurve * gearFactor;
            } else torque = 0;
        }
        return torque;
    }
    public virtual void HandlePhysics() {
        UnityEngine.Vector3 velocity = this.GetComponent<UnityEngine.Rigidbody>().velocity;
        // Derived from body speed rather than the colliders: 10 m/s gives 300.
        wheelRPM = velocity.magnitude * 60f * 0.5f;
        // Clearing yaw spin leaves the steerVelo rotation at the end of this method as the only
        // source of turning.
        this.GetComponent<UnityEngine.Rigidbody>().angularVelocity = new UnityEngine.Vector3(this.GetComponent<UnityEngine.Rigidbody>().angularVelocity.x, 0, this.GetComponent<UnityEngine.Rigidbody>().angularVelocity.z);
        UnityEngine.Vector3 backward = -this.transform.TransformDirection(UnityEngine.Vector3.forward);
        UnityEngine.Vector3 driveDirection = UnityEngine.Vector3.Normalize(new UnityEngine.Vector3(backward.x, 0f, backward.z));
        UnityEngine.Vector3 flatVelocity = new UnityEngine.Vector3(velocity.x, 0f, velocity.z);
        rev = UnityEngine.Mathf.Sign(UnityEngine.Vector3.Dot(flatVelocity, driveDirection));
        // Braking while nearly stopped or moving against driveDirection selects reverse gear 0.
        if (rev < 0 || flatVelocity.sqrMagnitude < 0.5f) if (brake > 0.1f) gear = 0;
        if (gear == 0) {
            // In reverse, brake and motor swap so the brake input drives. After the swap, brake
            // holds the original throttle, and a throttle above 0.1 while moving along
            // driveDirection or nearly stopped returns the car to gear 1.
            float swap = brake;
            brake = motor;
            motor = swap;
            if (rev > 0 || flatVelocity.sqrMagnitude < 0.5f) if (brake > 0.1f) gear = 1;
        }
        UnityEngine.Vector3 engineForce = driveDirection * CalcEngine();
        // The handbrake counts half as much as the brake, and the total is capped at 1.
        float brakeAmount = brake + handbrake * 0.5f;
        if (brakeAmount > 1f) brakeAmount = 1f;
        // The force opposes flat velocity, with mass scaling so that the deceleration is at most
        // maxBrakeAccel.
        UnityEngine.Vector3 brakeForce = -flatVelocity.normalized * brakeAmount * this.GetComponent<UnityEngine.Rigidbody>().mass * maxBrakeAccel;
        // Builds the velocity the car would have if it moved without slip: current speed along the
        // drive direction, turned up to 30 degrees by steer and signed by rev.
        driveDirection *= flatVelocity.magnitude;
        driveDirection = UnityEngine.Quaternion.AngleAxis(steer * 30f, UnityEngine.Vector3.up) * driveDirection;
        driveDirection *= rev;
        float sideSlipSpeed = (flatVelocity - driveDirection).magnitude;
        float cornerAccel = maxCornerAccel;
        // Corner acceleration is capped by the side-slip speed so the correction cannot overshoot
        // the ideal velocity.
        if (cornerAccel > sideSlipSpeed) cornerAccel = sideSlipSpeed;
        UnityEngine.Vector3 cornerForce = -(flatVelocity - driveDirection).normalized * cornerAccel * this.GetComponent<UnityEngine.Rigidbody>().mass;
        // The cube keeps small slip small: using half of maxCornerAccel gives 0.125.
        cornerSlip = UnityEngine.Mathf.Pow(cornerAccel / maxCornerAccel, 3f);
        // Brake, engine and corner forces are summed and applied at wheel height along the car's
        // up axis.
        this.GetComponent<UnityEngine.Rigidbody>().AddForceAtPosition(brakeForce + engineForce + cornerForce, this.transform.position + this.transform.up * wheelY);
        // The handbrake multiplies steering response by up to 5, but not while moving in reverse.
        float handbrakeFactor = 1 + handbrake * 4;
        if (rev < 0) handbrakeFactor = 1;
        // Steering eases faster at low speed: 16 at rest and 2 at 7 m/s.
        float steerSpeed = (15 / (2 * velocity.magnitude + 1) + 1) * handbrakeFactor;
        float handlingFactor = 1 - handlingTendency * cornerSlip;
        // When the sign of rev * steer * steerVelo is negative (counter-steering), slip does not
        // limit the turn rate.
        if (rev * steer * steerVelo < 0) handlingFactor = 1;
        float maxSteerVelo = 2 * UnityEngine.Time.fixedDeltaTime * handbrakeFactor * handlingFactor;
        float speed = velocity.magnitude;
        // Above 1 m/s the factor is speed^0.3; below that it is linear, so the factor reaches zero
        // smoothly at rest.
        float speedFactor = speed >= 1f ? UnityEngine.Mathf.Pow(velocity.magnitude, 0.3f) : speed;
        float targetSteerVelo = rev * steer * speedFactor * 0.5f * UnityEngine.Time.fixedDeltaTime * handbrakeFactor;
        if (velocity.magnitude < 0.1f) targetSteerVelo = 0;
        // steerVelo moves toward the target by 0.02 * dt * steerSpeed and stops at the target
        // instead of passing it.
        if (targetSteerVelo > steerVelo) {
            steerVelo += 0.02f * UnityEngine.Time.fixedDeltaTime * steerSpeed;
            if (targetSteerVelo < steerVelo) steerVelo = targetSteerVelo;
        } else {
            steerVelo -= 0.02f * UnityEngine.Time.fixedDeltaTime * steerSpeed;
            if (targetSteerVelo > steerVelo) steerVelo = targetSteerVelo;
        }
        steerVelo = UnityEngine.Mathf.Clamp(steerVelo, -maxSteerVelo, maxSteerVelo);
        // 57.2958 converts the radian yaw into degrees for Rotate.
        this.transform.Rotate(UnityEngine.Vector3.up * steerVelo * 57.295788f);
    }
    public virtual void FixedUpdate() {
        MoveTowards();
        // onGround comes from the previous UpdateWheels call. While airborne, only the engine rpm
        // is updated, so no forces are applied.
        if (onGround) HandlePhysics(); else CalcEngine();
        UpdateWheels();
        // Pitch and volume rise with throttle and with rpm as a fraction of maxRPM; at full
        // throttle and maxRPM the pitch is 1.5.
        this.GetComponent<UnityEngine.AudioSource>().pitch = 0.5f + 0.2f * motor + 0.8f * engineRPM / maxRPM;
        this.GetComponent<UnityEngine.AudioSource>().volume = 0.5f + 0.8f * motor + 0.2f * engineRPM / maxRPM;
    }
    public virtual void Detonate() {
        // Turns the car to face backwards and lifts it 5 units without touching its velocity.
        this.transform.rotation = UnityEngine.Quaternion.LookRotation(-this.transform.forward);
        float raisedY = this.transform.position.y + 5f;
        UnityEngine.Vector3 position = this.transform.position;
        position.y = raisedY;
        this.transform.position = position;
    }
    public virtual System.Collections.IEnumerator EndRace() {
        this.GetComponent<UnityEngine.Rigidbody>().velocity = new UnityEngine.Vector3(0f, 0f, 0f);
        brake = 0;
        motor = 0;
        handbrake = 0;
        // Disabling the script stops FixedUpdate, but the coroutine keeps running, so the car is
        // destroyed 5 seconds later.
        this.enabled = false;
        // Deactivates the generated wheel collider objects.
        foreach (WheelData2 wheel in wheels) wheel.coll.gameObject.SetActive(false);
        yield return new UnityEngine.WaitForSeconds(5);
        UnityEngine.Object.Destroy(this.gameObject);
    }
    public virtual void GetWaypoints() {
        UnityEngine.Transform[] children = waypointContainer.GetComponentsInChildren<UnityEngine.Transform>();
        // The same list is fetched twice; the loop then copies every non-container transform into
        // waypoints from index 0 onward.
        waypoints = waypointContainer.GetComponentsInChildren<UnityEngine.Transform>();
        int waypointCount = 0;
        foreach (UnityEngine.Transform child in children) if (child != waypointContainer.transform) {
            waypoints[waypointCount] = child;
            waypointCount++;
        }
    }
    public virtual void MoveTowards() {
        // Collects every collider on the LayersChecked layers within _detectionRadius of the
        // detection point.
        UnityEngine.Collider[] found = UnityEngine.Physics.OverlapSphere(ObstecleDetectionArea.position, _detectionRadius, (int)LayersChecked);
        obstecles = found;
        UnityEngine.Collider closestObstacle = null;
        float closestDistance = float.PositiveInfinity;
        foreach (UnityEngine.Collider obstacle in obstecles) {
            UnityEngine.Vector3 offset = obstacle.transform.position - ObstecleDetectionArea.position;
            // Squared distance is enough for finding the nearest obstacle and avoids a square
            // root.
            float distance = offset.sqrMagnitude;
            if (distance < closestDistance) {
                closestObstacle = obstacle;
                closestDistance = distance;
            }
        }
        if (closestObstacle != null) detectedobstecle = true; else detectedobstecle = false;
        // The waypoint is flattened to the car's height and put into local space, so x is its
        // sideways offset. A waypoint 5 right and 5 ahead gives x / magnitude ≈ 0.707 and steer ≈
        // -0.707.
        UnityEngine.Vector3 relativeWaypointPosition = this.transform.InverseTransformPoint(new UnityEngine.Vector3(waypoints[currentWaypoint].position.x, this.transform.position.y, waypoints[currentWaypoint].position.z));
        // Look-ahead values are computed for up to three further waypoints, each only when that
        // index exists.
        if (currentWaypoint < waypoints.Length - 1) {
            RelativeWaypointPosition2 = this.transform.InverseTransformPoint(new UnityEngine.Vector3(waypoints[currentWaypoint + 1].position.x, this.transform.position.y, waypoints[currentWaypoint + 1].position.z));
            steer2 = -(RelativeWaypointPosition2.x / RelativeWaypointPosition2.magnitude);
            if (currentWaypoint < waypoints.Length - 2) {
                RelativeWaypointPosition3 = this.transform.InverseTransformPoint(new UnityEngine.Vector3(waypoints[currentWaypoint + 2].position.x, this.transform.position.y, waypoints[currentWaypoint + 2].position.z));
                steer3 = -(RelativeWaypointPosition3.x / RelativeWaypointPosition3.magnitude);
            }
            if (currentWaypoint < waypoints.Length - 3) {
                RelativeWaypointPosition4 = this.transform.InverseTransformPoint(new UnityEngine.Vector3(waypoints[currentWaypoint + 3].position.x, this.transform.position.y, waypoints[currentWaypoint + 3].position.z));
                steer4 = -(RelativeWaypointPosition4.x / RelativeWaypointPosition4.magnitude);
            }
        }
        if (!detectedobstecle) {
            steer = -(relativeWaypointPosition.x / relativeWaypointPosition.magnitude);
            // Tiers are checked from the furthest waypoint inward, and each one also needs motor
            // above its own cap. A car slowed to 0.5 by the first tier skips it on the next step
            // and can fall through to full throttle.
            if (UnityEngine.Mathf.Abs(steer4) > 0.7f && motor > 0.5f) {
                motor = 0.5f;
                brake = 0.5f;
            } else if (UnityEngine.Mathf.Abs(steer3) > 0.5f && motor > 0.4f) {
                motor = 0.4f;
                brake = 0.6f;
            } else if (UnityEngine.Mathf.Abs(steer2) > 0.3f && motor > 0.3f) {
                motor = 0.3f;
                brake = 0.7f;
            } else if (UnityEngine.Mathf.Abs(steer) > 0.1f && motor > 0.2f) {
                motor = 0.2f;
                brake = 0.8f;
            } else {
                motor = 1f;
                brake = 0;
            }
            // Turns the car toward LookRotation of the flattened vector from the waypoint to the
            // car, at a rate of 2 * deltaTime.
            relativePos = this.transform.position - waypoints[currentWaypoint].position;
            relativePos.y = 0;
            target = UnityEngine.Quaternion.LookRotation(relativePos);
            this.transform.rotation = UnityEngine.Quaternion.Slerp(this.transform.rotation, target, UnityEngine.Time.deltaTime * 2f);
        } else if (detectedobstecle) {
            UnityEngine.Vector3 relativeObstaclePosition = this.transform.InverseTransformPoint(closestObstacle.transform.position);
            // Uses x / magnitude without the minus sign, and adds 1 - steer degrees to the yaw: an
            // obstacle dead ahead gives +1 degree, and one fully to the right gives 0.
            steer = relativeObstaclePosition.x / relativeObstaclePosition.magnitude;
            steerto = 1 - steer;
            targety = this.transform.eulerAngles.y + steerto;
            target = UnityEngine.Quaternion.Euler(0f, targety, 0f);
            this.transform.rotation = UnityEngine.Quaternion.Slerp(this.transform.rotation, target, UnityEngine.Time.deltaTime * 2f);
            // Keeps full throttle with no brake while steering around an obstacle.
            motor = 1f;
            brake = 0;
        }
        // Coming within 10 units of the current waypoint advances to the next one, wrapping to 0
        // after the last.
        if (relativeWaypointPosition.magnitude < 10) {
            currentWaypoint++;
            if (currentWaypoint >= waypoints.Length) currentWaypoint = 0;
        }
        // Counts time with no grounded wheel and resets the count on landing.
        if (!onGround) resetTimer3 += UnityEngine.Time.deltaTime; else resetTimer3 = 0;
        if (resetTimer3 > resetTime3) {
            resetTimer3 = 0;
            FlipCar();
        }
        Check_If_Car_Is_Flipped();
    }
    /// <summary>
    /// Returns the car's current world position.
    /// </summary>
    public virtual UnityEngine.Vector3 Target() => this.transform.position;
}

/*
 * Keeps a car upright and resets it after it overturns. Each Update checks the roll angle and
 * calls Flip once the car has stayed rolled long enough. Outside four named sprint and drag
 * scenes, it also caps spin while all four wheels are airborne. When a side or an axle leaves the
 * ground it eases roll or pitch back, and it then sets yaw directly from the AI steer input. Flip
 * places the car five waypoints back, or lifts it where it is, and clears its motion and throttle.
 */
using UnityEngine;

public class FlipCar : MonoBehaviour
{
    private IRDSNavigateTWaypoints NVwp;
    private IRDSCarControllerAI carAI;
    private Transform myTransform;
    /// <summary>
    /// Seconds the car has spent with roll between 80 and 280 degrees; it drops to zero as soon as
    /// the roll leaves that range.
    /// </summary>
    private float resetTimer;

    public float resetTime = 3;
    public Wheel[] myWheels;

    public bool respawnAtWP = true;

    public float spawnHeight = 2f;
    /// <summary>
    /// True only in the four sprint and drag scenes named in Start, where the airborne
    /// angular-velocity caps are skipped.
    /// </summary>
    private bool FreeDragSprint = false;
    private float mySteer;

    public Drivetrain myDriveTrain2;
    /// <summary>
    /// Yaw in degrees that Update advances from steer input and writes to the transform every
    /// frame.
    /// </summary>
    private float requiredAngle;

    void Start()
    {
        NVwp = GetComponent<IRDSNavigateTWaypoints>();
        myTransform = transform;
        carAI = GetComponent<IRDSCarControllerAI>();

        if (Application.loadedLevelName == "SceneSprint01" || Application.loadedLevelName == "SceneSprint02" || Application.loadedLevelName == "SceneDrag01" || Application.loadedLevelName == "SceneDrag02")
        {
            FreeDragSprint = true;
        }
        myDriveTrain2 = GetComponent<Drivetrain>();

        // Seeding from the starting yaw keeps the first Update from snapping the car to zero.
        requiredAngle = transform.eulerAngles.y;
    }

    void Update()
    {
        Check_If_Car_Is_Flipped();

        // Applies only with all four wheels off the ground. It clamps x and z angular velocity to
        // ±0.05 and y to ±0.01 rad/s, so an x spin of 0.3 becomes 0.05.
        if (!FreeDragSprint && !myWheels[0].onGroundDown && !myWheels[1].onGroundDown && !myWheels[2].onGroundDown && !myWheels[3].onGroundDown)
        {
            if (carAI.GetComponent<Rigidbody>().angularVelocity.x > 0.05f)
            {
                carAI.GetComponent<Rigidbody>().angularVelocity = new Vector3(0.05f, carAI.GetComponent<Rigidbody>().angularVelocity.y, carAI.GetComponent<Rigidbody>().angularVelocity.z);
            }
            if (carAI.GetComponent<Rigidbody>().angularVelocity.x < -0.05f)
            {
                carAI.GetComponent<Rigidbody>().angularVelocity = new Vector3(-0.05f, carAI.GetComponent<Rigidbody>().angularVelocity.y, carAI.GetComponent<Rigidbody>().angularVelocity.z);
            }
            if (carAI.GetComponent<Rigidbody>().angularVelocity.z > 0.05f)
            {
                carAI.GetComponent<Rigidbody>().angularVelocity = new Vector3(carAI.GetComponent<Rigidbody>().angularVelocity.x, carAI.GetComponent<Rigidbody>().angularVelocity.y, 0.05f);
            }
            if (carAI.GetComponent<Rigidbody>().angularVelocity.z < -0.05f)
            {
                carAI.GetComponent<Rigidbody>().angularVelocity = new Vector3(carAI.GetComponent<Rigidbody>().angularVelocity.x, carAI.GetComponent<Rigidbody>().angularVelocity.y, -0.05f);
            }
            if (carAI.GetComponent<Rigidbody>().angularVelocity.y > 0.01f)
            {
                carAI.GetComponent<Rigidbody>().angularVelocity = new Vector3(carAI.GetComponent<Rigidbody>().angularVelocity.x, 0.01f, carAI.GetComponent<Rigidbody>().angularVelocity.z);
            }
            if (carAI.GetComponent<Rigidbody>().angularVelocity.y < -0.01f)
            {
                carAI.GetComponent<Rigidbody>().angularVelocity = new Vector3(carAI.GetComponent<Rigidbody>().angularVelocity.x, -0.01f, carAI.GetComponent<Rigidbody>().angularVelocity.z);
            }
        }

        // When wheels 0 and 2, or wheels 1 and 3, are both off the ground and roll lies between 10
        // and 350 degrees, the rotation is slerped at 5 × deltaTime toward the same quaternion
        // with its z component set to 0.
        if (!myWheels[0].onGroundDown && !myWheels[2].onGroundDown || !myWheels[1].onGroundDown && !myWheels[3].onGroundDown)
        {
            if (carAI.transform.localEulerAngles.z > 10f)
            {
                if (carAI.transform.localEulerAngles.z < 350f)
                {
                    carAI.transform.rotation = Quaternion.Slerp(carAI.transform.rotation, new Quaternion(carAI.transform.rotation.x, carAI.transform.rotation.y, 0, carAI.transform.rotation.w), Time.deltaTime * 5f);
                }
            }
        }
        // Does the same for pitch, when wheels 0 and 1 or wheels 2 and 3 are both off the ground.
        if (!myWheels[0].onGroundDown && !myWheels[1].onGroundDown || !myWheels[2].onGroundDown && !myWheels[3].onGroundDown)
        {
            if (carAI.transform.localEulerAngles.x > 10f)
            {
                if (carAI.transform.localEulerAngles.x < 350f)
                {
                    carAI.transform.rotation = Quaternion.Slerp(carAI.transform.rotation, new Quaternion(0, carAI.transform.rotation.y, carAI.transform.rotation.z, carAI.transform.rotation.w), Time.deltaTime * 5f);
                }
            }
        }
        // Yaw follows the AI's steer input directly, in addition to whatever the physics applies.
        mySteer = carAI.GetCarInputs().GetSteerInput();

        // Below gear 1 the steer direction is mirrored. Example: steer 0.5 with deltaTime
        // 0.02 turns 0.5 × 300 × 0.02 = 3 degrees.
        if (myDriveTrain2.gear < 1)
        {
            requiredAngle -= Mathf.Clamp(mySteer, -1, 1) * 300 * Time.deltaTime;
        }
        else
        {
            requiredAngle += Mathf.Clamp(mySteer, -1, 1) * 300 * Time.deltaTime;
        }

        // Yaw is overwritten every frame, so any yaw turn left by the physics step is replaced by
        // requiredAngle.
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, requiredAngle, transform.eulerAngles.z);

        // Reading yaw back wraps it into 0–360; for example, 365 comes back as 5, so requiredAngle
        // never grows without limit.
        requiredAngle = transform.eulerAngles.y;
    }

    /// <summary>
    /// Runs from Check_If_Car_Is_Flipped and can also be called from outside.
    /// </summary>
    public void Flip()
    {
        if (NVwp)
        {
            // Looks five waypoints back and wraps past the start. With 40 waypoints and current
            // index 2, it uses index 2 − 5 + 40 = 37.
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
            // With no navigator, the car keeps facing its current forward, and LookRotation
            // removes the roll.
            myTransform.rotation = Quaternion.LookRotation(myTransform.forward);
        }

        // The waypoint position is used whenever respawnAtWP is set, even when the rotation did
        // not come from a waypoint.
        if (respawnAtWP)
        {
            if (carAI.GetCurrentWaypoint() - 5 >= 0)
            {
                myTransform.position = IRDSWPManager.GetWaypointsList()[carAI.GetCurrentWaypoint() - 5].position + Vector3.up * spawnHeight;
            }
            else
            {
                myTransform.position = IRDSWPManager.GetWaypointsList()[carAI.GetCurrentWaypoint() - 5 + IRDSWPManager.GetWaypointsList().Count].position + Vector3.up * spawnHeight;
            }
        }
        else
        {
            // Otherwise the car is only lifted by spawnHeight at its current spot.
            myTransform.position += Vector3.up * spawnHeight;
        }
        
        // Clearing both velocities stops the car carrying its crash motion into the reset.
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

        carAI.GetCarInputs().setThrottleInput(0);
        carAI.ResetOvertakeOffsets();
    }

    void Check_If_Car_Is_Flipped()
    {
        // A roll above 80 and below 280 degrees counts as overturned.
        if (myTransform.localEulerAngles.z > 80f && myTransform.localEulerAngles.z < 280f)
        {
            // With resetTime 3, the car must stay rolled for more than 3 seconds before Flip runs.
            // Flip leaves roll at zero, so the timer clears on the next check.
            resetTimer += Time.deltaTime;
        }
        else
        {
            resetTimer = 0;
        }

        if (resetTimer > resetTime)
        {
            Flip();
        }
    }
}

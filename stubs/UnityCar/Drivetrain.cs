// Stand-in for UnityCar's Drivetrain, plainly: gear 0 is reverse, `neutral` is 1 and the gears
// above it go forward; the throttle speeds the body along its heading on the ground plane (times
// powerMultiplier, which nitro raises) up to a top speed, and the brakes slow it. velo and
// wheelTireVelo are the forward speed in m/s, rpm the engine speed that goes with it. The power
// and torque settings are kept for the scripts that tune them; the plain drive does not use them.
using UnityEngine;

public class Drivetrain : MonoBehaviour
{
	public int gear = 2;
	public int neutral = 1;
	public float powerMultiplier = 1f;
	public float velo;
	public float wheelTireVelo;
	public float rpm;
	public bool automatic = true;
	public float[] gearRatios = { -2.66f, 0f, 2.66f, 1.78f, 1.3f, 1f, 0.8f };
	public float maxPower = 100f;
	public float maxPowerRPM = 6000f;
	public float maxTorque = 200f;
	public float maxTorqueRPM = 4000f;
	const int topGear = 6;
	const float acceleration = 8f, braking = 20f, topSpeed = 50f;

	internal void Drive(float throttle, float brake, int targetGear)
	{
		gear = Mathf.Clamp(targetGear, 0, topGear);
		Rigidbody body = GetComponent<Rigidbody>();
		// The car drives on the ground plane, along its heading.
		Vector3 heading = new Vector3(transform.forward.x, 0f, transform.forward.z).normalized;
		float speed = Vector3.Dot(body.velocity, heading);
		float direction = gear > neutral ? 1f : gear < neutral ? -1f : 0f;
		speed += direction * Mathf.Clamp01(throttle) * acceleration * powerMultiplier * Time.fixedDeltaTime;
		speed -= Mathf.Sign(speed) * Mathf.Min(Mathf.Abs(speed), Mathf.Clamp01(brake) * braking * Time.fixedDeltaTime);
		speed = Mathf.Clamp(speed, -topSpeed, topSpeed * powerMultiplier);
		body.velocity = heading * speed + Vector3.up * body.velocity.y;
		velo = wheelTireVelo = speed;
		rpm = 800f + Mathf.Abs(speed) * 100f;
	}
}

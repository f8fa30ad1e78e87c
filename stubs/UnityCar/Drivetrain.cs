// Stand-in for UnityCar's Drivetrain, plainly: gear 0 is reverse, `neutral` is 1 and the gears
// above it go forward; the throttle speeds the body along its forward axis (times powerMultiplier,
// which nitro raises) up to a top speed, and the brakes slow it. velo and wheelTireVelo are the
// forward speed in m/s.
using UnityEngine;

public class Drivetrain : MonoBehaviour
{
	public int gear = 2;
	public int neutral = 1;
	public float powerMultiplier = 1f;
	public float velo;
	public float wheelTireVelo;
	const int topGear = 6;
	const float acceleration = 8f, braking = 20f, topSpeed = 50f;

	internal void Drive(float throttle, float brake, int targetGear)
	{
		gear = Mathf.Clamp(targetGear, 0, topGear);
		Rigidbody body = GetComponent<Rigidbody>();
		float speed = Vector3.Dot(body.velocity, transform.forward);
		float direction = gear > neutral ? 1f : gear < neutral ? -1f : 0f;
		speed += direction * Mathf.Clamp01(throttle) * acceleration * powerMultiplier * Time.fixedDeltaTime;
		speed -= Mathf.Sign(speed) * Mathf.Min(Mathf.Abs(speed), Mathf.Clamp01(brake) * braking * Time.fixedDeltaTime);
		speed = Mathf.Clamp(speed, -topSpeed, topSpeed * powerMultiplier);
		body.velocity = transform.forward * speed + Vector3.up * body.velocity.y;
		velo = wheelTireVelo = speed;
	}
}

// Stand-in for UnityCar's CarController: at each fixed step it asks the subclass for the driver's
// input (GetInput) and hands it to the car's Drivetrain, which moves the body plainly, and turns
// the car by its steer input as it rolls.
// The UnityCar stand-in is compiled into the game's assembly (Game.csproj), not Stubs: the project
// holds its own copy of UnityCar's Axles, which the library's Modifier uses.
using UnityEngine;

public abstract class CarController : MonoBehaviour
{
	protected float throttleInput;
	protected float brakeInput;
	protected float handbrakeInput;
	protected Drivetrain drivetrain;
	// Full steer turns the car this many degrees a second once it rolls at fullTurnSpeed m/s.
	const float turnRate = 90f, fullTurnSpeed = 5f;

	protected abstract void GetInput(out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput, out float clutchInput, out bool startEngineInput, out int targetGear);

	void FixedUpdate()
	{
		float steerInput, clutchInput;
		bool startEngineInput;
		int targetGear;
		if (!drivetrain) drivetrain = GetComponent<Drivetrain>();
		GetInput(out throttleInput, out brakeInput, out steerInput, out handbrakeInput, out clutchInput, out startEngineInput, out targetGear);
		if (!drivetrain) return;
		drivetrain.Drive(throttleInput, brakeInput + handbrakeInput, targetGear);
		float roll = Mathf.Clamp(drivetrain.velo / fullTurnSpeed, -1f, 1f);
		transform.Rotate(Vector3.up, Mathf.Clamp(steerInput, -1f, 1f) * turnRate * roll * Time.fixedDeltaTime, Space.World);
	}
}

// Stand-in for UnityCar's AxisCarController: the driver's input from the host's axes (Vertical for
// throttle and brake, Horizontal for steering).
public class AxisCarController : CarController
{
	protected override void GetInput(out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput, out float clutchInput, out bool startEngineInput, out int targetGear)
	{
		float vertical = Input.GetAxis("Vertical");
		throttleInput = Mathf.Clamp01(vertical);
		brakeInput = Mathf.Clamp01(-vertical);
		steerInput = Input.GetAxis("Horizontal");
		handbrakeInput = 0f;
		clutchInput = 0f;
		startEngineInput = false;
		targetGear = drivetrain ? drivetrain.gear : 2;
	}
}

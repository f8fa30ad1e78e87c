// Stand-in for UnityCar's CarController: at each fixed step it asks the subclass for the driver's
// input (GetInput) and hands it to the car's Drivetrain, which moves the body plainly.
// The UnityCar stand-in is compiled into the game's assembly (Game.csproj), not Stubs: the project
// holds its own copy of UnityCar's Axles, which the library's Modifier uses.
using UnityEngine;

public abstract class CarController : MonoBehaviour
{
	protected float throttleInput;
	protected float brakeInput;
	protected float handbrakeInput;
	Drivetrain drivetrain;

	protected abstract void GetInput(out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput, out float clutchInput, out bool startEngineInput, out int targetGear);

	void FixedUpdate()
	{
		float steerInput, clutchInput;
		bool startEngineInput;
		int targetGear;
		GetInput(out throttleInput, out brakeInput, out steerInput, out handbrakeInput, out clutchInput, out startEngineInput, out targetGear);
		if (!drivetrain) drivetrain = GetComponent<Drivetrain>();
		if (drivetrain) drivetrain.Drive(throttleInput, brakeInput + handbrakeInput, targetGear);
	}
}

// Stand-in for UnityCar's Modifier, the base of a car's driving aids, and CarDynamics: at each
// fixed step the modifier measures the body's speed and sideways slip and calls its helpers (centre
// of gravity, torque, grip) at full strength above minVelocity (km/h), or resets them below it.
// The plain physics has no centre of mass, so SetCOGYPosition only keeps the shift.
using UnityEngine;

public class CarDynamics : MonoBehaviour
{
}

public class Modifier : MonoBehaviour
{
	public float gripHelperStrength = 1f;
	public float COGHelperStrength = 1f;
	public float torqueHelperStrength = 1f;
	public float minVelocity = 20f;
	protected float veloKmh;
	protected float COGYShift;
	protected float gripSlip;
	protected float gripVelo;
	protected Rigidbody body;
	protected Axles axles;
	protected CarDynamics carDynamics;
	float cogYPosition;

	void Start()
	{
		body = GetComponent<Rigidbody>();
		axles = GetComponent<Axles>();
		carDynamics = GetComponent<CarDynamics>();
	}

	void FixedUpdate()
	{
		if (!body || !axles) return;
		Vector3 local = transform.InverseTransformDirection(body.velocity);
		float lateralSlip = local.x / Mathf.Max(Mathf.Abs(local.z), 1f);
		veloKmh = body.velocity.magnitude * 3.6f;
		if (veloKmh < minVelocity)
		{
			ResetParameters();
			return;
		}
		float torque;
		COGHelper(out COGYShift, Mathf.Abs(lateralSlip), 1f);
		TorqueHelper(out torque, Mathf.Abs(lateralSlip), lateralSlip, 1f);
		GripHelper(out gripSlip, out gripVelo, Mathf.Abs(lateralSlip), 1f);
	}

	protected virtual void COGHelper(out float COGYShift, float absLateralSlip, float strength) { COGYShift = 0f; }
	protected virtual void TorqueHelper(out float torque, float absLateralSlip, float lateralSlip, float strength) { torque = 0f; }
	protected virtual void GripHelper(out float gripSlip, out float gripVelo, float absLateralSlip, float strength) { gripSlip = gripVelo = 0f; }
	protected virtual void ResetParameters() { }

	protected void SetCOGYPosition(float shift) => cogYPosition = shift;
}

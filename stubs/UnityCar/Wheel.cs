// Stand-in for UnityCar's Wheel and Axle: where a wheel sits on the car, whether it touches the
// ground (a short ray down from its bottom to a collider) and the grip values the car's modifiers
// set; an axle's two wheels and the suspension and brake settings the game's upgrades raise.
using System;
using UnityEngine;

public enum WheelPos { FRONT_LEFT, FRONT_RIGHT, REAR_LEFT, REAR_RIGHT }

public class Wheel : MonoBehaviour
{
	public WheelPos wheelPos;
	public bool onGroundDown;
	public float gripSlip;
	public float gripVelo;
	public float radius = 0.5f;

	void FixedUpdate()
	{
		RaycastHit hit;
		onGroundDown = Physics.Raycast(transform.position - transform.up * radius, -transform.up, out hit, 0.1f);
	}
}

[Serializable]
public class Axle
{
	public Wheel leftWheel;
	public Wheel rightWheel;
	public Wheel[] wheels = new Wheel[0];
	public float suspensionRate;
	public float bumpRate;
	public float reboundRate;
	public float brakeFrictionTorque;
	public float camber;
}

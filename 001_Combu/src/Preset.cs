/*
 * Plain data holder of shake parameters, defaulting to eight non-continuous shakes at speed 60.
 */
using UnityEngine;

public class Preset {
		public Vector3 startingShakeDistance;
		public Quaternion startingRotationAmount;
		
		public float shakeSpeed = 60f;
		public float decreaseMultiplier= 0.5f;
		public int numberOfShakes = 8;
		public bool shakeContinuous = false;
		public bool vibrateOnAwake = true;
}

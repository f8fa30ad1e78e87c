/*
 * Applies saved suspension and brake upgrades to a vehicle's front and rear axles, then gathers
 * the wheels assigned to every axle into per-axle arrays and combined lists. In play mode, and
 * only on an object tagged "Player", Awake reads which truck slot PlayerPrefs marks as current and
 * which upgrade keys exist for that slot, and adds fixed amounts to the axle rates. Awake then
 * calls SetWheels, which gives the four corner wheels their positions, rebuilds every wheels
 * array, fills otherWheels and allWheels, and clamps each axle's camber. Start runs later and only
 * logs warnings for unassigned corner wheels. SetWheels is public, so it can be run again to
 * rebuild the arrays after wheels are reassigned.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// RequireComponent makes Unity add a Rigidbody when this component is added. ExecuteInEditMode
/// below makes Awake and Start, and so SetWheels and CheckWheels, run in the editor as well, which
/// is why the upgrade block in Awake tests Application.isPlaying.
/// </summary>
[RequireComponent(typeof(Rigidbody))]


[ExecuteInEditMode]


public class Axles : MonoBehaviour {
	
	

	
	// Wheels

	
	[HideInInspector]
	
	public Wheel[] allWheels;
	
	
	/// <summary>
	/// Holds the wheels from otherAxles only, packed without gaps in otherAxles order. SetWheels
	/// replaces it on every run. Like allWheels above, it is public but hidden from the inspector
	/// because its contents are derived and not meant to be edited by hand.
	/// </summary>
	[HideInInspector]
	
	public Wheel[] otherWheels = new Wheel[0];
	
	
	// Axles
	
	public Axle frontAxle = new Axle();
	
	/// <summary>
	/// frontAxle and rearAxle each have a left and a right wheel slot. Either slot may be left
	/// empty, and SetWheels then builds a shorter wheels array for that axle. The inspector values
	/// of their rates are the base that Awake's upgrades add to.
	/// </summary>
	public Axle rearAxle  = new Axle();
	

	
	/// <summary>
	/// Extra axles beyond front and rear, handled by SetWheels in array order. Their wheels get no
	/// WheelPos there, CheckWheels does not look at them, and Awake's upgrades never change their
	/// rates.
	/// </summary>
	public Axle[] otherAxles = new Axle[0];
	
	
	/// <summary>
	/// Only logs warnings and changes no state, so a car with a missing corner wheel still runs
	/// with a shorter wheels array for that axle.
	/// </summary>
	private void CheckWheels() {
		
		// Each corner is tested on its own, so the log names every missing wheel. The GameObject
		// name is appended to tell several cars in one scene apart.
		if(frontAxle.leftWheel == null)
			
			Debug.LogWarning("UnityCar: front left wheel not assigned  (" + transform.name + ")");
		
		if(frontAxle.rightWheel == null)
			
			Debug.LogWarning("UnityCar: front right wheel not assigned  (" + transform.name + ")");
		
		
		// The rear pair gets the same test. A missing rear wheel leaves rearAxle.wheels with one
		// entry, or none, after SetWheels.
		if(rearAxle.leftWheel == null)
			
			Debug.LogWarning("UnityCar: rear left wheel not assigned  (" + transform.name + ")");
		
		if(rearAxle.rightWheel == null)
			
			Debug.LogWarning("UnityCar: rear right wheel not assigned  (" + transform.name + ")");
		
	}




	/// <summary>
	/// Unity calls Start after Awake, so by the time these warnings appear, SetWheels has already
	/// built arrays without the missing wheels. With ExecuteInEditMode the warnings also show up
	/// when the scene is open in the editor.
	/// </summary>
	private void Start () {
		
		
		CheckWheels();

		

		

	}

	
	/// <summary>
	/// Upgrades are added on top of the values set in the inspector, and this happens once each
	/// time Awake runs in play mode. The wheel lists are built at the end so they are ready before any Start.
	/// </summary>
	void Awake () {
		
		// Upgrades apply only at play time and only to the object tagged "Player", so other cars
		// and edit-mode instances keep their inspector values. PlayerPrefs.GetInt returns 0 when
		// CurTruck was never saved. A value of 0, or any value outside 1 to 12, matches no branch
		// below and leaves the axles unchanged.
		if ( Application.isPlaying && gameObject.tag == "Player") {
			// Every truck slot repeats the same two chains. Each key is "Shucks0" or "Brakes0",
			// then the tier from 5 down to 1, then "0", then the slot number. So slot 1 tier 5 is
			// "Shucks0501", and slot 10 tier 5 is "Shucks05010".
			if (PlayerPrefs.GetInt("CurTruck") == 1) {
				// The else-if chain tests the highest tier first and stops at the first key it
				// finds, so tiers do not add up. With both Shucks0301 and Shucks0101 saved,
				// suspensionRate gains 6000 and bumpRate and reboundRate gain 3000 each, not 8000
				// and 5000. HasKey only checks that a key exists, whatever value was stored under
				// it.
				if (PlayerPrefs.HasKey ("Shucks0501")) {
					// Both axles get the same increment. At tier 5, suspensionRate gains 10000
					// while bumpRate and reboundRate gain 4000 each.
					frontAxle.suspensionRate = frontAxle.suspensionRate + 10000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 10000;
					// At every tier, bumpRate and reboundRate get the same amount as each other:
					// 4000, 3500, 3000, 2500 and 2000 for tiers 5 down to 1.
					frontAxle.bumpRate = frontAxle.bumpRate + 4000;
					rearAxle.bumpRate = rearAxle.bumpRate + 4000;
					frontAxle.reboundRate = frontAxle.reboundRate + 4000;
					rearAxle.reboundRate = rearAxle.reboundRate + 4000;
				} else if (PlayerPrefs.HasKey ("Shucks0401")) {
					// Tier 4 adds 8000 to suspensionRate. Suspension steps are 2000 per tier, from
					// 2000 at tier 1 up to 10000 at tier 5.
					frontAxle.suspensionRate = frontAxle.suspensionRate + 8000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 8000;
					frontAxle.bumpRate = frontAxle.bumpRate + 3500;
					rearAxle.bumpRate = rearAxle.bumpRate + 3500;
					frontAxle.reboundRate = frontAxle.reboundRate + 3500;
					rearAxle.reboundRate = rearAxle.reboundRate + 3500;
				} else if (PlayerPrefs.HasKey ("Shucks0301")) {
					// Tier 3 is reached only when neither Shucks0501 nor Shucks0401 is saved.
					frontAxle.suspensionRate = frontAxle.suspensionRate + 6000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 6000;
					frontAxle.bumpRate = frontAxle.bumpRate + 3000;
					rearAxle.bumpRate = rearAxle.bumpRate + 3000;
					frontAxle.reboundRate = frontAxle.reboundRate + 3000;
					rearAxle.reboundRate = rearAxle.reboundRate + 3000;
				} else if (PlayerPrefs.HasKey ("Shucks0201")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 4000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 4000;
					frontAxle.bumpRate = frontAxle.bumpRate + 2500;
					rearAxle.bumpRate = rearAxle.bumpRate + 2500;
					frontAxle.reboundRate = frontAxle.reboundRate + 2500;
					rearAxle.reboundRate = rearAxle.reboundRate + 2500;
				} else if (PlayerPrefs.HasKey ("Shucks0101")) {
					// Tier 1 is the only tier where all three rates gain the same amount, 2000.
					frontAxle.suspensionRate = frontAxle.suspensionRate + 2000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 2000;
					frontAxle.bumpRate = frontAxle.bumpRate + 2000;
					rearAxle.bumpRate = rearAxle.bumpRate + 2000;
					frontAxle.reboundRate = frontAxle.reboundRate + 2000;
					rearAxle.reboundRate = rearAxle.reboundRate + 2000;
				}
				// The brake chain is separate from the shock chain, so a slot can combine any
				// shock tier with any brake tier. Again, only the highest saved brake tier counts.
				if (PlayerPrefs.HasKey ("Brakes0501")) {
					// Brake steps are 200 per tier, from 400 at tier 1 to 1200 at tier 5. For
					// example, a brakeFrictionTorque of 1500 set in the inspector becomes 2700 on
					// each axle at tier 5.
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 1200;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 1200;
				} else if (PlayerPrefs.HasKey ("Brakes0401")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 1000;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 1000;
				} else if (PlayerPrefs.HasKey ("Brakes0301")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 800;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 800;
				} else if (PlayerPrefs.HasKey ("Brakes0201")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 600;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 600;
				} else if (PlayerPrefs.HasKey ("Brakes0101")) {
					// If none of the five brake keys exists for this slot, brakeFrictionTorque
					// keeps its inspector value on both axles.
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 400;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 400;
				}
			} else if (PlayerPrefs.GetInt("CurTruck") == 2) {
				// Example for slot 2 with Shucks0402 saved and no Shucks0502: a suspensionRate of
				// 20000 becomes 28000, and a bumpRate of 1000 becomes 4500, on both axles.
				if (PlayerPrefs.HasKey ("Shucks0502")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 10000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 10000;
					frontAxle.bumpRate = frontAxle.bumpRate + 4000;
					rearAxle.bumpRate = rearAxle.bumpRate + 4000;
					frontAxle.reboundRate = frontAxle.reboundRate + 4000;
					rearAxle.reboundRate = rearAxle.reboundRate + 4000;
				} else if (PlayerPrefs.HasKey ("Shucks0402")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 8000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 8000;
					frontAxle.bumpRate = frontAxle.bumpRate + 3500;
					rearAxle.bumpRate = rearAxle.bumpRate + 3500;
					frontAxle.reboundRate = frontAxle.reboundRate + 3500;
					rearAxle.reboundRate = rearAxle.reboundRate + 3500;
				} else if (PlayerPrefs.HasKey ("Shucks0302")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 6000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 6000;
					frontAxle.bumpRate = frontAxle.bumpRate + 3000;
					rearAxle.bumpRate = rearAxle.bumpRate + 3000;
					frontAxle.reboundRate = frontAxle.reboundRate + 3000;
					rearAxle.reboundRate = rearAxle.reboundRate + 3000;
				} else if (PlayerPrefs.HasKey ("Shucks0202")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 4000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 4000;
					frontAxle.bumpRate = frontAxle.bumpRate + 2500;
					rearAxle.bumpRate = rearAxle.bumpRate + 2500;
					frontAxle.reboundRate = frontAxle.reboundRate + 2500;
					rearAxle.reboundRate = rearAxle.reboundRate + 2500;
				} else if (PlayerPrefs.HasKey ("Shucks0102")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 2000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 2000;
					frontAxle.bumpRate = frontAxle.bumpRate + 2000;
					rearAxle.bumpRate = rearAxle.bumpRate + 2000;
					frontAxle.reboundRate = frontAxle.reboundRate + 2000;
					rearAxle.reboundRate = rearAxle.reboundRate + 2000;
				}
				if (PlayerPrefs.HasKey ("Brakes0502")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 1200;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 1200;
				} else if (PlayerPrefs.HasKey ("Brakes0402")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 1000;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 1000;
				} else if (PlayerPrefs.HasKey ("Brakes0302")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 800;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 800;
				} else if (PlayerPrefs.HasKey ("Brakes0202")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 600;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 600;
				} else if (PlayerPrefs.HasKey ("Brakes0102")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 400;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 400;
				}
			} else if (PlayerPrefs.GetInt("CurTruck") == 3) {
				if (PlayerPrefs.HasKey ("Shucks0503")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 10000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 10000;
					frontAxle.bumpRate = frontAxle.bumpRate + 4000;
					rearAxle.bumpRate = rearAxle.bumpRate + 4000;
					frontAxle.reboundRate = frontAxle.reboundRate + 4000;
					rearAxle.reboundRate = rearAxle.reboundRate + 4000;
				} else if (PlayerPrefs.HasKey ("Shucks0403")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 8000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 8000;
					frontAxle.bumpRate = frontAxle.bumpRate + 3500;
					rearAxle.bumpRate = rearAxle.bumpRate + 3500;
					frontAxle.reboundRate = frontAxle.reboundRate + 3500;
					rearAxle.reboundRate = rearAxle.reboundRate + 3500;
				} else if (PlayerPrefs.HasKey ("Shucks0303")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 6000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 6000;
					frontAxle.bumpRate = frontAxle.bumpRate + 3000;
					rearAxle.bumpRate = rearAxle.bumpRate + 3000;
					frontAxle.reboundRate = frontAxle.reboundRate + 3000;
					rearAxle.reboundRate = rearAxle.reboundRate + 3000;
				} else if (PlayerPrefs.HasKey ("Shucks0203")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 4000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 4000;
					frontAxle.bumpRate = frontAxle.bumpRate + 2500;
					rearAxle.bumpRate = rearAxle.bumpRate + 2500;
					frontAxle.reboundRate = frontAxle.reboundRate + 2500;
					rearAxle.reboundRate = rearAxle.reboundRate + 2500;
				} else if (PlayerPrefs.HasKey ("Shucks0103")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 2000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 2000;
					frontAxle.bumpRate = frontAxle.bumpRate + 2000;
					rearAxle.bumpRate = rearAxle.bumpRate + 2000;
					frontAxle.reboundRate = frontAxle.reboundRate + 2000;
					rearAxle.reboundRate = rearAxle.reboundRate + 2000;
				}
				if (PlayerPrefs.HasKey ("Brakes0503")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 1200;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 1200;
				} else if (PlayerPrefs.HasKey ("Brakes0403")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 1000;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 1000;
				} else if (PlayerPrefs.HasKey ("Brakes0303")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 800;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 800;
				} else if (PlayerPrefs.HasKey ("Brakes0203")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 600;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 600;
				} else if (PlayerPrefs.HasKey ("Brakes0103")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 400;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 400;
				}
			} else if (PlayerPrefs.GetInt("CurTruck") == 4) {
				if (PlayerPrefs.HasKey ("Shucks0504")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 10000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 10000;
					frontAxle.bumpRate = frontAxle.bumpRate + 4000;
					rearAxle.bumpRate = rearAxle.bumpRate + 4000;
					frontAxle.reboundRate = frontAxle.reboundRate + 4000;
					rearAxle.reboundRate = rearAxle.reboundRate + 4000;
				} else if (PlayerPrefs.HasKey ("Shucks0404")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 8000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 8000;
					frontAxle.bumpRate = frontAxle.bumpRate + 3500;
					rearAxle.bumpRate = rearAxle.bumpRate + 3500;
					frontAxle.reboundRate = frontAxle.reboundRate + 3500;
					rearAxle.reboundRate = rearAxle.reboundRate + 3500;
				} else if (PlayerPrefs.HasKey ("Shucks0304")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 6000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 6000;
					frontAxle.bumpRate = frontAxle.bumpRate + 3000;
					rearAxle.bumpRate = rearAxle.bumpRate + 3000;
					frontAxle.reboundRate = frontAxle.reboundRate + 3000;
					rearAxle.reboundRate = rearAxle.reboundRate + 3000;
				} else if (PlayerPrefs.HasKey ("Shucks0204")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 4000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 4000;
					frontAxle.bumpRate = frontAxle.bumpRate + 2500;
					rearAxle.bumpRate = rearAxle.bumpRate + 2500;
					frontAxle.reboundRate = frontAxle.reboundRate + 2500;
					rearAxle.reboundRate = rearAxle.reboundRate + 2500;
				} else if (PlayerPrefs.HasKey ("Shucks0104")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 2000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 2000;
					frontAxle.bumpRate = frontAxle.bumpRate + 2000;
					rearAxle.bumpRate = rearAxle.bumpRate + 2000;
					frontAxle.reboundRate = frontAxle.reboundRate + 2000;
					rearAxle.reboundRate = rearAxle.reboundRate + 2000;
				}
				if (PlayerPrefs.HasKey ("Brakes0504")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 1200;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 1200;
				} else if (PlayerPrefs.HasKey ("Brakes0404")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 1000;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 1000;
				} else if (PlayerPrefs.HasKey ("Brakes0304")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 800;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 800;
				} else if (PlayerPrefs.HasKey ("Brakes0204")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 600;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 600;
				} else if (PlayerPrefs.HasKey ("Brakes0104")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 400;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 400;
				}
			} else if (PlayerPrefs.GetInt("CurTruck") == 5) {
				if (PlayerPrefs.HasKey ("Shucks0505")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 10000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 10000;
					frontAxle.bumpRate = frontAxle.bumpRate + 4000;
					rearAxle.bumpRate = rearAxle.bumpRate + 4000;
					frontAxle.reboundRate = frontAxle.reboundRate + 4000;
					rearAxle.reboundRate = rearAxle.reboundRate + 4000;
				} else if (PlayerPrefs.HasKey ("Shucks0405")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 8000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 8000;
					frontAxle.bumpRate = frontAxle.bumpRate + 3500;
					rearAxle.bumpRate = rearAxle.bumpRate + 3500;
					frontAxle.reboundRate = frontAxle.reboundRate + 3500;
					rearAxle.reboundRate = rearAxle.reboundRate + 3500;
				} else if (PlayerPrefs.HasKey ("Shucks0305")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 6000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 6000;
					frontAxle.bumpRate = frontAxle.bumpRate + 3000;
					rearAxle.bumpRate = rearAxle.bumpRate + 3000;
					frontAxle.reboundRate = frontAxle.reboundRate + 3000;
					rearAxle.reboundRate = rearAxle.reboundRate + 3000;
				} else if (PlayerPrefs.HasKey ("Shucks0205")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 4000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 4000;
					frontAxle.bumpRate = frontAxle.bumpRate + 2500;
					rearAxle.bumpRate = rearAxle.bumpRate + 2500;
					frontAxle.reboundRate = frontAxle.reboundRate + 2500;
					rearAxle.reboundRate = rearAxle.reboundRate + 2500;
				} else if (PlayerPrefs.HasKey ("Shucks0105")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 2000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 2000;
					frontAxle.bumpRate = frontAxle.bumpRate + 2000;
					rearAxle.bumpRate = rearAxle.bumpRate + 2000;
					frontAxle.reboundRate = frontAxle.reboundRate + 2000;
					rearAxle.reboundRate = rearAxle.reboundRate + 2000;
				}
				if (PlayerPrefs.HasKey ("Brakes0505")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 1200;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 1200;
				} else if (PlayerPrefs.HasKey ("Brakes0405")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 1000;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 1000;
				} else if (PlayerPrefs.HasKey ("Brakes0305")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 800;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 800;
				} else if (PlayerPrefs.HasKey ("Brakes0205")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 600;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 600;
				} else if (PlayerPrefs.HasKey ("Brakes0105")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 400;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 400;
				}
			} else if (PlayerPrefs.GetInt("CurTruck") == 6) {
				if (PlayerPrefs.HasKey ("Shucks0506")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 10000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 10000;
					frontAxle.bumpRate = frontAxle.bumpRate + 4000;
					rearAxle.bumpRate = rearAxle.bumpRate + 4000;
					frontAxle.reboundRate = frontAxle.reboundRate + 4000;
					rearAxle.reboundRate = rearAxle.reboundRate + 4000;
				} else if (PlayerPrefs.HasKey ("Shucks0406")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 8000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 8000;
					frontAxle.bumpRate = frontAxle.bumpRate + 3500;
					rearAxle.bumpRate = rearAxle.bumpRate + 3500;
					frontAxle.reboundRate = frontAxle.reboundRate + 3500;
					rearAxle.reboundRate = rearAxle.reboundRate + 3500;
				} else if (PlayerPrefs.HasKey ("Shucks0306")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 6000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 6000;
					frontAxle.bumpRate = frontAxle.bumpRate + 3000;
					rearAxle.bumpRate = rearAxle.bumpRate + 3000;
					frontAxle.reboundRate = frontAxle.reboundRate + 3000;
					rearAxle.reboundRate = rearAxle.reboundRate + 3000;
				} else if (PlayerPrefs.HasKey ("Shucks0206")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 4000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 4000;
					frontAxle.bumpRate = frontAxle.bumpRate + 2500;
					rearAxle.bumpRate = rearAxle.bumpRate + 2500;
					frontAxle.reboundRate = frontAxle.reboundRate + 2500;
					rearAxle.reboundRate = rearAxle.reboundRate + 2500;
				} else if (PlayerPrefs.HasKey ("Shucks0106")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 2000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 2000;
					frontAxle.bumpRate = frontAxle.bumpRate + 2000;
					rearAxle.bumpRate = rearAxle.bumpRate + 2000;
					frontAxle.reboundRate = frontAxle.reboundRate + 2000;
					rearAxle.reboundRate = rearAxle.reboundRate + 2000;
				}
				if (PlayerPrefs.HasKey ("Brakes0506")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 1200;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 1200;
				} else if (PlayerPrefs.HasKey ("Brakes0406")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 1000;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 1000;
				} else if (PlayerPrefs.HasKey ("Brakes0306")) {
					
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 800;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 800;
				} else if (PlayerPrefs.HasKey ("Brakes0206")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 600;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 600;
				} else if (PlayerPrefs.HasKey ("Brakes0106")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 400;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 400;
				}
			} else if (PlayerPrefs.GetInt("CurTruck") == 7) {
				if (PlayerPrefs.HasKey ("Shucks0507")) {
					
					frontAxle.suspensionRate = frontAxle.suspensionRate + 10000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 10000;
					frontAxle.bumpRate = frontAxle.bumpRate + 4000;
					rearAxle.bumpRate = rearAxle.bumpRate + 4000;
					frontAxle.reboundRate = frontAxle.reboundRate + 4000;
					rearAxle.reboundRate = rearAxle.reboundRate + 4000;
				} else if (PlayerPrefs.HasKey ("Shucks0407")) {
					
					frontAxle.suspensionRate = frontAxle.suspensionRate + 8000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 8000;
					frontAxle.bumpRate = frontAxle.bumpRate + 3500;
					rearAxle.bumpRate = rearAxle.bumpRate + 3500;
					frontAxle.reboundRate = frontAxle.reboundRate + 3500;
					rearAxle.reboundRate = rearAxle.reboundRate + 3500;
				} else if (PlayerPrefs.HasKey ("Shucks0307")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 6000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 6000;
					frontAxle.bumpRate = frontAxle.bumpRate + 3000;
					rearAxle.bumpRate = rearAxle.bumpRate + 3000;
					frontAxle.reboundRate = frontAxle.reboundRate + 3000;
					rearAxle.reboundRate = rearAxle.reboundRate + 3000;
				} else if (PlayerPrefs.HasKey ("Shucks0207")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 4000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 4000;
					frontAxle.bumpRate = frontAxle.bumpRate + 2500;
					rearAxle.bumpRate = rearAxle.bumpRate + 2500;
					frontAxle.reboundRate = frontAxle.reboundRate + 2500;
					rearAxle.reboundRate = rearAxle.reboundRate + 2500;
				} else if (PlayerPrefs.HasKey ("Shucks0107")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 2000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 2000;
					frontAxle.bumpRate = frontAxle.bumpRate + 2000;
					rearAxle.bumpRate = rearAxle.bumpRate + 2000;
					frontAxle.reboundRate = frontAxle.reboundRate + 2000;
					rearAxle.reboundRate = rearAxle.reboundRate + 2000;
				}
				if (PlayerPrefs.HasKey ("Brakes0507")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 1200;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 1200;
				} else if (PlayerPrefs.HasKey ("Brakes0407")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 1000;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 1000;
				} else if (PlayerPrefs.HasKey ("Brakes0307")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 800;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 800;
				} else if (PlayerPrefs.HasKey ("Brakes0207")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 600;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 600;
				} else if (PlayerPrefs.HasKey ("Brakes0107")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 400;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 400;
				}
			} else if (PlayerPrefs.GetInt("CurTruck") == 8) {
				if (PlayerPrefs.HasKey ("Shucks0508")) {
					
					frontAxle.suspensionRate = frontAxle.suspensionRate + 10000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 10000;
					frontAxle.bumpRate = frontAxle.bumpRate + 4000;
					rearAxle.bumpRate = rearAxle.bumpRate + 4000;
					frontAxle.reboundRate = frontAxle.reboundRate + 4000;
					rearAxle.reboundRate = rearAxle.reboundRate + 4000;
				} else if (PlayerPrefs.HasKey ("Shucks0408")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 8000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 8000;
					frontAxle.bumpRate = frontAxle.bumpRate + 3500;
					rearAxle.bumpRate = rearAxle.bumpRate + 3500;
					frontAxle.reboundRate = frontAxle.reboundRate + 3500;
					rearAxle.reboundRate = rearAxle.reboundRate + 3500;
				} else if (PlayerPrefs.HasKey ("Shucks0308")) {
					
					frontAxle.suspensionRate = frontAxle.suspensionRate + 6000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 6000;
					frontAxle.bumpRate = frontAxle.bumpRate + 3000;
					rearAxle.bumpRate = rearAxle.bumpRate + 3000;
					frontAxle.reboundRate = frontAxle.reboundRate + 3000;
					rearAxle.reboundRate = rearAxle.reboundRate + 3000;
				} else if (PlayerPrefs.HasKey ("Shucks0208")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 4000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 4000;
					frontAxle.bumpRate = frontAxle.bumpRate + 2500;
					rearAxle.bumpRate = rearAxle.bumpRate + 2500;
					frontAxle.reboundRate = frontAxle.reboundRate + 2500;
					rearAxle.reboundRate = rearAxle.reboundRate + 2500;
				} else if (PlayerPrefs.HasKey ("Shucks0108")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 2000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 2000;
					frontAxle.bumpRate = frontAxle.bumpRate + 2000;
					rearAxle.bumpRate = rearAxle.bumpRate + 2000;
					frontAxle.reboundRate = frontAxle.reboundRate + 2000;
					rearAxle.reboundRate = rearAxle.reboundRate + 2000;
				}
				if (PlayerPrefs.HasKey ("Brakes0508")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 1200;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 1200;
				} else if (PlayerPrefs.HasKey ("Brakes0408")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 1000;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 1000;
				} else if (PlayerPrefs.HasKey ("Brakes0308")) {
					
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 800;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 800;
				} else if (PlayerPrefs.HasKey ("Brakes0208")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 600;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 600;
				} else if (PlayerPrefs.HasKey ("Brakes0108")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 400;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 400;
				}
			} else if (PlayerPrefs.GetInt("CurTruck") == 9) {
				if (PlayerPrefs.HasKey ("Shucks0509")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 10000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 10000;
					frontAxle.bumpRate = frontAxle.bumpRate + 4000;
					rearAxle.bumpRate = rearAxle.bumpRate + 4000;
					frontAxle.reboundRate = frontAxle.reboundRate + 4000;
					rearAxle.reboundRate = rearAxle.reboundRate + 4000;
				} else if (PlayerPrefs.HasKey ("Shucks0409")) {
					
					frontAxle.suspensionRate = frontAxle.suspensionRate + 8000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 8000;
					frontAxle.bumpRate = frontAxle.bumpRate + 3500;
					rearAxle.bumpRate = rearAxle.bumpRate + 3500;
					frontAxle.reboundRate = frontAxle.reboundRate + 3500;
					rearAxle.reboundRate = rearAxle.reboundRate + 3500;
				} else if (PlayerPrefs.HasKey ("Shucks0309")) {
					
					frontAxle.suspensionRate = frontAxle.suspensionRate + 6000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 6000;
					frontAxle.bumpRate = frontAxle.bumpRate + 3000;
					rearAxle.bumpRate = rearAxle.bumpRate + 3000;
					frontAxle.reboundRate = frontAxle.reboundRate + 3000;
					rearAxle.reboundRate = rearAxle.reboundRate + 3000;
				} else if (PlayerPrefs.HasKey ("Shucks0209")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 4000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 4000;
					frontAxle.bumpRate = frontAxle.bumpRate + 2500;
					rearAxle.bumpRate = rearAxle.bumpRate + 2500;
					frontAxle.reboundRate = frontAxle.reboundRate + 2500;
					rearAxle.reboundRate = rearAxle.reboundRate + 2500;
				} else if (PlayerPrefs.HasKey ("Shucks0109")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 2000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 2000;
					frontAxle.bumpRate = frontAxle.bumpRate + 2000;
					rearAxle.bumpRate = rearAxle.bumpRate + 2000;
					frontAxle.reboundRate = frontAxle.reboundRate + 2000;
					rearAxle.reboundRate = rearAxle.reboundRate + 2000;
				}
				if (PlayerPrefs.HasKey ("Brakes0509")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 1200;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 1200;
				} else if (PlayerPrefs.HasKey ("Brakes0409")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 1000;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 1000;
				} else if (PlayerPrefs.HasKey ("Brakes0309")) {
					
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 800;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 800;
				} else if (PlayerPrefs.HasKey ("Brakes0209")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 600;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 600;
				} else if (PlayerPrefs.HasKey ("Brakes0109")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 400;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 400;
				}
			} else if (PlayerPrefs.GetInt("CurTruck") == 10) {
				if (PlayerPrefs.HasKey ("Shucks05010")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 10000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 10000;
					frontAxle.bumpRate = frontAxle.bumpRate + 4000;
					rearAxle.bumpRate = rearAxle.bumpRate + 4000;
					frontAxle.reboundRate = frontAxle.reboundRate + 4000;
					rearAxle.reboundRate = rearAxle.reboundRate + 4000;
				} else if (PlayerPrefs.HasKey ("Shucks04010")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 8000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 8000;
					frontAxle.bumpRate = frontAxle.bumpRate + 3500;
					rearAxle.bumpRate = rearAxle.bumpRate + 3500;
					frontAxle.reboundRate = frontAxle.reboundRate + 3500;
					rearAxle.reboundRate = rearAxle.reboundRate + 3500;
				} else if (PlayerPrefs.HasKey ("Shucks03010")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 6000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 6000;
					frontAxle.bumpRate = frontAxle.bumpRate + 3000;
					rearAxle.bumpRate = rearAxle.bumpRate + 3000;
					frontAxle.reboundRate = frontAxle.reboundRate + 3000;
					rearAxle.reboundRate = rearAxle.reboundRate + 3000;
				} else if (PlayerPrefs.HasKey ("Shucks02010")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 4000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 4000;
					frontAxle.bumpRate = frontAxle.bumpRate + 2500;
					rearAxle.bumpRate = rearAxle.bumpRate + 2500;
					frontAxle.reboundRate = frontAxle.reboundRate + 2500;
					rearAxle.reboundRate = rearAxle.reboundRate + 2500;
				} else if (PlayerPrefs.HasKey ("Shucks01010")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 2000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 2000;
					frontAxle.bumpRate = frontAxle.bumpRate + 2000;
					rearAxle.bumpRate = rearAxle.bumpRate + 2000;
					frontAxle.reboundRate = frontAxle.reboundRate + 2000;
					rearAxle.reboundRate = rearAxle.reboundRate + 2000;
				}
				if (PlayerPrefs.HasKey ("Brakes05010")) {
					
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 1200;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 1200;
				} else if (PlayerPrefs.HasKey ("Brakes04010")) {
					
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 1000;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 1000;
				} else if (PlayerPrefs.HasKey ("Brakes03010")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 800;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 800;
				} else if (PlayerPrefs.HasKey ("Brakes02010")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 600;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 600;
				} else if (PlayerPrefs.HasKey ("Brakes01010")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 400;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 400;
				}
			} else if (PlayerPrefs.GetInt("CurTruck") == 11) {
				if (PlayerPrefs.HasKey ("Shucks05011")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 10000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 10000;
					frontAxle.bumpRate = frontAxle.bumpRate + 4000;
					rearAxle.bumpRate = rearAxle.bumpRate + 4000;
					frontAxle.reboundRate = frontAxle.reboundRate + 4000;
					rearAxle.reboundRate = rearAxle.reboundRate + 4000;
				} else if (PlayerPrefs.HasKey ("Shucks04011")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 8000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 8000;
					frontAxle.bumpRate = frontAxle.bumpRate + 3500;
					rearAxle.bumpRate = rearAxle.bumpRate + 3500;
					frontAxle.reboundRate = frontAxle.reboundRate + 3500;
					rearAxle.reboundRate = rearAxle.reboundRate + 3500;
				} else if (PlayerPrefs.HasKey ("Shucks03011")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 6000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 6000;
					frontAxle.bumpRate = frontAxle.bumpRate + 3000;
					rearAxle.bumpRate = rearAxle.bumpRate + 3000;
					frontAxle.reboundRate = frontAxle.reboundRate + 3000;
					rearAxle.reboundRate = rearAxle.reboundRate + 3000;
				} else if (PlayerPrefs.HasKey ("Shucks02011")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 4000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 4000;
					frontAxle.bumpRate = frontAxle.bumpRate + 2500;
					rearAxle.bumpRate = rearAxle.bumpRate + 2500;
					frontAxle.reboundRate = frontAxle.reboundRate + 2500;
					rearAxle.reboundRate = rearAxle.reboundRate + 2500;
				} else if (PlayerPrefs.HasKey ("Shucks01011")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 2000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 2000;
					frontAxle.bumpRate = frontAxle.bumpRate + 2000;
					rearAxle.bumpRate = rearAxle.bumpRate + 2000;
					frontAxle.reboundRate = frontAxle.reboundRate + 2000;
					rearAxle.reboundRate = rearAxle.reboundRate + 2000;
				}
				if (PlayerPrefs.HasKey ("Brakes05011")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 1200;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 1200;
				} else if (PlayerPrefs.HasKey ("Brakes04011")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 1000;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 1000;
				} else if (PlayerPrefs.HasKey ("Brakes03011")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 800;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 800;
				} else if (PlayerPrefs.HasKey ("Brakes02011")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 600;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 600;
				} else if (PlayerPrefs.HasKey ("Brakes01011")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 400;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 400;
				}
			} else if (PlayerPrefs.GetInt("CurTruck") == 12) {
				if (PlayerPrefs.HasKey ("Shucks05012")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 10000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 10000;
					frontAxle.bumpRate = frontAxle.bumpRate + 4000;
					rearAxle.bumpRate = rearAxle.bumpRate + 4000;
					frontAxle.reboundRate = frontAxle.reboundRate + 4000;
					rearAxle.reboundRate = rearAxle.reboundRate + 4000;
				} else if (PlayerPrefs.HasKey ("Shucks04012")) {
					
					frontAxle.suspensionRate = frontAxle.suspensionRate + 8000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 8000;
					frontAxle.bumpRate = frontAxle.bumpRate + 3500;
					rearAxle.bumpRate = rearAxle.bumpRate + 3500;
					frontAxle.reboundRate = frontAxle.reboundRate + 3500;
					rearAxle.reboundRate = rearAxle.reboundRate + 3500;
				} else if (PlayerPrefs.HasKey ("Shucks03012")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 6000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 6000;
					frontAxle.bumpRate = frontAxle.bumpRate + 3000;
					rearAxle.bumpRate = rearAxle.bumpRate + 3000;
					frontAxle.reboundRate = frontAxle.reboundRate + 3000;
					rearAxle.reboundRate = rearAxle.reboundRate + 3000;
				} else if (PlayerPrefs.HasKey ("Shucks02012")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 4000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 4000;
					frontAxle.bumpRate = frontAxle.bumpRate + 2500;
					rearAxle.bumpRate = rearAxle.bumpRate + 2500;
					frontAxle.reboundRate = frontAxle.reboundRate + 2500;
					rearAxle.reboundRate = rearAxle.reboundRate + 2500;
				} else if (PlayerPrefs.HasKey ("Shucks01012")) {
					frontAxle.suspensionRate = frontAxle.suspensionRate + 2000;
					rearAxle.suspensionRate = rearAxle.suspensionRate + 2000;
					frontAxle.bumpRate = frontAxle.bumpRate + 2000;
					rearAxle.bumpRate = rearAxle.bumpRate + 2000;
					frontAxle.reboundRate = frontAxle.reboundRate + 2000;
					rearAxle.reboundRate = rearAxle.reboundRate + 2000;
				}
				if (PlayerPrefs.HasKey ("Brakes05012")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 1200;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 1200;
				} else if (PlayerPrefs.HasKey ("Brakes04012")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 1000;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 1000;
				} else if (PlayerPrefs.HasKey ("Brakes03012")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 800;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 800;
				} else if (PlayerPrefs.HasKey ("Brakes02012")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 600;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 600;
				} else if (PlayerPrefs.HasKey ("Brakes01012")) {
					frontAxle.brakeFrictionTorque = frontAxle.brakeFrictionTorque + 400;
					rearAxle.brakeFrictionTorque = rearAxle.brakeFrictionTorque + 400;
				}
			}
		}
		
		// Runs outside the play-mode and tag check, so every instance gets its wheel arrays
		// rebuilt, in the editor as well as in play. The upgrades above change only rates and
		// never wheel references, so their order relative to this call does not affect the arrays.
		SetWheels();
	}
	

	/// <summary>
	/// Rebuilds all derived wheel data from the axles' left and right slots. Each call assigns new
	/// arrays to frontAxle.wheels, rearAxle.wheels, every otherAxles entry's wheels, otherWheels
	/// and allWheels, rather than editing the old ones. Code still holding an old array keeps its
	/// previous contents.
	/// </summary>
	public void SetWheels() {
		
		// Wheel position
		
		
		if(frontAxle.leftWheel)
			
			frontAxle.leftWheel.wheelPos = WheelPos.FRONT_LEFT;
		
		// A position is written only when the slot holds a wheel. A wheel moved to another corner
		// slot gets its new position on the next call.
		if(frontAxle.rightWheel)
			
			frontAxle.rightWheel.wheelPos = WheelPos.FRONT_RIGHT;
		
		
		// Only the four corner slots get a WheelPos. Wheels on otherAxles keep whatever wheelPos
		// they already had.
		if(rearAxle.leftWheel)
			
			rearAxle.leftWheel.wheelPos = WheelPos.REAR_LEFT;
		
		if(rearAxle.rightWheel)
			
			rearAxle.rightWheel.wheelPos = WheelPos.REAR_RIGHT;
		
		
		
	
	
		// Arrays of wheels
	
		
	
		// FRONT
	
	
		frontAxle.wheels = new Wheel[0];
	
	
			
		// Left always comes first, so with both wheels set, frontAxle.wheels is [left, right]. The
		// empty array assigned just above is what remains when neither wheel is set.
		if(frontAxle.leftWheel != null && frontAxle.rightWheel != null) {
			
			frontAxle.wheels = new Wheel[2];
			
			frontAxle.wheels[0] = frontAxle.leftWheel;
			
			frontAxle.wheels[1] = frontAxle.rightWheel;
			
		}else if(frontAxle.leftWheel != null || frontAxle.rightWheel != null) {
			
			// Exactly one of the two wheels is set here, so a one-element array holds whichever
			// one it is.
			frontAxle.wheels = new Wheel[1];
			
			if(frontAxle.leftWheel != null) {
				
				frontAxle.wheels[0] = frontAxle.leftWheel;
				
			}else {
				
				frontAxle.wheels[0] = frontAxle.rightWheel;
				
			}
			
		}
	
	
	
		// clamp frontAxle.camber
		
		frontAxle.camber = Mathf.Clamp(frontAxle.camber, -10, 10);
		
		
			
		// REAR
		
		
		rearAxle.wheels = new Wheel[0];
				
		// The rear axle is handled like the front, after the front camber has been clamped to the
		// range -10 to 10. A camber of 15 becomes 10 and -12 becomes -10. The clamp writes back
		// into the field, so an inspector value outside that range is overwritten.
		if(rearAxle.leftWheel != null && rearAxle.rightWheel != null) {
			
			rearAxle.wheels = new Wheel[2];
			
			rearAxle.wheels[0] = rearAxle.leftWheel;
			
			rearAxle.wheels[1] = rearAxle.rightWheel;
		
		}else if(rearAxle.leftWheel != null || rearAxle.rightWheel != null) {
		
			// As with the front, a single assigned rear wheel always lands at index 0, whichever
			// side it is on.
			rearAxle.wheels = new Wheel[1];
			
			if(rearAxle.leftWheel != null) {
				
				rearAxle.wheels[0] = rearAxle.leftWheel;
				
			}else {
				
				rearAxle.wheels[0] = rearAxle.rightWheel;
				
			}
			
		}
		
		
		// clamp rearAxle.camber
		
		rearAxle.camber = Mathf.Clamp(rearAxle.camber, -10, 10);
		
		
		// OTHER AXLES
		
		Wheel[] ow = new Wheel[otherAxles.Length * 2];
		
		// ow is sized for two wheels per extra axle, the most any axle can add, and numWheels
		// counts the slots actually filled. For example, three axles with two, two and one wheels
		// give an ow of length 6 and numWheels of 5.
		int numWheels = 0;
			
		// Each axle's own wheels array and ow are filled in the same pass, so otherWheels follows
		// otherAxles order with left before right on each axle.
		foreach(Axle axle in otherAxles) {
						
			if(axle.leftWheel != null && axle.rightWheel != null) {
				
				axle.wheels = new Wheel[2];
				
				// The chained assignment stores the same wheel in the axle's own array and in ow
				// at the next free index. numWheels then moves past both slots.
				axle.wheels[0] = ow[numWheels] = axle.leftWheel;
				
				axle.wheels[1] = ow[numWheels + 1] = axle.rightWheel;
				
				
				numWheels += 2;
				
				
			}else {
				
				// Every axle that lacks a left or a right wheel takes this branch. It gets a
				// one-element array holding leftWheel if that is set and rightWheel otherwise, and
				// it adds one to numWheels.
				axle.wheels = new Wheel[1];
				
				if(axle.leftWheel != null) {
					
					axle.wheels[0] = ow[numWheels] = axle.leftWheel;
					
				}else {
					
					axle.wheels[0] = ow[numWheels] = axle.rightWheel;
					
				}
				
				
				// After either branch, the extra axle's camber is clamped to -10 to 10, the same
				// as the front and rear axles.
				numWheels++;
				
			}
			
			// clamp axle.camber
			
			axle.camber = Mathf.Clamp(axle.camber, -10, 10);
		
		}
		
		// Trims ow to the filled count. In the example above, Array.Copy moves the first 5 entries
		// into a 5-element otherWheels. With no extra axles, both ow and otherWheels have length
		// 0.
		otherWheels = new Wheel[numWheels];
		
		Array.Copy(ow, otherWheels, numWheels);
		

		
		// ALL WHEELS
	
		
		allWheels = new Wheel[frontAxle.wheels.Length + rearAxle.wheels.Length + otherWheels.Length];
		
		// allWheels is laid out front, then rear, then extra axles. With two front, two rear and
		// five other wheels, it has 9 entries: the rear wheels at indices 2 and 3 and the extra
		// wheels at 4 through 8.
		frontAxle.wheels.CopyTo(allWheels, 0);
		
		rearAxle.wheels.CopyTo(allWheels, frontAxle.wheels.Length);
		
		// otherWheels starts right after the front and rear wheels. With no extra axles this copy
		// is skipped, and allWheels holds only the front and rear wheels.
		if(otherWheels.Length != 0)
			
			otherWheels.CopyTo(allWheels, frontAxle.wheels.Length + rearAxle.wheels.Length);
		
	
	}
	
	

	

}

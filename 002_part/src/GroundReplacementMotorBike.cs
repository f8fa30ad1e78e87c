using UnityEngine;
using System.Collections;

/// <summary>
/// Recycles ground, scenery and obstacles toward negative z as the player travels that way; a
/// ground counts as passed once it is more than 100 units past the player in +z.
/// </summary>
[System.Serializable]
public class GroundReplacementMotorBike : MonoBehaviour
{
	private CarMotorBike player;
	//pos of the front after being replaced on start ( which equals to the main ).
	private Vector3 newpos01;
	//pos of the front after being replaced on first time ( which equals to the 1st sub ).
	private Vector3 newpos02;
	//distance between the  first main and the player.
	private float distscene01;
	//distance between the  first sub and the player.
	private float distscene02;

	//2 grounds of the scenes: main scene and a sub scene in-front of it.
	public Transform Scene01;
	public Transform Scene02;

	//2 types of replacable ground contain (Straight & Wide Breackablen Grounds).
	public Transform[] StraightGrounds;
	public Transform[] BrokenGrounds;

	//distance between the selected ground and the player.
	private float dist;
	// array of grounds used by obsticles.
	public Transform[] GroundPool;
	// length of the pool.
	private int PoolLength;
	//free ground pos in the pool.
	private int lastpos;
	//Set the random ground index from the pool.
	private int h;

	//obsticles array.
	public Transform[] Obsticles;
	//index of the obsticle while replacing.
	private int ObticlePicked;
	//obsticle pos on the ground ( any, left or right ). 
	private string ObticlePos;
	//random postion of the obsticle ( if there is ). 
	private int randObsticlePos;
	//axe breakable ground which rases in the middle.
	public Transform BreakableGroundMiddle;
	//axe breakable ground initial pos.
	private float BreakableGroundMiddlePos;
	//distance between the axe breackable ground middle and the player.
	private float BreakableGroundMiddleDist;
	private float smoothTime = 0.3f;
	private float yVelocity;
	//note: this script also used for some scenes which doesn't have obsticles, so gameended prevent the scenes to be null.
	private bool gameEnded;
	private int probability;
	private int extraobsticle;
	//number of straight grounds the pool must exceed before grounds are replaced.
	public int poollength = 3;
	/*3 way to improve replacment overhead: limiting the pool\making the pool bigger\making the pool specific for each ground , 
	we don't want to lose too much of the whatching time of the ground for selecting it as a pool option and also we shouldn't make the pool too big
	which makes the time to find the right ground be too large for the program to continue performing in that frame.*/
	public void Start ()
	{
		// Only the first CarMotorBike found is used, and every distance below is taken from its
		// Target() z.
		player = (CarMotorBike)Object.FindObjectOfType (typeof(CarMotorBike));
		newpos01 = Scene01.position;
		newpos01.z = newpos01.z - 2822 ;

		newpos02 = Scene01.position; 
		// Scene02 starts staggered by half a ground: for Scene01 at z 0 it first goes to -4233,
		// and Scene01 to -2822.
		newpos02.z = newpos02.z - (2822 + 1411);

		//make sure that the first free pos won't be existed in the pool.
		lastpos = -351;
		// Stored so the middle ground can snap back to this height once the player is out of
		// range.
		BreakableGroundMiddlePos = BreakableGroundMiddle.position.y;
		gameEnded = false;
	}
	// Update is called once per frame
	public void Update ()
	{
		//Create a Fixed list of available postions of the grounds in the pool.
		if (!gameEnded) {
			//Distracte between player and scene, updates every frame.
			distscene01 = player.Target ().z - Scene01.position.z;
			distscene02 = player.Target ().z - Scene02.position.z;
			BreakableGroundMiddleDist = player.Target ().z - BreakableGroundMiddle.position.z;

			// The middle ground only sinks inside a 250 unit window, from 50 before the player
			// reaches it to 200 after.
			if (BreakableGroundMiddleDist <= 50.0f && BreakableGroundMiddleDist >= - 200.0f) 
			{
				// Eases y toward -10 over about 0.3 seconds; yVelocity carries the easing state
				// between frames.
				var pos = Mathf.SmoothDamp (BreakableGroundMiddle.position.y, -10f, ref yVelocity, smoothTime);
				var newpos = BreakableGroundMiddle.position;
				newpos.y = pos;
				BreakableGroundMiddle.position = newpos;	
			} else 
			{
				var pos =  BreakableGroundMiddlePos;
				var newpos = BreakableGroundMiddle.position;
				newpos.y = pos;
				BreakableGroundMiddle.position = newpos;
			}
			//replace scenes
			if (distscene01 < -1411/*distance of replacment is the ground length( 2822 ) / 2, so the half of the ground in front of player is seen*/) {
				var pos = newpos01.z ;
				Scene01.position = new Vector3 (Scene01.position.x, Scene01.position.y, pos);
				// After each move the next target drops another 2822, so the scene keeps
				// leapfrogging to the same spacing.
				newpos01 = Scene01.position;
				newpos01.z = newpos01.z - 2822;
			}

			if (distscene02 < -1411) {
				var pos = newpos02.z ;
				Scene02.position = new Vector3 (Scene02.position.x, Scene02.position.y, pos);
				newpos02 = Scene02.position;
				newpos02.z = newpos02.z - 2822;
			}

			//the idea here is to put any ground in front of player in pool and select a random one then repalce it's pos with the last free pos.

			//free pool from grounds behind
			PoolLength = 0;
			// The pool is rebuilt every frame, so a slot only holds grounds that are behind this
			// frame.
			for (int i = 0; i < GroundPool.Length; i++)
				GroundPool [i] = null;
			
			for (int i = 0; i < StraightGrounds.Length; i++) 
			{
				Transform obj = StraightGrounds [i];
				dist = player.Target ().z - obj.position.z;
				if (dist < -100) {
					// Slots are picked from 0 to 10, so GroundPool needs at least 11 entries; with
					// more than 11 passed grounds every slot fills and the retry loop cannot end.
					h = Random.Range (0, 11);
					while (GroundPool [h] != null)
						h = Random.Range (0, 11);
					GroundPool [h] = obj;
					// Only straight grounds are counted, so broken grounds alone never trigger a
					// replacement.
					PoolLength++;
				}
			}

			for (int i = 0; i < BrokenGrounds.Length; i++) 
			{
				Transform obj = BrokenGrounds [i];
				dist = player.Target ().z - obj.position.z;
				if (dist < -100) {
					h = Random.Range (0, 11);
					while (GroundPool [h] != null)
						h = Random.Range (0, 11);
					GroundPool [h] = obj;
				}
			}
			//Replace obsticles position and the ground where the obsticle is on.
			if (PoolLength > poollength) {
				/*basically its gonna add a diffirent structure of obsticles for grounds, we want to position it only when we have a strught ground( any ). The hight value indecating the possibility
				of ground picking top odds of being picked and where the value is low so low the odds.
				For the sunblocks it's different, since it's abridge, we want to put them in place of broken ground which indectae left or right or both left and right in shorter version of Ground array ( middle ground is an option for the sunblock too ).
				Idea is to fill the structure and once we have enough length ( value of limit "poollength" ), the remaining grounds will be thow away.
				For example we have in length of poollength = 2 : any, broken, broken for the first 3 grounds which we have drifted from the back to the front of player
				the next ground is broken and the next and next time we want to replace the ground, the structure of the obsticle's ground which is going to be: any, broken, broken, broken.
				We dont want to use it again and again, so there should be a limit of the ground having any obsticle, cause the more limit we have the less randomness we are gonna get for the level,
				if there isn't any limitation, then the level is gonna get too crowded with the meaningless obsticles so lets say one of middle ground will have obsticles random order what ever it is (any or broken).
				The height value ( 1 - 100) which determine the probability of how and which ground will have obsticle on it, NOTE:
				we need to move the pos first and then check the where the ground is put( middle or side ) because we need to have an initial pos for each sub obsticle. */

				ObticlePos = "none";
				foreach (Transform obj in GroundPool) 
					if (obj != null) {
						// Each pooled ground goes 96 below the last placed one and becomes the new
						// last, so grounds chain together; the first lands at -447 from the -351
						// start.
						obj.position = new Vector3 (obj.position.x, obj.position.y, lastpos - 96);
						lastpos = (int)obj.position.z;
						// Values 0 to 99 give an index 0 to 9: index 0 gets 11 values, 9 gets 9
						// and the rest 10 each, so Obsticles needs 10 entries.
						probability = Random.Range (0, 100);
							if (probability <= 10) 
							ObticlePicked = 0;
							else if (probability <= 20)
							ObticlePicked = 1;
							else if (probability <= 30)
							ObticlePicked = 2;
							else if (probability <= 40)
							ObticlePicked = 3;
							else if (probability <= 50)
							ObticlePicked = 4;
							else if (probability <= 60)
							ObticlePicked = 5;
							else if (probability <= 70)
							ObticlePicked = 6;
							else  if (probability <= 80)
							ObticlePicked = 7;
							else if (probability <= 90)
							ObticlePicked = 8;
							else  ObticlePicked = 9;

					// Only obstacles the player has already passed by more than 10 units are
					// moved, so nothing ahead of the player jumps.
					if (Obsticles [ObticlePicked].position.z > player.Target ().z + 10/*only move those who are behind the player*/) {
						Obsticles [ObticlePicked].position = new Vector3 (Obsticles [ObticlePicked].position.x, Obsticles [ObticlePicked].position.y, obj.position.z);
						 // Obstacles 7 and 9 skip the lane choice and are always centred.
						 if (ObticlePicked != 7 && ObticlePicked != 9) {
							//check the ground type where the obsticle is on.
							for (int i = 0; i < StraightGrounds.Length; i++) 
								if (obj == StraightGrounds [i])
									ObticlePos = "any";
							for (int i = 0; i < BrokenGrounds.Length; i++) 
								if (obj == BrokenGrounds [i]) {
									// Only broken grounds at indexes 1 and 3 set a side; any other
									// broken ground keeps the side of the previous ground in this
									// pass.
									if (i == 1)
										ObticlePos = "left";
									if (i == 3)
										ObticlePos = "right";
								}

							if (ObticlePos == "any") {
								// Lanes are x 0, 7 and -7 with odds 4, 3 and 3 in 10.
								randObsticlePos = Random.Range (0, 10);
								if ((ObticlePicked != 8))
									if (randObsticlePos < 4) {
										Obsticles [ObticlePicked].position = new Vector3 (0, Obsticles [ObticlePicked].position.y, Obsticles [ObticlePicked].position.z);
									} else if (randObsticlePos < 7) {
										Obsticles [ObticlePicked].position = new Vector3 (7, Obsticles [ObticlePicked].position.y, Obsticles [ObticlePicked].position.z);
									} else {
										Obsticles [ObticlePicked].position = new Vector3 (-7, Obsticles [ObticlePicked].position.y, Obsticles [ObticlePicked].position.z);
									}
								else if (randObsticlePos < 4) {
									// The int overload excludes the max, so this is always
									// obstacle 1.
									extraobsticle = Random.Range (1, 2);
									if (Obsticles [extraobsticle].position.z > player.Target ().z + 10) {
										Obsticles [extraobsticle].position = new Vector3 (Obsticles [extraobsticle].position.x, Obsticles [extraobsticle].position.y, obj.position.z);
										Obsticles [extraobsticle].position = new Vector3 (7, Obsticles [extraobsticle].position.y, Obsticles [extraobsticle].position.z);
									}
									Obsticles [ObticlePicked].position = new Vector3 (0, Obsticles [ObticlePicked].position.y, Obsticles [ObticlePicked].position.z);
								} else if (randObsticlePos < 7) {
									extraobsticle = Random.Range (1, 2);
									if (Obsticles [extraobsticle].position.z > player.Target ().z + 10) {
										Obsticles [extraobsticle].position = new Vector3 (Obsticles [extraobsticle].position.x, Obsticles [extraobsticle].position.y, obj.position.z);
										Obsticles [extraobsticle].position = new Vector3 (0, Obsticles [extraobsticle].position.y, Obsticles [extraobsticle].position.z);
									}
									Obsticles [ObticlePicked].position = new Vector3 (7, Obsticles [ObticlePicked].position.y, Obsticles [ObticlePicked].position.z);
								} else {
									extraobsticle = Random.Range (1, 2);
									if (Obsticles [extraobsticle].position.z > player.Target ().z + 10) {
										Obsticles [extraobsticle].position = new Vector3 (Obsticles [extraobsticle].position.x, Obsticles [extraobsticle].position.y, obj.position.z);
										Obsticles [extraobsticle].position = new Vector3 (7, Obsticles [extraobsticle].position.y, Obsticles [extraobsticle].position.z);
									}
									Obsticles [ObticlePicked].position = new Vector3 (-7, Obsticles [ObticlePicked].position.y, Obsticles [ObticlePicked].position.z);
								}
							} else if (ObticlePos == "left") {
								randObsticlePos = Random.Range (0, 10);
								if (randObsticlePos < 5) {
									Obsticles [ObticlePicked].position = new Vector3 (0, Obsticles [ObticlePicked].position.y, Obsticles [ObticlePicked].position.z);
								} else {
									Obsticles [ObticlePicked].position = new Vector3 (7, Obsticles [ObticlePicked].position.y, Obsticles [ObticlePicked].position.z);
								}
							} else if (ObticlePos == "right") {
								randObsticlePos = Random.Range (0, 10);
								if (randObsticlePos < 5) {
									Obsticles [ObticlePicked].position = new Vector3 (0, Obsticles [ObticlePicked].position.y, Obsticles [ObticlePicked].position.z);
								} else {
									Obsticles [ObticlePicked].position = new Vector3 (-7, Obsticles [ObticlePicked].position.y, Obsticles [ObticlePicked].position.z);
								}
							}
						}else{
							//this one moves the middle sunblock little forward so it won't collide with what is at the middle.
							Obsticles [ObticlePicked].position = new Vector3 (Obsticles [ObticlePicked].position.x, Obsticles [ObticlePicked].position.y, Obsticles [ObticlePicked].position.z - 20);
								Obsticles [ObticlePicked].position = new Vector3 (0, Obsticles [ObticlePicked].position.y, Obsticles [ObticlePicked].position.z);
						}
					}
          	 	 }
        	 }
   	   }
     }
	/// <summary>
	/// After this Update does nothing, leaving every ground and obstacle where it is.
	/// </summary>
	public void GameEnded ()
	{
		gameEnded = true;
	}

	public IEnumerator yeildforme()
	{
		yield return new WaitForEndOfFrame ();
	}
}

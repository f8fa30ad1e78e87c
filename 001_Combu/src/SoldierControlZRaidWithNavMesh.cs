/*
 * Runs one enemy soldier that chases the player on the navigation mesh every frame while alive
 * and, once within 30 units, fires at the player on a randomized cooldown. The weapon string in
 * Bazoca drives almost everything: Start uses it to pick the starting animation, the shot range
 * and the damage range, and Update uses it to pick the fire interval, animation, sound, projectile
 * and damage. Damage goes to the player through SendMessage("GotHit"), while this soldier's own
 * GotHit adds up damage until it reaches MyHealth. Dying swaps in a ragdoll and deactivates the
 * soldier; Respawn clears the flags so chasing and spotting start again.
 */
using UnityEngine;
using System.Collections;

public class SoldierControlZRaidWithNavMesh : MonoBehaviour {

	public GameObject myRagDoll;

	/// <summary>
	/// Counts damage taken upward from zero; the soldier dies once it reaches MyHealth, so MyHealth
	/// works as the hit-point total.
	/// </summary>
	public int Health = 0;
	public int MyHealth;
	bool Dead;

	Transform Tr;
	
	public Transform Player;
	Vector3 PlayerPosNoY;
	float dist;

	private float nextFire;
	float fireRate = 3.0f;
	public ParticleEmitter GunShotMuzzle;
	
	public float smoothTime = 0.3F;
	Vector3 zapNoise = Vector3.zero;
	
	bool CanShoot;
	
	public AudioClip ShotSound;

	public GameObject bullet;
	Vector3 bullerPos;

	bool gotSpoted;
	public ParticleEmitter myWarnning;
	public AudioClip WarningSound;
	public AudioClip DieSound;

	/// <summary>
	/// Recognised values are ShotGun, Bazoca, Grenade, Flame, Energy, Rifle, Sniper, JetPackPistol,
	/// JetPack2Pistols and MiniMarine. Any other value leaves shootrange at 0, and because distZ
	/// &lt; 0 is never true, such a soldier never fires.
	/// </summary>
	public string Bazoca;

	public GameObject MyWeapon;
	public GameObject ExtraItem01;
	public GameObject ExtraItem02;
	public GameObject JetPackFire;

	public Animation MyAnimation;
	int g;
	string whichAnim;

	/// <summary>
	/// shootrange is the distance at which the cooldown is used and a shot is tried; DamageRange is
	/// the shorter distance at which the hit-scan weapons actually deal damage.
	/// </summary>
	int shootrange= 0;
	float DamageRange = 0f;

	public AudioClip RocketSound;
	public AudioClip GrenadeSound;

	public int EarnCoinValue;

	//Energy Weapon
	public LineRenderer lineRenderer;
	/// <summary>
	/// Time at which the Energy beam is hidden again, set 0.2 seconds after each zap.
	/// </summary>
	float stopTime;
	public int DamageValue;

	public ParticleEmitter GunShotMuzzle02;

	void Awake () {

		Player = GameObject.FindWithTag("Player").GetComponent<Transform>();
		
	}

	float yVelocity =0f;
	float newPosition =0f;

	float movetopos;			//for JetPack

	bool TurnLeft;
	bool TurnRight;
	float NewRotation;
	float yVelocity2;

	NavMeshAgent MyNavAgent;

	void Start() {						//Using Insted of OnEnable
		
		Tr = transform;

		MyNavAgent = Tr.GetComponent<NavMeshAgent> ();

		// Health is reset here and also on death, because Start runs only once per component and a
		// reactivated soldier must count damage from zero again.
		Health = 0;
		fireRate = Random.Range (1f, 2f);

		MyAnimation = GetComponent("Animation") as Animation;

		// The integer Random.Range excludes its upper bound, so g is 0–9: 0–3 gives idle_01 (4 in
		// 10), 4–6 gives idle_02 and 7–9 gives idle_03 (3 in 10 each).
		g=Random.Range(0,10);
		if(g <= 3){
			whichAnim = "idle_01";
		}
		else if(g <= 6){
			whichAnim = "idle_02";
		}
		else{
			whichAnim = "idle_03";
		}


		if(Bazoca != "JetPackPistol" && Bazoca != "JetPack2Pistols" && Bazoca != "MiniMarine"){
			MyAnimation.wrapMode = WrapMode.Loop;
			MyAnimation[whichAnim].speed =1;
			MyAnimation.Play(whichAnim);
		} 
		else if(Bazoca == "MiniMarine"){
			MyAnimation.wrapMode = WrapMode.Loop;
			MyAnimation["run"].speed =1;
			MyAnimation.Play("run");
		}
		else {
			MyAnimation.wrapMode = WrapMode.Loop;
			MyAnimation["Flying"].speed =0.2f;
			MyAnimation.Play("Flying");
		}

		if(Bazoca == "ShotGun"){
			shootrange = 20;
		}
		else if(Bazoca == "Bazoca"){
			shootrange = 22;
		}
		else if(Bazoca == "Grenade"){
			shootrange = 25;
		}
		else if(Bazoca == "Flame"){
			shootrange = 30;
			DamageRange = 15f;
		}
		else if(Bazoca == "Energy"){
			shootrange = 32;
			DamageRange = 18f;
		}
		else if(Bazoca == "Rifle"){
			shootrange = 32;
			DamageRange = 20f;
		}
		else if(Bazoca == "Sniper"){
			shootrange = 32;
			DamageRange = 21f;
		}
		else if(Bazoca == "JetPackPistol"){
			shootrange = 32;
			DamageRange = 23f;
		}
		else if(Bazoca == "JetPack2Pistols"){
			shootrange = 32;
			DamageRange = 24f;
		}
		else if(Bazoca == "MiniMarine"){
			shootrange = 5;
		}

		movetopos = Random.Range(0, 10);
		if(movetopos <= 5){
			movetopos = -3.9f;
		}
		else{
			movetopos = 3.9f;
		}
		
	
	}

	void Update () {

		if(!Dead){
			MyNavAgent.SetDestination (Player.position);
		}

		float distZ = Vector3.Distance(Player.position, Tr.position);

		PlayerPosNoY = Player.position;
		PlayerPosNoY.y = 0f;

		// The 30-unit spotting radius is separate from shootrange, so a Rifle soldier at 31 units
		// is spotted but never fires.
		if(distZ < 30 && !Dead) {

			// gotSpoted stays true until Respawn, so the warning, the sound, the tag change and
			// SpotZombie happen once per life.
			if(!gotSpoted){
				gotSpoted = true;
				Player.gameObject.SendMessage("SpotZombie");
				myWarnning.emit = true;
				Tr.gameObject.tag = "Zombie";
				GetComponent<AudioSource>().PlayOneShot(WarningSound);
			}

			if(Time.time > nextFire && distZ < shootrange) {

				// The cooldown uses the fireRate drawn earlier, and the value drawn just below
				// only applies to the next shot. For example, a Sniper first waits its Start
				// value, such as 1.5 s, and only then waits 3–3.5 s.
				nextFire = Time.time + fireRate;

				if(Bazoca == "Bazoca"){
					fireRate = Random.Range(2f, 3.5f);
				}
				else if(Bazoca == "ShotGun"){
					fireRate = Random.Range(1f, 2f);
				}
				else if(Bazoca == "Grenade"){
					fireRate = Random.Range(2f, 3f);
				}
				else if(Bazoca == "Flame"){
					fireRate = Random.Range(1f, 2f);
				}
				else if(Bazoca == "Energy"){
					fireRate = Random.Range(2f, 3.5f);
				}
				else if(Bazoca == "Rifle"){
					fireRate = Random.Range(2f, 3f);
				}
				else if(Bazoca == "Sniper"){
					fireRate = Random.Range(3f, 3.5f);
				}
				else if(Bazoca == "JetPackPistol"){
					fireRate = Random.Range(1f, 2f);
				}
				else if(Bazoca == "JetPack2Pistols"){
					fireRate = Random.Range(1f, 1.5f);
				}
				else if(Bazoca == "MiniMarine"){
					fireRate = Random.Range(2, 3);
				}

				// CanShoot starts false, so the first time the cooldown passes in range nothing is
				// fired and the shot is only armed; the first real shot comes one interval later.
				if(CanShoot) {

					MyAnimation.wrapMode = WrapMode.Once;

					if(Bazoca == "Bazoca"){
						MyAnimation["shot_rocket _launcher"].speed =1;
						MyAnimation.Play("shot_rocket _launcher");

						GetComponent<AudioSource>().PlayOneShot(RocketSound);

						GunShotMuzzle.Emit();
					}
					else if(Bazoca == "ShotGun"){
						MyAnimation["shot_shotgun"].speed =2;
						MyAnimation.Play("shot_shotgun");

						GetComponent<AudioSource>().PlayOneShot(ShotSound);

						GunShotMuzzle.Emit();
					}
					else if(Bazoca == "Grenade"){
						MyAnimation["shot_grenade_launcher"].speed =3;
						MyAnimation.Play("shot_grenade_launcher");

						GetComponent<AudioSource>().PlayOneShot(GrenadeSound);

						GunShotMuzzle.Emit();
					}

					bullerPos = Tr.position;
					bullerPos += Vector3.up * 1.5f;

					// The aim vector is taken before the spawn point is moved, so it points from
					// the soldier's feet to the player's pivot.
					Vector3 bulletDirection = Player.position - Tr.position;

					if(Bazoca == "Bazoca" || Bazoca == "Grenade"){
						bullerPos -= Vector3.forward * 1.5f;
					}

					// Lowering the aim by 2 tilts spawned projectiles downward.
					bulletDirection.y -= 2;

					// Rifle, Sniper and both jetpack kinds spawn a projectile here and also deal
					// hit-scan damage below, but only inside their DamageRange.
					if(Bazoca != "Flame" && Bazoca != "Energy" && Bazoca != "MiniMarine"){
						Instantiate(bullet, bullerPos, Quaternion.LookRotation(bulletDirection));
					}

					// ShotGun damage does not check DamageRange (0 for this kind), so every
					// ShotGun shot within 20 units hits.
					if(Bazoca == "ShotGun"){
						Player.gameObject.SendMessage("GotHit", DamageValue);
					}

					// Flame has shootrange 30 and DamageRange 15, so at 22 units the cooldown is
					// used up and nothing visible happens; at 12 units the player is hit.
					if(Bazoca == "Flame" && distZ < DamageRange){
						MyAnimation["shot_flamethrower"].speed =1;
						MyAnimation.Play("shot_flamethrower");
						Player.gameObject.SendMessage("GotHit", DamageValue);
					}

					//Energy Weapon
					if(Bazoca == "Energy" && distZ < DamageRange){
						lineRenderer.enabled = true;
						stopTime = Time.time + 0.2f;
						// Offsets the beam end by up to ±0.5 in x and z so each zap lands slightly
						// off the player.
						zapNoise = new Vector3(Random.Range(-1.0F, 1.0F), 0, 
						                       Random.Range(-1.0F, 1.0F)) * 0.5f;
						MyAnimation["shot_Energy_weapon"].speed =1;
						MyAnimation.Play("shot_Energy_weapon");
						GetComponent<AudioSource>().PlayOneShot(ShotSound);
						Player.gameObject.SendMessage("GotHit", DamageValue);
					}

					if(Bazoca == "Rifle" && distZ < DamageRange){
						MyAnimation["shot_rifle"].speed =3;
						MyAnimation.Play("shot_rifle");

						GetComponent<AudioSource>().PlayOneShot(ShotSound);
						GunShotMuzzle.Emit();
						Player.gameObject.SendMessage("GotHit", DamageValue);
					}

					if(Bazoca == "Sniper" && distZ < DamageRange){
						MyAnimation["shot_sniper"].speed =3;
						MyAnimation.Play("shot_sniper");

						GetComponent<AudioSource>().PlayOneShot(ShotSound);
						GunShotMuzzle.Emit();
						Player.gameObject.SendMessage("GotHit", DamageValue);
					}

					if(Bazoca == "JetPackPistol" && distZ < DamageRange && distZ > 0){

						GetComponent<AudioSource>().PlayOneShot(ShotSound);
						GunShotMuzzle.Emit();
						Player.gameObject.SendMessage("GotHit", DamageValue);
					}

					if(Bazoca == "JetPack2Pistols" && distZ < DamageRange && distZ > 0){

						GetComponent<AudioSource>().PlayOneShot(ShotSound);
						GunShotMuzzle.Emit();
						GunShotMuzzle02.Emit();
						Player.gameObject.SendMessage("GotHit", DamageValue);
					}

					// MiniMarine never spawns a projectile; with shootrange 5 this is a melee hit
					// at 5 units or less.
					if(Bazoca == "MiniMarine" && distZ <= shootrange){
						g=Random.Range(0,10);
						Player.gameObject.SendMessage("GotHit", DamageValue);

					}
					
				}
				
				CanShoot = true;
				
			}

			// Jetpack soldiers restart the looping Flying animation every frame they are in range.
			if(Bazoca == "JetPackPistol" || Bazoca == "JetPack2Pistols"){
				MyAnimation.wrapMode = WrapMode.Loop;
				MyAnimation["Flying"].speed =0.2f;
				MyAnimation.Play("Flying");

				if(Tr.position.x >= 3.8f){
					movetopos = -3.9f;
				}
				else if(Tr.position.x <= -3.8f){
					movetopos = 3.9f;
				}
			}

			if(Bazoca == "MiniMarine" && !Dead){

				// With shootrange 5 both tests are the same: beyond 5 units it runs, and closer
				// than that it plays the kick.
				if(distZ > shootrange && distZ > 5){
					MyAnimation.wrapMode = WrapMode.Loop;
					MyAnimation["run"].speed =1;
					MyAnimation.Play("run");
				}
				else if(distZ > 0){

					MyAnimation.wrapMode = WrapMode.Once;
					whichAnim = "action1_kick";
					MyAnimation[whichAnim].speed =1;
					MyAnimation.Play(whichAnim);
				}
				else{
					MyAnimation.Stop();
				}
			}

			// While the zap lasts, both beam ends are redrawn every frame to follow the player,
			// and a random texture offset makes the beam flicker.
			if(Bazoca == "Energy"){
				if(Time.time < stopTime){
					lineRenderer.SetPosition(0,lineRenderer.transform.position);
					lineRenderer.SetPosition(1,Player.position + zapNoise);
					lineRenderer.sharedMaterial.mainTextureOffset = new Vector2(Random.value, 0);
				}else{
					lineRenderer.enabled = false;
				}
			}
		}
		
	}

	IEnumerator WaitForSecond () {
		yield return new WaitForSeconds( 1f );
	}

	/// <summary>
	/// The damage check ignores further hits once Dead is set, so the death steps run only once per
	/// life.
	/// </summary>
	void GotHit (int val) {

		Health += val;
		
		if (Health >= MyHealth && !Dead) {
			
			Dead = true;
			
			var myGORagDoll = Instantiate(myRagDoll, Tr.position, Tr.rotation) as GameObject;
			var myRagdollObject = myGORagDoll.gameObject.GetComponentInChildren<Rigidbody>();

			Health = 0;
			// The clip plays at a point rather than on this AudioSource because the soldier is
			// deactivated a few lines later, which would cut off its own source.
			AudioSource.PlayClipAtPoint(DieSound, Tr.position, GetComponent<AudioSource>().volume);

			Player.SendMessage("CoinCollect", EarnCoinValue);
			Player.SendMessage("Kills");

			// The ragdoll is a separate object and removes itself after 10 seconds, whatever
			// happens to the soldier.
			Destroy(myGORagDoll.gameObject, 10);

			this.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Here g is 0–14: non-jetpack, non-MiniMarine soldiers get idle_01 for 0–5, idle_02 for 6–10
	/// and idle_03 for 11–14. MiniMarine gets one of four emoution clips in blocks of three, or
	/// dance for 13–14.
	/// </summary>
	void GameOver () {	//Coming From Player

		Dead = true;
		g=Random.Range(0,15);
		if(g <= 5){
			whichAnim = "idle_01";
		}
		else if(g <= 10){
			whichAnim = "idle_02";
		}
		else{
			whichAnim = "idle_03";
		}
		if(Bazoca != "JetPackPistol" && Bazoca != "JetPack2Pistols" && Bazoca != "MiniMarine"){
			MyAnimation.wrapMode = WrapMode.Loop;
			MyAnimation[whichAnim].speed =1;
			MyAnimation.Play(whichAnim);
		} 
		else if(Bazoca == "MiniMarine"){

			if(g <= 3){
				whichAnim = "emoution-1";
				TurnLeft = true;
			}
			else if(g <= 6){
				whichAnim = "emoution-2";
				TurnLeft = true;
			}
			else if(g <= 9){
				whichAnim = "emoution-3";
				TurnLeft = true;
			}
			else if(g <= 12){
				whichAnim = "emoution-4";
				TurnLeft = true;
			}
			else{
				whichAnim = "dance";
				TurnRight = true;
			}

			MyAnimation.wrapMode = WrapMode.Loop;
			MyAnimation[whichAnim].speed =0.5f;
			MyAnimation.Play(whichAnim);
		}
		else {
			MyAnimation.wrapMode = WrapMode.Loop;
			MyAnimation["Flying"].speed =0.2f;
			MyAnimation.Play("Flying");
		}
	}

	/// <summary>
	/// Unlike GotHit, this gives no coins and spawns no ragdoll; it only reports PassedMe and hides
	/// the soldier.
	/// </summary>
	void Die() {	//Coming From Death Wall
		
		Dead = true;

		Player.SendMessage ("PassedMe");
		
		Health = 0;

		print ("Sent PassedMe to Player");

		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Health is not touched here; GotHit and Die already reset it before deactivating.
	/// </summary>
	void Respawn() {

		Dead = false;
		gotSpoted = false;
		
	}
}

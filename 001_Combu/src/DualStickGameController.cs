/*
 * Reads a touch controller each frame and drives a twin-stick character from it. Stick 0 moves the
 * player, stick 1 aims and holds the trigger, and a single-touch release on zone 1 pauses the
 * controller and the player instead of handling input that frame. The full-screen zone and the
 * seven weapon zones are each polled the same way: for held multi-touch and single touch, and for
 * just-released gestures, with the results read into locals. After input, paused or not, the
 * player's own update runs. The camera is then placed at the player's position plus an offset
 * taken once in Start.
 */
using UnityEngine;


//----
[AddComponentMenu ("ControlFreak-Demos-CS/DemoDualStickShooterGameCS")]
public class DualStickGameController : MonoBehaviour
{

	/// <summary>
	/// These are the indexes passed to ctrl.GetStick, so walking uses the controller's stick 0 and
	/// firing uses stick 1.
	/// </summary>
	public const int STICK_WALK = 0;
	public const int STICK_FIRE = 1;

	/// <summary>
	/// These are the indexes passed to ctrl.GetZone. Zone 0 covers the screen, and zone 1 is the
	/// button whose release pauses.
	/// </summary>
	public const int ZONE_SCREEN = 0;
	public const int ZONE_SHOWWEAPONS = 1;

	/// <summary>
	/// The weapon zones use indexes 2 to 8, so weapon N is zone N+1. Update reads all seven into
	/// zone2 through zone8.
	/// </summary>
	public const int ZONE_WEAPON01 = 2;
	public const int ZONE_WEAPON02 = 3;
	public const int ZONE_WEAPON03 = 4;
	public const int ZONE_WEAPON04 = 5;
	public const int ZONE_WEAPON05 = 6;
	public const int ZONE_WEAPON06 = 7;
	public const int ZONE_WEAPON07 = 8;


	/// <summary>
	/// When this is null, Update does nothing at all, including the player update and the camera
	/// follow.
	/// </summary>
	public TouchController ctrl;
	/// <summary>
	/// This must be set whenever ctrl is, because Update calls into it with no null check. Only
	/// Start handles its absence.
	/// </summary>
	public DemoDualStickShooterCharaCS player;
	public Camera cam; // main camera that should follow the player around
	
	/// <summary>
	/// This is the offset from player to camera. It is kept fixed, so the camera moves with the
	/// player but never turns with it.
	/// </summary>
	Vector3 camOfs;

	void Start ()
	{
	
		// With both references set, the offset comes from the scene layout. For example, a camera
		// at (0, 10, -8) and a player at the origin give (0, 10, -8).
		if( (cam != null) && (player != null) )
		{
			camOfs = cam.transform.position - player.transform.position;
		}
		else
		{
			// This fallback puts the camera 5 units up and 5 units back on Z. It is used when
			// either reference is missing.
			camOfs = new Vector3(0, 5f, -5f);
		}

		
	} // Start ()

	/// <summary>
	/// Each frame runs in a fixed order: read input unless paused, update the player, then move the
	/// camera.
	/// </summary>
	void Update ()
	{
		if(ctrl != null) 
		{
			// Sticks and zones are fetched from the controller again every frame rather than
			// cached in fields.
			TouchStick stick0 = ctrl.GetStick(STICK_WALK);
			TouchStick stick1 = ctrl.GetStick(STICK_FIRE);
			TouchZone zone0 = ctrl.GetZone(ZONE_SCREEN);
			TouchZone zone1 = ctrl.GetZone(ZONE_SHOWWEAPONS);
			TouchZone zone2 = ctrl.GetZone(ZONE_WEAPON01);
			TouchZone zone3 = ctrl.GetZone(ZONE_WEAPON02);
			TouchZone zone4 = ctrl.GetZone(ZONE_WEAPON03);
			TouchZone zone5 = ctrl.GetZone(ZONE_WEAPON04);
			TouchZone zone6 = ctrl.GetZone(ZONE_WEAPON05);
			TouchZone zone7 = ctrl.GetZone(ZONE_WEAPON06);
			TouchZone zone8 = ctrl.GetZone(ZONE_WEAPON07);


			// Pause
			if(zone1.JustUniReleased())
			{
				// When the player wants to pause the controller (through our tiny pause button)
				// we just call ctrl.DisableController()
				ctrl.DisableController();
				// On the frame of this release the else branch is skipped, so neither Move nor
				// SetTriggerState is called that frame.
				player.OnPause(); // our game-specific code
			}
			else
			{



			// analog stick 0 - player walk
			if(stick0.Pressed())
			{
				// Stick values are read only while the stick is pressed. The player walks along the
				// stick's direction at its tilt, and stops once it is released.
				Vector2 pos = stick0.GetVec();
				// Of the values read from the walk stick, Move is given only the normalized 3D
				// vector and the tilt.
				float pseud3d_tilt = stick0.GetTilt();
				float angle = stick0.GetAngle();
				TouchStick.StickDir digitalVec = stick0.GetDigitalDir();
				Vector3 worldVec3D = stick0.GetVec3d(false);
				// Normalizing keeps only the direction, so speed comes from the tilt argument. A
				// zero vector stays zero under normalized.
				player.Move(worldVec3D.normalized, pseud3d_tilt);
			}
			else player.Move(Vector3.zero, 0);
			

			// analog stick 1 - player weapon
			if(stick1.Pressed())
			{
				// The fire stick gives the same set of values as the walk stick. The player turns to
				// its angle, faster the more it is tilted, and fires while it is pressed.
				Vector2 pos = stick1.GetVec();
				float pseud3d_tilt = stick1.GetTilt();
				// Aim takes the stick's angle rather than a vector, with the tilt as its second
				// argument.
				float angle = stick1.GetAngle();
				TouchStick.StickDir digitalVec = stick1.GetDigitalDir();
				Vector3 worldVec3D = stick1.GetVec3d(false);
				player.Aim(angle, pseud3d_tilt);
				// SetTriggerState is called every unpaused frame with either true or false, so the
				// trigger follows the stick with no latching.
				player.SetTriggerState(true);
			}
			else player.SetTriggerState(false);
			


			// zone0 - screen
			// =============
			if(zone0.MultiPressed())
			{
				// For the screen zone, this reads duration, pointer position, and drag delta both
				// raw and normalized. The true argument selects the normalized delta.
				float durProg = zone0.GetMultiTouchDuration();
				Vector2 pointerPos = zone0.GetMultiPos();

				Vector2 delta = zone0.GetMultiDragDelta();
				Vector2 delta_normalized = zone0.GetMultiDragDelta(true); // normalized
			}
			
			// None of the four zone tests uses else, so any combination of them can run in the
			// same frame.
			if( zone0.UniPressed())
			{
				float durProg_Uni = zone0.GetMultiTouchDuration();

				Vector2 pointerPos_Uni = zone0.GetMultiPos();
				Vector2 delta_Uni = zone0.GetMultiDragDelta();
				Vector2 delta_Uni_normalized = zone0.GetMultiDragDelta(true); // normalized
				
			}
				
			if(zone0.JustMultiReleased())
			{
				Vector2 releaseStart = zone0.GetReleasedMultiStartPos();
				Vector2 releaseEnd = zone0.GetReleasedMultiEndPos();
				// GetBoxPortion is given a 2 by 2 division and a zone-relative position
				// (TouchCoordSys.ByZone), not the screen-space positions read just above.
				int startPortion = TouchZone.GetBoxPortion(2, 2,zone0.GetReleasedMultiStartPos(TouchCoordSys.ByZone));
				int endPortion = TouchZone.GetBoxPortion(2, 2, zone0.GetReleasedMultiEndPos(TouchCoordSys.ByZone));
				// The release velocity and the total drag vector are read separately from the
				// start and end positions.
				Vector2 multiReleaseVel = zone0.GetReleasedMultiDragVel();
				Vector2 multiReleaseDelta = zone0.GetReleasedMultiDragVec();
			}
			if(zone0.JustUniReleased())
			{
				// The single-touch release mirrors the multi-touch one, using the Uni getters in
				// the same order.
				Vector2 releaseStart_Uni = zone0.GetReleasedUniStartPos();
				Vector2 releaseEnd_Uni = zone0.GetReleasedUniEndPos();
				int releasedUniStartPortion = TouchZone.GetBoxPortion(2,2,zone0.GetReleasedUniStartPos(TouchCoordSys.ByZone));
				int releasedUniEndPortion = TouchZone.GetBoxPortion(2 ,2, zone0.GetReleasedUniEndPos(TouchCoordSys.ByZone));
				Vector2 uniReleaseVel = zone0.GetReleasedUniDragVel();
				Vector2 uniReleaseDelta = zone0.GetReleasedUniDragVec();
			}
			// =============


			// zone1 - show/hide weapons
			if(zone1.MultiPressed())
			{
				// These zone 1 reads run only on frames where zone 1 was not just single-released,
				// because that release takes the pause branch instead.
				float durProg = zone1.GetMultiTouchDuration();
				Vector2 pointerPos = zone1.GetMultiPos();
				
				Vector2 delta = zone1.GetMultiDragDelta();
				Vector2 delta_normalized = zone1.GetMultiDragDelta(true); // normalized
			}

			if(zone1.UniPressed())
			{
				float durProg_Uni = zone1.GetMultiTouchDuration();

				Vector2 pointerPos_Uni = zone1.GetMultiPos();
				Vector2 delta_Uni = zone1.GetMultiDragDelta();
				Vector2 delta_Uni_normalized = zone1.GetMultiDragDelta(true); // normalized
								
			}

			if(zone1.JustMultiReleased())
			{
				Vector2 releaseStart = zone1.GetReleasedMultiStartPos();
				Vector2 releaseEnd = zone1.GetReleasedMultiEndPos();
				// The zone 1 release cells use the same 2 by 2 division as the screen zone,
				// measured against zone 1's own bounds.
				int startPortion = TouchZone.GetBoxPortion(2, 2, zone1.GetReleasedMultiStartPos(TouchCoordSys.ByZone));
				int endPortion = TouchZone.GetBoxPortion(2, 2, zone1.GetReleasedMultiEndPos(TouchCoordSys.ByZone));
				Vector2 multiReleaseVel = zone1.GetReleasedMultiDragVel();
				Vector2 multiReleaseDelta = zone1.GetReleasedMultiDragVec();
			}

			if(zone1.JustUniReleased())
			{
				Vector2 releaseStart_Uni = zone1.GetReleasedUniStartPos();
				Vector2 releaseEnd_Uni = zone1.GetReleasedUniEndPos();
				int releasedUniStartPortion = TouchZone.GetBoxPortion(2, 2, zone1.GetReleasedUniStartPos(TouchCoordSys.ByZone));
				int releasedUniEndPortion = TouchZone.GetBoxPortion(2, 2,zone1.GetReleasedUniEndPos(TouchCoordSys.ByZone));
				Vector2 uniReleaseVel = zone1.GetReleasedUniDragVel();
				Vector2 uniReleaseDelta = zone1.GetReleasedUniDragVec();
			}



			// zone 2
			// =============
			if( zone2.MultiPressed())
			{
				// Zone 2 is weapon 1 (ZONE_WEAPON01 = 2). From here through zone 8, the same four
				// checks repeat for each weapon, so a change to one weapon's handling needs
				// copying to all seven.
				float durProg = zone2.GetMultiTouchDuration();
				
				Vector2 pointerPos = zone2.GetMultiPos();
				
				Vector2 delta = zone2.GetMultiDragDelta();
				Vector2 delta_normalized = zone2.GetMultiDragDelta(true); // normalized
			}
			
			if( zone2.UniPressed())
			{
				float durProg_Uni = zone2.GetMultiTouchDuration();
				
				Vector2 pointerPos_Uni = zone2.GetMultiPos();
				Vector2 delta_Uni = zone2.GetMultiDragDelta();
				Vector2 delta_Uni_normalized = zone2.GetMultiDragDelta(true); // normalized
								
			}
			
			if( zone2.JustMultiReleased())
			{
				Vector2 releaseStart = zone2.GetReleasedMultiStartPos();
				Vector2 releaseEnd = zone2.GetReleasedMultiEndPos();
				// The start and end cells each come from their own zone-relative position, so a
				// release that stays inside one quarter of the button gives equal values.
				int startPortion = TouchZone.GetBoxPortion(2, 2, zone2.GetReleasedMultiStartPos(TouchCoordSys.ByZone));
				int endPortion = TouchZone.GetBoxPortion(2, 2, zone2.GetReleasedMultiEndPos(TouchCoordSys.ByZone));
				Vector2 multiReleaseVel = zone2.GetReleasedMultiDragVel();
				Vector2 multiReleaseDelta = zone2.GetReleasedMultiDragVec();
			}
			if( zone2.JustUniReleased())
			{
				Vector2 releaseStart_Uni = zone2.GetReleasedUniStartPos();
				Vector2 releaseEnd_Uni = zone2.GetReleasedUniEndPos();
				int releasedUniStartPortion = TouchZone.GetBoxPortion(2,2,zone2.GetReleasedUniStartPos(TouchCoordSys.ByZone));
				int releasedUniEndPortion = TouchZone.GetBoxPortion(2, 2, zone2.GetReleasedUniEndPos(TouchCoordSys.ByZone));
				Vector2 uniReleaseVel = zone2.GetReleasedUniDragVel();
				Vector2 uniReleaseDelta = zone2.GetReleasedUniDragVec();
			}
			// =============
			
			// zone 3
			// =============
			if( zone3.MultiPressed())
			{
				// Zone 3 is weapon 2. It uses the same read sequence as zone 2, and only the zone
				// object differs.
				float durProg = zone3.GetMultiTouchDuration();
				
				Vector2 pointerPos = zone3.GetMultiPos();
				
				Vector2 delta = zone3.GetMultiDragDelta();
				Vector2 delta_normalized = zone3.GetMultiDragDelta(true); // normalized
			}
			
			if( zone3.UniPressed())
			{
				float durProg_Uni = zone3.GetMultiTouchDuration();
				
				Vector2 pointerPos_Uni = zone3.GetMultiPos();
				Vector2 delta_Uni = zone3.GetMultiDragDelta();
				Vector2 delta_Uni_normalized = zone3.GetMultiDragDelta(true); // normalized
								
			}
			
			if( zone3.JustMultiReleased())
			{
				Vector2 releaseStart = zone3.GetReleasedMultiStartPos();
				Vector2 releaseEnd = zone3.GetReleasedMultiEndPos();
				int startPortion = TouchZone.GetBoxPortion(2, 2, zone3.GetReleasedMultiStartPos(TouchCoordSys.ByZone));
				int endPortion = TouchZone.GetBoxPortion(2, 2, zone3.GetReleasedMultiEndPos(TouchCoordSys.ByZone));
				Vector2 multiReleaseVel = zone3.GetReleasedMultiDragVel();
				Vector2 multiReleaseDelta = zone3.GetReleasedMultiDragVec();
			}
			if( zone3.JustUniReleased())
			{
				Vector2 releaseStart_Uni = zone3.GetReleasedUniStartPos();
				Vector2 releaseEnd_Uni = zone3.GetReleasedUniEndPos();
				int releasedUniStartPortion = TouchZone.GetBoxPortion(2, 2,zone3.GetReleasedUniStartPos(TouchCoordSys.ByZone));
				int releasedUniEndPortion = TouchZone.GetBoxPortion(2, 2, zone3.GetReleasedUniEndPos(TouchCoordSys.ByZone));
				Vector2 uniReleaseVel = zone3.GetReleasedUniDragVel();
				Vector2 uniReleaseDelta = zone3.GetReleasedUniDragVec();
			}
			// =============

			// zone 4
			// =============
			if( zone4.MultiPressed())
			{
				// Zone 4 is weapon 3.
				float durProg = zone4.GetMultiTouchDuration();
				
				Vector2 pointerPos = zone4.GetMultiPos();
				
				Vector2 delta = zone4.GetMultiDragDelta();
				Vector2 delta_normalized = zone4.GetMultiDragDelta(true); // normalized
			}
			
			if( zone4.UniPressed())
			{
				float durProg_Uni = zone4.GetMultiTouchDuration();
				
				Vector2 pointerPos_Uni = zone4.GetMultiPos();
				Vector2 delta_Uni = zone4.GetMultiDragDelta();
				Vector2 delta_Uni_normalized = zone4.GetMultiDragDelta(true); // normalized
								
			}
			
			if( zone4.JustMultiReleased())
			{
				Vector2 releaseStart = zone4.GetReleasedMultiStartPos();
				Vector2 releaseEnd = zone4.GetReleasedMultiEndPos();
				int startPortion = TouchZone.GetBoxPortion(2, 2, zone4.GetReleasedMultiStartPos(TouchCoordSys.ByZone));
				int endPortion = TouchZone.GetBoxPortion(2, 2, zone4.GetReleasedMultiEndPos(TouchCoordSys.ByZone));
				Vector2 multiReleaseVel = zone4.GetReleasedMultiDragVel();
				Vector2 multiReleaseDelta = zone4.GetReleasedMultiDragVec();
			}
			if( zone4.JustUniReleased())
			{
				Vector2 releaseStart_Uni = zone4.GetReleasedUniStartPos();
				Vector2 releaseEnd_Uni = zone4.GetReleasedUniEndPos();
				int releasedUniStartPortion = TouchZone.GetBoxPortion(2, 2, zone4.GetReleasedUniStartPos(TouchCoordSys.ByZone));
				int releasedUniEndPortion = TouchZone.GetBoxPortion(2, 2, zone4.GetReleasedUniEndPos(TouchCoordSys.ByZone));

				// The velocity and drag vector of the released single touch are read after its
				// cells. Nothing in this code depends on the order of these getters.
				Vector2 uniReleaseVel = zone4.GetReleasedUniDragVel();
				Vector2 uniReleaseDelta = zone4.GetReleasedUniDragVec();
			}
			// =============

			// zone 5
			// =============
			if( zone5.MultiPressed())
			{
				// Zone 5 is weapon 4.
				float durProg = zone5.GetMultiTouchDuration();
				
				Vector2 pointerPos = zone5.GetMultiPos();
				
				Vector2 delta = zone5.GetMultiDragDelta();
				Vector2 delta_normalized = zone5.GetMultiDragDelta(true); // normalized
			}
			
			if( zone5.UniPressed())
			{
				float durProg_Uni = zone5.GetMultiTouchDuration();
				
				Vector2 pointerPos_Uni = zone5.GetMultiPos();
				Vector2 delta_Uni = zone5.GetMultiDragDelta();
				Vector2 delta_Uni_normalized = zone5.GetMultiDragDelta(true); // normalized
								
			}
			
			if( zone5.JustMultiReleased())
			{
				Vector2 releaseStart = zone5.GetReleasedMultiStartPos();
				Vector2 releaseEnd = zone5.GetReleasedMultiEndPos();
				int startPortion = TouchZone.GetBoxPortion(2, 2, zone5.GetReleasedMultiStartPos(TouchCoordSys.ByZone));
				int endPortion = TouchZone.GetBoxPortion(2, 2, zone5.GetReleasedMultiEndPos(TouchCoordSys.ByZone));
				Vector2 multiReleaseVel = zone5.GetReleasedMultiDragVel();
				Vector2 multiReleaseDelta = zone5.GetReleasedMultiDragVec();
			}
			if( zone5.JustUniReleased())
			{
				Vector2 releaseStart_Uni = zone5.GetReleasedUniStartPos();
				Vector2 releaseEnd_Uni = zone5.GetReleasedUniEndPos();
				int releasedUniStartPortion = TouchZone.GetBoxPortion(2, 2, zone5.GetReleasedUniStartPos(TouchCoordSys.ByZone));
				int releasedUniEndPortion = TouchZone.GetBoxPortion(2, 2, zone5.GetReleasedUniEndPos(TouchCoordSys.ByZone));

				Vector2 uniReleaseVel = zone5.GetReleasedUniDragVel();
				Vector2 uniReleaseDelta = zone5.GetReleasedUniDragVec();
				
			}
			// =============
			
			// zone 6
			// =============
			if( zone6.MultiPressed())
			{
				// Zone 6 is weapon 5.
				float durProg = zone6.GetMultiTouchDuration();
				
				Vector2 pointerPos = zone6.GetMultiPos();
				
				Vector2 delta = zone6.GetMultiDragDelta();
				Vector2 delta_normalized = zone6.GetMultiDragDelta(true); // normalized
			}
			
			if( zone6.UniPressed())
			{
				float durProg_Uni = zone6.GetMultiTouchDuration();
				
				Vector2 pointerPos_Uni = zone6.GetMultiPos();
				Vector2 delta_Uni = zone6.GetMultiDragDelta();
				Vector2 delta_Uni_normalized = zone6.GetMultiDragDelta(true); // normalized
								
			}
			
			if( zone6.JustMultiReleased())
			{
				Vector2 releaseStart = zone6.GetReleasedMultiStartPos();
				Vector2 releaseEnd = zone6.GetReleasedMultiEndPos();
				int startPortion = TouchZone.GetBoxPortion(2, 2, zone6.GetReleasedMultiStartPos(TouchCoordSys.ByZone));
				int endPortion = TouchZone.GetBoxPortion(2, 2, zone6.GetReleasedMultiEndPos(TouchCoordSys.ByZone));
				Vector2 multiReleaseVel = zone6.GetReleasedMultiDragVel();
				Vector2 multiReleaseDelta = zone6.GetReleasedMultiDragVec();
			}
			if( zone6.JustUniReleased())
			{
				Vector2 releaseStart_Uni = zone6.GetReleasedUniStartPos();
				Vector2 releaseEnd_Uni = zone6.GetReleasedUniEndPos();
				int releasedUniStartPortion = TouchZone.GetBoxPortion(2, 2, zone6.GetReleasedUniStartPos(TouchCoordSys.ByZone));
				int releasedUniEndPortion = TouchZone.GetBoxPortion(2, 2, zone6.GetReleasedUniEndPos(TouchCoordSys.ByZone));

				Vector2 uniReleaseVel = zone6.GetReleasedUniDragVel();
				Vector2 uniReleaseDelta = zone6.GetReleasedUniDragVec();
			}
			// =============


			// zone 7
			// =============
			if( zone7.MultiPressed())
			{
				// Zone 7 is weapon 6.
				float durProg = zone7.GetMultiTouchDuration();
				
				Vector2 pointerPos = zone7.GetMultiPos();

				Vector2 delta = zone7.GetMultiDragDelta();
				Vector2 delta_normalized = zone7.GetMultiDragDelta(true); // normalized
			}
			
			if( zone7.UniPressed())
			{
				float durProg_Uni = zone7.GetMultiTouchDuration();
				
				Vector2 pointerPos_Uni = zone7.GetMultiPos();
				Vector2 delta_Uni = zone7.GetMultiDragDelta();
				Vector2 delta_Uni_normalized = zone7.GetMultiDragDelta(true); // normalized
								
			}
			
			if( zone7.JustMultiReleased())
			{
				Vector2 releaseStart = zone7.GetReleasedMultiStartPos();
				Vector2 releaseEnd = zone7.GetReleasedMultiEndPos();
				int startPortion = TouchZone.GetBoxPortion(2, 2, zone7.GetReleasedMultiStartPos(TouchCoordSys.ByZone));
				int endPortion = TouchZone.GetBoxPortion(2, 2, zone7.GetReleasedMultiEndPos(TouchCoordSys.ByZone));
				Vector2 multiReleaseVel = zone7.GetReleasedMultiDragVel();
				Vector2 multiReleaseDelta = zone7.GetReleasedMultiDragVec();
			}
			if( zone7.JustUniReleased())
			{
				Vector2 releaseStart_Uni = zone7.GetReleasedUniStartPos();
				Vector2 releaseEnd_Uni = zone7.GetReleasedUniEndPos();
				int releasedUniStartPortion = TouchZone.GetBoxPortion(2, 2, zone7.GetReleasedUniStartPos(TouchCoordSys.ByZone));
				int releasedUniEndPortion = TouchZone.GetBoxPortion(2, 2, zone7.GetReleasedUniEndPos(TouchCoordSys.ByZone));

				Vector2 uniReleaseVel = zone7.GetReleasedUniDragVel();
				Vector2 uniReleaseDelta = zone7.GetReleasedUniDragVec();
			}
			// =============

			// zone 8
			// =============
			if( zone8.MultiPressed())
			{
				// Zone 8 is weapon 7 and the highest zone index that Update reads.
				float durProg = zone8.GetMultiTouchDuration();
				
				Vector2 pointerPos = zone8.GetMultiPos();
				
				Vector2 delta = zone8.GetMultiDragDelta();
				Vector2 delta_normalized = zone8.GetMultiDragDelta(true); // normalized
			}
			
			if( zone8.UniPressed())
			{
				float durProg_Uni = zone8.GetMultiTouchDuration();
				
				Vector2 pointerPos_Uni = zone8.GetMultiPos();
				Vector2 delta_Uni = zone8.GetMultiDragDelta();
				Vector2 delta_Uni_normalized = zone8.GetMultiDragDelta(true); // normalized
								
			}
			
			if( zone8.JustMultiReleased())
			{
				Vector2 releaseStart = zone8.GetReleasedMultiStartPos();
				Vector2 releaseEnd = zone8.GetReleasedMultiEndPos();
				int startPortion = TouchZone.GetBoxPortion(2, 2, zone8.GetReleasedMultiStartPos(TouchCoordSys.ByZone));
				int endPortion = TouchZone.GetBoxPortion(2, 2, zone8.GetReleasedMultiEndPos(TouchCoordSys.ByZone));
				Vector2 multiReleaseVel = zone8.GetReleasedMultiDragVel();
				Vector2 multiReleaseDelta = zone8.GetReleasedMultiDragVec();
			}
			
			if( zone8.JustUniReleased())
			{
				Vector2 releaseStart_Uni = zone8.GetReleasedUniStartPos();
				Vector2 releaseEnd_Uni = zone8.GetReleasedUniEndPos();
				int releasedUniStartPortion = TouchZone.GetBoxPortion(2, 2, zone8.GetReleasedUniStartPos(TouchCoordSys.ByZone));
				int releasedUniEndPortion = TouchZone.GetBoxPortion(2, 2, zone8.GetReleasedUniEndPos(TouchCoordSys.ByZone));

				Vector2 uniReleaseVel = zone8.GetReleasedUniDragVel();
				Vector2 uniReleaseDelta = zone8.GetReleasedUniDragVec();
			}
			// =============

			} // end else (not paused)

			// update our player/chara
			player.UpdateChara();


			// update the camera
			if(cam != null)
			{
				// UpdateChara runs on pause frames too. The camera is placed after it, so it
				// tracks the position the player ends this frame at.
				Transform camTr = cam.transform;
				// Only the position is set, with camOfs added in world space. For example, a
				// player at (3, 0, 2) with the fallback offset puts the camera at (3, 5, -3).
				camTr.position = player.transform.position + camOfs;
			}

		} // end if ctrl

	}// Update()


} // DualStickGameController

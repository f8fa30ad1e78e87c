/*
 * Moves the camera along z each frame, easing it toward a point 16 units past the target's z, and
 * once followdown is called also eases y toward the target. Before carexploded is set, touches on
 * the CameraView button cycle the field of view; after it is set, touches open the menu or restart
 * the scene. Other objects drive it through public calls: rotate shows the game-over screen,
 * TotalDamage shows and saves a star rating, and AdjustSmoothTime loosens the easing for a while.
 */
using UnityEngine;
using System.Collections;

public class CameraControlScene031 : MonoBehaviour {

	public Transform target;
	/// <summary>
	/// Set by rotate or LookAtMe; it switches touch handling from the zoom button to the menu and
	/// restart buttons.
	/// </summary>
	private bool carexploded = false;
	public GUITexture gameover;
	public GUITexture totaldamage;
	public GUITexture menu;
	public GUITexture restart;
	private int myvalueconverted = 0;
	public AudioClip click;
	public GUITexture CameraView;
	public AudioClip camerasound;
	/// <summary>
	/// Zoom step from 1 to 4; each CameraView tap applies the current step's settings and moves to
	/// the next, wrapping from 4 back to 1.
	/// </summary>
	private int camerazoom = 1;
	public GUITexture stars;
	public Texture2D[] frames;
	public AudioClip starssnd;
	
	// The smooth time
    public float smoothTime = 0.3f;
 
    // horizontal speed of the object
    private float yVelocity = 0.0f;
    
    // vertical speed of the object when following down
    private float yFollowVelocity = 0.0f;
	
	private bool nomorez = false;
	/// <summary>
	/// True only during the three seconds of AdjustSmoothTime; Update raises smoothTime while it is
	/// set and lowers it otherwise.
	/// </summary>
	private bool chasing = false;
	
	private bool FollowDown = false;
	private float height = 0.0f;
	
	public void Start()
	{
		// Hides the result textures so they appear only once rotate or TotalDamage enables them.
		stars.enabled = false;
		gameover.enabled = false;
		totaldamage.enabled = false;
	}
	
	public void Update () {

		// smoothTime changes by 0.001 per frame, so the speed depends on frame rate: falling from
		// 0.3 to about 0 takes roughly 300 frames, five seconds at 60 fps. The two checks keep it
		// between about 0 and 0.3.
		if(chasing)
		{
			if (smoothTime <= 0.299f)
			smoothTime = smoothTime + 0.001f;
		}
		else
		{
			if (smoothTime >= 0.001f)
			smoothTime = smoothTime - 0.001f;
		}
		
		float newPosition = 0.0f;
		if(target.position.z != 0)
        	newPosition = Mathf.SmoothDamp(transform.position.z,target.position.z + 16, ref yVelocity, smoothTime);
        
		transform.position = new Vector3(transform.position.x, transform.position.y, newPosition);
		
		// Once followdown has been called this stays on; y eases toward 2 units above the target
		// and is never left below 2.199.
		if(FollowDown == true)
		{
			// This uses its own velocity, separate from the z damping above.
			float newPosition1 = Mathf.SmoothDamp(transform.position.y,target.position.y + 2, ref yFollowVelocity, smoothTime);
			transform.position = new Vector3(transform.position.x, newPosition1, transform.position.z);
			
			if(transform.position.y < 2.199f)
				transform.position = new Vector3(transform.position.x, 2.199f, transform.position.z);
		}
		
		if(Input.touchCount > 0)
		{
		    for (int i = 0; i < Input.touchCount; ++i) 
			{
				Touch touch = Input.GetTouch(i);
				// Only the first frame of a touch counts, so a held finger presses a button once.
				if(touch.phase == TouchPhase.Began)
				{
					if(carexploded == true)
					{
						// The enabled checks block repeat taps: loadmenu and restartlevel disable
						// their button before waiting, so a second touch during the half-second
						// delay is ignored.
						if(menu.HitTest(touch.position) && menu.enabled == true)
			   			{
							GetComponent<AudioSource>().PlayOneShot(click);
							StartCoroutine(loadmenu()); 
			   			}
			   			else if(restart.HitTest(touch.position) && restart.enabled == true)
			   			{
							GetComponent<AudioSource>().PlayOneShot(click);
							StartCoroutine(restartlevel());
			   			}
		   			}
		   			
		   			if(CameraView.HitTest(touch.position) && carexploded == false)
		   			{
		   				GetComponent<AudioSource>().PlayOneShot(camerasound);
		   				// Example: starting from step 1, successive taps give a field of view of
		   				// 40, 50, 40 and 35, then 40 again.
		   				if(camerazoom == 1)
		   				{
		   					GetComponent<Camera>().fieldOfView = 40;
		   					height = 3;
		   					camerazoom = 2;
		   				}
		   				else if(camerazoom == 2)
		   				{
		   					GetComponent<Camera>().fieldOfView = 50;
		   					height = 5;
		   					camerazoom = 3;
		   				}
		   				else if(camerazoom == 3)
		   				{
		   					GetComponent<Camera>().fieldOfView = 40;
		   					height = 4;
		   					camerazoom = 4;
		   				}
		   				else if(camerazoom == 4)
		   				{
		   					GetComponent<Camera>().fieldOfView = 35;
		   					height = 3;
		   					camerazoom = 1;
		   				}
		   			}
		 		}
			}
	   }
	}
	public void followdown()
	{
		FollowDown = true;
	}
	/// <summary>
	/// Waits half a second in scaled time before loading. timeScale is set back to 1 after the wait
	/// so the loaded scene does not inherit a changed value, since the time scale carries across
	/// scene loads.
	/// </summary>
	public IEnumerator loadmenu()
	{
		menu.enabled = false;
		yield return new WaitForSeconds(0.5f);
	    Time.timeScale = 1;
		Application.LoadLevel("Menu");
	}
	
	/// <summary>
	/// Same pattern as loadmenu, but it reloads the current scene and also hides the game-over
	/// texture.
	/// </summary>
	public IEnumerator restartlevel()
	{
		restart.enabled = false;
		gameover.enabled = false;
		yield return new WaitForSeconds(0.5f);
	    Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
	}

	/// <summary>
	/// Sets timeScale to 1 so the six-second wait runs at normal speed. It marks the car as
	/// exploded and fades in the game-over texture at once, then the menu and restart buttons after
	/// the wait. FadeIn must be handled by a component on each of those objects.
	/// </summary>
	public IEnumerator rotate()
	{
		Time.timeScale = 1;
		gameover.enabled = true;
		gameover.gameObject.SendMessage("FadeIn");
		carexploded = true;
		yield return new WaitForSeconds(6);
		menu.enabled = true;
		restart.enabled = true;
		menu.gameObject.SendMessage("FadeIn");
		restart.gameObject.SendMessage("FadeIn");
	}
	
	/// <summary>
	/// Values 1 to 3 pick frames[0] to frames[2]; any other value keeps the current texture but
	/// still shows the stars and saves the value. The save key depends on the scene name: Scene01
	/// to Scene30 map in groups of three to Level1, Level2 and Level3 keys, so Scene05 writes the
	/// Level2 key of the second group. Any other scene saves nothing.
	/// </summary>
	public void TotalDamage(int val)
	{
		myvalueconverted = val;
		print("myvalueconverted = " + myvalueconverted);
		if(myvalueconverted == 1)
			stars.texture = frames[0];
		else if(myvalueconverted == 2)
			stars.texture = frames[1];
		else if(myvalueconverted == 3)
			stars.texture = frames[2];
		GetComponent<AudioSource>().PlayOneShot(starssnd);
		stars.enabled = true;
		
		if(Application.loadedLevelName == "Scene01")
		{
			PlayerPrefs.SetInt("FloridaLevel1Stars", myvalueconverted);
		}
		else if(Application.loadedLevelName == "Scene02")
		{
			PlayerPrefs.SetInt("FloridaLevel2Stars", myvalueconverted);
		}
		else if(Application.loadedLevelName == "Scene03")
		{
			PlayerPrefs.SetInt("FloridaLevel3Stars", myvalueconverted);
		}
		else if(Application.loadedLevelName == "Scene04")
		{
			PlayerPrefs.SetInt("CaliforniaLevel1Stars", myvalueconverted);		
		}
		else if(Application.loadedLevelName == "Scene05")
		{
			PlayerPrefs.SetInt("CaliforniaLevel2Stars", myvalueconverted);
		}
		else if(Application.loadedLevelName == "Scene06")
		{
			PlayerPrefs.SetInt("CaliforniaLevel3Stars", myvalueconverted);
		}
		else if(Application.loadedLevelName == "Scene07")
		{
			PlayerPrefs.SetInt("TexasLevel1Stars", myvalueconverted);
		}
		else if(Application.loadedLevelName == "Scene08")
		{
			PlayerPrefs.SetInt("TexasLevel2Stars", myvalueconverted);
		}
		else if(Application.loadedLevelName == "Scene09")
		{
			PlayerPrefs.SetInt("TexasLevel3Stars", myvalueconverted);
		}
		else if(Application.loadedLevelName == "Scene10")
		{
			PlayerPrefs.SetInt("ColoradoLevel1Stars", myvalueconverted);		
		}
		else if(Application.loadedLevelName == "Scene11")
		{
			PlayerPrefs.SetInt("ColoradoLevel2Stars", myvalueconverted);
		}
		else if(Application.loadedLevelName == "Scene12")
		{
			PlayerPrefs.SetInt("ColoradoLevel3Stars", myvalueconverted);
		}
		else if(Application.loadedLevelName == "Scene13")
		{
			PlayerPrefs.SetInt("NevadaLevel1Stars", myvalueconverted);
		}
		else if(Application.loadedLevelName == "Scene14")
		{
			PlayerPrefs.SetInt("NevadaLevel2Stars", myvalueconverted);
		}
		else if(Application.loadedLevelName == "Scene15")
		{
			PlayerPrefs.SetInt("NevadaLevel3Stars", myvalueconverted);
		}
		else if(Application.loadedLevelName == "Scene16")
		{
			PlayerPrefs.SetInt("OhioLevel1Stars", myvalueconverted);		
		}
		else if(Application.loadedLevelName == "Scene17")
		{
			PlayerPrefs.SetInt("OhioLevel2Stars", myvalueconverted);
		}
		else if(Application.loadedLevelName == "Scene18")
		{
			PlayerPrefs.SetInt("OhioLevel3Stars", myvalueconverted);
		}
		else if(Application.loadedLevelName == "Scene19")
		{
			PlayerPrefs.SetInt("MissouriLevel1Stars", myvalueconverted);
		}
		else if(Application.loadedLevelName == "Scene20")
		{
			PlayerPrefs.SetInt("MissouriLevel2Stars", myvalueconverted);
		}
		else if(Application.loadedLevelName == "Scene21")
		{
			PlayerPrefs.SetInt("MissouriLevel3Stars", myvalueconverted);
		}
		else if(Application.loadedLevelName == "Scene22")
		{
			PlayerPrefs.SetInt("VirginiaLevel1Stars", myvalueconverted);		
		}
		else if(Application.loadedLevelName == "Scene23")
		{
			PlayerPrefs.SetInt("VirginiaLevel2Stars", myvalueconverted);
		}
		else if(Application.loadedLevelName == "Scene24")
		{
			PlayerPrefs.SetInt("VirginiaLevel3Stars", myvalueconverted);
		}
		else if(Application.loadedLevelName == "Scene25")
		{
			PlayerPrefs.SetInt("OregonLevel1Stars", myvalueconverted);
		}
		else if(Application.loadedLevelName == "Scene26")
		{
			PlayerPrefs.SetInt("OregonLevel2Stars", myvalueconverted);
		}
		else if(Application.loadedLevelName == "Scene27")
		{
			PlayerPrefs.SetInt("OregonLevel3Stars", myvalueconverted);
		}
		else if(Application.loadedLevelName == "Scene28")
		{
			PlayerPrefs.SetInt("MontanaLevel1Stars", myvalueconverted);		
		}
		else if(Application.loadedLevelName == "Scene29")
		{
			PlayerPrefs.SetInt("MontanaLevel2Stars", myvalueconverted);
		}
		else if(Application.loadedLevelName == "Scene30")
		{
			PlayerPrefs.SetInt("MontanaLevel3Stars", myvalueconverted);
		}
	}
	
	public void RemoveStars()
	{
		stars.enabled = false;
	}
	
	/// <summary>
	/// Keeps chasing on for three seconds; at 60 fps that raises smoothTime by up to about 0.18
	/// before Update starts lowering it again.
	/// </summary>
	public IEnumerator AdjustSmoothTime()
	{
		chasing = true;
		yield return new WaitForSeconds(3);
		chasing = false;
	}

	/// <summary>
	/// Unlike rotate, this only sets the flag: the zoom button stops responding, but no game-over
	/// screen or buttons are shown.
	/// </summary>
	public void LookAtMe()
	{
		carexploded = true;
	}
}

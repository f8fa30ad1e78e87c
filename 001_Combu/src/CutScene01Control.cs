/*
 * Plays a timed intro sequence. Start schedules every step with Invoke, and the scheduled methods
 * only switch objects on or off or set flags that Update acts on each frame. For each meteor, the
 * meteor is hidden and its explosion shown, and 0.2 seconds later the matching planet explosion
 * appears. Story parts, the final star, a rotation window and a music fade follow, and the Menu
 * scene starts loading at 48.5 seconds. A first touch jumps straight to that load, and the
 * CancelCutScene flag keeps later touches from repeating it.
 */
using UnityEngine;

public class CutScene01Control : MonoBehaviour {
	//Meteors
	public GameObject Meteor01, MeteroExplosion01, Planet01, Planet01Explosion;
	public GameObject Meteor06, MeteroExplosion06, Planet06, Planet06Explosion;
	public GameObject Meteor02, MeteroExplosion02, Planet02, Planet02Explosion;
	public GameObject Meteor05, MeteroExplosion05, Planet05, Planet05Explosion;
	public GameObject Meteor03, MeteroExplosion03, Planet03, Planet03Explosion;
	public GameObject Meteor04, MeteroExplosion04, Planet04, Planet04Explosion;
	public GameObject[] Meteors;
	//Story
	public GameObject StoryPart01, StoryPart02, StoryPart03;
	//EndGameShot
	public GameObject GStar;
	//Rotation variable
	bool RotateMe;
	/// <summary>
	/// These are read fresh each frame in Update and scaled by Time.deltaTime, so they act as
	/// degrees per second about each axis.
	/// </summary>
	public float rotationSpeedX=90,rotationSpeedY,rotationSpeedZ;
	Vector3 rotationVector;
	Transform MyTr;
	//Menu Music
	bool LowerValume;
	public AudioSource MyAudio;
	//Cancel CutScene
	bool CancelCutScene;
	public GameObject Planet01OnFire;
	// Use this for initialization
	void Start () {
		MyTr=transform;
		rotationVector=new Vector3(rotationSpeedX,rotationSpeedY,rotationSpeedZ);
		// Delays are seconds from Start and are not listed in time order. Meteor 04 goes first at
		// 1.0 s and meteor 03 last at 3.5 s, so the last planet explosion comes at 3.7 s, before
		// RemoveMeteors at 5.0 s.
		Invoke("MeteorExplode01",1.5f);
		Invoke("MeteorExplode06",2.0f);
		Invoke("MeteorExplode02",3.0f);
		Invoke("MeteorExplode05",2.5f);
		Invoke("MeteorExplode03",3.5f);
		Invoke("MeteorExplode04",1.0f);
		Invoke("RemoveMeteors",5.0f);
		Invoke("FirstStoryPart01",4.5f);
		Invoke("FirstStoryPart02",20.5f);
		Invoke("FirstStoryPart03",36.5f);
		Invoke("ShowGStar",40.5f);
		Invoke("StartRotating",16.5f);
		// Rotation runs from 16.5 s to 35 s, about 18.5 seconds. At the default 90 degrees per
		// second on X, that is roughly 1665 degrees.
		Invoke("StopRotating",35f);
		Invoke("GoToMenu",48.5f);
		// The music fade starts at the same moment the star is shown.
		Invoke("LowerMyValume",40.5f);
	}
	
	// Update is called once per frame
	void Update () {
		if(RotateMe==true)
		{
			MyTr.Rotate((new Vector3(rotationSpeedX, rotationSpeedY, rotationSpeedZ)) * Time.deltaTime);
		}
		
		// The fade takes 0.01 per frame, not per second, so its length depends on frame rate. From
		// 1.0 it takes about 99 frames, near 1.6 s at 60 fps, and it stops once volume is no
		// longer above 0.01.
		if(LowerValume==true && MyAudio.volume>0.01f)
		{
			MyAudio.volume-=0.01f;
		}
		
		// Only the first touch that begins triggers GoToMenu. The invoke scheduled in Start is not
		// cancelled here.
		if(CancelCutScene==false)
		{
			if(Input.touchCount>0)
			{
				if(Input.GetTouch(0).phase==TouchPhase.Began)
				{
					CancelCutScene=true;
					GoToMenu();
				}
			}
		}
	}
	
	void MeteorExplode01()
	{
		Meteor01.SetActive(false);
		MeteroExplosion01.SetActive(true);
		Invoke("PlanetExplode01",0.2f);
	}
	
	void PlanetExplode01()
	{
		Planet01Explosion.SetActive(true);
	}
	void MeteorExplode06()
	{
		Meteor06.SetActive(false);
		MeteroExplosion06.SetActive(true);
		Invoke("PlanetExplode06",0.2f);
	}
	
	void PlanetExplode06()
	{
		Planet06Explosion.SetActive(true);
	}
	void MeteorExplode02()
	{
		Meteor02.SetActive(false);
		MeteroExplosion02.SetActive(true);
		Invoke("PlanetExplode02",0.2f);
	}
	
	void PlanetExplode02()
	{
		Planet02Explosion.SetActive(true);
	}
	void MeteorExplode05()
	{
		Meteor05.SetActive(false);
		MeteroExplosion05.SetActive(true);
		Invoke("PlanetExplode05",0.2f);
	}
	
	void PlanetExplode05()
	{
		Planet05Explosion.SetActive(true);
	}
	void MeteorExplode03()
	{
		Meteor03.SetActive(false);
		MeteroExplosion03.SetActive(true);
		Invoke("PlanetExplode03",0.2f);
	}
	
	void PlanetExplode03()
	{
		Planet03Explosion.SetActive(true);
		// Planet 03's explosion also switches on the fire effect on planet 01.
		Planet01OnFire.SetActive(true);
	}
	
	void MeteorExplode04()
	{
		Meteor04.SetActive(false);
		MeteroExplosion04.SetActive(true);
		Invoke("PlanetExplode04",0.2f);
	}
	
	void PlanetExplode04()
	{
		Planet04Explosion.SetActive(true);
	}
	void RemoveMeteors()
	{
		// This destroys every object in Meteors at 5.0 s, after the last planet explosion at 3.7
		// s.
		foreach(GameObject Mteor in Meteors)
		{
			Destroy(Mteor);
		}
	}
	void FirstStoryPart01()
	{
		StoryPart01.SetActive(true);
	}
	
	void FirstStoryPart02()
	{
		StoryPart02.SetActive(true);
	}
	
	void FirstStoryPart03()
	{
		StoryPart03.SetActive(true);
	}
	
	void ShowGStar()
	{
		GStar.SetActive(true);
	}
	
	
	void StartRotating()
	{
		RotateMe=true;
	}
	
	void StopRotating()
	{
		RotateMe=false;
	}
	
	void GoToMenu()
	{
		// This can be reached twice, once by a touch and once by the 48.5 s invoke.
		Application.LoadLevelAsync("Menu");
	}
	
	void LowerMyValume()
	{
		LowerValume=true;
	}
}

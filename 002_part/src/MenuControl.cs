/*
 * Runs the main menu: Awake locks the screen to left landscape, Start marks the first launch
 * through a PlayerPrefs key, and Update routes each new touch to the play, store, tutorial, cash
 * or help texture. Play, store and cash load their scenes through coroutines, while tutorial and
 * help taps toggle the tutorial overlay, which blocks play, store and cash while shown.
 */
using System;
using System.Collections;

using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class MenuControl : MonoBehaviour
{
	public GUITexture play;
	public GUITexture store;
	public GUITexture cash;
	public GUITexture leaderboard;
	public GUITexture achievement;
	public GUITexture friendrequest;
	public GUITexture help;
	public AudioClip click;
	public GUITexture tutorial;
	private bool firsttime;
	private int qualityLevel;

	public virtual void Awake()
	{
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = false;
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		qualityLevel = QualitySettings.GetQualityLevel();
		print(RuntimeServices.Coerce(RuntimeServices.op_Addition("Current Quality Level = ", qualityLevel), typeof(string)));
		print(RuntimeServices.Coerce(RuntimeServices.op_Addition("Adjected Quality Level = ", qualityLevel), typeof(string)));
	}

	public virtual void Start()
	{
		var expected = true;
		this.tutorial.enabled = false;
		// The key is written on the first run only, so firsttime is true just once until
		// PlayerPrefs are cleared.
		if ( (PlayerPrefs.HasKey("FirstTime") == expected) )
		{
			this.firsttime = false;
		}
		else
		{
			this.firsttime = true;
			PlayerPrefs.SetInt("FirstTime", 1);
		}
	}
	
	public virtual void Update()
	{
		if ( (Input.touchCount > 0) )
		{
			{
				var touchCount = Input.touchCount;
				var i = 0;
				while ( (i < touchCount) )
				{
					Touch touch = Input.GetTouch(i);
					// Buttons are tested in a fixed order, and the else-if chain lets one touch
					// trigger at most one of them.
					if ( (touch.phase == TouchPhase.Began) )
					{
						if ( ((this.play.HitTest(touch.position)) && (this.play.enabled) && (!this.tutorial.enabled)) )
						{
							GetComponent<AudioSource>().volume = 1f;
							GetComponent<AudioSource>().PlayOneShot(this.click);
							// loadscene shows the overlay first, which also blocks another play
							// tap while a first-run wait is pending.
							StartCoroutine(loadscene());
						}
						else if ( ((this.store.HitTest(touch.position)) && (this.store.enabled) && (!this.tutorial.enabled)) )
						{
							GetComponent<AudioSource>().volume = 1f;
							GetComponent<AudioSource>().PlayOneShot(this.click);
							StartCoroutine(loadstore());
						}
						else if ( ((this.tutorial.HitTest(touch.position)) && (this.tutorial.enabled)) )
						{
							GetComponent<AudioSource>().volume = 1f;
							GetComponent<AudioSource>().PlayOneShot(this.click);
							// Clears firsttime so a later play tap loads without the five-second
							// wait.
							this.firsttime = false;
							loadtutorial();
						}
						else if ( ((this.cash.HitTest(touch.position)) && (this.cash.enabled) && (!this.tutorial.enabled)) )
						{
							GetComponent<AudioSource>().volume = 1f;
							GetComponent<AudioSource>().PlayOneShot(this.click);
							StartCoroutine(loadcash());
						}
						else if ( ((this.help.HitTest(touch.position)) && (this.help.enabled)) )
						{
							GetComponent<AudioSource>().volume = 1f;
							GetComponent<AudioSource>().PlayOneShot(this.click);
							loadhelp();
						}
					}
					++i;
				}
			}
		}
	}

	public virtual IEnumerator loadscene()
	{
		// firsttime is read when play is tapped, so the first run shows the overlay for five
		// seconds before Scene01 loads; later runs load at once.
		if ( (this.firsttime) )
		{
			this.tutorial.enabled = true;
			yield return new WaitForSeconds(5f);
			Application.LoadLevel("Scene01");
		}
		else
		{
			this.tutorial.enabled = true;
			Application.LoadLevel("Scene01");
		}
	}
	
	public virtual void loadtutorial()
	{
		var expected = true;
		if ( (this.tutorial.enabled == expected) )
		{
			this.tutorial.enabled = false;
		}
		else
		{
			this.tutorial.enabled = true;
		}
	}

	public virtual IEnumerator loadstore()
	{
		// The half-second delay lets the click sound play before the scene changes.
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("Store");
	}

	public virtual IEnumerator loadcash()
	{
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("Cash");
	}
	
	/// <summary>
	/// Toggles the overlay exactly like loadtutorial; help stays tappable while the overlay is
	/// shown, so it can also close it.
	/// </summary>
	public virtual void loadhelp()
	{
		var expected = true;
		if ( (this.tutorial.enabled == expected) )
		{
			this.tutorial.enabled = false;
		}
		else
		{
			this.tutorial.enabled = true;
		}
	}
}

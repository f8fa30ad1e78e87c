/*
 * Runs a one-time tutorial. If the TutorialDone key exists, the game controller starts at once.
 * Otherwise the message handlers step through the left-hand, right-hand, weapons and gate-timer
 * panels in turn. The last step starts the controller and stores the key.
 */
using UnityEngine;

public class TutorialControl : MonoBehaviour
{
		public GameObject LeftSideCont;
		public GameObject RightSideCont;
		public GameObject GateTimerCont;
		public GameObject GameController;
		public GameObject WeaponsCont;


		void Awake ()
		{
		if(PlayerPrefs.HasKey("TutorialDone"))
		{
			GameController.SetActive(true);
		}
		else
		{
			NGUITools.SetActive (LeftSideCont, true);
		}
		}
		
		void GateTimer ()
		{
	
				NGUITools.SetActive (GateTimerCont, false);
		GameController.SetActive(true);
		// Only the key's presence is checked in Awake; the stored 0 is never read.
		PlayerPrefs.SetInt("TutorialDone",0);
		
		}
		void TouchHandRight ()
		{
			NGUITools.SetActive (RightSideCont, false);
			NGUITools.SetActive (WeaponsCont, true);
		
		}
		
		void TouchHandLeft ()
		{
		NGUITools.SetActive (RightSideCont, true);
				NGUITools.SetActive (LeftSideCont, false);
		
		}
		void Weapons ()
		{
				NGUITools.SetActive (GateTimerCont, true);
				NGUITools.SetActive (WeaponsCont, false);
		
		}
}

/*
 * On the first TalkToEngineers call only, sends "Applaude" to every object in Engineers.
 */
using UnityEngine;

public class EndMissionTalktoEngineers : MonoBehaviour {
	public GameObject[] Engineers;
	bool DoneTalking;
	
	void TalkToEngineers()
	{
		if(DoneTalking==false)
		{
			DoneTalking=true;
			foreach(GameObject Engineer in Engineers)
			{
				Engineer.SendMessage("Applaude");
			}
		}
	}
}

/*
 * Waits for game assets before loading a scene: on non-Android after WaitTime, otherwise by
 * fetching a missing main expansion file and polling once a second for a known resource. The first
 * run loads CutScene01 and later runs load Menu.
 */
using System.Collections;
using UnityEngine;

public class DownloadObbExample : MonoBehaviour
{
	public UILabel Message;
    public float WaitTime;

    private void Awake()
    {
        // Only logs whether the test resource already loads; nothing else depends on the result.
        string testPath = "Menu/LightmapFar-0";
        if(Resources.Load(testPath)!= null)
        {
            print("path exist");
        }
        else
        {
            print("Path Does Not exist!!!");
        }
    }

	// Use this for initialization
	void Start()
	{
		NGUITools.SetActive(Message.gameObject, false);
		if (!GooglePlayDownloader.RunningOnAndroid())
		{
			StartCoroutine(loadmenuinfive());
		}
		string expPath = GooglePlayDownloader.GetExpansionFilePath();
		// A null expansion path leaves the message shown and starts no polling coroutine.
		if (expPath == null)
		{
			Debug.Log("External storage is not available!");
			NGUITools.SetActive(Message.gameObject, true);
			Message.text = "You must have external Storage\nTo Download the game assets";
		}
		else
		{
			string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
			if (mainPath == null)
			{
				NGUITools.SetActive(Message.gameObject, true);
				Message.text = "Downloading game assets\nplease stay tuned!";
				GooglePlayDownloader.FetchOBB();
			}
			// Polling starts whether or not a fetch was needed, so a file already present loads
			// the scene after the first one-second wait.
			StartCoroutine(CoroutineLoadLevel());
		}
	}

	protected IEnumerator CoroutineLoadLevel()
	{
		bool testResourceLoaded = false;
		while (!testResourceLoaded)
		{
			yield return new WaitForSeconds(1.0f);
			string testPath = "Menu/LightmapFar-0";
			if (Resources.Load(testPath) != null)
			{
				testResourceLoaded = true;
			}
		}

		NGUITools.SetActive(Message.gameObject, true);
		Message.text = "Download Finished!";
		// The stored value is never read; only the key's presence marks that the cut scene has
		// been shown.
		if (!PlayerPrefs.HasKey("CutSceneLoaded"))
		{
			Application.LoadLevelAsync("CutScene01");
			PlayerPrefs.SetInt("CutSceneLoaded", 0);
		}
		else
		{
			Application.LoadLevelAsync("Menu");
		}
	}

	private IEnumerator loadmenuinfive()
	{
		yield return new WaitForSeconds(WaitTime);
		if (!PlayerPrefs.HasKey("CutSceneLoaded"))
		{
			Application.LoadLevelAsync("CutScene01");
			PlayerPrefs.SetInt("CutSceneLoaded", 0);
		}
		else
		{
			Application.LoadLevelAsync("Menu");
		}
	}
}

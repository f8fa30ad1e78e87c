/*
 * Keeps one music player alive across scene loads and chooses a clip from myloop using the loaded
 * scene's name and the shared static index curmusic. Menu-type scenes reset the index to 0 and
 * play that clip, index 7 stops playback, and other scenes play the current index with a default
 * substituted for 0. PlaySample previews the current track briefly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class MusicDontDestroyOnLoad : MonoBehaviour
{
    public AudioClip[] myloop;

    /// <summary>
    /// Being static, this index outlives scene changes, so setting it before a load selects the
    /// next scene's track; it must stay within myloop's bounds.
    /// </summary>
    [NonSerialized]
    public static int curmusic;

    public virtual void Awake()
    {
        // Persisting the object keeps its AudioSource playing across scene changes and lets
        // OnLevelWasLoaded handle later loads.
        UnityEngine.Object.DontDestroyOnLoad(((Component)base.transform).gameObject);
        if (Application.loadedLevelName == "Introduction")
            ((Component)this).GetComponent<AudioSource>().Stop();
        else if (Application.loadedLevelName == "Menu" || Application.loadedLevelName == "Cash" || Application.loadedLevelName == "Customise" || Application.loadedLevelName == "CustomiseHeli" || Application.loadedLevelName == "Sellect" || Application.loadedLevelName == "Sellect2" || Application.loadedLevelName == "Store")
        {
            curmusic = 0;
            ((Component)this).GetComponent<AudioSource>().clip = myloop[curmusic];
            ((Component)this).GetComponent<AudioSource>().Play();
        }
        else if (curmusic == 7)
            ((Component)this).GetComponent<AudioSource>().Stop();
        else
        {
            // Awake turns index 0 into 1, whereas OnLevelWasLoaded turns it into 6; for example,
            // leaving the menu for another scene plays myloop[6].
            if (curmusic == 0)
                curmusic = 1;
            ((Component)this).GetComponent<AudioSource>().clip = myloop[curmusic];
            ((Component)this).GetComponent<AudioSource>().Play();
        }
    }

    public virtual IEnumerator PlaySample()
    {
        ((Component)this).GetComponent<AudioSource>().Stop();
        ((Component)this).GetComponent<AudioSource>().clip = myloop[curmusic];
        ((Component)this).GetComponent<AudioSource>().Play();
        // After two seconds the preview stops and menu clip myloop[0] resumes; this only runs when
        // started with StartCoroutine.
        yield return (object)new WaitForSeconds((float)2);
        ((Component)this).GetComponent<AudioSource>().Stop();
        ((Component)this).GetComponent<AudioSource>().clip = myloop[0];
        ((Component)this).GetComponent<AudioSource>().Play();
    }

    public virtual void OnLevelWasLoaded()
    {
        if (Application.loadedLevelName == "Menu" || Application.loadedLevelName == "Cash" || Application.loadedLevelName == "Customise" || Application.loadedLevelName == "CustomiseHeli" || Application.loadedLevelName == "Sellect" || Application.loadedLevelName == "Sellect2" || Application.loadedLevelName == "Store")
        {
            curmusic = 0;
            ((Component)this).GetComponent<AudioSource>().clip = myloop[curmusic];
            ((Component)this).GetComponent<AudioSource>().Play();
        }
        else if (curmusic == 7)
            ((Component)this).GetComponent<AudioSource>().Stop();
        else
        {
            if (curmusic == 0)
                curmusic = 6;
            ((Component)this).GetComponent<AudioSource>().clip = myloop[curmusic];
            ((Component)this).GetComponent<AudioSource>().Play();
        }
    }

    public virtual void Main()
    {
    }
}

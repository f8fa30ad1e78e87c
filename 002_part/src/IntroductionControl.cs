/*
 * Waits WaitTime seconds after the component starts, then begins loading the CutScene01 scene in
 * the background.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class IntroductionControl : MonoBehaviour
{
    public AudioClip click = default(AudioClip);
    public float WaitTime = 2F;

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
        // Running the delay as a coroutine keeps frames updating while the wait runs.
        StartCoroutine(loadmenuinfive());
    }

    public virtual IEnumerator loadmenuinfive()
    {
        yield return new WaitForSeconds(WaitTime);
        Application.LoadLevelAsync("CutScene01");
    }
}

/*
 * Waits waittime seconds after the component starts, then plays the AudioSource on the same
 * GameObject once.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class IntroductionBalls : MonoBehaviour
{
    public float waittime = default(float);

    public virtual IEnumerator Start()
    {
        yield return new WaitForSeconds(waittime);
        GetComponent<AudioSource>().Play();
    }
}

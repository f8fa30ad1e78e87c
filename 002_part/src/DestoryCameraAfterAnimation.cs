/*
 * A coroutine Start destroys this game object three seconds after it begins.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DestoryCameraAfterAnimation : MonoBehaviour {
	public virtual IEnumerator Start () {
		yield return new WaitForSeconds (3);
		Destroy(gameObject);
	}
    public void Main () {}
}

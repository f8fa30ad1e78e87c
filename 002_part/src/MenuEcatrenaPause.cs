/*
 * Handles pause dialog callbacks: an OK button label loads the Menu scene after half a second, and
 * cancelling unpauses audio.
 */
using System;
using System.Collections;

using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class MenuEcatrenaPause : MonoBehaviour
{
	private string Text;

	public virtual void AlertClicked(object text)
	{
		this.Text = ( text is string ? (string)text : (string)RuntimeServices.Coerce(text, typeof(string)) );
		if ( (this.Text == "OK") )
		{
			StartCoroutine(loadmenu());
		}
	}

	public virtual void PromptCancelled()
	{
		AudioListener.pause = false;
	}

	public virtual IEnumerator loadmenu()
	{
		yield return new WaitForSeconds(0.5f);
		// Resets time scale to 1 so the menu scene doesn't start paused or slowed.
		Time.timeScale = 1f;
		Application.LoadLevel("Menu");
	}
}

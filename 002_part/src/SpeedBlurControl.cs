/*
 * Fades a GUITexture's alpha between 0 and 0.5 over fadeDuration seconds, driven each Update by
 * fade. Fadein flips the direction, and Fadeout latches shutoff, after which the texture only
 * fades out.
 */
using System;
using UnityEngine;

[Serializable]
public class SpeedBlurControl : MonoBehaviour
{
	private float fadeDuration;

	private float initialDelay;

	private float timeLeft;

	private bool fadein;

	private bool shutoff;

	private float alpha;

	public SpeedBlurControl()
	{
		fadeDuration = 3f;
		initialDelay = 2f;
		timeLeft = 0.5f;
	}

	public virtual void Awake()
	{
		// Replaces the constructor's 0.5 so the first fade lasts the full fadeDuration.
		timeLeft = fadeDuration;
		fadein = true;
	}

	public virtual void Update()
	{
		if (!shutoff)
		{
			if (fadein)
			{
				fade(true);
			}
			else
			{
				fade(false);
			}
		}
		else
		{
			fade(false);
		}
	}

	public virtual void fade(bool direction)
	{
		if (direction)
		{
			if (!((double)GetComponent<GUITexture>().color.a >= 0.5))
			{
				timeLeft -= Time.deltaTime;
				alpha = timeLeft / fadeDuration;
				// Maps the countdown onto 0..0.5: with fadeDuration 3, timeLeft 3 gives 0, 1.5
				// gives 0.25 and 0 gives 0.5.
				float num = (float)0.5 - alpha / (float)2;
				Color color = GetComponent<GUITexture>().color;
				float newAlpha;
				color.a = newAlpha = num;
				Color newColor;
				GetComponent<GUITexture>().color = newColor = color;
			}
			else
			{
				// Resets the countdown at the limit so the next fade in either direction starts
				// from a full span.
				timeLeft = fadeDuration;
			}
		}
		else if (!(GetComponent<GUITexture>().color.a > (float)0))
		{
			timeLeft = fadeDuration;
		}
		else
		{
			timeLeft -= Time.deltaTime;
			alpha = timeLeft / fadeDuration;
			// Mirror of the fade-in: timeLeft 3 gives 0.5, 1.5 gives 0.25 and 0 gives 0.
			float num2 = alpha / (float)2;
			Color color2 = GetComponent<GUITexture>().color;
			float newAlpha;
			color2.a = newAlpha = num2;
			Color newColor;
			GetComponent<GUITexture>().color = newColor = color2;
		}
	}

	public virtual void Fadein()
	{
		if (!fadein)
		{
			fadein = true;
		}
		else
		{
			fadein = false;
		}
	}

	public virtual void Fadeout()
	{
		shutoff = true;
	}
}

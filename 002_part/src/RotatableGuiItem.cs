using System;
using UnityEngine;

/// <summary>
/// A needle on the race HUD (CarMultiPlayer's speed needle): each frame it is turned to angle
/// degrees about its pivot.
/// </summary>
[Serializable]
public class RotatableGuiItem : MonoBehaviour
{
	public float angle;

	public virtual void Update()
	{
		transform.localEulerAngles = new Vector3(0f, 0f, -angle);
	}
}

/// <summary>
/// The second needle of the race HUD (CarMultiPlayer's heat needle), turned the same way.
/// </summary>
[Serializable]
public class RotatableGuiItem2 : RotatableGuiItem
{
}

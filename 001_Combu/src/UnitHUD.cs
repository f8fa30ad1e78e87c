/*
 * Each frame projects the target into the game camera's viewport. Child widgets are enabled only
 * while that point lies in front of the camera and inside 0..1 on both axes. This object is then
 * placed at the matching UI-camera point, raised by YAdjustFactor. It destroys itself once the
 * target is gone.
 */
using UnityEngine;

/// <summary>
/// Attach this to any game object that you want to follow a unit in 2D.
/// </summary>

[AddComponentMenu("NGUI/Examples/Unit HUD")]
public class UnitHUD : MonoBehaviour
{
	public Transform target;

	Transform mTrans;
	Camera mGameCam;
	Camera mUICam;
	Vector3 mPos;
	bool mVisible = true;

	public float YAdjustFactor = 2f;

	void Start ()
	{
		mTrans = transform;

		if (target == null)
		{
			Destroy (gameObject);
			return;
		}

		mGameCam = NGUITools.FindCameraForLayer(target.gameObject.layer);
		mUICam = NGUITools.FindCameraForLayer(gameObject.layer);
	}

	void LateUpdate ()
	{
        if (target == null)
        {
            Destroy(gameObject);
            return;
        }

		mPos = mGameCam.WorldToViewportPoint(target.position);

		// z > 0 means in front of the camera; the x and y bounds are exclusive, so exact screen
		// edges count as hidden.
		bool bVisible = mPos.z > 0f && mPos.x > 0f && mPos.x < 1f && mPos.y > 0f && mPos.y < 1f;

		// Widgets are toggled only when visibility changes, which avoids a GetComponentsInChildren
		// call every frame.
		if (mVisible != bVisible)
		{
			mVisible = bVisible;

			UIWidget[] widgets = gameObject.GetComponentsInChildren<UIWidget>();

			foreach (UIWidget w in widgets)
			{
				w.enabled = mVisible;
			}
		}

		if (mVisible)
		{
			mPos = mUICam.ViewportToWorldPoint(mPos);
			mPos.z = 0;
			mPos.y += YAdjustFactor;  

			mTrans.position = mPos;
		}
	}
}

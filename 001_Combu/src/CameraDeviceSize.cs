/*
 * Sets an orthographic camera size at Start: screens 1024 or 2048 wide or high get the larger
 * size. After ZoomIn, Update starts a Zoom coroutine every frame. Each coroutine shrinks the size
 * by 0.1 while it is at or above a floor, so zooming runs at 0.1 per frame; the trailing wait
 * changes nothing.
 */
using UnityEngine;
using System.Collections;

public class CameraDeviceSize : MonoBehaviour
{
	public int iPhoneCameraSize = 7;
	public int iPadCameraSize = 14;
	

	private Camera MyCamera;
	
	
	private bool 	DoZoom;
	
	private int DeviceNum;

	void Start ()
	{
		
		MyCamera = GetComponent<Camera>();
		if (Screen.width == 2048 || Screen.width == 1024 || Screen.height == 1024 || Screen.height ==2048)
		{	
			MyCamera.orthographicSize = iPadCameraSize; 
			DeviceNum = 1;
		}
		else 
		{	
			MyCamera.orthographicSize = iPhoneCameraSize;
			DeviceNum = 2;
		}

	}
	
	void Update ()
	{
		if (DoZoom == true)
		{
			StartCoroutine(Zoom());
		}
	}
	
	IEnumerator Zoom ()
	{
		if (DeviceNum == 1)
		{
			// Floor is iPadCameraSize minus 10, e.g. 14 - 10 = 4.
			if (MyCamera.orthographicSize >= iPadCameraSize -10)	{	MyCamera.orthographicSize -=0.1f;}
		}
		else if (DeviceNum == 2)
		{
			// Scales the 10-unit zoom by the size ratio: 7 - 10 * 7 / 14 = 2, so zooming stops
			// once the size drops just below 2.
			if (MyCamera.orthographicSize >= iPhoneCameraSize - 10f * iPhoneCameraSize / iPadCameraSize)	{	MyCamera.orthographicSize -=0.1f;	}
		}
		
		yield return new WaitForSeconds (0.5f);
	}
	
	void ZoomIn ()
	{
		DoZoom = true;
	}
	
}

using UnityEngine;
using System.Collections;

public class CameraDeviceSizeProspective : MonoBehaviour {
	
	private Camera MyCamera;
	public int iPhoneCameraSize=7;
	public int iPadCameraSize=14;
	public int iPhoneOldCameraSize=65;
	bool DoZoom;
	int DeviceNum;
	// Use this for initialization
	void Start () {
		MyCamera=this.GetComponent<Camera>();
		
		// Sizes are matched exactly on either axis, so a width or height of 1024 or 2048 picks the
		// iPad value before any iPhone size is checked.
		if(Screen.width==2048 || Screen.width==1024 || Screen.height==1024 || Screen.height==2048) // if iPad
		{
			
			MyCamera.fieldOfView=iPadCameraSize;
			DeviceNum=1;
		}
		
		else if(Screen.width==480 || Screen.width==320 ||Screen.height==480 || Screen.height==320 ||
			Screen.width==960 || Screen.height==960 ||Screen.width==640 || Screen.height==640) // if iPhone
		{
			
			MyCamera.fieldOfView=iPhoneOldCameraSize;
			DeviceNum=3;
		}
		else 
		{
			
			// Any resolution not listed above ends up here.
			MyCamera.fieldOfView=iPhoneCameraSize;
			DeviceNum=2;
			
		}
		
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(DoZoom==true)
		{
			StartCoroutine(Zoom());
		}
	}
	
	IEnumerator Zoom()
	{
		// Each call lowers fieldOfView by 0.1 while it is at least the chosen size minus 10;
		// DeviceNum 3 is never changed here.
		if(DeviceNum==1)
		{
			if(MyCamera.fieldOfView>=iPadCameraSize-10)
			{
				MyCamera.fieldOfView=MyCamera.fieldOfView-0.1f;
			}
		}
		else if(DeviceNum==2)
		{
			if(MyCamera.fieldOfView>=iPhoneCameraSize-10f*iPhoneCameraSize/iPadCameraSize)
			{
				MyCamera.fieldOfView=MyCamera.fieldOfView-0.1f;
			}
		}
		
		
		yield return new WaitForSeconds(0.5f);
	}
	
	void ZoomIn()
	{
		DoZoom=true;
	}
	
	
}

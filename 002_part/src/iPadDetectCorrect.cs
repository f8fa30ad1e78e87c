/*
 * Repositions the heatometer GUI and two optional HUD transforms once, in Awake, for four exact
 * screen widths: 2048, 1024, 1136 and 960. Each branch first sets the GUI texture's y to a fixed
 * value, then overwrites the heatometer and speedometer x and y from inspector values. The 2048
 * and 1024 widths use the base values, doubled for 2048. The 1136 and 960 widths use the HiRes
 * values, with x scaled by 1.18 for 1136. Any other width only logs the screen size and changes
 * nothing.
 */
using UnityEngine;

[System.Serializable]
public class iPadDetectCorrect : MonoBehaviour
{
	/// <summary>
	/// Base positions, read only for widths 1024 and 2048; a value of 0 leaves that axis of the
	/// target at its current position.
	/// </summary>
	public float heatometerposx;
	public float heatometerposy;
	public float speedometerposx;
	public float speedometerposy;
	
	/// <summary>
	/// Positions read only for widths 1136 and 960; a value of 0 likewise keeps the target's
	/// current value on that axis.
	/// </summary>
	public float HiResheatometerposx;
	public float HiResheatometerposy;
	public float HiResspeedometerposx;
	public float HiResspeedometerposy;
	
	/// <summary>
	/// Each of these two targets is moved only when assigned, while HeatometerGUI is used without a
	/// check in every matched branch, so it must be set whenever the width matches.
	/// </summary>
	public Transform heatometer;
	public Transform speedometer;
	public GUITexture HeatometerGUI;
	
	public virtual void  Awake (){
		
		print("Screen.width = "+Screen.width+"Screen.height = "+Screen.height);
		
		// Width 2048 doubles the base values; for example, heatometerposx 0.3 puts the heatometer
		// at x 0.6.
		if(Screen.width == 2048){
			 print("Screen.width = "+Screen.width);
			//Position
			var HeatoPosY = 0.43f;
			// Transform.position returns a copy, so it is edited locally and written back whole,
			// which keeps x and z unchanged.
			var HeatoPosition = HeatometerGUI.transform.position;
			HeatoPosition.y=HeatoPosY;
			HeatometerGUI.transform.position = HeatoPosition;
	
			//Level specific
			if (heatometer){
				// A zero inspector value skips this axis entirely rather than moving the target to
				// 0.
				if(heatometerposx!=0){
					var HPosX1 = heatometerposx*2;
					var heatometerPosition1 = heatometer.position;
					heatometerPosition1.x=HPosX1;
					heatometer.position = heatometerPosition1;
				}
				if(heatometerposy!=0){
					var HPosY1 = heatometerposy*2;
					var heatometerPosition2 = heatometer.position;
					heatometerPosition2.y=HPosY1;
					heatometer.position = heatometerPosition2;
				}
			}
			
			if (speedometer){
				if(speedometerposx!=0){
					var SPosX1 = speedometerposx*2;
					var speedometerPosition1 = speedometer.position;
					speedometerPosition1.x=SPosX1;
					speedometer.position = speedometerPosition1;
				}
				if(speedometerposy!=0){
					var SPosY1 = speedometerposy*2;
					var speedometerPosition2 = speedometer.position;
					speedometerPosition2.y=SPosY1;
					speedometer.position = speedometerPosition2;
				}
			}
		}
		else if(Screen.width == 1024){
			print("Screen.width = "+Screen.width);
			//Position
			var HeatoPosY = 0.42f;
			var HeatoPosition1 = HeatometerGUI.transform.position;
			HeatoPosition1.y=HeatoPosY;
			HeatometerGUI.transform.position = HeatoPosition1;
	
			//Level specific
			if (heatometer){
				if(heatometerposx!=0){
					var HPosX = heatometerposx;
					var heatometerPosition = heatometer.position;
					heatometerPosition.x=HPosX;
					heatometer.position = heatometerPosition;
				}
				if(heatometerposy!=0){
					var HPosY = heatometerposy;
					var heatometerPosition3 = heatometer.position;
					heatometerPosition3.y=HPosY;
					heatometer.position = heatometerPosition3;
				}
			}
			
			if (speedometer){
				if(speedometerposx!=0){
					var SPosX = speedometerposx;
					var speedometerPosition = speedometer.position;
					speedometerPosition.x=SPosX;
					speedometer.position = speedometerPosition;
				}
				if(speedometerposy!=0){
					var SPosY = speedometerposy;
					var speedometerPosition3 = speedometer.position;
					speedometerPosition3.y=SPosY;
					speedometer.position = speedometerPosition3;
				}
			}
		}
		else if(Screen.width == 1136){
			print("Screen.width = "+Screen.width);
			//Position
			var HeatoPosY1 = 0.41f;
			var HeatoPosition2 = HeatometerGUI.transform.position;
			HeatoPosition2.y=HeatoPosY1;
			HeatometerGUI.transform.position = HeatoPosition2;
	
			//Level specific
			if (heatometer){
				if(HiResheatometerposx!=0){
					var HeatometerX = HiResheatometerposx*1.18f;
					var heatometerPosition4 = heatometer.position;
					heatometerPosition4.x=HeatometerX;
					heatometer.position = heatometerPosition4;
				}
				if(HiResheatometerposy!=0){
					var HPosxY = HiResheatometerposy;
					var heatometerPosition5 = heatometer.position;
					heatometerPosition5.y=HPosxY;
					heatometer.position = heatometerPosition5;
				}	
			}
			
			if (speedometer){
				if(HiResspeedometerposx!=0){
					var SPosX2 = HiResspeedometerposx*1.18f;
					var speedometerPosition4 = speedometer.position;
					speedometerPosition4.x=SPosX2;
					speedometer.position = speedometerPosition4;
				}
				if(HiResspeedometerposy!=0){
					var SPosY4 = HiResspeedometerposy;
					var speedometerPosition5 = speedometer.position;
					speedometerPosition5.y=SPosY4;
					speedometer.position = speedometerPosition5;
				}			
			}
		}
		else if(Screen.width == 960){
			print("Screen.width = "+Screen.width);
			//Position
			var HeatoPosY2 = 0.41f;
			var HeatoPosition3 = HeatometerGUI.transform.position;
			HeatoPosition3.y=HeatoPosY2;
			HeatometerGUI.transform.position = HeatoPosition3;
			
			//Level specific
			if (heatometer){
				if(HiResheatometerposx!=0){
					var HiResflat=HiResheatometerposx;
					var heatometerPosition6 = heatometer.position;
					heatometerPosition6.x=HiResflat;
					heatometer.position = heatometerPosition6;
				}
				if(HiResheatometerposy!=0){
					var HPosY2 = HiResheatometerposy;
					var heatometerPosition7 = heatometer.position;
					heatometerPosition7.y=HPosY2;
					heatometer.position = heatometerPosition7;
				}	
			}
			
			if (speedometer){
				if(HiResspeedometerposx!=0){
					var SPosX3 = HiResspeedometerposx;
					var speedometerPosition6 = speedometer.position;
					speedometerPosition6.x=SPosX3;
					speedometer.position = speedometerPosition6;
				}
				if(HiResspeedometerposy!=0){
					var SPosY6 = HiResspeedometerposy;
					var speedometerPosition7 = speedometer.position;
					speedometerPosition7.y=SPosY6;
					speedometer.position = speedometerPosition7;
				}			
			}
		}
	}
}

/*
 * Opens the linked gate on any trigger entry and closes it on any exit.
 */
using UnityEngine;

//运动学刚体碰撞
public class GateTrigger : MonoBehaviour {
	//占位接口
	public GateControl gate;
	//当有带有刚体的物体碰触到该物体的时候
	void OnTriggerEnter(){
		this.gate.Open();
	}
	//当有带有刚体的物体脱离该物体的时候
	void OnTriggerExit(){
		this.gate.Close();
	}
}

/*
 * Spins this object's first child each frame about a local axis, and at start optionally spawns a
 * prefab at this origin, aligned with that child.
 */
using UnityEngine;

//自动旋转风扇
public class FanControl : MonoBehaviour {
		
		public GameObject particleSystemPrefab;
		
		public float speed = 1.0f;
		public Vector3 axis = Vector3.left;
		
		private Transform child;
		
		void Start(){
			//获得风扇叶子
			this.child = this.transform.GetChild(0);
			
			//初始化风
			if(this.particleSystemPrefab != null){
				GameObject gameObject = (GameObject) Object.Instantiate(particleSystemPrefab);
				gameObject.transform.parent = this.transform;
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.localRotation = this.child.localRotation;
			}
		}
		
		void Update () {
			// Speed is in degrees per second; the axis is given in local space and converted to
			// world space each frame.
			this.child.RotateAround(
				this.transform.TransformDirection(this.axis), 
				Time.deltaTime * this.speed);
		}
}

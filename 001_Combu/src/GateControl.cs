using UnityEngine;

/// <summary>
/// The gate that GateTrigger works: Open takes the gate out of the way and Close puts it back.
/// </summary>
public class GateControl : MonoBehaviour {

	public void Open(){
		gameObject.SetActive(false);
	}

	public void Close(){
		gameObject.SetActive(true);
	}
}

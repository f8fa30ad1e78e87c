/*
 * Each OnSignal decrements signalsNeeded (default 1); at exactly zero, it sets the material's
 * _TintColor and disables this component.
 */
using UnityEngine;

[System.Serializable]
public class GlowChange : MonoBehaviour {
    public int signalsNeeded;
    public GlowChange () {
		signalsNeeded = 1;
	}

	public virtual void OnSignal () {
		signalsNeeded--;
		
		if (signalsNeeded == 0) {
			GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.29f, 0.64f, 0.15f,   0.5f));
			enabled = false;
		}
	}
    public void Main () {}
}

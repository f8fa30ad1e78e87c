/*
 * At start, deactivates this object and its children when QualityManager.quality compares below
 * qualityThreshhold (High by default), then disables this component.
 */
using UnityEngine;

[System.Serializable]
public class DeactivatorOnLowQuality : MonoBehaviour {
	public Quality qualityThreshhold;
    public DeactivatorOnLowQuality () {
		qualityThreshhold = Quality.High;
	}

	// Use this for initialization
	public virtual void Start () {
		if (QualityManager.quality < qualityThreshhold)
			gameObject.SetActiveRecursively(false);

		enabled = false;
	}
    public void Main () {}
}

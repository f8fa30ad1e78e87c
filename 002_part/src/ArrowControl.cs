/*
 * Bobs the object vertically at 5 units per second between 2 and 4 units above its start height,
 * reversing at each bound.
 */
using UnityEngine;

[System.Serializable]
public class ArrowControl : MonoBehaviour {
	private float start;
	private float end;
	private bool forward;


	public ArrowControl() => forward = true;
	public virtual void Start() {
		start = transform.position.y + 4;
		end = transform.position.y + 2;
	}

	public virtual void Update() {
		bool c = true;
		// The object starts below end, so the first frame flips forward to false and motion begins
		// upward.
		if (forward == c) if (!(transform.position.y <= end)) {
				transform.Translate(Vector3.up * Time.deltaTime * -5, Space.World);
			} else forward = false;
		if (!(forward)) if (!(transform.position.y >= start)) {
				transform.Translate(Vector3.up * Time.deltaTime * 5, Space.World);
				return;
			} else forward = true;
	}
	public virtual void Main() {}
}

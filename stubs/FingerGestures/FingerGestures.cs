// Stand-in for the FingerGestures library's swipe event: placed in a scene, it watches the host's
// touches, and a finger that moves far enough before it lifts is a swipe in its main direction.
using System.Collections.Generic;
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
	public enum SwipeDirection { Right, Left, Up, Down }

	public delegate void SwipeEventHandler(int fingerIndex, Vector2 startPos, SwipeDirection direction, float velocity);

	public static event SwipeEventHandler OnFingerSwipe;

	const float minDistance = 50f;
	readonly Dictionary<int, (Vector2 at, float time)> starts = new Dictionary<int, (Vector2, float)>();

	void Update()
	{
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began) starts[touch.fingerId] = (touch.position, Time.time);
			if (touch.phase != TouchPhase.Ended || !starts.TryGetValue(touch.fingerId, out var start)) continue;
			starts.Remove(touch.fingerId);
			Vector2 move = touch.position - start.at;
			if (move.magnitude < minDistance) continue;
			SwipeDirection direction = Mathf.Abs(move.x) >= Mathf.Abs(move.y)
				? (move.x > 0 ? SwipeDirection.Right : SwipeDirection.Left)
				: (move.y > 0 ? SwipeDirection.Up : SwipeDirection.Down);
			OnFingerSwipe?.Invoke(touch.fingerId, start.at, direction, move.magnitude / Mathf.Max(Time.time - start.time, Time.deltaTime));
		}
	}
}

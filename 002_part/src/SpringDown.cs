/*
 * Drops the object 0.1 units when a collision starts and lifts it 0.1 units when one ends. Each
 * enter is matched by its exit, so the offset returns to zero once all contacts end.
 */
using System;
using UnityEngine;

[Serializable]
public class SpringDown : MonoBehaviour
{
	public SpringDown()
	{
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		springDown();
	}

	public virtual void OnCollisionExit(Collision collision)
	{
		springUp();
	}

	public virtual void springDown()
	{
		float num = transform.position.y - 0.1f;
		Vector3 position = transform.position;
		float y;
		position.y = y = num;
		Vector3 newPosition;
		transform.position = newPosition = position;
	}

	public virtual void springUp()
	{
		float num = transform.position.y + 0.1f;
		Vector3 position = transform.position;
		float y;
		position.y = y = num;
		Vector3 newPosition;
		transform.position = newPosition = position;
	}
}

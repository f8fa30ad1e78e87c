/*
 * Turns this object on the horizontal plane to point from car toward the Target() of one randomly
 * picked AICar_Script. Start picks the first car. NextCar rescans the scene and picks again,
 * preferring enabled cars.
 */
using System;
using UnityEngine;

[Serializable]
public class ShowDirection2 : MonoBehaviour
{
	private AICar_Script[] CurCar;

	public Car car;

	private int whichcar;

	private int nextcar;

	public ShowDirection2()
	{
	}

	public virtual void Start()
	{
		CurCar = (AICar_Script[])UnityEngine.Object.FindObjectsOfType(typeof(AICar_Script));
		print((object)("Car Length " + CurCar.Length));
		whichcar = UnityEngine.Random.Range(0, CurCar.Length);
		nextcar = whichcar;
		print((object)("current car is " + whichcar));
	}

	public virtual void Update()
	{
		Vector3 forward = CurCar[whichcar].Target() - car.transform.position;
		forward.y = 0;
		// Skips near-zero directions, where LookRotation has no defined heading.
		if (!(forward.sqrMagnitude < 0.1f))
		{
			transform.rotation = Quaternion.LookRotation(forward);
		}
	}

	public virtual void NextCar()
	{
		CurCar = (AICar_Script[])UnityEngine.Object.FindObjectsOfType(typeof(AICar_Script));
		if (whichcar >= CurCar.Length)
		{
			whichcar = UnityEngine.Random.Range(0, CurCar.Length);
		}
		// Keeps drawing random indices until it lands on an enabled car; if no car is enabled, the
		// current index is kept.
		while (Array.Exists(CurCar, c => c.enabled) && !CurCar[whichcar].enabled)
		{
			whichcar = UnityEngine.Random.Range(0, CurCar.Length);
		}
		nextcar = whichcar;
		print((object)("New Car Length " + CurCar.Length));
		print((object)("New Car is " + whichcar));
	}
}

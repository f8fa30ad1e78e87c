/*
 * Spawns a random prefab at this object's position on a repeating timer, keeping at most one
 * spawned instance alive at a time; Deactivate and GameOver stop the timer.
 */
using UnityEngine;

public class EnemyGenerator : MonoBehaviour
{
    public GameObject[] Prefabs;
    float RandTime;
    int RandPrefab;
    Transform MyTr;
	GameObject Clone;
	public int MinRandRange = 5;
	public int MaxRandRange = 15;

	// Use this for initialization
	void Start ()
	{
	    MyTr = transform;
	    RandTime = Random.Range(MinRandRange, MaxRandRange);

	    MakeEnemiesNow();
	}

    void MakeEnemiesNow()
    {
        InvokeRepeating("MakeEnemies", RandTime, RandTime);
    }

	void MakeEnemies()
	{
		// A destroyed clone compares equal to null, but a merely deactivated one does not and
		// keeps blocking spawns.
		if (Clone == null)
		{
			RandTime = Random.Range(MinRandRange+5, MaxRandRange+10);
		    RandPrefab = Random.Range(0, Prefabs.Length);

			Clone = Instantiate(Prefabs[RandPrefab], MyTr.position, Prefabs[RandPrefab].transform.rotation) as GameObject;
		}
	}

    void Deactivate()
    {
        CancelInvoke("MakeEnemies");
    }

    void GameOver()
    {
        CancelInvoke("MakeEnemies");
    }
}

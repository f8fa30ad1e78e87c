/*
 * On start, moves this object to one side at random. A roll in [0, 10] below 4 puts it at x = 13,
 * and any other roll puts it at x = -13; y and z stay as they were.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class BuidingLeftOrRight : MonoBehaviour
{
    private float randx;

    public BuidingLeftOrRight()
    {
    }

    public virtual void Start()
    {
        randx = UnityEngine.Random.Range(0f, (float) 10);
        float num;
        Vector3 position;
        float num2;
        Vector3 position2;
        // About four rolls in ten land on the positive side. For example, randx = 3.2 gives x = 13
        // and randx = 7.5 gives x = -13.
        if (!(randx >= 4f))
        {
            num = (float) 13;
            position = transform.position;
            position.x = num;
            transform.position = position;
        }
        else
        {
            num2 = (float) -13;
            position2 = transform.position;
            position2.x = num2;
            transform.position = position2;
        }
    }

    public virtual void Main()
    {
    }
}

/*
 * Bobs this object once around y = 0.4 and then pins it there. It rises at one unit per second
 * until y reaches 0.42, sinks until 0.39, rises again to 0.41, and then snaps to 0.4 and stops
 * moving for good.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonsMoveInShake : MonoBehaviour
{
    private bool upward;
    private bool downward;
    private bool stopnow;

    public ButtonsMoveInShake()
    {
        upward = true;
    }

    public virtual void Update()
    {
        float num;
        Vector3 position;
        if ((transform.position.y < 0.42f) && upward && !stopnow)
        {
            transform.Translate(Vector3.up * Time.deltaTime);
            downward = true;
        }
        else if ((transform.position.y > 0.39f) && downward && !stopnow)
        {
            upward = false;
            transform.Translate(Vector3.up * Time.deltaTime * (-1));
        }
        else if ((transform.position.y < 0.41f) && !upward && !stopnow)
        {
            downward = false;
            transform.Translate(Vector3.up * Time.deltaTime);
        }
        else
        {
            // After stopnow is set, every later frame falls through to here and keeps y at 0.4. An
            // object that starts at or above 0.42 arrives here on its first frame, because
            // downward is still false.
            stopnow = true;
            num = 0.4f;
            position = transform.position;
            float num2;
            position.y = num2 = num;
            Vector3 position2;
            transform.position = position2 = position;
        }
    }

    public virtual void Main()
    {
    }
}

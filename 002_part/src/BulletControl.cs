/*
 * Flies this object along its local z axis at 400 units per second and destroys it 10 seconds
 * after it starts.
 */
using System;
using UnityEngine;

[Serializable]
public class BulletControl : MonoBehaviour
{
    public BulletControl()
    {
    }

    public virtual void Start()
    {
        UnityEngine.Object.Destroy(gameObject, 10f);
    }

    public virtual void FixedUpdate()
    {
        transform.Translate(Vector3.forward * Time.deltaTime * ((float) 400));
    }

    public virtual void Main()
    {
    }
}

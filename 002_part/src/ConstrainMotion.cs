/*
 * On each physics step this reads the rigidbody's velocity in the object's local axes and zeroes
 * the components whose flag is false. It then applies the negative of what remains as an immediate
 * relative velocity change.
 */
using System;
using UnityEngine;

[AddComponentMenu("Physics/Constrain Motion"), Serializable]
public class ConstrainMotion : MonoBehaviour
{
    public bool xMotion;
    public bool yMotion;
    public bool zMotion;
    public ConstrainMotion()
    {
        this.xMotion = true;
        this.yMotion = true;
        this.zMotion = true;
        return;
    }
    
    public virtual void FixedUpdate()
    {
        // Converting to local space makes the flags refer to the object's own axes rather than
        // world axes.
        Vector3 localVelocity = this.transform.InverseTransformDirection(this.GetComponent<Rigidbody>().velocity);
        if (!this.xMotion)
        {
            localVelocity.x = 0;
        }
        if (!this.yMotion)
        {
            localVelocity.y = 0;
        }
        if (!this.zMotion)
        {
            localVelocity.z = 0;
        }
        // VelocityChange ignores mass and applies fully in this step, and AddRelativeForce
        // interprets the vector in local axes again.
        this.GetComponent<Rigidbody>().AddRelativeForce( -localVelocity, ForceMode.VelocityChange);
        return;
    }
    
}

/*
 * Spins the object about its local forward axis at 100 degrees per second in the negative
 * direction, scaled by frame time.
 */
using System;
using UnityEngine;

[Serializable]
public class CoinMenuControl : MonoBehaviour
{
    public CoinMenuControl()
    {
        return;
    }
     
    
    public virtual void Update()
    {
        this.transform.Rotate(Vector3.forward * Time.deltaTime *  - 100);
        return;
    }
    
}

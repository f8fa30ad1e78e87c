/*
 * Destroys its game object seven seconds after Start.
 */
using System;
using UnityEngine;

[Serializable]
public class CraneControl : MonoBehaviour
{
    public CraneControl()
    {
        return;
    }
     
    public virtual void Start()
    {
        Destroy(this.gameObject, 7f);
        return;
    }
    
}

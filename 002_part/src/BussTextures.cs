/*
 * Holds an inspector-set texture array; BussGrabTextures reads its first entry.
 */
using System;
using UnityEngine;

[Serializable]
public class BussTextures : MonoBehaviour
{
    public Texture[] MyMaterial;

    public BussTextures()
    {
    }

    public virtual void Main()
    {
    }
}

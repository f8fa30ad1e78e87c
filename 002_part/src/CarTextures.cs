/*
 * MonoBehaviour component holding a public texture array, filled in the Unity inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class CarTextures : MonoBehaviour
{
    public virtual void Main()
    {
    }

    public Texture[] MyMaterial;
}

/*
 * On awake, finds the scene's BussTextures component and gives every renderer listed in MyBody the
 * first texture of its MyMaterial array.
 */
using System;
using UnityEngine;

[Serializable]
public class BussGrabTextures : MonoBehaviour
{
    public BussTextures MyMaterial1;
    public Renderer[] MyBody;

    public BussGrabTextures()
    {
    }

    public virtual void Awake()
    {
        // This needs a BussTextures object in the scene and a non-empty MyMaterial array before
        // the loop runs.
        MyMaterial1 = (BussTextures) UnityEngine.Object.FindObjectOfType(typeof(BussTextures));
        var num = (int) 0;
        var enumerator = MyBody;
        for (int num2 = enumerator.Length; num < num2; num++)
        {
            enumerator[num].material.mainTexture = MyMaterial1.MyMaterial[0];
        }
    }

    public virtual void Main()
    {
    }
}

/*
 * On start, loops the attached Animation's HeliProp clip at five times its normal speed.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Array = Boo.Lang.Runtime.RuntimeServices;
[Serializable]
public class HeliPropRotation : MonoBehaviour
{
    public virtual void Start()
    {
        // Setting Loop before Play makes the clip repeat endlessly.
        GetComponent<Animation>().wrapMode = WrapMode.Loop;
        GetComponent<Animation>()["HeliProp"].speed = 5;
        GetComponent<Animation>().Play("HeliProp");
    }
}

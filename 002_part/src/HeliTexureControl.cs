/*
 * Switches one or two body renderers between opaque and transparent specular looks, setting shader
 * and texture together; the second renderer is optional and skipped when unassigned. Start caches
 * both shaders, so it must run before either switch method.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Array = Boo.Lang.Runtime.RuntimeServices;
[Serializable]
public class HeliTexureControl : MonoBehaviour
{
    private Shader shader1;

    private Shader shader2;
    /// <summary>
    /// Index 0 holds the normal texture and index 1 the invisible one, so the array needs at least
    /// two entries.
    /// </summary>
    public Texture2D[] MyMaterial;

    public Renderer carbody;

    public Renderer carbody2;

    public virtual void Start()
    {
        shader1 = Shader.Find("Specular");
        shader2 = Shader.Find("Transparent/Specular");
    }

    public virtual void ChangeToInvisible()
    {
        (carbody.GetComponent<Renderer>()).material.shader = shader2;
        carbody.material.mainTexture = MyMaterial[1];
        if (carbody2)
        {
            (carbody2.GetComponent<Renderer>()).material.shader = shader2;
            carbody2.material.mainTexture = MyMaterial[1];
        }

    }

    public virtual void ChangeToNormal()
    {
        (carbody.GetComponent<Renderer>()).material.shader = shader1;
        carbody.material.mainTexture = MyMaterial[0];
        if (carbody2)
        {
            (carbody2.GetComponent<Renderer>()).material.shader = shader1;
            carbody2.material.mainTexture = MyMaterial[0];
        }

    }
}

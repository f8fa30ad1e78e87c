/*
 * Renders the surroundings into a cube render texture from this object's position and binds it to
 * the _Cube texture of its materials, and optionally of its direct children's materials.
 * UpdateCubemap creates a hidden, disabled camera and the cube texture on first use, then renders
 * the faces selected by a bit mask. Start renders all six faces once; LateUpdate re-binds the
 * texture and renders either every face or a single face per frame. OnDisable destroys the camera
 * component and the texture, so the next update builds them again.
 */
using System;
using UnityEngine;

[Serializable]
public class RealReflection : MonoBehaviour
{
	public int cubemapSize = 128;
	public int cubemapFarClip = 50;
	public bool oneFacePerFrame = false;
	public Vector3 cameraOffset = new Vector3(0, 0, 0);
	public bool alsoOnChilds = false;
	private Camera cam;
	private RenderTexture rtex;
	
	public virtual void  Start()
	{
		if (!SystemInfo.supportsRenderTextures)
		{
			Debug.LogError("Real Time Reflections only works with Unity PRO!");
		}
		// Set things up for cubemap capturing
		if (!enabled)
		{
			return ;
		}
		// 63 is binary 111111, one bit per cube face, so every face is rendered.
		UpdateCubemap(63);
	}
	
	public virtual void  LateUpdate()
	{
		// Animating names in the editor will break connection to cubemap texture, fix below
		GetComponent<Renderer>().sharedMaterial.SetTexture("_Cube", rtex);
		// Real time Update of the reflection cubemap
		if (oneFacePerFrame)
		{
			// Cycles through faces 0 to 5; on frame 8, 8 % 6 is 2 and the mask is 1 << 2 = 4, so a
			// full refresh takes six frames.
			int faceToRender = (int) (Time.frameCount % 6);
			int faceMask = 1 << (faceToRender);
			UpdateCubemap(faceMask);
		}
		else
		{
			UpdateCubemap(63);
		}
	}
	
	public virtual void  UpdateCubemap(int faceMask)
	{
		if (gameObject.layer == 0)
		{
			Debug.LogWarning("Target object should use a separate layer!");
		}
		// - setup camera on first render!
		if (!cam)
		{
			GameObject go = new GameObject("CubemapCamera", typeof(Camera));
			go.hideFlags = HideFlags.HideAndDontSave;
			go.transform.position = transform.position + cameraOffset;
			go.transform.rotation = UnityEngine.Quaternion.identity;
			cam = (Camera) go.GetComponent<Camera>();
			// Leaving out the object's own layer keeps it from reflecting itself; on layer 0 this
			// also hides every other default-layer object, hence the warning above.
			cam.cullingMask = ~ (1 << gameObject.layer);
			cam.farClipPlane = (float) cubemapFarClip;
			// make sure we clear everything correctly
			cam.clearFlags = Camera.main.clearFlags;
			cam.backgroundColor = Camera.main.backgroundColor;
			// Disabled so it renders only through RenderToCubemap, not as a regular scene camera.
			cam.enabled = false;
		}
		// - update cubemap on first render OR realtime
		if (!rtex)
		{
			// cubemapSize is each face's width and height; 16 is the depth buffer bit count.
			rtex = new RenderTexture(cubemapSize, cubemapSize, 16);
			rtex.isPowerOfTwo = true;
			rtex.isCubemap = true;
			rtex.hideFlags = HideFlags.HideAndDontSave;
			rtex.useMipMap = true;
			// Materials are bound only while the texture is first created; later frames re-bind
			// only this renderer's shared material in LateUpdate.
			if (alsoOnChilds)
			{
				UnityEngine.Material material;
				int i = 0;
				Material[] materialArray = GetComponent<Renderer>().materials;
				int materialArrayLength = materialArray.Length;
				while (i < materialArrayLength)
				{
					material = materialArray[i];
					material.SetTexture("_Cube", rtex);
					i++;
				}
				UnityEngine.Transform thisChild;
				// Enumerating a Transform yields only its direct children, so deeper descendants
				// keep their own textures.
				System.Collections.IEnumerator enumerator = transform.GetEnumerator();
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					if (!(current is Transform))
					{
						current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Transform));
					}
					thisChild = (Transform) current;
					if (!thisChild.GetComponent<Renderer>())
					{
						continue;
					}
					UnityEngine.Material material_2;
					int j = 0;
					Material[] materialArray_2 = thisChild.GetComponent<Renderer>().materials;
					int materialArrayLength_2 = materialArray_2.Length;
					while (j < materialArrayLength_2)
					{
						material_2 = materialArray_2[j];
						material_2.SetTexture("_Cube", rtex);
						j++;
					}
				}
			}
			else
			{
				UnityEngine.Material material_3;
				int i = 0;
				Material[] materialArray_3 = GetComponent<Renderer>().materials;
				int materialArrayLength_3 = materialArray_3.Length;
				while (i < materialArrayLength_3)
				{
					material_3 = materialArray_3[i];
					material_3.SetTexture("_Cube", rtex);
					i++;
				}
			}
		}
		// - Render into cubemap
		cam.transform.position = transform.position + cameraOffset;
		// The camera is moved before each render so the cubemap follows the object plus
		// cameraOffset.
		cam.RenderToCubemap(rtex, faceMask);
	}
	
	public virtual void  OnDisable()
	{
		// A later UpdateCubemap sees both as missing and recreates them.
		UnityEngine.Object.DestroyImmediate(cam);
		UnityEngine.Object.DestroyImmediate(rtex);
	}
	
	public virtual void Main()
	{
	}
}

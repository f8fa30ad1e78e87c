// Stand-in for NGUI's NGUITools helpers the scripts call.
using UnityEngine;

public static class NGUITools
{
    /// The camera that draws the layer.
    public static Camera FindCameraForLayer(int layer)
    {
        foreach (Camera camera in Object.FindObjectsOfType<Camera>())
            if ((camera.cullingMask & (1 << layer)) != 0) return camera;
        return null;
    }

    /// Shows or hides the object and what is under it.
    public static void SetActive(GameObject go, bool state)
    {
        if (go) go.SetActive(state);
    }
}

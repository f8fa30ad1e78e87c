// Stand-in for NGUI's UIWidget (the base of sprites and labels: a colour and whether it is shown),
// UICamera (the camera that draws a layer's UI) and UIAnchor (a widget pinned to the screen).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}

public class UICamera : MonoBehaviour
{
    // The UI camera whose Camera draws the layer.
    public static UICamera FindCameraForLayer(int layer)
    {
        foreach (UICamera ui in FindObjectsOfType<UICamera>())
        {
            Camera camera = ui.GetComponent<Camera>();
            if (camera && (camera.cullingMask & (1 << layer)) != 0) return ui;
        }
        return null;
    }
}

public class UIAnchor : MonoBehaviour
{
}

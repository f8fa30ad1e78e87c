// Stand-in for UnityEngine's GUI layer: GUITexture and GUIText keep their state (a GUIText's text
// goes to the trace when it changes), GUITexture.HitTest and GUI.Button test the screen rects.
namespace UnityEngine
{
    public class GUIElement : Behaviour
    {
    }

    public class GUITexture : GUIElement
    {
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Texture texture;
        public Rect pixelInset;

        // The object's viewport position and scale give the rect; the pixel inset is added to it.
        public Rect GetScreenRect()
        {
            Vector3 at = transform.position, scale = transform.localScale;
            float width = scale.x * Screen.width, height = scale.y * Screen.height;
            return new Rect(at.x * Screen.width - width / 2f + pixelInset.x, at.y * Screen.height - height / 2f + pixelInset.y,
                width + pixelInset.width, height + pixelInset.height);
        }

        public bool HitTest(Vector3 screenPosition) => GetScreenRect().Contains(screenPosition);
    }

    public class GUIText : GUIElement
    {
        string shown = "";
        public int fontSize;

        public string text
        {
            get => shown;
            set => Trace.Changed(ref shown, value, "text", name);
        }
    }

    public static class GUI
    {
        // A button is pressed when the mouse is released over it; GUI rects count y from the top.
        public static bool Button(Rect position, string text) =>
            Input.GetMouseButtonUp(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
    }
}

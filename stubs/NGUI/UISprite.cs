// Stand-in for NGUI's UISprite and UIProgressBar: a sprite's name and a bar's value, traced when
// they change (nothing is drawn).
using UnityEngine;

public class UISprite : UIWidget
{
    string sprite = "";

    public string spriteName
    {
        get => sprite;
        set => Trace.Changed(ref sprite, value, "sprite", name);
    }
}

public class UIProgressBar : MonoBehaviour
{
    public UIWidget foregroundWidget;
    float shown;

    public float value
    {
        get => shown;
        set
        {
            value = Mathf.Clamp01(value);
            if (shown == value) return;
            shown = value;
            Trace.Write($"bar {name}: {value:0.##}");
        }
    }
}

// Stand-in for NGUI's UILabel: a label's text, traced when it changes (the text is not rendered).
using UnityEngine;

public class UILabel : UIWidget
{
    string shown = "";

    public string text
    {
        get => shown;
        set => Trace.Changed(ref shown, value, "text", name);
    }
}

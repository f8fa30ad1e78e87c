// Stand-in for NGUI's NGUITools helpers the scripts call.
using UnityEngine;

public static class NGUITools
{
    /// Shows or hides the object and what is under it.
    public static void SetActive(GameObject go, bool state)
    {
        if (go) go.SetActive(state);
    }
}

// Stand-in for NGUI's UIInput: the text the player typed into a field.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public string value = "";
}

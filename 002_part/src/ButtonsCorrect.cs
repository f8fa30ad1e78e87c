/*
 * At start, on screens wider than 500 pixels, doubles the position and size of each listed GUI
 * texture's pixel inset. Screens 500 pixels wide or narrower leave the insets unchanged.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonsCorrect : MonoBehaviour
{
    public GUITexture[] Buttons;
    private int i;

    public ButtonsCorrect()
    {
    }

    public virtual void Start()
    {
        int num;
        int num2;
        if (Screen.width > 500)
        {
            num = (int) 0;
            GUITexture[] buttons = Buttons;
            for (num2 = buttons.Length; num < num2; num++)
            {
                checked { i++; }
                // All four inset values are scaled, so an inset of (10, 20, 64, 32) becomes (20,
                // 40, 128, 64).
                buttons[num].pixelInset = new Rect(buttons[num].pixelInset.x * ((float) 2), buttons[num].pixelInset.y * ((float) 2), buttons[num].pixelInset.width * ((float) 2), buttons[num].pixelInset.height * ((float) 2));
            }
        }
    }

    public virtual void Main()
    {
    }
}

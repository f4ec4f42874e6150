/*
 * Shows the entry of sprites at the given index on img.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonImage : MonoBehaviour
{
    public Sprite[] sprites;

    public Image img;

    public void ChangeImage(int num)
    {
        img.sprite = sprites[num];
    }
}

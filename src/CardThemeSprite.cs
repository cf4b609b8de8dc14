/*
 * Sets a SpriteRenderer's sprite from the active theme for key. ChangeTheme calls OnValidate first
 * to fetch the renderer from the same GameObject when the field is unassigned.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CardThemeSprite : CardThemeListener
{
    public SpriteKeys key;
    public SpriteRenderer renderer;

    [ContextMenu("Change Theme")]
    public override void ChangeTheme()
    {
        if (renderer == null)
        {
            OnValidate();
        }
        renderer.sprite = Theme.SpriteBy(key);
    }

    [ContextMenu("Validate")]
    public void OnValidate()
    {
        if (renderer == null)
        {
            renderer = GetComponent<SpriteRenderer>();
        }
    }
}

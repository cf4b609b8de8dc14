/*
 * Sets a UI Image's sprite to the active theme's sprite for key whenever the theme changes.
 */
using UnityEngine;
using UnityEngine.UI;
public class CardThemeImage : CardThemeListener
{
    [SerializeField]
    SpriteKeys key;
    [SerializeField]
    Image image; 

    public override void ChangeTheme()
    {
        base.ChangeTheme();
        image.sprite = Theme.SpriteBy(key);
    }
}

/*
 * Swaps a TextMeshPro's font to the active theme's font for key. OnValidate fills textMesh from
 * the same GameObject when it is unassigned.
 */
using UnityEngine;
using TMPro;

public class CardThemeFont : CardThemeListener {
    public FontKeys key;
    public TextMeshPro textMesh;

    public override void ChangeTheme()
    {
        textMesh.font = Theme.FontBy(key);
    }

    void OnValidate()
    {
        if (textMesh == null)
        {
            textMesh = GetComponent<TextMeshPro>();
        }
    }
}

using UnityEngine;

/// <summary>
/// An opponent character (by avatar asset name) saying a message.
/// </summary>
public class CharacterOverlayDialog : OverlayDialog
{
    [SerializeField] private AnimationCharacter _character;

    public void Show(string character, string message, UIAnchor anchor)
    {
        BundleAI bundle = OverlayDialogManager.Instance.LoadCharacter(character);
        if (bundle != null)
        {
            _character.LoadAnim(bundle.skeletonCharacter);
        }
        Present(message, anchor, TextAlignment.Left, Config.character.displayTime, Config.character.animationTime);
    }
}

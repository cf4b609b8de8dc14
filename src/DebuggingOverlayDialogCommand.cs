/*
 * Defines three debug-console commands that open overlay dialogs through OverlayDialogManager: a
 * character dialog, an annotation and a banner. Each command's public fields are its parameters.
 * InitData seeds default values, and ValuesOf supplies choice lists for some fields. Execute
 * passes the current field values to the matching dialog's Show and then calls GUILogButton on the
 * console view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;
using LanvaTia.Console;

[Category("Feature", "Overlay"), Alias("Character")]
public class CharacterDialogCommand : DebugConsoleCommand
{
    [Inject] private LanvaTia.App.Core.Data.GameData _gameData;

    public string            character;
    public string            message;
    public UIAnchor          anchor;

    public override List<string> ValuesOf(string fieldName)
    {
        // Character choices come from the opponent character set in the injected game data, one
        // entry per assetName, so the list follows whatever characters that set holds.
        if (fieldName == "character")
        {
            return _gameData.GetGlobalData<Hearts.OpponentCharacterSet>().opponentCharacters.Select(x => x.assetName).ToList();
        }
        else if (fieldName == "anchor")
        {
            // Every UIAnchor member is offered by name; OfType<object> turns the non-generic Array
            // into a sequence that LINQ can project.
            return Enum.GetValues(typeof(UIAnchor)).OfType<object>().Select(x => x.ToString()).ToList();
        }
        // Any other field gets null, meaning this command offers no fixed choice list for it.
        return null;
    }

    public override void InitData()
    {
        character = "Polly";
        message = "Arrr. Thanks for bringing me her!\nI'm excited to be playing ye.";
    }

    public override void Execute(string[] args )
    {
        OverlayDialogManager.Instance.CharacterDialog.Show(character, message, anchor);
        DebugConsoleView.Instance.GUILogButton();
    }

    public override string HelpInfo()
    {
        // Builds a comma list of asset names in which every name is followed by a comma, so names
        // A and B give "Characters: A,B,".
        var characterSet = _gameData.GetGlobalData<Hearts.OpponentCharacterSet>().opponentCharacters;
        var character = string.Empty;
        foreach (var c in characterSet)
        {
            character += c.assetName + ",";
        }
        return string.Format("Characters: {0}", character);
    }
}

[Category("Feature", "Overlay"), Alias("Annotation")]
public class AnnotationDialogCommand : DebugConsoleCommand
{
    public string message;
    public UIAnchor anchor;
    public TextAlignment textAlign;

    public override void InitData()
    {
        message = "Simple text to display here"; 
    }

    public override void Execute( string[] args )
    {
        // The trailing true goes to Show as a fourth argument; the banner call passes only three.
        OverlayDialogManager.Instance.AnnotationDialog.Show(message, anchor, textAlign, true);
        DebugConsoleView.Instance.GUILogButton();
    }

    public override string HelpInfo()
    {
        return "Display Annotation Overlay Dialog";
    }
}

[Category("Feature", "Overlay"), Alias("Banner")]
public class BannerDialogCommand : DebugConsoleCommand
{
    public string message;
    public UIAnchor anchor;
    public TextAlignment textAlign;

    public override List<string> ValuesOf(string fieldName)
    {
        if (fieldName == "anchor")
        {
            // Banner anchors are limited to three centred positions rather than the full UIAnchor
            // set.
            return new List<string>()
                { "TopCenter", "MiddleCenter",  "BottomCenter" };
        }
        return null;
    }

    public override void InitData()
    {
        message = "Simple text to display here";
    }

    public override void Execute(string[] args)
    {
        OverlayDialogManager.Instance.BannerDialog.Show(message, anchor, textAlign);
        DebugConsoleView.Instance.GUILogButton();
    }

    public override string HelpInfo()
    {
        return "Display Banner Overlay Dialog";
    }
}

/*
 * Manifest-loaded global gameplay settings, holding only the redo configuration.
 */
using LanvaTia.App.Core.Data;

[Manifest]
[DontSave]
public class GamePlayConfig : IGlobalData
{
    public RedoConfig redoConfig;
}

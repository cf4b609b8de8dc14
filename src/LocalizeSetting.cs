/*
 * Serializable flag, group and text for localizable content.
 */
using LanvaTia.App.Core.Data;

[System.Serializable]
public class LocalizeSetting {
    public bool UseLocalize;

    [ManifestLocalizeGroup]
    public string LocalizeGroup;

    /// <summary>
    /// The attribute names the LocalizeGroup field above.
    /// </summary>
    [ManifestLocalize("LocalizeGroup")]
    public string Localize;
}

/*
 * Global data holding privacy policy and terms-of-service strings from the manifest.
 */
using LanvaTia.App.Core.Data;

[Manifest]
[DontSave]
public class GeneralConfig : IGlobalData
{
    public string privacyPolicy;
    public string termsOfService;
}

#if UNITY_EDITOR || UNITY_DEVELOPMENT

using UnityEngine;

namespace LanvaTia.Console
{
    [Category("System", "Lod", "Resolution")]
    [Alias("ScaleReset")]
    public class ResolutionScaleResetCommand : DebugConsoleCommand
    {
        public ResolutionScaleResetCommand()
        {
        }

        public override void Execute(string[] args)
        {
            PlayerPrefs.DeleteKey("LODResolutionDisable");
            PlayerPrefs.DeleteKey("LODResolutionScale");
            PlayerPrefs.DeleteKey("LODOriginResolutionWidth");
            PlayerPrefs.DeleteKey("LODOriginResolutionHeight");
        }

        public override string HelpInfo()
        {
            return string.Empty;
        }
    }
}
#endif

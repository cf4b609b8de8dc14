#if UNITY_EDITOR || UNITY_DEVELOPMENT

using UnityEngine;

namespace LanvaTia.Console
{
    [Category("System", "Lod", "Resolution")]
    [Alias("ScaleOff")]
    public class ResolutionScaleOffCommand : DebugConsoleCommand
    {
        public ResolutionScaleOffCommand()
        {
        }

        public override void Execute(string[] args)
        {
            PlayerPrefs.SetInt("LODResolutionDisable", 1);
        }

        public override string HelpInfo()
        {
            return string.Empty;
        }
    }
}
#endif

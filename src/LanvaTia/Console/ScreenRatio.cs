/*
 * Two resolution console commands. ScaleRatio scales the stored original resolution by ratio and
 * applies it full screen, and ScaleOn deletes the "LODResolutionDisable" PlayerPrefs key.
 */
using UnityEngine;
using Zenject;

namespace LanvaTia.Console
{
    [Category("System", "Lod", "Resolution")]
    [Alias("ScaleRatio")]
    public class ScreenRatioCommand : DebugConsoleCommand
    {
        public float ratio;
        public override void Execute(string[] args)
        {
            // Falls back to the current screen size when no original is stored, and the product is
            // truncated to int. Example: 1920 x 1080 with ratio 0.5 gives 960 x 540.
            float width = (int)(PlayerPrefs.GetInt("LODOriginResolutionWidth", Screen.width) * ratio);
            float height = (int)(PlayerPrefs.GetInt("LODOriginResolutionHeight", Screen.height) * ratio);
            Screen.SetResolution((int)width, (int) height, true);
        }

        public override string HelpInfo()
        {
            // Help text shows the stored original resolution, for example "1920 x 1080".
            float width = (int)PlayerPrefs.GetInt("LODOriginResolutionWidth", Screen.width);
            float height = (int)PlayerPrefs.GetInt("LODOriginResolutionHeight", Screen.height);
            return width + " x " + height;
        }
    }

    [Category("System", "Lod", "Resolution")]
    [Alias("ScaleOn")]
    public class ResolutionScaleOnCommand : DebugConsoleCommand
    {
        public override void Execute(string[] args)
        {
            PlayerPrefs.DeleteKey("LODResolutionDisable");
        }

        public override string HelpInfo()
        {
            return string.Empty;
        }
    }
}

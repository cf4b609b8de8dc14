/*
 * Debug-console commands that read and set Unity's quality level through QualitySettings: Info's
 * help text shows the current level index, and SetLevel applies the chosen index.
 */
using UnityEngine;

namespace LanvaTia.Console
{
    [Category("System", "AntiAlias"), Alias("Info")]
    internal class AntiAliasInfoCommand : DebugConsoleCommand
    {
        public override void Execute(string[] args)
        {
            int quality = QualitySettings.GetQualityLevel();
        }

        public override string HelpInfo()
        {
            return "Level = " + QualitySettings.GetQualityLevel();
        }
    }

    [Category("System", "AntiAlias"), Alias("SetLevel")]
    internal class AntiAliasSetLevelCommand : DebugConsoleCommand
    {
        /// <summary>
        /// Range bounds the field to 1–5; passing true to SetQualityLevel also applies expensive
        /// changes such as anti-aliasing.
        /// </summary>
        [Range(1, 5)]
        public int level;

        public override void Execute(string[] args)
        {
            QualitySettings.SetQualityLevel(level, true);
        }

        public override string HelpInfo()
        {
            return "Set Quality Level";
        }
    }
}

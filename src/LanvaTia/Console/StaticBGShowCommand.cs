/*
 * Two console commands in the System, Lod and StaticBG categories that forward to the injected
 * ModuleManager. Show calls ShowStaticBackground, and Hide calls HideStaticBackground with false.
 */
using Zenject;

namespace LanvaTia.Console
{
    [Category("System", "Lod", "StaticBG")]
    [Alias("Show")]
    public class StaticBGShowCommand : DebugConsoleCommand
    {
        [Inject]
        ModuleManager moduleManager;

        public override void Execute(string[] args)
        {
            moduleManager.ShowStaticBackground();
        }

        public override string HelpInfo()
        {
            return "Disable Background Spine";
        }
    }

    [Category("System", "Lod", "StaticBG")]
    [Alias("Hide")]
    public class StaticBGHideCommand : DebugConsoleCommand
    {
        [Inject]
        ModuleManager moduleManager;

        public override void Execute(string[] args)
        {
            // Hide passes false as the only argument; the commands keep no state between runs.
            moduleManager.HideStaticBackground(false);
        }

        public override string HelpInfo()
        {
            return "Enable Background Spine";
        }
    }

}

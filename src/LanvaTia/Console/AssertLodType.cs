/*
 * Three console commands in the System and Lod categories, aliased High, Medium and Low. Each
 * calls SetLevel on the injected LodManager with the matching LevelResolution value. They take no
 * arguments and share no state beyond the manager.
 */
using LanvaTia.GameKit.Lod;
using Zenject;

namespace LanvaTia.Console
{
    [Category("System", "Lod")]
    [Alias("High")]
    internal class LodDefaulCommand : DebugConsoleCommand
    {
        /// <summary>
        /// Filled by Zenject field injection; Execute dereferences it directly.
        /// </summary>
        [Inject]
        LodManager _lodManager;

        public override void Execute(string[] arg)
        {
            // This command, despite its class name, selects the High level.
            _lodManager.SetLevel(LevelResolution.High);
        }

        public override string HelpInfo()
        {
            return "Lod command sepcified version high of device";
        }
    }
    
    [Category("System", "Lod")]
    [Alias("Medium")]
    internal class LodMediumCommand : DebugConsoleCommand
    {
        [Inject]
        LodManager _lodManager;

        public override void Execute(string[] arg)
        {
            _lodManager.SetLevel(LevelResolution.Medium);
        }

        public override string HelpInfo()
        {
            return "Lod command sepcified version medium of device";
        }
    }
    
    [Category("System", "Lod")]
    [Alias("Low")]
    internal class LodLowCommand : DebugConsoleCommand
    {
        [Inject]
        LodManager _lodManager;

        public override void Execute(string[] arg)
        {
            _lodManager.SetLevel(LevelResolution.Low);
        }

        public override string HelpInfo()
        {
            return "Lod command sepcified version  low of device";
        }
    }
}

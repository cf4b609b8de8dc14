using System.Collections.Generic;
using LanvaTia.App.Core.Data;

namespace Adventures.Cutscene
{
    /// <summary>
    /// Per-profile queue of cutscenes waiting to be played, oldest first.
    /// </summary>
    public class CutsceneCached : IProfileData
    {
        public List<CutsceneConfiguration> cutscenes = new List<CutsceneConfiguration>();
    }
}

using System.Collections.Generic;
using LanvaTia.App.Core.Data;

namespace Adventures.Cutscene.Config
{
    /// <summary>
    /// The cutscenes that quests queue by name (their id).
    /// </summary>
    [Manifest]
    [DontSave]
    public class StoryConfig : IGlobalData
    {
        public List<CutsceneConfiguration> stories = new List<CutsceneConfiguration>();
    }
}

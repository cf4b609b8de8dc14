/*
 * Global list of tutorial step details loaded from the manifest.
 */
using System.Collections.Generic;

using LanvaTia.App.Core.Data;

[Manifest]
[DontSave]
public class TutorialConfig : IGlobalData
{
    public List<TutorialData> stepDetail = new List<TutorialData>();
}

using LanvaTia.App.Core.Data;

public class TutorialData
{
    [ManifestId]
    public int step = 0;

    [ManifestId]
    public bool enable = false;
}

/*
 * Data for one table talk line: speaker, trigger position, animation, base choice weight, display
 * duration and localization key.
 */
using LanvaTia.App.Core.Data;

public class TableTalkMessage
{
    [ManifestId]
    public string id;
    public TableTalkPosition position;
    public string character;
    public string animation;
    public float weight;
    public float duration;
    public string messageKey;
}

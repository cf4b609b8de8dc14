using System.Collections.Generic;
using LanvaTia.App.Core.Data;

/// <summary>
/// A set of table-talk lines that can be switched on and off as a whole.
/// </summary>
public class TableTalkGroup
{
    [ManifestId]
    public string id;
    public List<TableTalkMessage> messages = new List<TableTalkMessage>();

    public List<TableTalkMessage> MessagesFor(string character, TableTalkPosition position)
    {
        return messages.FindAll(m => m.character == character && m.position == position);
    }
}

/*
 * Global table talk groups loaded as data; Group returns the first group with the given id, or
 * null when none matches.
 */
using System.Collections.Generic;
using LanvaTia.App.Core.Data;

[DontSave]
[Manifest]
public class TableTalk : IGlobalData
{
    public List<TableTalkGroup> groups = new List<TableTalkGroup>();

    public  TableTalkGroup Group(string id)
    {
        return groups.Find(i => i.id == id);
    }
}

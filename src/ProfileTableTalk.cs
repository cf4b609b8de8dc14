/*
 * Saved per-profile table talk state: the ids of active groups and, for each group, the miss
 * counters that weight message choice.
 */
using System.Collections.Generic;
using LanvaTia.App.Core.Data;

public class ProfileTableTalk : IProfileData
{
    public List<string> groupsActive = new List<string>();
    public List<ProfileTableTalkGroup> groups = new List<ProfileTableTalkGroup>();

    /// <summary>
    /// Get-or-create: an unknown id gets a new group appended to groups, so it is kept on the next
    /// profile save. This method never adds two entries for the same id.
    /// </summary>
    public ProfileTableTalkGroup GroupBy(string id)
    {
        ProfileTableTalkGroup group = groups.Find(g => g.id == id);
        if (group == null)
        {
            group = new ProfileTableTalkGroup();
            group.id = id;
            groups.Add(group);
        }

        return group;
    }
}

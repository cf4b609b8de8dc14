using System.Collections.Generic;

/// <summary>
/// Saved miss counters of one table-talk group's messages.
/// </summary>
public class ProfileTableTalkGroup
{
    public string id;
    public List<ProfileTableTalkMessage> messages = new List<ProfileTableTalkMessage>();

    /// <summary>
    /// Creates and adds the message's entry on first lookup, so it never returns null.
    /// </summary>
    public ProfileTableTalkMessage MessageBy(string id)
    {
        ProfileTableTalkMessage message = messages.Find(m => m.id == id);
        if (message == null)
        {
            message = new ProfileTableTalkMessage();
            message.id = id;
            messages.Add(message);
        }
        return message;
    }
}

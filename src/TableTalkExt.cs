/*
 * Extension methods on GameData that track the profile's active table talk groups and pick one
 * weighted message per request. Activating and deactivating a group edit
 * ProfileTableTalk.groupsActive and save at once. TableTalkChooseMessage makes two passes over the
 * same active groups. The first sums the weights, and the second walks the messages in the same
 * order until a random draw is used up, updating every message's miss counter before saving the
 * profile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LanvaTia.App.Core.Data;

public static class TableTalkExt
{
    public static TableTalkGroup TableTalkActive(this GameData gameData)
    {
        return null;
    }

	/// <summary>
	/// Adding a group that is already active changes nothing, but the profile is still saved.
	/// </summary>
	public static void TableTalkActive(this GameData gameData, string group)
	{
		ProfileTableTalk profile = gameData.GetProfileData<ProfileTableTalk>();
		if (!profile.groupsActive.Contains(group))
        {
			profile.groupsActive.Add(group);
        }

        gameData.SaveProfileData();
	}

	/// <summary>
	/// Removing a group that is not active changes nothing; the save still runs.
	/// </summary>
	public static void TableTalkDeactive(this GameData gameData, string group)
	{
        ProfileTableTalk profile = gameData.GetProfileData<ProfileTableTalk>();
        profile.groupsActive.Remove(group);

        gameData.SaveProfileData();
	}

    public static TableTalkMessage TableTalkChooseMessage(this GameData gameData, string character, TableTalkPosition position)
    {
        StringBuilder info = new StringBuilder();
		ProfileTableTalk profile = gameData.GetProfileData<ProfileTableTalk>();
		TableTalk global = gameData.GetGlobalData<TableTalk>();

		float totalWeight = 0f;
        float missWeight = 2f;
		// Active ids with no global group are skipped here and in the second pass alike, so both
		// passes see the same messages and the draw stays within the summed total.
		foreach (string groupId in profile.groupsActive)
		{
            TableTalkGroup group = global.Group(groupId);
            if (group == null) continue;
            ProfileTableTalkGroup profileGroup = profile.GroupBy(groupId);

            List<TableTalkMessage> messages = group.MessagesFor(character, position);
            // A message's current weight is miss × weight × 2, so each time it is passed over it
            // gains its base weight again.
            totalWeight += messages.Sum(m => profileGroup.MessageBy(m.id).miss * m.weight * missWeight);
        }


        // Example: message A with weight 1 and miss 1 counts 2, and B with weight 3 and miss 2
        // counts 12, for a total of 14. A draw of 5 leaves 3 after A and -9 after B, so B is
        // chosen.
        float chooseWeight = UnityEngine.Random.Range(0f, totalWeight);
        TableTalkMessage result = null;
        TableTalkGroup resultGroup = null;

        info.AppendLine(string.Format("Choose Message for {0} position {1} ", character, position));
        foreach (string groupId in profile.groupsActive)
        {
            TableTalkGroup group = global.Group(groupId);
            if (group == null) continue;
            ProfileTableTalkGroup profileGroup = profile.GroupBy(groupId);

            List<TableTalkMessage> messages = group.MessagesFor(character, position);
            info.AppendLine(string.Format(" Group Active {0}", groupId));
            foreach (TableTalkMessage message in messages)
            {
                ProfileTableTalkMessage profileMessage = profileGroup.MessageBy(message.id);
                float weight = profileMessage.miss * message.weight * missWeight;
                info.AppendLine(string.Format(" Message {0} - Default weight {1} - Current weight {2}", message.id, message.weight, weight));
                chooseWeight -= weight;
                // Only the first message that brings the draw to zero or below is chosen and reset
                // to 1. Every other message gets Miss, including those after it and in later
                // groups, so in the example A's miss becomes 2 while B's returns to 1.
                if (result == null && chooseWeight <= 0)
                {
                    result = message;
                    resultGroup = group;

                    profileMessage.Choose();
                }
                else
                {
                    profileMessage.Miss();
                }
            }
        }

        gameData.SaveProfileData();

        // When no active group has a message for this character and position, nothing is chosen
        // and null is returned, so callers must handle null.
        if (result != null)
        {
            info.AppendLine(string.Format("Choose Group : {0} | Message: {1}  ", resultGroup.id, result.id));
        }
        else
        {
            info.AppendLine(string.Format("Not Found Message"));
        }

        return result;
    }
}

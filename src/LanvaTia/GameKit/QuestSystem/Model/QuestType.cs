/*
 * Serializable quest categories: campaign, tutorial and side mission.
 */
using System;

namespace LanvaTia.GameKit.QuestSystem.Model
{
    [Serializable]
    public enum QuestType
    {
        Campaign,
        Tutorial,
        SideMission
    }
}

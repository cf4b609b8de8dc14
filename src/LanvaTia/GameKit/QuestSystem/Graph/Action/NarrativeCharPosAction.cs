/*
 * A serializable left-or-right placement for a narrative character in a graph action.
 */
using UnityEngine;

namespace LanvaTia.GameKit.QuestSystem.Graph.Action
{
    [System.Serializable]
    public enum NarrativeCharPosAction
    {
        Left,
        Right
    }
}

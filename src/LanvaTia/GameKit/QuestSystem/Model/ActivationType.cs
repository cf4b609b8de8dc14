/*
 * A serializable choice between running a quest at startup and needing an awake step.
 */
using System;

namespace LanvaTia.GameKit.QuestSystem.Model
{
    [Serializable]
    public enum ActivationType
    {
        RunAtStartUp,
        NeedAwake
    }
}

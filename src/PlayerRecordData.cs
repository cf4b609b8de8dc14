/*
 * Per-profile flag recording whether the tutorial has been played.
 */
using LanvaTia.App.Core.Data;

public class PlayerRecordData : IProfileData
{
    public bool isPlayTutorialBefore = false;
}

/*
 * Opponent animation timing: a first personal delay and a minimum-to-maximum personal interval.
 */
using LanvaTia.App.Core.Data;

[Manifest]
[DontSave]
public class OpponentAnimationConfig : IGlobalData
{
    public float firstPersonalDelay = 1;
    public float minPersonalInterval = 3f;
    public float maxPersonalInterval = 5f;
}

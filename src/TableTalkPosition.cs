/// <summary>
/// NONE is 0, so an unset position means no table talk. The trailing comments give a sample line
/// for each situation.
/// </summary>
public enum TableTalkPosition
{
    NONE = 0,
    SHUFFLE_ROUND_1,
    SHUFFLE_AFTER_ROUND_1,
    SHUFFLE_ALL_ROUND,
    IDLE, //										<idle>
	TRICK_TAKEN_POSITIVE, //			Hurrah! He takes the trick!
	TRICK_TAKEN_NEGATIVE, //			Grr! I should have taken the trick!
    ROUND_COMPLETED_POSITIVE, //    Whoo-hoo! I win this round!
    ROUND_COMPLETED_NEGATIVE //            Look at him, so full of himself while I'm losing another round.
}

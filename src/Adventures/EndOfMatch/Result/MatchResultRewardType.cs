/*
 * Reward kinds a match result can grant; Gem is the only one.
 */
namespace Adventures.EndOfMatch.Result
{
	public enum MatchResultRewardType
    {
        Gem
    }
}

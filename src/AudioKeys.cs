/// <summary>
/// Sound identifiers starting at zero with Background. They cover buttons, popups, the card shuffle
/// and deal steps, trick play, touching cards in the hand, and win or lose outcomes.
/// </summary>
public enum AudioKeys
{
	Background = 0,
	ButtonPressed,
	PopupShow,
	ShuffleCard_Appear,
	ShuffleCard_Shuffle,
	ShuffleCard_Separate,
	ShuffleCard_Deal,
	ShuffleCard_Disappear,
	BrokenHeart,
	MainSuitScale,
	ShootTheMoon_Bullet,
	ShootTheMoon_Appear,
	ShootTheMoon_Disappear,
    HeartCounter,
    FanviewShowup,
    TrickComplete,
    PlayerPlaysCard,
    OpponentPlaysCard,
    CardUpInHand,
    PassCardUIOn,
    PassCardOffTheTable,
    PlayerTouchCard,
    WrongCardSelect,
    PlayerWin,
    PlayerLose
}

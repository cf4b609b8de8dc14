/*
 * Animation and AI think-time settings for one game speed; AnimationConfig maps each GameSpeed to
 * one of these.
 */
namespace Hearts.Config
{
    public class SpeedConfig
    {
        public CardShuffleAnimConfig cardShuffle;
        public CardPassAnimConfig cardPass;
        public CardPlayAnimConfig cardPlay;
        public TrickWonAnimConfig trickWon;
        public AIThinkTimeConfig aiThinkTime;
        public ShootTheMoonAnimConfig shootTheMoon;
        public SuitScaleAnimConfig suitScale;
    }
}

using LanvaTia.App.Core.Data;

namespace Hearts.Config
{
    [Manifest]
    [DontSave]
    public class VisualConfig : IGlobalData
    {
        public CardConfig card;
        public FanConfig fan;
        /// <summary>
        /// Drag movement is classified only after this distance.
        /// </summary>
        public int dragThreshold;     //Distance in pixels to drag before the game determines whether this is a begin drag or not.
        public EndOfMatchAnimConfig endOfMatch = new EndOfMatchAnimConfig();

        //Need to set it to false when hold-drag a card
        public bool multiTouchEnabled;
    }
}

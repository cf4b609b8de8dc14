namespace LanvaTia.Widget
{
    public enum WriterState
    {   
        /// <summary>
        /// Invalid is 0, so it is the default until a state is set.
        /// </summary>
        Invalid,
        Start,              // on play
        Pause,              // on skip
        Resume,             // on skip resume
        End,                // on end (when clicked 2x before)
    }
}

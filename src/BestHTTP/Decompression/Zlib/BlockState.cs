namespace BestHTTP.Decompression.Zlib
{
    /// <summary>
    /// No access modifier, so this is internal. The states run from NeedMore 0 to FinishDone 3.
    /// </summary>
    enum BlockState
    {
        // block not completed.
        NeedMore,

        // block flush performed.
        BlockDone,

        // finish started, need only more output at next deflate
        FinishStarted,

        // finish done, accept no more input or output.
        FinishDone
    }
}

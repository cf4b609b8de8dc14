namespace BestHTTP.Decompression.Zlib
{
    /// <summary>
    /// Defines constants that can be used to specify how to flush the
    /// current deflate operation.
    /// </summary>
    public enum FlushType
    {
        /// <summary>
        /// Allows the deflate operation to stall.
        /// </summary>
        None,

        /// <summary>
        /// None through Finish take 0 to 4 in order. Do not reorder, since the numeric value is the
        /// flush kind.
        /// </summary>
        Partial,

        Sync,

        Full,

        Finish
    }
}

namespace BestHTTP.Decompression.Zlib
{
    /// <summary>
    ///   Describes whether to compress as data is written into a ZlibStream.
    /// </summary>
    public enum CompressionMode
    {
        /// <summary>
        /// Used to specify that the stream should compress the data.
        /// </summary>
        Compress,

        /// <summary>
        /// Used to specify that the stream should decompress the data.
        /// </summary>
        Decompress
    }
}

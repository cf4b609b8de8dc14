namespace BestHTTP.Decompression.Zlib
{
    /// <summary>
    ///   Describes the strategy the compressor uses on the data.
    /// </summary>
    public enum CompressionStrategy
    {
        /// <summary>
        /// The default strategy. This strategy is used for most normal data.
        /// </summary>
        Default = 0,

        /// <summary>
        /// This strategy is designed to be used for data that would be compressed using Huffman encoding,
        /// but whose character frequencies are not characteristic of the usual patterns found in normal data.
        /// </summary>
        Filtered = 1,

        /// <summary>
        /// Using this strategy limits the compressor to use only Huffman encoding, which is useful when the data
        /// will be used again by an decompressor that does not support inflate/deflate.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Using this strategy, you may see some improvement in overall compression when the data to be compressed
        /// has a character frequency distribution that is not characteristic of normal data.
        /// Examples include godel-encoded floating point data, as floating point data will not have the zero bytes
        /// that are common in normal data. It also is useful for situations when the data must be decompressed with an
        /// independent Huffman-only decompressor.
        /// </para>
        /// </remarks>
        HuffmanOnly = 2
    }
}

using System.IO;

namespace Org.BouncyCastle.Crypto
{
    /// <summary>
    /// Base interface for a result of processing a particular input stream.
    /// </summary>
    public interface IStreamCalculator
    {
        /// <summary>
        /// Get the accumulating output stream used to collect the data to process.
        /// </summary>
        Stream Stream { get; }

        /// <summary>
        /// Collect the final processing result, either a signature or some other calculated value, as a byte array. Normally this will close the output stream being used.
        /// </summary>
        /// <returns>An IBlockResult that encapsulates a signature, hash, MAC, or some other value derived from the input stream.</returns>
        object GetResult();
    }
}

using System.IO;

namespace Org.BouncyCastle.Crypto
{
    /// <summary>
    /// Base interface for a factory that creates verification checkers.
    /// </summary>
    public interface IVerifierFactory
    {
        /// <summary>
        /// Returns a stream that will accept data for the purpose of calculating and verifying a signature/mac.
        /// </summary>
        /// <returns>A Stream to accumulate the bytes to be verified.</returns>
        IStreamCalculator CreateCalculator();

        /// <summary>
        /// Algorithm details object for this verifier, containing a signature/mac identifier.
        /// </summary>
        object AlgorithmDetails { get; }
    }
}

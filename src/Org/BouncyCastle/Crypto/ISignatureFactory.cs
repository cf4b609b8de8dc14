using System.IO;

namespace Org.BouncyCastle.Crypto
{
    /// <summary>
    /// Base interface for a factory that creates signature calculators.
    /// </summary>
    public interface ISignatureFactory
    {
        /// <summary>
        /// Algorithm details object for this calculator, containing a signature identifier.
        /// </summary>
        object AlgorithmDetails { get; }

        /// <summary>
        /// Create a Stream that will accumulate the data for use with a signature calculator.
        /// </summary>
        /// <returns>A signature calculator for the required algorithm.</returns>
        IStreamCalculator CreateCalculator();
    }
}

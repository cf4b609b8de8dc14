using Org.BouncyCastle.Math;

namespace Org.BouncyCastle.Crypto
{
    /// <summary>
    /// Interface describing an IDsa (like DSA or ECDSA).
    /// </summary>
    public interface IDsa
    {
        /// <summary>The name of the algorithm implemented by this IDsa.</summary>
        string AlgorithmName { get; }

        /// <summary>Initialise the IDsa for signature generation or signature verification.</summary>
        /// <param name="forSigning"><c>true</c> to initialise for signature generation,
        /// <c>false</c> to initialise for verification.</param>
        /// <param name="parameters">Additional parameters required for signature
        /// generation or verification.</param>
        void Init(bool forSigning, ICipherParameters parameters);

        /// <summary>Generate a signature for the given message using this engine.</summary>
        /// <param name="message">The message to be signed.</param>
        /// <returns>An array of two <c>BigInteger</c>s representing the r and s components respectively of a IDsa signature for the given message.</returns>
        BigInteger[] GenerateSignature(byte[] message);

        /// <summary>Return true if the supplied signature is a valid signature for the passed in message</summary>
        /// <param name="message">The message.</param>
        /// <param name="r">The r value.</param>
        /// <param name="s">The s value.</param>
        bool VerifySignature(byte[] message, BigInteger r, BigInteger s);
    }
}

using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;

namespace Org.BouncyCastle.Crypto.Signers
{
    /// <summary>Interface define calculators of <c>K</c> values for DSA/ECDSA.</summary>
    public interface IDsaKCalculator
    {
        /// <summary>
        /// Return <c>true</c> if this calculator is deterministic, <c>false</c> otherwise.
        /// <returns><c>true</c> if deterministic, otherwise <c>false</c>.</returns></summary>
        bool IsDeterministic { get; }

        /// <summary>Non-deterministic initialiser.</summary>
        /// <param name="n">The order of the DSA group.</param>
        /// <param name="random">The PRNG to use.</param>
        void Init(BigInteger n, SecureRandom random);

        /// <summary>Deterministic initialiser.</summary>
        /// <param name="n">The order of the DSA group.</param>
        /// <param name="d">The DSA private value.</param>
        /// <param name="message">The message being signed.</param>
        void Init(BigInteger n, BigInteger d, byte[] message);

        /// <returns>The next valid value in the range <c>[0, n-1]</c>.</returns>
        BigInteger NextK();
    }
}

using System;

namespace Org.BouncyCastle.Math.EC.Endo
{
	/// <summary>
    /// An endomorphism that is supported by GLV-acceleration.
    /// </summary>
    public interface GlvEndomorphism
        : ECEndomorphism
    {
        /// <summary>
        /// Splits k into shorter scalars for GLV multiplication, k = k1 + k2·λ mod the group order.
        /// </summary>
        BigInteger[] DecomposeScalar(BigInteger k);
    }
}

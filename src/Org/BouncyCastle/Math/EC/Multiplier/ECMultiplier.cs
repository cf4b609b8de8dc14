using System;

namespace Org.BouncyCastle.Math.EC.Multiplier
{
	/// <summary>
	/// Every implementation must give the same point k·p; they differ only in speed.
	/// </summary>
	public interface ECMultiplier
	{
		/// <summary>
		/// Multiplies the ECPoint p by k, i.e. p is added k times to itself.
		/// </summary>
		/// <param name="p">The ECPoint which is to be multiplied.</param>
		/// <param name="k">The factor by which p is multiplied.</param>
		/// <returns><see cref="ECPoint"/> Result of k times p.</returns>
		ECPoint Multiply(ECPoint p, BigInteger k);
	}
}

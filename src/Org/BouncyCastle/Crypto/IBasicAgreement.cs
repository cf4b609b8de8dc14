/*
 * Key agreement that is set up through Init and then computes a shared BigInteger from a peer's
 * public key.
 */
using System;

namespace Org.BouncyCastle.Crypto
{
	public interface IBasicAgreement
	{
		void Init(ICipherParameters parameters);
		int GetFieldSize();
		Math.BigInteger CalculateAgreement(ICipherParameters pubKey);
	}
}

/*
 * Maps one elliptic curve point to another; ECEndomorphism exposes one as its PointMap.
 */
using System;

namespace Org.BouncyCastle.Math.EC
{
	public interface ECPointMap
	{
		ECPoint Map(ECPoint p);
	}
}

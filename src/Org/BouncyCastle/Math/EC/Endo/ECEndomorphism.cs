namespace Org.BouncyCastle.Math.EC.Endo
{
    /// <summary>
    /// base interface for an endomorphism on an elliptic curve.
    /// </summary>
    public interface ECEndomorphism
    {
        ECPointMap PointMap { get; }
        /// <summary>
        /// Check HasEfficientPointMap before relying on PointMap for speed.
        /// </summary>
        bool HasEfficientPointMap { get; }
    }
}

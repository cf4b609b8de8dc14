/*
 * GCM field multiplication by an H value set through Init; MultiplyH updates x in place.
 */
namespace Org.BouncyCastle.Crypto.Modes.Gcm
{
	public interface IGcmMultiplier
    {
        void Init(byte[] H);

        void MultiplyH(byte[] x);
    }
}

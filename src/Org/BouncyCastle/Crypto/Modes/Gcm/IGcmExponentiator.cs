namespace Org.BouncyCastle.Crypto.Modes.Gcm
{
	public interface IGcmExponentiator
    {
        /// <summary>
        /// Init must run before ExponentiateX, which raises the value set here to pow.
        /// </summary>
        void Init(byte[] x);

        /**
         * Exponentiates X.
         *
         * @param output      output field element
         * @param pow         exponent
         */
        void ExponentiateX(long pow, byte[] output);
    }
}

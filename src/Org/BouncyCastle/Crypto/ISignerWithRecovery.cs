using System;

namespace Org.BouncyCastle.Crypto
{
    /// <summary>
	/// Cipher interface that allows recovery of a message from a signature.
    /// </summary>
	public interface ISignerWithRecovery
		: ISigner
	{
        /// <summary>Returns true if the signer has recovered the full message as
        /// part of signature verification.</summary>
        /// <returns>True if full message recovered.</returns>
        bool HasFullMessage();

        /// <summary>Returns a reference to what message was recovered (if any).</summary>
        /// <returns>The full/partial recovered message, or null if nothing was sent.</returns>
		byte[] GetRecoveredMessage();

        /// <summary>Perform an update with the recovered message before adding any other data. This must
        /// be the first update method called, and calling it will result in the signer assuming that further
        /// calls to update will include message content past what is recoverable.</summary>
        /// <param name="signature">The signature from which the message is to be recovered.</param>
        /// <exception cref="InvalidOperationException">If this call follows a previous call to any of the update methods.</exception>
        /// <exception cref="ArgumentException">If the signature is invalid for the signer.</exception>
		void UpdateWithRecoveredMessage(byte[] signature);
	}
}

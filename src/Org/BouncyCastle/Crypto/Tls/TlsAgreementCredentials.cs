/*
 * TLS credentials that derive a shared agreement secret from the peer's public key.
 */
namespace Org.BouncyCastle.Crypto.Tls
{
	public interface TlsAgreementCredentials
		: TlsCredentials
	{
		/// <exception cref="IOException"></exception>
		byte[] GenerateAgreement(AsymmetricKeyParameter peerPublicKey);
	}
}

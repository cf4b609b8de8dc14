namespace Org.BouncyCastle.Crypto.Tls
{
	/// <summary>Encryption credentials, such as an RSA key.</summary>
	public interface TlsEncryptionCredentials
		: TlsCredentials
	{
		/// <exception cref="IOException"></exception>
		byte[] DecryptPreMasterSecret(byte[] encryptedPreMasterSecret);
	}
}

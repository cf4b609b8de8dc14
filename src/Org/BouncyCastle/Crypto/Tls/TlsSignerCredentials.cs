namespace Org.BouncyCastle.Crypto.Tls
{
	/// <summary>
	/// SignatureAndHashAlgorithm tells the peer which pair produced the signature from
	/// GenerateCertificateSignature.
	/// </summary>
	public interface TlsSignerCredentials
		: TlsCredentials
	{
		/// <exception cref="IOException"></exception>
		byte[] GenerateCertificateSignature(byte[] hash);

		/// <returns>a <see cref="SignatureAndHashAlgorithm"/> to be used in a <see cref="DigitallySigned"/> element.</returns>
		SignatureAndHashAlgorithm SignatureAndHashAlgorithm { get; }
	}
}

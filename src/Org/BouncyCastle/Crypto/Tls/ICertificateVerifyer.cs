using System;

using Org.BouncyCastle.Asn1.X509;

namespace Org.BouncyCastle.Crypto.Tls
{
	/// <summary>
	/// Receives the whole certificate chain as an array, together with the target URI.
	/// </summary>
	public interface ICertificateVerifyer
	{
		/// <summary>If this method returns false, the TLS handshake is cancelled with the fatal alert code CertificateUnknown.</summary>
		bool IsValid(Uri targetUri, X509CertificateStructure[] certs);
	}
}

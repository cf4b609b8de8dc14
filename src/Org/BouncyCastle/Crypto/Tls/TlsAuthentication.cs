using System.IO;

namespace Org.BouncyCastle.Crypto.Tls
{
	/// <summary>
	/// In the TLS handshake the server's Certificate message precedes its CertificateRequest, so
	/// NotifyServerCertificate runs before GetClientCredentials.
	/// </summary>
	public interface TlsAuthentication
	{
		/// <summary>
		/// Called by the protocol handler to report the server certificate.
		/// </summary>
		/// <remarks>
		/// This method is responsible for certificate verification and validation
		/// </remarks>
		/// <param name="serverCertificate">the server certificate received</param>
		/// <exception cref="IOException" />
		void NotifyServerCertificate(Certificate serverCertificate);

		/// <summary>
		/// Return client credentials in response to server's certificate request.
		/// </summary>
		/// <param name="context">the TlsContext for the current TLS connection</param>
		/// <param name="certificateRequest">details of the certificate request from the peer</param>
		/// <returns>a <see cref="TlsCredentials"/> object or null for no client authentication</returns>
		/// <exception cref="IOException"/>
		TlsCredentials GetClientCredentials(TlsContext context, CertificateRequest certificateRequest);
	}
}

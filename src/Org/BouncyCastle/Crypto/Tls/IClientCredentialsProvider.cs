/*
 * Supplies TLS client credentials in response to a server's certificate request.
 */
namespace Org.BouncyCastle.Crypto.Tls
{
	public interface IClientCredentialsProvider
	{
		TlsCredentials GetClientCredentials(TlsContext context, CertificateRequest certificateRequest);
	}
}

namespace Org.BouncyCastle.Crypto.Tls
{
	public interface TlsSession
	{
		/// <summary>
		/// Exports parameters so a later connection can resume this session.
		/// </summary>
		SessionParameters ExportSessionParameters();

		// NOTE: "Session_id" is the name used in the TLS 1.0 specification
		byte[] SessionID { get; }

		void Invalidate();

		bool IsResumable { get; }
	}
}

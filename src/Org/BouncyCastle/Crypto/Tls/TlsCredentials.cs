namespace Org.BouncyCastle.Crypto.Tls
{
	/// <summary>
	/// Base of the agreement, encryption and signer credential interfaces, each adding one key
	/// operation.
	/// </summary>
	public interface TlsCredentials
	{
        /// <returns>a <see cref="Certificate"/> containing the credentials of this entity.</returns>
        /// <exception cref="IOException"/>
		Certificate Certificate { get; }
	}
}

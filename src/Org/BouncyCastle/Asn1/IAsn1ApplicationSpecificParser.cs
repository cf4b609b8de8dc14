namespace Org.BouncyCastle.Asn1
{
	/**
	 * Interface for processing ASN.1 ApplicationSpecific objects.
	 * <p>
	 * Explicit objects will be presented in the same way as a Sequence, the tag will be ignored
	 * and the contents available with calls to ReadObject(). Implicit objects will be returned
	 * as primitive objects representing the implicit content and the original tag.</p>
	 */
	public interface IAsn1ApplicationSpecificParser
		: IAsn1Convertible
	{
		/// <summary>
		/// Callers must check the returned object's type, since explicit and implicit tagging yield
		/// different kinds.
		/// </summary>
		IAsn1Convertible ReadObject();
	}
}

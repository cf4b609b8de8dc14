/*
 * Anything that can produce its ASN.1 object form; the parser interfaces here all extend it.
 */
namespace Org.BouncyCastle.Asn1
{
	public interface IAsn1Convertible
	{
		Asn1Object ToAsn1Object();
	}
}

/*
 * Parser for an ASN.1 set, yielding its elements one by one through ReadObject.
 */
namespace Org.BouncyCastle.Asn1
{
    public interface Asn1SetParser
        : IAsn1Convertible
    {
        IAsn1Convertible ReadObject();
    }
}

/*
 * Parser for an ASN.1 sequence, read one element at a time through ReadObject.
 */
namespace Org.BouncyCastle.Asn1
{
    public interface Asn1SequenceParser
        : IAsn1Convertible
    {
        IAsn1Convertible ReadObject();
    }
}

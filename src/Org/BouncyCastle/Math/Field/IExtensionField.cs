/*
 * Finite field built over a subfield, with its degree of extension over that subfield.
 */
namespace Org.BouncyCastle.Math.Field
{
    public interface IExtensionField
        : IFiniteField
    {
        IFiniteField Subfield { get; }

        int Degree { get; }
    }
}

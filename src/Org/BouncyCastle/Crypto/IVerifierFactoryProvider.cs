namespace Org.BouncyCastle.Crypto
{
    /// <summary>
    /// Base interface for classes supporting signature verification by providing a factory for verifiers.
    /// </summary>
    public interface IVerifierFactoryProvider
    {
        /// <summary>
        /// Create a factory that will produce a calculator to verify a signature/mac that used the passed in algorithmDetails.
        /// </summary>
        /// <param name="algorithmDetails">Details of the signature/mac algorithm the calculators it produces should implement.</param>
        /// <returns>A factory object for verifiers.</returns>
        IVerifierFactory CreateVerifierFactory(object algorithmDetails);
    }
}

namespace Org.BouncyCastle.Crypto
{
    /// <summary>
    /// Parent interface for verifiers using a stream calculator.
    /// </summary>
    public interface IVerifier
    {
        /// <summary>
        /// Verify the given data.
        /// </summary>
        /// <param name="data">Data to be verified.</param>
        /// <returns>True if signature/mac verifies, false otherwise.</returns>
        bool IsVerified(byte[] data);

        /// <summary>
        /// Verify length bytes from source starting at offset.
        /// </summary>
        /// <param name="source">Source of the input data to be verified.</param>
        /// <param name="off">Offset to start verifying from.</param>
        /// <param name="length">Number of bytes to be verified.</param>
        /// <returns>True if signature/mac verifies, false otherwise.</returns>
        bool IsVerified(byte[] source, int off, int length);
    }
}

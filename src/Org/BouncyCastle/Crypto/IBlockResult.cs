namespace Org.BouncyCastle.Crypto
{
	/// <summary>
	/// Intermediate result from processing data, that can be turned into a block.
	/// </summary>
	public interface IBlockResult
	{
		/// <summary>
		/// Return a byte array filled with the result of the operation performed.
		/// </summary>
		byte[] Collect();

		/// <summary>
		/// Copy the result into the provided buffer.
		/// </summary>
		/// <param name="destination">Destination for the result of the operation.</param>
		/// <param name="offset">Offset into the destination buffer where the result should be written.</param>
		/// <returns>The number of bytes copied into destination.</returns>
		int Collect(byte[] destination, int offset);
	}
}

/*
 * Encrypt turns a string into bytes, and Decrypt turns bytes back into a string.
 */
namespace LanvaTia.App.Core.Data
{
	public interface ICryptoPlugin
	{
		byte[] Encrypt (string data);

		string Decrypt (byte[] data);
	}
}

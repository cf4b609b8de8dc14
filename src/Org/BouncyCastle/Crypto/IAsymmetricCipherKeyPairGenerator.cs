/*
 * Asymmetric key pair generator; Init must be called with parameters before GenerateKeyPair.
 */
namespace Org.BouncyCastle.Crypto
{
	public interface IAsymmetricCipherKeyPairGenerator
	{
		void Init(KeyGenerationParameters parameters);
		AsymmetricCipherKeyPair GenerateKeyPair();
	}
}

/*
 * Turns text into encrypted bytes and back with one key, derived once in the constructor and
 * shared by both directions. Each Encrypt call draws a fresh random nonce, so the same text gives
 * different bytes on every call. Decrypt reads the nonce and tag back from the fixed offsets
 * Encrypt wrote them to.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace LanvaTia.App.Core.Data
{
	/// <summary>
	/// AES-256-GCM with a key derived from the key string (PBKDF2-SHA256). Encrypted bytes are
	/// nonce (12) + tag (16) + ciphertext; Decrypt throws CryptographicException on a wrong key or
	/// altered data.
	/// </summary>
	public class SimpleCrypto : ICryptoPlugin
	{
		private const int NonceSize = 12;
		private const int TagSize = 16;
		private const int Iterations = 10000;
		private static readonly byte[] Salt = Encoding.UTF8.GetBytes("LanvaTia.App.Core.Data.SimpleCrypto");

		private readonly byte[] _key;

		public SimpleCrypto(string key)
		{
			_key = Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(key ?? string.Empty), Salt, Iterations, HashAlgorithmName.SHA256, 32);
		}

		public byte[] Encrypt(string data)
		{
			byte[] plain = Encoding.UTF8.GetBytes(data ?? string.Empty);
			// One buffer holds the whole output, and GCM ciphertext is as long as the plaintext: a
			// 5-byte text gives 12 + 16 + 5 = 33 bytes, with the ciphertext starting at offset 28.
			byte[] result = new byte[NonceSize + TagSize + plain.Length];
			Span<byte> nonce = result.AsSpan(0, NonceSize);
			RandomNumberGenerator.Fill(nonce);
			using (AesGcm aes = new AesGcm(_key, TagSize))
			{
				aes.Encrypt(nonce, plain, result.AsSpan(NonceSize + TagSize), result.AsSpan(NonceSize, TagSize));
			}
			return result;
		}

		public string Decrypt(byte[] data)
		{
			if (data == null || data.Length < NonceSize + TagSize)
				throw new CryptographicException("SimpleCrypto: data too short");
			// The plaintext is what remains after the 28-byte header, so 33 input bytes give 5;
			// exactly 28 bytes give an empty string.
			byte[] plain = new byte[data.Length - NonceSize - TagSize];
			using (AesGcm aes = new AesGcm(_key, TagSize))
			{
				aes.Decrypt(data.AsSpan(0, NonceSize), data.AsSpan(NonceSize + TagSize), data.AsSpan(NonceSize, TagSize), plain);
			}
			return Encoding.UTF8.GetString(plain);
		}
	}
}

/*
 * Saves text to a file as AES-CBC cipher text with the IV in the first 16 bytes, and reads it
 * back; both directions build the cipher the same way through CreateAes from the key string.
 * EncryptAndSave makes a new IV on every save, so the same text saves to different bytes.
 * DecryptAndLoad needs the key used for saving.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace CalviVio
{
	/// <summary>
	/// Text files under a key string: AES-256-CBC, key = SHA-256 of the key string, a random IV
	/// written before the cipher text. A missing file loads as "".
	/// </summary>
	public class EncryptUtility
	{
		public static void EncryptAndSave(string absolutePath, string planeText, string key)
		{
			using (Aes aes = CreateAes(key))
			{
				// A new IV per save; it is written to the file, not derived from the key.
				aes.GenerateIV();
				byte[] plain = Encoding.UTF8.GetBytes(planeText);
				// PKCS7 always adds padding: 5 bytes of text give one 16-byte block, a 32-byte
				// file with the IV, and empty text also gives one full block.
				byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
				byte[] bytes = new byte[aes.IV.Length + cipher.Length];
				Buffer.BlockCopy(aes.IV, 0, bytes, 0, aes.IV.Length);
				Buffer.BlockCopy(cipher, 0, bytes, aes.IV.Length, cipher.Length);
				// Creates any missing folders above the file; an existing file is overwritten.
				Directory.CreateDirectory(Path.GetDirectoryName(absolutePath));
				File.WriteAllBytes(absolutePath, bytes);
			}
		}

		public static string DecryptAndLoad(string absolutePath, string key)
		{
			if (!File.Exists(absolutePath))
			{
				return string.Empty;
			}
			byte[] bytes = File.ReadAllBytes(absolutePath);
			using (Aes aes = CreateAes(key))
			{
				// BlockSize is in bits: 128 / 8 = 16 bytes, the IV length used when saving.
				int ivLength = aes.BlockSize / 8;
				byte[] iv = new byte[ivLength];
				// A file shorter than 16 bytes makes this copy throw.
				Buffer.BlockCopy(bytes, 0, iv, 0, ivLength);
				aes.IV = iv;
				// A wrong key usually fails at the padding check with a CryptographicException
				// rather than returning text.
				byte[] plain = aes.CreateDecryptor().TransformFinalBlock(bytes, ivLength, bytes.Length - ivLength);
				return Encoding.UTF8.GetString(plain);
			}
		}

		private static Aes CreateAes(string key)
		{
			Aes aes = Aes.Create();
			// SHA-256 always gives 32 bytes, so any key string becomes a 256-bit AES key.
			aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
			aes.Mode = CipherMode.CBC;
			aes.Padding = PaddingMode.PKCS7;
			return aes;
		}
	}
}

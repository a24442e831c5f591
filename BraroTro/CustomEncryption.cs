/*
 * Encrypts and decrypts strings with TripleDES in CBC mode with PKCS7 padding; each call takes the
 * key and IV as Base64 text and exchanges ciphertext as Base64.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace BraroTro
{
	public static class CustomEncryption
	{
		/// <summary>
		/// The output length follows the padding: 5 UTF-8 bytes are padded to 8, which Base64
		/// renders as 12 characters. The key must decode to 16 or 24 bytes and the IV to 8, or the
		/// Key and IV setters throw.
		/// </summary>
		public static string Encrypt(string Data, string Key, string InitVector)
		{
			UTF8Encoding utfEnc = new UTF8Encoding();
			byte[] byteKey = Convert.FromBase64String(Key);
			byte[] byteInitVector = Convert.FromBase64String(InitVector);
			var provider = new TripleDESCryptoServiceProvider();
			provider.Key = byteKey;
			provider.IV = byteInitVector;
			provider.Mode = CipherMode.CBC;
			provider.Padding = PaddingMode.PKCS7;
			var unencodedBytes = utfEnc.GetBytes(Data);
			byte[] transformedByte;
			try
			{
				transformedByte = provider.CreateEncryptor().TransformFinalBlock(unencodedBytes, 0, unencodedBytes.Length);
			}
			finally
			{
				// Clear in finally discards the provider's key material even when the transform
				// throws.
				provider.Clear();
			}
			return Convert.ToBase64String(transformedByte);
		}

		/// <summary>
		/// Reverses Encrypt when given the same key and IV; a wrong key or IV usually throws
		/// CryptographicException while the padding is removed.
		/// </summary>
		public static string Decrypt(string Data, string Key, string InitVector)
		{
            UTF8Encoding utfEnc = new UTF8Encoding();
            byte[] byteKey = Convert.FromBase64String(Key);
			byte[] byteInitVector = Convert.FromBase64String(InitVector);
			var provider = new TripleDESCryptoServiceProvider();
			provider.Key = byteKey;
			provider.IV = byteInitVector;
			provider.Mode = CipherMode.CBC;
			provider.Padding = PaddingMode.PKCS7;
            var unencodedBytes = Convert.FromBase64String(Data);
			byte[] transformedByte;

			try
			{
				transformedByte = provider.CreateDecryptor().TransformFinalBlock(unencodedBytes, 0, unencodedBytes.Length);
			}
			finally
			{
				provider.Clear();
			}
			return utfEnc.GetString(transformedByte);
		}
	}
}

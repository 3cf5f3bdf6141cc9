/*
 * Builds AES providers and decrypts byte arrays with them. The key-and-IV Decrypt rejects a null
 * key, creates a provider through GenerateProvider with 128-bit blocks, 256-bit keys, CBC and
 * PKCS7, then passes its decryptor to the stream-based Decrypt and disposes both afterwards.
 */
using TorvaTra.RALTALIX.AuthenticationLib.Exceptions;
using TorvaTra.RALTALIX.AuthenticationLib.Properties;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace TorvaTra.RALTALIX.AuthenticationLib
{
	public static class AesCrypto
	{
		public const int DefaultBlockSize = 128;

		public const int DefaultKeySize = 256;

		public const CipherMode DefaultCipherMode = CipherMode.CBC;

		public const PaddingMode DefaultPaddingMode = PaddingMode.PKCS7;

		public static readonly Encoding Encoding = new UTF8Encoding(encoderShouldEmitUTF8Identifier: false);

		public static AesCryptoServiceProvider GenerateProvider()
		{
			return GenerateProvider(null);
		}

		public static AesCryptoServiceProvider GenerateProvider(byte[] key)
		{
			return GenerateProvider(key, null);
		}

		public static AesCryptoServiceProvider GenerateProvider(byte[] key, byte[] iv)
		{
			return GenerateProvider(128, 256, CipherMode.CBC, PaddingMode.PKCS7, key, iv);
		}

		/// <summary>
		/// Block, key size, mode and padding are set before Key and IV, so a supplied key or IV
		/// takes effect last; a null key or IV leaves the provider to generate its own value.
		/// </summary>
		public static AesCryptoServiceProvider GenerateProvider(int blockSize, int keySize, CipherMode cipherMode, PaddingMode paddingMode, byte[] key, byte[] iv)
		{
			AesCryptoServiceProvider aesCryptoServiceProvider = new AesCryptoServiceProvider();
			aesCryptoServiceProvider.KeySize = keySize;
			aesCryptoServiceProvider.BlockSize = blockSize;
			aesCryptoServiceProvider.Mode = cipherMode;
			aesCryptoServiceProvider.Padding = paddingMode;
			if (key != null)
			{
				aesCryptoServiceProvider.Key = key;
			}
			if (iv != null)
			{
				aesCryptoServiceProvider.IV = iv;
			}
			return aesCryptoServiceProvider;
		}

		public static byte[] Decrypt(byte[] key, byte[] iv, byte[] data)
		{
			if (key == null)
			{
				throw new AesCryptoException(Resources.Msg_Err_CryptoKeyIsNull);
			}
			using (AesCryptoServiceProvider aesCryptoServiceProvider = GenerateProvider(key, iv))
			{
				using (ICryptoTransform cryptoTransForm = aesCryptoServiceProvider.CreateDecryptor())
				{
					return Decrypt(cryptoTransForm, data);
				}
			}
		}

		public static byte[] Decrypt(ICryptoTransform cryptoTransForm, byte[] data)
		{
			using (MemoryStream baseStream = new MemoryStream(data))
			{
				using (CryptoStream cryptoStream = new CryptoStream(baseStream, cryptoTransForm, CryptoStreamMode.Read))
				{
					// The buffer is sized to the ciphertext because PKCS7 plaintext is always
					// shorter than it; reading stops at end of stream and the array is then
					// trimmed to the bytes read, e.g. 32 cipher bytes holding 20 plain bytes give
					// a count of 20.
					byte[] array = new byte[data.Length];
					int count = cryptoStream.ReadAtLeast(array, array.Length, throwOnEndOfStream: false);
					Array.Resize(ref array, count);
					return array;
				}
			}
		}
	}
}

/*
 * Checks that AesCrypto.Decrypt recovers the whole of a several-kilobyte text. The text is
 * encrypted here with a fresh key and IV through a CryptoStream that uses the platform Aes
 * defaults. The test also checks that a null key makes Decrypt throw AesCryptoException.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using TorvaTra.RALTALIX.AuthenticationLib;
using TorvaTra.RALTALIX.AuthenticationLib.Exceptions;
using Xunit;

namespace TorvaTra.RALTALIX.Tests.Licence
{
    public class AesCryptoTests
    {
        [Fact]
        public void Decrypt_GivesBackTheWholeText()
        {
            // A key and IV made here, in memory, for this test only.
            using Aes aes = Aes.Create();
            aes.KeySize = AesCrypto.DefaultKeySize;
            aes.GenerateKey();
            aes.GenerateIV();
            // Several kilobytes, not a multiple of the 16-byte block.
            string text = new StringBuilder().Insert(0, "{\"UserName\":\"test user\"}", 700).Append('!').ToString();
            // The text is encoded with AesCrypto.Encoding, the same encoding used to decode the
            // result, so the two strings compare exactly.
            byte[] plain = AesCrypto.Encoding.GetBytes(text);
            Assert.NotEqual(0, plain.Length % 16);

            byte[] cipher;
            using (var ms = new MemoryStream())
            {
                // Disposing the CryptoStream writes the final padded block. That is why ms.ToArray
                // is called only after this inner using ends.
                using (var cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(plain, 0, plain.Length);
                }
                cipher = ms.ToArray();
            }

            Assert.Equal(text, AesCrypto.Encoding.GetString(AesCrypto.Decrypt(aes.Key, aes.IV, cipher)));
            // The same IV and ciphertext are used with a null key, so the exception comes from the
            // missing key alone.
            Assert.Throws<AesCryptoException>(() => AesCrypto.Decrypt(null, aes.IV, cipher));
        }
    }
}

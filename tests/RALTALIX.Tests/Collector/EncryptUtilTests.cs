using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace TorvaTra.RALTALIX.Tests.Collector
{
    /// <summary>
    /// Archive entries plain, or deflated and RSA-encrypted with a public key. The key pair
    /// is made here, in memory.
    /// </summary>
    public class EncryptUtilTests
    {
        [Fact]
        public void WithPublicKey_EntryDecryptsAndInflatesToTheText()
        {
            using var rsa = RSA.Create(2048);
            // Long enough that the deflated bytes span several RSA blocks.
            var text = string.Concat(Enumerable.Range(0, 60).Select(_ => Guid.NewGuid().ToString()));

            var encrypted = Encoding.UTF8.GetString(EncryptUtil.GetTextContents(text, rsa.ToXmlString(false)));

            // Each block is the byte-reversed ciphertext in Base64, 344 characters for 2048 bits.
            const int BlockChars = 344;
            Assert.True(encrypted.Length > BlockChars);
            var deflated = new MemoryStream();
            for (var i = 0; i < encrypted.Length; i += BlockChars)
            {
                var block = Convert.FromBase64String(encrypted.Substring(i, BlockChars));
                Array.Reverse(block);
                deflated.Write(rsa.Decrypt(block, RSAEncryptionPadding.Pkcs1));
            }

            deflated.Position = 0;
            using var reader = new StreamReader(new DeflateStream(deflated, CompressionMode.Decompress), Encoding.UTF8);
            Assert.Equal(text, reader.ReadToEnd());
            Assert.Equal(Encoding.UTF8.GetBytes(text), EncryptUtil.GetTextContents(text, null));
        }

        [Fact]
        public void KeyWithoutRSAKeyValueRoot_ThrowsEncryptException()
            => Assert.Throws<EncryptException>(() => EncryptUtil.GetTextContents("x", "<PublicKey />"));
    }
}

using System;
using System.IO;
using System.Security.Cryptography;

namespace TorvaTra.RALTALIX.Generator.Core
{
    /// <summary>
    /// Reverses the collector's entry encryption: the text is Base64 blocks of the key size, each
    /// block byte-reversed ciphertext of RSA with PKCS#1 v1.5 padding.
    /// </summary>
    internal class RSADecrypt : IDisposable
    {
        private readonly RSA _rsa = RSA.Create();

        /// <summary>
        /// Imports the private key from its RSAKeyValue XML text.
        /// </summary>
        internal void FromXmlFile(string xml)
        {
            _rsa.FromXmlString(xml);
        }

        /// <summary>
        /// Each block of the key size in bytes takes 4 * ceil(bytes / 3) Base64 characters, for
        /// example 344 for a 2048-bit key.
        /// </summary>
        internal byte[] DecryptByte(string text)
        {
            var blockLength = ((_rsa.KeySize / 8) + 2) / 3 * 4;
            using (var ms = new MemoryStream())
            {
                for (var i = 0; i < text.Length; i += blockLength)
                {
                    var block = Convert.FromBase64String(text.Substring(i, Math.Min(blockLength, text.Length - i)));
                    Array.Reverse(block);
                    var plain = _rsa.Decrypt(block, RSAEncryptionPadding.Pkcs1);
                    ms.Write(plain, 0, plain.Length);
                }
                return ms.ToArray();
            }
        }

        public void Dispose()
        {
            _rsa.Dispose();
        }
    }
}

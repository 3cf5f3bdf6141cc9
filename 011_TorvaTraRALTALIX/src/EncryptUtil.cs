using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace TorvaTra.RALTALIX
{
    /// <summary>
    /// Encryption utilitiy.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", 
        MessageId = "System.IO.StreamWriter", Justification = "End using scope is not written")]
    [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", 
        MessageId = "System.IO.MemoryStream", Justification = "End using scope is not written")]
    static class EncryptUtil
    {
        /// <summary>
        /// Gets the encrypted data corresponding with the specified <see cref="XmlDocument"/>.
        /// </summary>
        /// <param name="xml">a xml document</param>
        /// <returns>encrypted data corresponding with the specified <see cref="XmlDocument"/></returns>
        internal static byte[] GetXmlContents(XmlDocument xml)
        {
            // The default embedded public key is used. When it is empty, the output is plain UTF-8
            // XML rather than compressed and encrypted.
            return GetXmlContents(xml, AssemblyInfoMng.Executing.GetDefaultEmbeddedPublicKey);
        }

        /// <summary>
        /// Gets the encrypted data corresponding with the specified <see cref="XmlDocument"/>, public key.
        /// </summary>
        /// <param name="xml">a xml document</param>
        /// <param name="strPubKey">public key for encryption as string</param>
        /// <returns>encrypted data corresponding with the specified <see cref="XmlDocument"/>, public key</returns>
        internal static byte[] GetXmlContents(XmlDocument xml, string strPubKey)
        {
            return GetXmlContents(xml, strPubKey, new UTF8Encoding(false));
        }

        /// <summary>
        /// Gets the encrypted data corresponding with the specified <see cref="XmlDocument"/>, public key and encoding.
        /// </summary>
        /// <param name="xml">a xml document</param>
        /// <param name="strPubKey">public key for encryption as string</param>
        /// <param name="encoding">encoding</param>
        /// <returns>encrypted data corresponding with the specified <see cref="XmlDocument"/>, public key and encoding</returns>
        internal static byte[] GetXmlContents(XmlDocument xml, string strPubKey, Encoding encoding)
        {
            // An empty key means no encryption: the XML is returned uncompressed as well. Only the
            // keyed path compresses before encrypting.
            if (string.IsNullOrEmpty(strPubKey))
            {
                return ToPlaneXmlContents(xml, encoding);
            }

            var bytes = ToCompressXmlContents(xml, encoding);
            return EncryptContent(bytes, encoding, strPubKey);
        }

        /// <summary>
        /// Gets the encrypted data corresponding with the specified text.
        /// </summary>
        /// <param name="text">a text</param>
        /// <returns>encrypted data corresponding with the specified text</returns>
        internal static byte[] GetTextContents(string text)
        {
            return GetTextContents(text, AssemblyInfoMng.Executing.GetDefaultEmbeddedPublicKey);
        }

        /// <summary>
        /// Gets the encrypted data corresponding with the specified text, public key.
        /// </summary>
        /// <param name="text">a text</param>
        /// <param name="strPubKey">public key for encryption as string</param>
        /// <returns>encrypted data corresponding with the specified text, public key</returns>
        internal static byte[] GetTextContents(string text, string strPubKey)
        {
            return GetTextContents(text, strPubKey, new UTF8Encoding(false));
        }

        /// <summary>
        /// Gets the encrypted data corresponding with the specified text, public key and encoding.
        /// </summary>
        /// <param name="text">a text</param>
        /// <param name="strPubKey">public key for encryption as string</param>
        /// <param name="encoding">encoding</param>
        /// <returns>encrypted data corresponding with the specified text, public key and encoding</returns>
        internal static byte[] GetTextContents(string text, string strPubKey, Encoding encoding)
        {
            // As with the XML overloads, an empty key gives plain, uncompressed text. Otherwise
            // the text is deflated and then encrypted.
            if (string.IsNullOrEmpty(strPubKey))
            {
                return ToPlaneTextContents(text, encoding);
            }

            var bytes = ToCompressTextContents(text, encoding);
            return EncryptContent(bytes, encoding, strPubKey);
        }

        /// <summary>
        /// Gets the compressed data corresponding with the specified text and encoding.
        /// </summary>
        /// <param name="text">a text</param>
        /// <param name="encoding">encoding</param>
        /// <returns>the compressed data corresponding with the specified text and encoding</returns>
        internal static byte[] ToCompressTextContents(string text, Encoding encoding)
        {
            return SaveTextContents(text, encoding, CompressContentsFunc);
        }

        /// <summary>
        /// Gets the plain data corresponding with the specified <see cref="XmlDocument"/> and encoding.
        /// </summary>
        /// <param name="xml">a xml document</param>
        /// <param name="encoding">encoding</param>
        /// <returns>the plain data corresponding with the specified <see cref="XmlDocument"/> and encoding</returns>
        internal static byte[] ToPlaneXmlContents(XmlDocument xml, Encoding encoding)
        {
            return SaveXmlContents(xml, encoding, PlaneContentsFunc);
        }

        /// <summary>
        /// Gets the plain data corresponding with the specified text and encoding.
        /// </summary>
        /// <param name="text">a text</param>
        /// <param name="encoding">encoding</param>
        /// <returns>the plain data corresponding with the specified text and encoding</returns>
        internal static byte[] ToPlaneTextContents(string text, Encoding encoding)
        {
            return SaveTextContents(text, encoding, PlaneContentsFunc);
        }

        /// <summary>
        /// Gets the encrypted data corresponding with the specified data, encoding and public key.
        /// </summary>
        /// <param name="bytes">data to be encrypted</param>
        /// <param name="encoding">encoding</param>
        /// <param name="strPubKey">public key for encryption as string</param>
        /// <returns>the encrypted data corresponding with the specified data, encoding and public key</returns>
        private static byte[] EncryptContent(byte[] bytes, Encoding encoding, string strPubKey)
        {
            // Declare StringBuilder object for storing encryted data.
            var strBuilder = new StringBuilder();

            using (var rsa = new RSACryptoServiceProvider())
            {
                // generate rsa parameter structure from the specified XML as string
                rsa.RsaFromXmlFile(strPubKey);

                // get a stable key size for encryption
                // refer to "http://msdn.microsoft.com/ja-jp/library/system.security.cryptography.rsacryptoserviceprovider.encrypt.aspx"
                var keySize = rsa.KeySize;
                // This is the largest plaintext block RSA with PKCS#1 v1.5 padding accepts, which
                // is keySize/8 - 11. For a 2048-bit key: (2048 - 384) / 8 + 37 = 245 bytes.
                var myKeySize = checked(((keySize - 384) / 8) + 37);
                var size = bytes.Length;
                // The loop runs max + 1 times. For 600 bytes and 245-byte blocks, max is 2, giving
                // blocks of 245, 245 and 110 bytes. When the size is an exact multiple of the
                // block size, the last pass encrypts an empty block.
                var max = size / myKeySize;

                for (var i = 0; i <= max; i = checked(i + 1))
                {
                    // split data for each length
                    var splitedBytes = new byte[checked(size - (myKeySize * i)) > myKeySize ? myKeySize : checked(size - (myKeySize * i))];
                    Buffer.BlockCopy(bytes, checked(myKeySize * i), splitedBytes, 0, splitedBytes.Length);

                    // data encryption
                    var encryptedBytes = rsa.Encrypt(splitedBytes, false);
                    // Each ciphertext block is byte-reversed before Base64 encoding, so a reader
                    // must reverse each decoded block back before decrypting.
                    Array.Reverse(encryptedBytes);
                    // Blocks are concatenated with no separator. Each ciphertext is keySize/8
                    // bytes (344 Base64 characters for a 2048-bit key), so a reader splits the
                    // text by that fixed length.
                    strBuilder.Append(Convert.ToBase64String(encryptedBytes));
                }
            }

            // The result is the Base64 text in the given encoding, not raw ciphertext bytes.
            return encoding.GetBytes(strBuilder.ToString());
        }

        /// <summary>
        /// Generate <see cref="RSAParameters" /> structure from the specified XML as string.
        /// </summary>
        /// <param name="rsa"><see cref="RSA" /> object</param>
        /// <param name="strXml">xml text string</param>
        private static void RsaFromXmlFile(this RSA rsa, string strXml)
        {
            var paramAry = new RSAParameters();

            var xml = new XmlDocument();
            xml.LoadXml(strXml);

            // The root element name is compared case-insensitively, but the child names in the
            // switch are case-sensitive. Unknown children are ignored, and empty values leave that
            // parameter null.
            if (xml.DocumentElement.Name.Equals("RSAKeyValue", StringComparison.OrdinalIgnoreCase))
            {
                foreach (XmlNode child in xml.DocumentElement.ChildNodes)
                {
                    var paramBytes = string.IsNullOrEmpty(child.InnerText) ? null : Convert.FromBase64String(child.InnerText);
                    switch (child.Name)
                    {
                        case "Modulus": paramAry.Modulus = paramBytes; break;
                        case "Exponent": paramAry.Exponent = paramBytes; break;
                        case "P": paramAry.P = paramBytes; break;
                        case "Q": paramAry.Q = paramBytes; break;
                        case "DP": paramAry.DP = paramBytes; break;
                        case "DQ": paramAry.DQ = paramBytes; break;
                        case "InverseQ": paramAry.InverseQ = paramBytes; break;
                        case "D": paramAry.D = paramBytes; break;
                    }
                }
            }
            else
            {
                throw new EncryptException(Properties.Resources.Msg_Err_InvalidRsaKeyXml);
            }

            // A public-key XML carries only Modulus and Exponent, so only public-key operations
            // are available after import.
            rsa.ImportParameters(paramAry);
        }

        /// <summary>
        /// Gets the compressed data corresponding with the specified <see cref="XmlDocument"/> and encoding.
        /// </summary>
        /// <param name="xml">a xml document</param>
        /// <param name="encoding">encoding</param>
        /// <returns>the compressed data corresponding with the specified <see cref="XmlDocument"/> and encoding</returns>
        private static byte[] ToCompressXmlContents(XmlDocument xml, Encoding encoding)
        {
            return SaveXmlContents(xml, encoding, CompressContentsFunc);
        }

        /// <summary>
        /// Executes the specified the specified function for <see cref="XmlDocument"/> output to <see cref="Stream"/> and encoding.
        /// </summary>
        /// <param name="xml">a xml document</param>
        /// <param name="encoding">encoding</param>
        /// <param name="func">executed function</param>
        /// <returns>the converted data from the specified function result</returns>
        [SuppressMessage("Microsoft.Security", "CA2202:DoNotDisposeObjectsMultipleTimes", Justification = "Because only calling Dispose method")]
        private static byte[] SaveXmlContents(XmlDocument xml, Encoding encoding, Func<Action<Stream>, byte[]> func)
        {
            Action<Stream> action =
                stream =>
                {
                    // Disposing the writer also closes the target stream. CompressContentsFunc
                    // depends on this so the deflate data is complete before it is read.
                    using (var writer = new XmlTextWriter(stream, encoding))
                    {
                        writer.Formatting = Formatting.Indented;
                        xml.Save(writer);
                    }
                };
            return func(action);
        }

        /// <summary>
        /// Executes the specified the specified function for text output to <see cref="Stream"/> and encoding.
        /// </summary>
        /// <param name="text">a text</param>
        /// <param name="encoding">encoding</param>
        /// <param name="func">executed function</param>
        /// <returns>the converted data from the specified function result</returns>
        [SuppressMessage("Microsoft.Security", "CA2202:DoNotDisposeObjectsMultipleTimes", Justification = "Because only calling Dispose method")]
        private static byte[] SaveTextContents(string text, Encoding encoding, Func<Action<Stream>, byte[]> func)
        {
            Action<Stream> action =
                stream =>
                {
                    // Disposing the writer closes the target stream. For a DeflateStream, this
                    // writes the final compressed block into the memory stream.
                    using (var writer = new StreamWriter(stream, encoding))
                    {
                        writer.Write(text);
                        writer.Flush();
                    }
                };
            return func(action);
        }

        /// <summary>
        /// Gets the compressed data corresponding with the specified <see cref="Action{Stream}" />.
        /// </summary>
        /// <param name="action">action</param>
        /// <returns>compressed data output from <see cref="Action{Stream}" /></returns>
        private static byte[] CompressContentsFunc(Action<Stream> action)
        {
            var ms = new MemoryStream();
            using (var stream = new DeflateStream(ms, CompressionMode.Compress))
            {
                // The action must close the deflate stream; both Save helpers do this through
                // their writers. Otherwise ToArray would miss buffered compressed data.
                action(stream);

                // ToArray still works after the memory stream has been closed by the deflate
                // stream.
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Gets the data corresponding with the specified <see cref="Action{Stream}" />.
        /// </summary>
        /// <param name="action">action</param>
        /// <returns>data output from <see cref="Action{Stream}" /></returns>
        [SuppressMessage("Microsoft.Security", "CA2202:DoNotDisposeObjectsMultipleTimes", Justification = "Because only calling Dispose method")]
        private static byte[] PlaneContentsFunc(Action<Stream> action)
        {
            var ms = new MemoryStream();
            try
            {
                // The action may close the memory stream itself. ToArray still returns its
                // contents after it has been closed.
                action(ms);

                return ms.ToArray();
            }
            finally
            {
                // Dispose may run a second time after the action's writer has closed the stream.
                // Disposing a MemoryStream twice has no effect.
                if (ms != null)
                {
                    ms.Dispose();
                }
            }
        }
    }
}

/*
 * Extracts an encrypted design archive into an output folder. Each zip entry is read as UTF-8
 * text. Entries named in PlaneFiles are copied as they are; all others are decrypted with an RSA
 * key loaded from an XML key file and then inflated with Deflate. Run sorts the entries and passes
 * each to SaveDecompressZipArchiveEntry, which creates folders, skips entries that resolve outside
 * the output folder, and calls DecompressContent and then SaveFile. Key and decryption problems
 * surface as GeneratorDecryptException, archive and file problems as GeneratorDecompressException,
 * and cancellation passes through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.IO;
using System.IO.Compression;


using TorvaTra.RALTALIX.Generator.Core.Exceptions;
using TorvaTra.RALTALIX.Generator.Core.Extensions;
using TorvaTra.RALTALIX.Generator.Core.Properties;
using System.Security.Cryptography;
using TorvaTra.RALTALIX.AuthenticationLib;

namespace TorvaTra.RALTALIX.Generator.Core
{
    internal static class Decompress
    {
        /// <summary>
        /// Matched case-insensitively against the entry's file name without its folder, so a
        /// version.json in any subfolder is copied unencrypted.
        /// </summary>
        internal static string[] PlaneFiles = new string[]
        {
            "version.json"
        };


        /// <summary>
        /// Used both to read entry text and to turn decompressed bytes back into text when saving.
        /// </summary>
        internal static readonly Encoding _encoding = new UTF8Encoding(false);

        internal static void 
            Run(
                string decPath,
                string outPath,
                string ppkStr,
                CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            var extractPath = outPath;

            // The trailing separator makes the prefix check in SaveDecompressZipArchiveEntry
            // exact: without it, an output folder "out" would also match paths under a sibling
            // "out2".
            if (!extractPath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                extractPath = extractPath + Path.DirectorySeparatorChar;
            }

            try
            {
                using (var crypt = new RSADecrypt())
                { 
                    // Key loading sits outside the inner try, so a CryptographicException from it
                    // reaches the outer handler, while other exceptions from it propagate
                    // unchanged.
                    crypt.FromXmlFile(ppkStr);
                    try
                    { 
                        using (var archive = ZipFile.OpenRead(decPath))
                        {
                            // Sorting by full name puts a folder entry such as "a/" before the
                            // files beneath it such as "a/b.txt".
                            var entries = archive.Entries.OrderBy((e) => e.FullName).ToList();

                            foreach (var entry in entries)
                            {
                                // Checked between entries, so cancelling leaves the files already
                                // written in place.
                                token.ThrowIfCancellationRequested();
                                SaveDecompressZipArchiveEntry(entry, extractPath,crypt);
                            }

                        }
                    }
                    catch (OperationCanceledException)
                    {
                        throw;
                    }
                    catch (GeneratorDecryptException)
                    {
                        throw;
                    }
                    catch (GeneratorDecompressException)
                    {
                        throw;
                    }
                    catch (Exception ex)
                    {
                        // Any other failure is wrapped with the archive path appended to the
                        // message.
                        throw new GeneratorDecompressException(Resources.MsgErrorFailedDecompress + " (Target File : " + decPath + ")\r\n" + ex.Message, ex);
                    }
                }




            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (GeneratorDecryptException)
            {
                throw;
            }
            catch (GeneratorDecompressException)
            {
                throw;
            }
            catch (CryptographicException ex)
            {
                throw new GeneratorDecryptException(Resources.MsgErrorFailedDecrypt + "\r\n" + ex.Message);
            }

        }

        /// <summary>
        /// Null entries and entries that resolve outside extractPath are skipped silently rather
        /// than reported.
        /// </summary>
        private static void SaveDecompressZipArchiveEntry(ZipArchiveEntry entry, string extractPath,RSADecrypt crypt)
        {
            if (entry == null )
            {
                return;
            }
            var path = entry.FullName;

            // Example: with extractPath "C:\out\" the entry "../x.txt" resolves to "C:\x.txt",
            // fails the prefix check below and is skipped.
            var savePath = Path.GetFullPath(Path.Combine(extractPath, path));

            if (!savePath.StartsWith(Path.GetFullPath(extractPath), StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            
            var dir = Path.GetDirectoryName(savePath);

            // GetDirectoryName gives null for a filesystem root, and such a path is skipped.
            if( string.IsNullOrEmpty(dir ) )
            {
                return;
            }

            try
            {
                SaveDirectory(dir);

                // Folder entries only need their directory created; there is no content to write.
                if (entry.IsDirectory())
                {
                    return;
                }


                SaveFile( DecompressContent(entry, crypt),savePath);
            }
            catch( GeneratorDecryptException )
            {
                throw;
            }
            catch(Exception ex)
            {
                throw new GeneratorDecompressException(Resources.MsgErrorFailedDecompress + " (Entry : " + path + ")\r\n"+ex.Message, ex);
            }

        }

        private static void SaveDirectory(string path)
        {
            if(Directory.Exists(path))
            {
                return;
            }

            Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Decodes the bytes as UTF-8 text and writes it through a StreamWriter, which uses UTF-8
        /// without a byte-order mark and overwrites any existing file.
        /// </summary>
        private static void SaveFile(byte[] content, string path)
        {
            using (var sw = new StreamWriter(path))
            {
                sw.Write( _encoding.GetString(content));
                sw.Flush();
            }
        }

        /// <summary>
        /// Reads the whole entry as text. Plain files are re-encoded unchanged; for every other
        /// entry that text is the input to DecryptByte, and the decrypted bytes are raw Deflate
        /// data.
        /// </summary>
        private static byte[] DecompressContent(ZipArchiveEntry entry, RSADecrypt crypt)
        {

            try
            {
                string content = null;
                using (var reader = new StreamReader(entry.Open(), _encoding))
                {
                    content = reader.ReadToEnd();
                }


                if (PlaneFiles.Any(( o) => string.Equals(o,entry?.Name, StringComparison.OrdinalIgnoreCase)) )
                {
                    using (var ms = new MemoryStream())
                    {
                        using (var writer = new StreamWriter(ms, _encoding))
                        {
                            writer.Write(content);
                            writer.Flush();
                            ms.Position = 0;
                            // ToArray copies the whole buffer whatever the position, so the reset
                            // above does not change the result.
                            return ms.ToArray();

                        }
                    }
                }

                using (var ms = new MemoryStream(crypt.DecryptByte(content)))
                {
                    // leaveOpen is true, so disposing the Deflate stream leaves the input stream
                    // to its own using block.
                    using (var compressionStream = new DeflateStream(ms, CompressionMode.Decompress, true))
                    {
                        using (var msRet = new MemoryStream())
                        {
                            compressionStream.CopyTo(msRet);
                            return msRet.ToArray();
                        }
                    }
                }
            }
            catch( Exception ex ) 
            {
                // Every failure here, including reading a plain file, is reported as a decryption
                // error naming the entry.
                throw new GeneratorDecryptException(Resources.MsgErrorFailedDecrypt + " (" + entry?.FullName + ")\r\n" + ex.Message, ex);
            }
        }
    }
}

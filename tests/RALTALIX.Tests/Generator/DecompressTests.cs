using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using TorvaTra.RALTALIX.FRDesignCore;
using TorvaTra.RALTALIX.Generator.Core;
using TorvaTra.RALTALIX.Generator.Core.Exceptions;
using Xunit;

namespace TorvaTra.RALTALIX.Tests.Generator
{
    public class DecompressTests
    {
        internal static string NewDir()
        {
            // A GUID in the name gives each test its own folder, so runs never see each other's
            // files.
            var dir = Path.Combine(Path.GetTempPath(), "raltalix-gen-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Encrypts as the collector does: deflate, RSA PKCS#1 v1.5 blocks of keySize/8 - 11 bytes,
        /// each ciphertext byte-reversed and Base64 encoded, the blocks joined.
        /// </summary>
        private static string Encrypt(byte[] plain, RSA rsa)
        {
            var ms = new MemoryStream();
            // leaveOpen true keeps ms usable afterwards, and disposing the DeflateStream is what
            // writes the last compressed bytes into ms before ToArray.
            using (var deflate = new DeflateStream(ms, CompressionMode.Compress, true))
            {
                deflate.Write(plain, 0, plain.Length);
            }
            var bytes = ms.ToArray();
            // PKCS#1 v1.5 padding takes 11 bytes of each block, so a 2048-bit key carries 256 - 11
            // = 245 plain bytes per block.
            var size = rsa.KeySize / 8 - 11;
            var sb = new StringBuilder();
            // The loop runs bytes.Length / size + 1 times, so an exact multiple of size ends with
            // an empty block: 490 bytes give blocks of 245, 245 and 0. Each ciphertext is 256
            // bytes, so each Base64 piece is 344 characters.
            for (var i = 0; i <= bytes.Length / size; i++)
            {
                var cipher = rsa.Encrypt(bytes.Skip(i * size).Take(size).ToArray(), RSAEncryptionPadding.Pkcs1);
                Array.Reverse(cipher);
                sb.Append(Convert.ToBase64String(cipher));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Writes an archive in the collector's layout and returns its entries' plain texts.
        /// </summary>
        internal static Dictionary<string, string> WriteArchive(string zip, RSA rsa, string dataXml)
        {
            // A fixed seed makes the 800 random bytes, written as 1600 hex characters, the same on
            // every run; that text cannot deflate below 800 bytes, so it spans several 245-byte
            // blocks.
            var random = new Random(1);
            var files = new Dictionary<string, string>
            {
                ["raltalix_data.xml"] = dataXml,
                ["raltalix_result.json"] = "{\"target\":\"windows\",\"version\":\"1.0.0.0\"}",
                ["Files/ipconfig.txt"] = string.Concat(Enumerable.Range(0, 800).Select(_ => random.Next(256).ToString("x2"))),
            };
            // Entry names use forward slashes, so "Files/ipconfig.txt" unpacks into a Files
            // subfolder; version.json is the only entry written as plain text.
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                foreach (var file in files)
                {
                    using (var writer = new StreamWriter(archive.CreateEntry(file.Key).Open()))
                    {
                        writer.Write(Encrypt(Encoding.UTF8.GetBytes(file.Value), rsa));
                    }
                }
                using (var writer = new StreamWriter(archive.CreateEntry("version.json").Open()))
                {
                    writer.Write("{\"version\":\"1.0.0.0\",\"target\":\"windows\"}");
                }
            }
            return files;
        }

        [Fact]
        public async Task Run_UnpacksCollectorArchive_AndDesignPrintsItIntoXlsx()
        {
            var dir = NewDir();
            var zip = Path.Combine(dir, "run1.zip");
            var outDir = Path.Combine(dir, "out");
            using (var rsa = RSA.Create(2048))
            {
                var files = WriteArchive(zip, rsa, "<Configuration><OS><Name>srv1</Name></OS></Configuration>");

                // ToXmlString(true) exports the private key parameters that decryption needs.
                Decompress.Run(zip, outDir, rsa.ToXmlString(true), CancellationToken.None);

                foreach (var file in files)
                {
                    // Each encrypted entry must come back as its exact original text, the entry in
                    // the subfolder included.
                    Assert.Equal(file.Value, File.ReadAllText(Path.Combine(outDir, file.Key)));
                }
                Assert.Equal("{\"version\":\"1.0.0.0\",\"target\":\"windows\"}", File.ReadAllText(Path.Combine(outDir, "version.json")));
                // The version read from the zip matches the plain version.json entry.
                Assert.Equal("1.0.0.0", GeneratorCtl.GetCollectVersionInfo(zip).Version);

                using (var other = RSA.Create(2048))
                {
                    // A different key pair cannot decrypt the blocks, and Run reports this as
                    // GeneratorDecryptException.
                    Assert.Throws<GeneratorDecryptException>(() => Decompress.Run(zip, Path.Combine(dir, "out2"), other.ToXmlString(true), CancellationToken.None));
                }
            }

            var design = Path.Combine(dir, "Server.W1.frx");
            File.WriteAllText(design, "<Report />");
            // The parameter object is built from command-line style options, then DataDir and
            // ExportType are set directly, so FReportMng reads the unpacked folder.
            var param = new GeneratorParameter(new[] { "-d", design, "-t", "XLSX", "-o", Path.Combine(dir, "run1.xlsx") }) { DataDir = outDir, ExportType = FRExportType.XLSX };
            using (var mng = new FReportMng(param))
            {
                await mng.PrintAsync(CancellationToken.None);
            }
            using (var book = SpreadsheetDocument.Open(param.OutFile, false))
            {
                // "srv1" from the unpacked data shows up in the shared string table, so the
                // decrypted data reached the workbook.
                Assert.Contains("srv1", book.WorkbookPart.SharedStringTablePart.SharedStringTable.Descendants<Text>().Select(o => o.Text));
            }
            Directory.Delete(dir, true);
        }

        [Fact]
        public async Task GenerateAsync_WithoutKeyResource_RefusesBeforeUnpacking()
        {
            var dir = NewDir();
            var zip = Path.Combine(dir, "run1.zip");
            using (var rsa = RSA.Create(2048))
            {
                WriteArchive(zip, rsa, "<Configuration />");
            }
            // KeyFile names a file that does not exist, and the unique TempFolder lets the test
            // check that the folder was never created.
            var param = new GeneratorParameter(new[] { "-d", Path.Combine(dir, "Server.W1.json"), "-t", "XLSX", "-o", Path.Combine(dir, "out.xlsx") })
            {
                ZipFile = zip,
                KeyFile = Path.Combine(dir, "missing-key-file"),
            };
            var temp = "Temp" + Guid.NewGuid().ToString("N");
            var messages = new List<string>();
            using (var ctl = new GeneratorCtl(param, new GeneratorConfig() { TempFolder = temp }))
            {
                ctl.ProgressEventHandler += (sender, e) => messages.Add(e.Message);

                // The missing key gives GeneratorUnexpectedException; with no progress messages
                // and no temp folder under AssemblyMng.RootDirectory, the run stopped before
                // unpacking began.
                await Assert.ThrowsAsync<GeneratorUnexpectedException>(() => ctl.GenerateAsync(CancellationToken.None));
            }
            Assert.Empty(messages);
            Assert.False(Directory.Exists(Path.Combine(AssemblyMng.RootDirectory, temp)));
            Directory.Delete(dir, true);
        }
    }
}

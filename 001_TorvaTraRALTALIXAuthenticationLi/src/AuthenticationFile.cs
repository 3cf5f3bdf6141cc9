/*
 * Locates and reads the key file and design list under a root folder, and unpacks an
 * authentication zip into that folder. Paths come from GetFilePath, which falls back to the
 * current directory and turns '/' into '\'. ReadKeyFileContent reads the outer JSON, AES-decrypts
 * its base64 payload with the caller's key and parses the plaintext as KeyFileContent. Deploy
 * writes Lib/KeyFile.json and the Designs entries from the zip into the same layout that the two
 * readers look for.
 */
using TorvaTra.RALTALIX.AuthenticationLib.Exceptions;
using TorvaTra.RALTALIX.AuthenticationLib.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading;

namespace TorvaTra.RALTALIX.AuthenticationLib
{
	public  static class AuthenticationFile
	{
		public const string KeyFileName = "Lib/KeyFile.json";

		public const string DesingsFolderName = "Designs/";

		public const string AvailableDesignsFileName = "Designs/Designs.json";

		public static string GetKeyFilePath(string rootFolder)
		{
			return GetFilePath(rootFolder, "Lib/KeyFile.json");
		}

		public static string GetAvailableDesignsFilePath(string rootFolder)
		{
			return GetFilePath(rootFolder, "Designs/Designs.json");
		}

		public static string GetFilePath(string rootFolder, string fileName)
		{
			string text = rootFolder;
			if (string.IsNullOrEmpty(text))
			{
				text = Directory.GetCurrentDirectory();
			}
			// Example: root "C:\App" with "Lib/KeyFile.json" gives "C:\App\Lib\KeyFile.json".
			return Path.Combine(text, fileName.Replace("/", "\\"));
		}

		public static KeyFileContent ReadKeyFileContent(string path, byte[] key)
		{
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
			{
				throw new ArgumentException(Resources.Msg_Err_KeyFileNotFound);
			}
			if (key == null)
			{
				throw new ArgumentException(Resources.Msg_Err_CryptoKeyIsNull);
			}
			KeyFile keyFile = ContentUtil.ReadJsonContent<KeyFile>(path);
			if (keyFile == null)
			{
				return null;
			}
			// Invalid base64 in either field throws FormatException before any decryption is
			// tried.
			byte[] iv = Convert.FromBase64String(keyFile.InitializeVector);
			byte[] data = Convert.FromBase64String(keyFile.CipherContent);
			byte[] array = AesCrypto.Decrypt(key, iv, data);
			if (array == null)
			{
				return null;
			}
			using (MemoryStream stream = new MemoryStream(array, 0, array.Length, writable: false, publiclyVisible: false))
			{
				return (KeyFileContent)new DataContractJsonSerializer(typeof(KeyFileContent)).ReadObject(stream);
			}
		}

		public static List<AvailableDesign> ReadAvailableDesignsFile(string path)
		{
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
			{
				throw new ArgumentException(Resources.Msg_Err_AvailableDesingsNotFound);
			}
			return ContentUtil.ReadJsonContent<List<AvailableDesign>>(path);
		}

		public static void Deploy(string path, string rootFolder, CancellationToken token)
		{
			token.ThrowIfCancellationRequested();
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
			{
				throw new ArgumentException(Resources.Msg_Err_AuthenticationFileIsNotFound);
			}
			if (string.IsNullOrEmpty(rootFolder))
			{
				rootFolder = Directory.GetCurrentDirectory();
			}
			string basePath = Path.GetFullPath(rootFolder);
			// The trailing separator keeps a sibling such as "C:\App2" from passing the StartsWith
			// check against "C:\App".
			if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
			{
				basePath += Path.DirectorySeparatorChar;
			}
			using (ZipArchive zipArchive = ZipFile.Open(path, ZipArchiveMode.Read, new UTF8Encoding(encoderShouldEmitUTF8Identifier: false)))
			{
				System.Collections.ObjectModel.ReadOnlyCollection<ZipArchiveEntry> entries = zipArchive.Entries;
				if (entries == null || !entries.Any())
				{
					throw new KeyFileException(Resources.Msg_Err_AuthenticationFileInvalid);
				}
				// The key file entry is required and matched ignoring case; an archive without it
				// is rejected before anything is written.
				ZipArchiveEntry zipArchiveEntry = entries.FirstOrDefault((ZipArchiveEntry o) => string.Compare(o.FullName, "Lib/KeyFile.json", StringComparison.OrdinalIgnoreCase) == 0);
				if (zipArchiveEntry == null)
				{
					throw new KeyFileException(Resources.Msg_Err_AuthenticationFileInvalid);
				}
				void Extract(ZipArchiveEntry entry)
				{
					string fullName = entry.FullName;
					// Entries ending in '/' are directory markers and are skipped; folders are
					// created from each file's own path instead.
					if (!fullName.EndsWith("/", StringComparison.OrdinalIgnoreCase))
					{
						string text = Path.GetFullPath(Path.Combine(rootFolder, fullName.Replace("/", "\\")));
						// Any entry that resolves outside the root, e.g. "../x", throws and stops
						// the deployment.
						if (!text.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
						{
							throw new KeyFileException(Resources.Msg_Err_AuthenticationFileInvalid);
						}
						string directoryName = Path.GetDirectoryName(text);
						if (!Directory.Exists(directoryName))
						{
							Directory.CreateDirectory(directoryName);
						}
						entry.ExtractToFile(text, overwrite: true);
					}
				}
				// The key file is extracted first, then only entries under Designs/; all other
				// entries are ignored and existing files are overwritten.
				Extract(zipArchiveEntry);
				foreach (ZipArchiveEntry item in entries)
				{
					// Cancellation is checked per entry, so a cancelled run can leave earlier
					// files already extracted.
					token.ThrowIfCancellationRequested();
					if (item.FullName.StartsWith("Designs/", StringComparison.OrdinalIgnoreCase))
					{
						Extract(item);
					}
				}
			}
		}
	}
}

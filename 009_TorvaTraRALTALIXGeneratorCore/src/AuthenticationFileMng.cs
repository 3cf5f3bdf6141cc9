/*
 * Manages the licence key file and the Designs folder under a root directory, by default the entry
 * assembly's folder. It installs authentication packages, reads the encrypted key file and checks
 * the licence expiry. Reading first loads the decryption key embedded in this library through
 * AssemblyMng, then passes the file and the key to AuthenticationLib, wrapping failures in
 * generator exceptions. The public licence properties keep their defaults until Refresh copies
 * them from the key file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Threading;

using TorvaTra.RALTALIX.AuthenticationLib;
using TorvaTra.RALTALIX.AuthenticationLib.Exceptions;

using TorvaTra.RALTALIX.Generator.Core.Exceptions;
using TorvaTra.RALTALIX.Generator.Core.Properties;
namespace TorvaTra.RALTALIX.Generator.Core
{
    public class AuthenticationFileMng
    {
        public string UserName { get; set; }

        public string CompanyName { get; set; }

        public string Edition { get; set; }

        public DateTime Expiration { get; set; }

        public IList<ExportType> ExportTypes { get; set; }

        public string KeyFile { get; set; }

        public AboutOurProducts AboutOurProducts { get; set; }

        private string _root;
        private string _designFolder;

        public string DesignFolderBak => _designFolder + ".bak";

        public string KeyFileBak => KeyFile + ".bak";

        public AuthenticationFileMng() : this(AssemblyMng.RootDirectory)
        {
        }

        public AuthenticationFileMng(string root)
        {
            _root = root;
            KeyFile =  AuthenticationFile.GetKeyFilePath(root);
            // Trimming the slash leaves "Designs", so the path is the root joined with that folder
            // name.
            _designFolder = Path.Combine(root, "Designs/".Trim('/'));
        }

        public string GetDesignsFolder()
            => Path.Combine(_root, "Designs/".Trim('/'));

        /// <summary>
        /// Checks only that the file exists, not that it can be read or is still valid.
        /// </summary>
        public bool HasKeyFile()
        {
            if (File.Exists(KeyFile))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Moves the current key file and Designs folder to .bak names, deploys the package, then
        /// drops a backup only where the deploy produced its replacement; the finally block
        /// restores any backup still present.
        /// </summary>
        public void InstallAuthenticationFile(string path, CancellationToken token)
        {
            void DeleteFile(string file)
            {
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
            }
            void DeleteFolder(string dir)
            {
                if (Directory.Exists(dir))
                {
                    Directory.Delete(dir, true);
                }
            }

            // Cancellation is checked before anything on disk is touched.
            token.ThrowIfCancellationRequested();

            var root = _root;
            var designFolder = _designFolder;
            var keyFile = KeyFile;

            // Any empty path aborts before files are moved, so nothing has to be restored.
            if(string.IsNullOrEmpty(path) || string.IsNullOrEmpty(root) || string.IsNullOrEmpty(designFolder) || string.IsNullOrEmpty(keyFile))
            {
                throw new GeneratorAuthenticateException(Resources.MsgErrorAuthFileInstallFailed);
            }

            var designFolderBak = DesignFolderBak;
            var keyFileBak = KeyFileBak;

            try
            {
                token.ThrowIfCancellationRequested();

                // Leftover backups from an earlier run are removed first, because a move onto an
                // existing .bak name would fail.
                DeleteFolder(designFolderBak);
                DeleteFile(keyFileBak);

                if (File.Exists(keyFile))
                {
                    File.Move(keyFile, keyFileBak);
                }
                if(Directory.Exists(designFolder))
                {
                    Directory.Move(designFolder, designFolderBak);
                }

                TorvaTra.RALTALIX.AuthenticationLib.AuthenticationFile.Deploy(path, root, token);

                // A backup is discarded only when the new item exists; otherwise the finally block
                // puts the old one back.
                if (File.Exists(keyFile))
                {
                    DeleteFile(keyFileBak);
                }
                if (Directory.Exists(designFolder))
                {
                    DeleteFolder( designFolderBak);

                }

            }
            catch (OperationCanceledException)
            {
                // Cancellation and generator exceptions pass through unchanged; anything else is
                // wrapped as an install failure.
                throw;
            }
            catch (GeneratorAuthenticateException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new GeneratorAuthenticateException(Resources.MsgErrorAuthFileInstallFailed, ex);
            }
            finally
            {
                // Runs on success and failure alike. Example: if Deploy throws after writing only
                // the key file, both backups remain, so the new key file is deleted and both old
                // items are restored.
                if (File.Exists(keyFileBak))
                {
                    DeleteFile(keyFile);
                    File.Move(keyFileBak, keyFile);
                }
                if (Directory.Exists(designFolderBak))
                {
                    DeleteFolder(designFolder);
                    Directory.Move(designFolderBak, designFolder);
                }
            }

        }

        /// <summary>
        /// Throws through ReadKeyFileContent when the key file is missing or cannot be decrypted,
        /// leaving the properties already set unchanged.
        /// </summary>
        public void Refresh()
        {
            var keyFileContent = this.ReadKeyFileContent();

            UserName = keyFileContent.UserName;
            CompanyName = keyFileContent.Company;
            Edition = keyFileContent.Edition;
            Expiration = keyFileContent.GetExpirationDateTime();
            ExportTypes = keyFileContent.ExportTypes;

            AboutOurProducts = keyFileContent.AboutOurProducts;
        }

        public List<AvailableDesign> GetDesigns()
            => TorvaTra.RALTALIX.AuthenticationLib.AuthenticationFile.ReadAvailableDesignsFile(TorvaTra.RALTALIX.AuthenticationLib.AuthenticationFile.GetAvailableDesignsFilePath(_root));
            

        /// <summary>
        /// Takes the version-specific key and falls back to the general DecryptionKey when it is
        /// null. The Base64 value is decoded and returned as UTF-8 text.
        /// </summary>
        internal static string GetDecryptKeyFromKeyFile(string keyFile , string version)
        {

            var keyFileContent = ReadKeyFileContent(keyFile);

            byte[] decryptKey = Convert.FromBase64String(keyFileContent.GetDecryptionKey(version) ?? keyFileContent.DecryptionKey);

            return new UTF8Encoding(false).GetString(decryptKey, 0, decryptKey.Length);
        }

        internal DateTime GetExpirationFromKeyFile()
        {
            return this.ReadKeyFileContent().GetExpirationDateTime();
        }

        public bool IsExpired() => IsExpired(GetExpirationFromKeyFile());

        public static bool IsExpired(string keyFile) => IsExpired(ReadKeyFileContent(keyFile).GetExpirationDateTime());

        /// <summary>
        /// Dates on or after IndefinitePeriodDate never expire. Otherwise the expiry day stays
        /// valid until its following midnight: with expiration D at any time of day, local time
        /// must be later than D 00:00 plus one day to count as expired.
        /// </summary>
        public static bool IsExpired(DateTime expiration)
        {
            if (expiration.Date >= KeyFileContent.IndefinitePeriodDate)
            {
                return false;
            }
            if (DateTime.Now > expiration.Date.AddDays(1))
            {
                return true;
            }
            return false;
        }

        private KeyFileContent ReadKeyFileContent() => ReadKeyFileContent(this.KeyFile);

        /// <summary>
        /// Works in two stages: failures loading the embedded key become
        /// GeneratorUnexpectedException, and failures reading the file become
        /// GeneratorAuthenticateException, with the original message appended to the text.
        /// </summary>
        private static KeyFileContent ReadKeyFileContent(string keyFile)
        {

            if (string.IsNullOrEmpty(keyFile))
            {
                throw new ArgumentNullException(Resources.MsgErrorKeyFileNotFound);
            }

            byte[] key;

            try
            {
                key = AssemblyMng.Executing.GetKeyFileKey();

                // A missing resource reaches this check only if GetKeyFileKey returns null instead
                // of throwing; either way the result is GeneratorUnexpectedException.
                if( key == null )
                {
                    throw new GeneratorUnexpectedException(Resources.MsgErrorReadDecryptoKey);
                }
            }
            catch( GeneratorUnexpectedException )
            {
                throw;
            }
            catch (Exception ex )
            {
                throw new GeneratorUnexpectedException(Resources.MsgErrorReadDecryptoKey, ex);
            }

            try
            { 
                var content = AuthenticationLib.AuthenticationFile.ReadKeyFileContent(keyFile, key);

                // A null result from the library is reported the same way as a read failure.
                if (content == null)
                { 
                    throw new GeneratorAuthenticateException(Resources.MsgErrorReadKeyFileFailed);
                }

                return content;
            }
            catch(GeneratorAuthenticateException )
            { 
                throw;
            }
            catch (Exception ex )
            {
                throw new GeneratorAuthenticateException(Resources.MsgErrorReadKeyFileFailed + "\r\n" + ex.Message);
            }


        }
    }
}

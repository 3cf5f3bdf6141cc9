/*
 * Wraps a reflected assembly to expose its file location, its assembly attributes and its embedded
 * manifest resources. Static shortcuts cover the executing assembly, the entry assembly and the
 * current process. Resources are read either as text, in UTF-8 without a byte-order mark unless
 * another encoding is passed, or as raw bytes for the key-file key. The current user's name is
 * looked up through the account-management API and cached in a static field.
 */
using System;
using System.Linq;
using System.Text;
using System.Reflection;
using System.IO;
using System.DirectoryServices.AccountManagement;
using TorvaTra.RALTALIX.AuthenticationLib;
namespace TorvaTra.RALTALIX.Generator.Core
{
    public class AssemblyMng
    {
        private const string LicenceAgreementFileName = "TorvaTra.RALTALIX.Generator.Core.LicenceAgreement.rtf";
        private const string KeyFileDecryptKeyName = "TorvaTra.RALTALIX.Generator.Core.KeyFile.key";

        /// <summary>
        /// Cached by CurrentUserName; a null or empty value is treated as not yet cached, so an
        /// empty lookup result is retried on every access.
        /// </summary>
        private static string _currentUserName;

        public Encoding ResourceEncoding { get; set; }

        public static string CurrentUserName
        {
            get
            {
                if (string.IsNullOrEmpty(_currentUserName))
                {
                    _currentUserName = GetCurrentUserName();
                }
                return _currentUserName;
            }
        }

        private readonly Assembly _assembly;

        public string Location { get => _assembly.Location; }

        public string LocationDir { get => Directory.GetParent(Location).FullName; }

        public AssemblyMng(Assembly assembly)
        {
            _assembly = assembly;
            // UTF-8 without a byte-order mark; the resource-string overloads below build their own
            // encoding and do not read this property.
            ResourceEncoding = new UTF8Encoding(false);
        }

        /// <summary>
        /// Each access builds a new wrapper, so repeated calls share no state.
        /// </summary>
        public static AssemblyMng Executing { get => new AssemblyMng(Assembly.GetExecutingAssembly()); }

        public static AssemblyMng Entry { get => new AssemblyMng(Assembly.GetEntryAssembly()); }

        public static string ExeLocation { get => System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName; }

        public static string ExeDirectory { get => Directory.GetParent(ExeLocation).FullName; }

        /// <summary>
        /// Based on the entry assembly's folder, which can differ from ExeDirectory because that
        /// one follows the process main module.
        /// </summary>
        public static string RootDirectory { get => (Entry).LocationDir; }

        /// <summary>
        /// The entry assembly must carry the attribute; when it is absent the lookup yields null
        /// and reading Title throws.
        /// </summary>
        public static string AssemblyTitle { get => Entry.GetAttribute<AssemblyTitleAttribute>().Title; }

        public static string Version { get => Entry.GetAttribute<AssemblyFileVersionAttribute>().Version; }

        /// <summary>
        /// Prefers the display name, falls back to the account name when that is empty, and falls
        /// back to Environment.UserName if the directory lookup throws for any reason.
        /// </summary>
        public static string GetCurrentUserName()
        {
            try
            {
                var displayName = UserPrincipal.Current.DisplayName;
                if (string.IsNullOrEmpty(displayName))
                {
                    displayName = UserPrincipal.Current.Name;
                }
                return displayName;
            }
            catch 
            {
                return Environment.UserName;
            }
        }

        /// <summary>
        /// Looks the resource up in the executing assembly rather than the entry one; returns null
        /// when no resource has that name.
        /// </summary>
        public static Stream GetLicenceAgreementStream() => Executing._assembly.GetManifestResourceStream(LicenceAgreementFileName);

        /// <summary>
        /// Reads the whole embedded key resource into a byte array; AuthenticationFileMng uses
        /// these bytes to decrypt the key file.
        /// </summary>
        internal byte[] GetKeyFileKey()
        {
            using (var streamR = _assembly.GetManifestResourceStream(KeyFileDecryptKeyName))
            {
                // Rewinds before reading so the copy always starts at the first byte.
                streamR.Position = 0;
                using (var reader = new BinaryReader(streamR, new UTF8Encoding(false)))
                {
                    using (var ms = new MemoryStream())
                    {
                        var buffer = new byte[2048];
                        // Copies in 2048-byte chunks until Read returns 0; the reader's text
                        // encoding plays no part in byte reads.
                        for(int length = 0; (length= reader.Read(buffer, 0, buffer.Length)) != 0; )
                        {
                            ms.Write(buffer, 0 , length);                         
                        }
                       
                        return ms.ToArray();
                    }
                        
                }
            }
        }

        internal string GetManifestResourceString(string name)
        {
            return GetManifestResourceString(name, new UTF8Encoding(false));
        }

        /// <summary>
        /// Returns null when the resource is missing, otherwise its entire content decoded with the
        /// given encoding.
        /// </summary>
        internal string GetManifestResourceString(string name , Encoding encoding)
        {
            var stream = _assembly.GetManifestResourceStream(name);
            if (stream == null)
            {
                return null;
            }
            using (var reader = new StreamReader(stream, encoding))
            {
                if (reader == null)
                {
                    return null;
                }
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Returns null when the attribute is absent; more than one matching attribute makes the
        /// lookup throw.
        /// </summary>
        private T GetAttribute<T>() where T : Attribute => (T)Attribute.GetCustomAttribute(_assembly, typeof(T));       

    }
}

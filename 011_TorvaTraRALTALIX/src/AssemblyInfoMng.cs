/*
 * Reads identity metadata and embedded resources from a given assembly. AssemblyInfoMng wraps one
 * Assembly, and its static Executing and Entry properties build a fresh wrapper around the
 * executing or entry assembly on each access; CollectVersionInfo uses Executing to stamp its
 * version. Resource reads check HasResource first, which scans the manifest names ignoring case,
 * and return null for an absent name instead of throwing. Text resources are decoded as UTF-8
 * unless an encoding is passed.
 */
using TorvaTra.RALTALIX.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;

namespace TorvaTra.RALTALIX
{
    /// <summary>
    /// Record serialized with the keys "version" and "target"; the constructor fills Version from
    /// the executing assembly's file version attribute and fixes Target to "windows".
    /// </summary>
    [DataContract()]
    internal class CollectVersionInfo: JsonBase
    {
        [DataMember(Name = "version")]
        internal string Version { get; set; }
        [DataMember(Name = "target")]
        internal string Target { get; set; }
        internal CollectVersionInfo()
        {
            Version = AssemblyInfoMng.Executing.Version;
            Target = "windows";
        }
    }
    public class AssemblyInfoMng
    {
        /// <summary>
        /// UTF-8 that writes no BOM preamble; when reading, StreamReader still detects and skips a
        /// BOM at the start of a resource.
        /// </summary>
        private static readonly System.Text.Encoding ResourceEncoding = new System.Text.UTF8Encoding(false);
        private const string DefaultPublicKeyName = "TorvaTra.RALTALIX.EncryptionKey.ssd-assistance.pub";
        private const string DefaultTargetConfig = "TorvaTra.RALTALIX.collect.config";
        private readonly Assembly _assembly;
        public AssemblyInfoMng(Assembly assembly) => _assembly = assembly;
        public static AssemblyInfoMng Executing => new AssemblyInfoMng(Assembly.GetExecutingAssembly());
        public static AssemblyInfoMng Entry => new AssemblyInfoMng(Assembly.GetEntryAssembly());
        /// <summary>
        /// Path of the running process's main module, which can differ from Location when this
        /// assembly is loaded by another executable.
        /// </summary>
        public static string ExeLocation => System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
        public static string ExeDirectory => System.IO.Directory.GetParent(ExeLocation).FullName;
        public string Title
        {
            get
            {
                // GetCustomAttribute yields null when the attribute is absent, so this getter and
                // the other metadata getters expect the assembly to carry their attribute.
                var assemblyTitle = GetAttribute<AssemblyTitleAttribute>();
                return assemblyTitle.Title;
            }
        }

        public string Product
        {
            get
            {
                var assemblyProduct = GetAttribute<AssemblyProductAttribute>();
                return assemblyProduct.Product;
            }
        }

        public string Copyright
        {
            get
            {
                var assemblyCopyright = GetAttribute<AssemblyCopyrightAttribute>();
                return assemblyCopyright.Copyright;
            }
        }

        public string Version
        {
            get
            {
                var fileVersion = GetAttribute<AssemblyFileVersionAttribute>();
                return fileVersion.Version;
            }
        }
        public string Location => _assembly.Location;
        public string Directory => System.IO.Directory.GetParent(Location).FullName;

        /// <summary>
        /// True only when some manifest resource name equals name under a current-culture,
        /// case-insensitive comparison; an assembly without resources gives false.
        /// </summary>
        public bool HasResource(string name)
        {
            var list = new List<string>(_assembly.GetManifestResourceNames());
            if (list == null || list.Count == 0) return false;
            var r = list.FirstOrDefault(o => o.Equals(name, StringComparison.CurrentCultureIgnoreCase));
            if (string.IsNullOrEmpty(r)) return false;
            return true;
        }
        public Stream GetManifestResourceStream(string name)
        {
            if (!HasResource(name)) return null;
            return _assembly.GetManifestResourceStream(name);
        }
        public string GetManifestResourceString(string name, Encoding encoding)
        {
            if (!HasResource(name)) return null;
            using (var stream = new StreamReader(_assembly.GetManifestResourceStream(name), encoding))
            {
                if (stream == null) return null;
                return stream.ReadToEnd();
            };
        }
        public string GetManifestResourceString(string name) => GetManifestResourceString(name, ResourceEncoding);

        /// <summary>
        /// Both defaults resolve fixed resource names through the null-returning readers above.
        /// </summary>
        internal string GetDefaultEmbeddedPublicKey => GetManifestResourceString(DefaultPublicKeyName);
        internal Stream GetDefaultTargetConfig => this.GetManifestResourceStream(DefaultTargetConfig);

        private T GetAttribute<T>() where T : System.Attribute => (T)System.Attribute.GetCustomAttribute(_assembly, typeof(T));
    }
}

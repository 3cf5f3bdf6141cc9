using System;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace TorvaTra.RALTALIX.FRDesignConfig.Extensions
{
    public static class ConfigEx
    {
        /// <summary>
        /// Strips a ".json" or ".frx" extension (any case), so "X.W1.json" and "X.W1.frx" both give
        /// the design name "X.W1". Any other path is returned as it is.
        /// </summary>
        public static string RemoveDesignFileExtension(string path)
        {
            string ext = Path.GetExtension(path);
            if (string.Equals(ext, ".json", StringComparison.OrdinalIgnoreCase) || string.Equals(ext, ".frx", StringComparison.OrdinalIgnoreCase))
            {
                return path.Substring(0, path.Length - ext.Length);
            }
            return path;
        }

        /// <summary>
        /// Reads a config from DataContract JSON bytes (UTF-8, with or without BOM). Dictionaries
        /// are plain JSON objects.
        /// </summary>
        public static T ToConfig<T>(this byte[] bytes)
        {
            // The JSON reader takes a BOM for data, so a leading one is skipped.
            int offset = bytes.AsSpan().StartsWith(Encoding.UTF8.Preamble) ? Encoding.UTF8.Preamble.Length : 0;
            using (var ms = new MemoryStream(bytes, offset, bytes.Length - offset))
            {
                var serializer = new DataContractJsonSerializer(typeof(T), new DataContractJsonSerializerSettings() { UseSimpleDictionaryFormat = true });
                return (T)serializer.ReadObject(ms);
            }
        }
    }
}

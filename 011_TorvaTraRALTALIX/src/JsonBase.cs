/*
 * Serializes an instance of its concrete runtime type to indented JSON, either as bytes or as a
 * string decoded with the same BOM-less UTF-8 encoding.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading;

namespace TorvaTra.RALTALIX
{
    [DataContract]
    abstract class JsonBase
    {
        protected Encoding _encoding = new UTF8Encoding(false);

        internal JsonBase() { }

        internal string SerializeJsonToString()
        {
            return _encoding.GetString(SerializeJsonToBytes());
        }

        internal byte[] SerializeJsonToBytes()
        {
            var currentCulture = Thread.CurrentThread.CurrentCulture;
            // Switching to the invariant culture keeps the output independent of the thread's
            // locale; the finally block restores the caller's culture even if serialization
            // throws.
            Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            var ms = new MemoryStream();
            try
            {
                // The writer owns ms and indents its output, and Flush must run before ToArray so
                // that all buffered JSON reaches the stream.
                using (var writer = JsonReaderWriterFactory.CreateJsonWriter(ms, _encoding, true, true))
                {
                    var serializer = new DataContractJsonSerializer(GetType(), Settings);
                    serializer.WriteObject(writer, this);

                    writer.Flush();
                    return ms.ToArray();
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = currentCulture;
            }
        }

        /// <summary>
        /// Dictionaries are written as plain JSON objects rather than as arrays of Key/Value
        /// entries.
        /// </summary>
        protected static readonly DataContractJsonSerializerSettings Settings =
            new DataContractJsonSerializerSettings { UseSimpleDictionaryFormat = true };
    }
}

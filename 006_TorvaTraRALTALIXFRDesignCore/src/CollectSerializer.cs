/*
 * Converts objects through serializers and reads JSON files into objects of a type given at run
 * time. BaseToInheritObject round-trips a base instance through DataContract XML in memory to
 * build a derived instance. JsonToObject reads a UTF-8 file and hands the text to
 * JsonTextToObject, which uses DataContractJsonSerializer; its failures surface as
 * DataAccessException. DeserializeJsonData reads a file with System.Text.Json instead.
 */
using System;
using System.Text;
using System.IO;
using System.Globalization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Xml;
using System.Xml.Serialization;
using System.Text.Json;
using TorvaTra.RALTALIX.FRDesignCore.Exceptions;
using TorvaTra.RALTALIX.FRDesignCore.Properties;

namespace TorvaTra.RALTALIX.FRDesignCore
{
    public static class CollectSerializer
    {
        public static T1 BaseToInheritObject<T1, T2>(T2 baseObj)
            where T1 : T2
        {
            using (MemoryStream stream = new MemoryStream())
            {
                DataContractSerializer baseSerializer = new DataContractSerializer(typeof(T2));
                baseSerializer.WriteObject(stream, baseObj);
                // Rewinds after writing; without it the reader would start at the end of the
                // stream and find no content.
                stream.Seek(0, SeekOrigin.Begin);
                using (XmlReader xmlReader = XmlReader.Create(stream))
                {
                    xmlReader.MoveToContent();
                    // Passing the root name and namespace that the T2 serializer wrote makes the
                    // T1 serializer expect that root rather than its own default one.
                    return (T1)new DataContractSerializer(typeof(T1), xmlReader.LocalName, xmlReader.NamespaceURI).ReadObject(xmlReader);
                }
            }
        }

        public static T JsonToObject<T>(string path)
        {
            return (T)JsonToObject(path, typeof(T));
        }

        public static object JsonToObject(string path, Type type)
        {
            if (string.IsNullOrEmpty(path))
            {
                // An empty or null path yields null rather than an exception.
                return null;
            }
            try
            {
                using (StreamReader reader = new StreamReader(path, Encoding.UTF8))
                {
                    return JsonTextToObject(reader.ReadToEnd(), type);
                }

            }
            catch (DataAccessException)
            {
                // Rethrown unchanged so the general catch below does not wrap it a second time.
                throw;
            }
            catch (FileNotFoundException ex)
            {
                throw new DataAccessException(string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.Msg_Err_ReadDataSourceFailed, path)
                    + "\r\n" + ex.Message, ex);
            }
            catch (Exception ex)
            {

                throw new DataAccessException(string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.Msg_Err_ReadDataSourceFailed, path)
                    + "\r\n" + ex.Message, ex);
            }            
        }

        public static object JsonTextToObject(string text, Type type)
        {
            if (type == null)
            {
                throw new DataAccessException(Properties.Resources.Msg_Err_TypeForDeserializeIsNull);
            }

            // Null text becomes an empty string; the text is trimmed and encoded as UTF-8 without
            // a byte order mark.
            using (var ms = new MemoryStream(new UTF8Encoding(false).GetBytes((text ?? string.Empty).Trim())))
            {
                ms.Position = 0;
                return new DataContractJsonSerializer(type).ReadObject(ms);
            }
        }

        public static object DeserializeJsonData(string path, Type type)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            if(type == null)
            {
                throw new DataAccessException(Properties.Resources.Msg_Err_TypeForDeserializeIsNull);
            }
            using (StreamReader reader = new StreamReader(path, Encoding.UTF8))
            {
                // A zero-length file yields null instead of being passed to the deserializer.
                if(reader.BaseStream.Length == 0)
                {
                    return null;
                }
                // Property names match regardless of case; unlike JsonToObject, errors here are
                // not wrapped in DataAccessException.
                return JsonSerializer.Deserialize(reader.BaseStream, type
                    , new JsonSerializerOptions() { PropertyNameCaseInsensitive = true });                
            }
        }
    }
}

/*
 * Loads an IIS XML configuration file from a directory into an XDocument and turns its elements
 * into attribute dictionaries and ordered add/remove/clear records. A derived class supplies
 * ConfigFileName; the path constructor combines it with the directory, expands environment
 * variables, opens an XmlReader and loads the document, keeping its root for the helper methods.
 * The element constructor wraps an existing element without reading any file. Dispose releases the
 * reader and drops the document.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using TorvaTra.RALTALIX.CustomExtensions;
using TorvaTra.RALTALIX.Properties;
using System.Collections.Generic;

namespace TorvaTra.RALTALIX.IIS
{
    public abstract class IISConfigBase : IDisposable
    {
        /// <summary>
        /// Default child element names used by the single-argument GetTableData overload.
        /// </summary>
        protected const string NameRecordElementAdd = "add";
        protected const string NameRecordElementClear = "clear";
        protected const string NameRecordElementRemove = "remove";

        /// <summary>
        /// Guards Dispose so a second call, or the finalizer after Dispose, does nothing.
        /// </summary>
        private bool disposedValue;

        protected string installPath { get; set; }

        protected XmlReader reader { get; set; }

        protected XDocument document { get; set; }

        protected XElement root { get; set; }

        protected virtual string ConfigFileName { get; }


        internal IISConfigBase(string dir) : this(dir, true)
        {
        }

        /// <summary>
        /// When required is false and the directory or file is missing, the constructor returns
        /// early, leaving reader, document and root null; the helpers then receive null and return
        /// empty results.
        /// </summary>
        internal IISConfigBase(string dir, bool required)
        {
            if (string.IsNullOrEmpty(dir))
            {
                //エラーメッセージ
                if (required)
                {
                    string message = Resources.Msg_Err_IIS_InstallDirNotFound;
                    throw new IISReadConfigException(message);
                }
                else
                {
                    return;
                }
            }

            //XMLファイルのパス
            string fileName = System.IO.Path.Combine(dir, ConfigFileName);
            // ConfigFileName is a virtual call made from this constructor, so a derived override
            // runs before the derived constructor body and must not depend on derived fields.
            fileName = Environment.ExpandEnvironmentVariables(fileName);

            //XMLファイルが見つからない場合
            if (!File.Exists(fileName))
            {
                //エラーメッセージ
                if (required)
                {
                    string message = Resources.Msg_Err_IIS_ConfigFileNotFount + " (" + fileName + ")";
                    throw new IISReadConfigException(message);
                }
                else
                {
                    return;
                }
            }

            //XMLファイルのオープン設定
            XmlReaderSettings settings = new XmlReaderSettings();

            // Auto lets the reader detect from the data whether it is reading a whole document or
            // a fragment.
            settings.ConformanceLevel = ConformanceLevel.Auto;
            // Comment nodes are skipped, so the loaded document contains no XComment nodes.
            settings.IgnoreComments = true;

            try
            {
                this.reader = XmlReader.Create(fileName, settings);

                this.document = XDocument.Load(this.reader, LoadOptions.None);
                this.root = this.document.Root;
            }
            catch (Exception e)
                when (e is ArgumentNullException || e is FileNotFoundException || e is UriFormatException)
            {
                //'input'が​null​
                //指定されたパスまたはファイルが見つかりません
                //指定したファイル名にスキームを指定することができません、またはスキームがサポートされていません
                string message = Resources.Msg_Err_IIS_ReadConfigFileFailed + "\r\n" + e.Message;
                throw new IISReadConfigException(message);
            }
            catch (Exception e)
            {
                throw new IISReadConfigException(e.Message);
            }
        }

        /// <summary>
        /// No file is read here, so reader and document stay null and Dispose only marks the object
        /// disposed.
        /// </summary>
        internal IISConfigBase(XElement element)
        {
            this.root = element;
        }

        protected virtual RegDataDictionary GetChildElementAttributeData(XElement element, string childName)
        {
            RegDataDictionary data = new RegDataDictionary();

            // Only the first matching child is used; the loop breaks after one pass, and no match
            // returns an empty dictionary.
            foreach (var attributeList in GetChildElementAttributeDataList(element, childName))
            {
                data.AddRange(attributeList);
                break;
            }

            return data;
        }

        /// <summary>
        /// This is a deferred iterator: the null and empty-name checks and the child lookup run
        /// only when the caller enumerates the result.
        /// </summary>
        protected virtual IEnumerable<RegDataDictionary> GetChildElementAttributeDataList(XElement element, string childName)
        {
            if (element != null &&
                !string.IsNullOrEmpty(childName))
            {
                var list = element.GetChildXElements(childName);

                foreach (XElement e in list)
                {
                    yield return GetAttributeData(e);
                }
            }
        }

        protected virtual RegDataDictionary GetAttributeData(XElement element)
        {
            RegDataDictionary data = new RegDataDictionary();

            if (element == null)
            {
                return data;
            }

            var e = element.Attributes();

            foreach (var attribute in e)
            {
                // XName.ToString gives the local name for attributes without a namespace and the
                // "{namespace}local" form otherwise, so same-named attributes in different
                // namespaces become distinct keys.
                string name = attribute.Name?.ToString();
                if (!string.IsNullOrEmpty(name))
                {
                    string value = attribute.Value;
                    data.Add(name, value);
                }
            }

            return data;
        }

        protected static RegDataDictionaryCollection<IISRecordDictionary> GetTableData(XElement element)
        {
            return GetTableData(element, NameRecordElementAdd, NameRecordElementClear, NameRecordElementRemove);
        }

        protected static RegDataDictionaryCollection<IISRecordDictionary> GetTableData(XElement element,
            string addElementName,
            string clearElementName,
            string removeElementName)
        {
            Action<IISRecordDictionary, XElement> action = (data, target) =>
            {
                var attr = target.Attributes();

                foreach (var d in attr)
                {
                    string n = d.Name?.ToString();
                    if (!string.IsNullOrEmpty(n))
                    {
                        data.Add(n, d.Value);
                    }
                }
            };

            return GetTableData(element,
                addElementName, clearElementName,
                removeElementName, action);
        }

        protected static RegDataDictionaryCollection<IISRecordDictionary> GetTableData(XElement element,
            string addElementName,
            string clearElementName,
            string removeElementName,
            Action<IISRecordDictionary, XElement> action)
        {
            RegDataDictionaryCollection<IISRecordDictionary> Collection = new RegDataDictionaryCollection<IISRecordDictionary>();

            if (element == null ||
                string.IsNullOrEmpty(addElementName))
            {
                return Collection;
            }

            int order = 0;

            // Example: children add, add, clear, add, remove yield a clear record with Order 0,
            // then an add with Order 1 and a remove with Order 2, because clear discards the
            // earlier records and restarts the count.
            foreach (XElement item in element.Elements())
            {
                RecordType recordType = RecordType.none;
                string itemName = item.Name?.ToString();

                if (string.IsNullOrEmpty(itemName))
                {
                    continue;
                }

                // Clear is tested before add, so if both names are equal the element is treated as
                // clear; an empty clearElementName disables clear handling.
                if (!string.IsNullOrEmpty(clearElementName) && string.Compare(itemName, clearElementName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    //clear

                    Collection.Clear();
                    order = 0;

                    Collection.Add(new IISRecordDictionary()
                    {
                        RecordType = RecordType.clear,
                        Order = order
                    });
                    continue;
                }

                if (string.Compare(itemName, addElementName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    //add
                    recordType = RecordType.add;
                }
                else if (!string.IsNullOrEmpty(removeElementName) && string.Compare(itemName, removeElementName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    //remove
                    recordType = RecordType.remove;
                }

                // Elements matching none of the names are skipped without consuming an order
                // number.
                if (recordType == RecordType.none)
                {
                    continue;
                }

                // Checked arithmetic throws OverflowException instead of wrapping if the count
                // passes int.MaxValue.
                order = checked(order + 1);

                IISRecordDictionary dictionary = new IISRecordDictionary()
                {
                    RecordType = recordType,
                    Order = order,
                };

                if (action != null)
                {
                    // The action fills the record's fields from the element; a null action leaves
                    // only RecordType and Order set.
                    action(dictionary, item);
                }

                Collection.Add(dictionary);
            }

            return Collection;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                // The reader is disposed only on the explicit Dispose path, since during
                // finalization other managed objects may already have been finalized.
                if (disposing)
                {
                    if (this.reader != null)
                    {
                        this.reader.Dispose();
                        this.reader = null;
                    }
                }

                // The document reference is dropped on both the explicit and finalizer paths.
                this.document = null;
                disposedValue = true;
            }
        }

        ~IISConfigBase()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // After explicit disposal the finalizer has nothing left to do, so it is suppressed.
            GC.SuppressFinalize(this);
        }
    }
}

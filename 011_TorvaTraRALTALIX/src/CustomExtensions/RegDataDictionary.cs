/*
 * Keeps a case-insensitive dictionary from string to object and builds an XML document from its
 * entries. The XML state lives in three fields: _xml is the document, _root the path string, and
 * _rootNavi a navigator at the element where new children go. Call AddXmlRoot or AddXmlAllChild
 * before the AddXmlChild* methods. AddXmlChildElem and ImportNode create a default "Configuration"
 * root when none exists, but methods that call _xml.CreateElement first expect the document to
 * exist already. GetXmlString or GetXmlElement then read the result. The XML fields are
 * NonSerialized and Clone does not copy them, so copies carry only the entries.
 */
using System;
using System.Data;
using System.Xml;
using System.Data.SqlClient;
using System.Xml.XPath;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using TorvaTra.RALTALIX.Properties;

namespace TorvaTra.RALTALIX.CustomExtensions
{
    /// <summary>
    /// Keyに大文字・小文字を区別しない文字列を格納して、KeyにObject型のデータを格納するベースクラス
    /// </summary>
    [Serializable]
    public class RegDataDictionary : Dictionary<string, object>
    {
        /// <summary>
        /// Root element name used when no name is given, or when a document must be created on
        /// demand.
        /// </summary>
        private const string DEFAULT_ROOT = "Configuration";
        [NonSerialized]
        private XmlDocument _xml;
        [NonSerialized]
        private string _root;
        /// <summary>
        /// Points at the deepest element of the root path. Every AddXmlChildElem and ImportNode
        /// appends under this position.
        /// </summary>
        [NonSerialized]
        private XPathNavigator _rootNavi;
        public RegDataDictionary() : base(StringComparer.OrdinalIgnoreCase)
        {

        }

        public RegDataDictionary(StringComparer stringComparer) : base(stringComparer)
        {

        }

        public RegDataDictionary(int capacity, StringComparer stringComparer) : base(capacity, stringComparer)
        {

        }

        /// <summary>
        /// The copied entries take the case-insensitive comparer, whatever comparer the source
        /// used. Keys that differ only in case make the base constructor throw.
        /// </summary>
        public RegDataDictionary(IDictionary<string, object> dic) : base(dic, StringComparer.OrdinalIgnoreCase)
        {

        }

        protected RegDataDictionary(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext)
        {

        }

        /// <summary>
        /// Returns an empty dictionary for null. An exact RegDataDictionary comes back as the same
        /// instance. A WMI object goes to ManagementObjectEx. Any other object is read by
        /// reflection.
        /// </summary>
        public static RegDataDictionary ConvertFrom<T>(T trg)
        {
            var rdic = new RegDataDictionary();
            if (trg == null)
            {
                return rdic;
            }
            var t = trg.GetType();
            if (t == typeof(RegDataDictionary))
            {
                return (trg as RegDataDictionary);
            }
            // The base type and its subclasses, such as ManagementObject, take this branch.
            if (trg is System.Management.ManagementBaseObject)
            {
                return (trg as System.Management.ManagementBaseObject).ToRegData();
            }
            // Indexers are skipped, since GetValue with null arguments cannot read them.
            var properties = trg.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            foreach (var property in properties)
            {
                if (!property.CanRead || (property.GetIndexParameters().Length > 0))
                {
                    continue;
                }
                // Keys are property names. A property hidden with "new" can appear twice in
                // GetProperties, and Add then throws on the repeated name.
                rdic.Add(property.Name, property.GetValue(trg, null));
            }
            return rdic;
        }
        /// <summary>
        /// enumに対応する値を含んだRegDataDictionaryを返す。
        /// </summary>
        /// <typeparam name="TEnum">対象のenum型</typeparam>
        /// <param name="source">enumの値を表す文字列</param>
        /// <returns>enumの各要素名をKeyに、sourceに含まれているかどうかをValueに持つRegDataDictionary</returns>
        public static RegDataDictionary ConvertFromEnum<TEnum>(string source) where TEnum : struct
        {
            var rdic = new RegDataDictionary();
            TEnum s = new TEnum();
            if (!string.IsNullOrEmpty(source))
            {
                if (!Enum.TryParse<TEnum>(source, true, out s))
                {
                    s = new TEnum();
                }
                long sv = Convert.ToInt64(s);
                foreach (TEnum item in Enum.GetValues(typeof(TEnum)))
                {
                    long iv = Convert.ToInt64(item);
                    rdic.Add(item.ToString(), (iv & sv) == iv);
                }
            }
            return rdic;
        }
        public void InitializeAllValue(object initialValue)
        {
            // Takes a snapshot of the keys first, because assigning through the indexer while
            // enumerating Keys would invalidate the enumerator.
            var keys = this.Keys.ToList();
            foreach (var item in keys)
            {
                this[item] = initialValue;
            }
        }
        /// <summary>
        /// False when either side is missing or null, or when the runtime types differ. For
        /// example, int 1 and long 1 do not match. Strings compare ignoring case, and other values
        /// use Equals.
        /// </summary>
        public bool CompareKey(string keyName, IDictionary<string, object> dic)
        {
            if ((keyName == null) || (dic == null) || (!dic.Any()) || (!dic.ContainsKey(keyName)))
            {
                return false;
            }
            object sv = this.GetObjectValue(keyName, null);
            object dv = dic[keyName];
            if ((sv == null) || (dv == null) || (sv.GetType() != dv.GetType()))
            {
                return false;
            }
            if (sv is string)
            {
                return (String.Compare((string)sv, (string)dv, StringComparison.OrdinalIgnoreCase) == 0);
            }
            return sv.Equals(dv);
        }
        /// <summary>
        /// Keyに特定の文字列が含まれることを確認する。大文字・小文字を区別しない。
        /// </summary>
        /// <param name="key">存在を確認したい任意の文字列</param>
        /// <returns>Keyに文字列が含まれていたらTrue</returns>
        public bool HasKey(string key)
        {
            if (key == null)
            {
                return false;
            }
            if (ContainsKey(key))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 任意のKeyの値に文字列を追加する。
        /// </summary>
        /// <param name="key">対象文字列</param>
        /// <param name="value">追記を行いたい文字列</param>
        public void AppendLine(string key, string value)
        {
            if (string.IsNullOrEmpty(key))
            {
                return;
            }
            if (!ContainsKey(key))
            {
                this.Add(key, value);
                return;
            }
            // A stored null becomes an empty string, so the result begins with the line break. A
            // missing key stores value without any separator.
            this[key] = this[key]?.ToString() + "\r\n" + value;
        }
        /// <summary>
        /// 任意のKeyの値をstring型で返す。存在しない場合はnull。
        /// </summary>
        /// <param name="key">対象文字列</param>
        /// <returns>対象文字列が含まれている場合は任意のValueを返す。存在しない場合はnull。</returns>
        public string GetValue(string key)
        {
            return this.GetValueOrDefault(key, null)?.ToString();
        }
        /// <summary>
        /// 任意のKeyの値をstring型で返す。存在しない場合はnull。
        /// </summary>
        /// <param name="key">対象文字列</param>
        /// <param name="defaultValue">キーで指定した値がなかった場合に返却したい文字列</param>
        /// <returns>対象文字列が含まれている場合は任意のValueを返す。存在しない場合はnull。</returns>
        public string GetValue(string key, string defaultValue)
        {
            return this.GetValueOrDefault(key, defaultValue)?.ToString();
        }
        /// <summary>
        /// 任意のKeyの値をFuncで処理する
        /// </summary>
        /// <param name="key">対象文字列</param>
        /// <param name="func">値の文字列を加工する処理</param>
        /// <returns>加工した結果がstringで返る</returns>
        public string GetValue(string key, Func<string, string> func)
        {
            string value = this.GetValue(key);
            if(func == null)
            {
                return value;
            }
            return func(value);
        }
        /// <summary>
        /// Keyの値がArray,IEnumerableの場合は文字列結合して返す。
        /// 文字列結合作業を行いたくない場合はGetObjectValueを利用する。
        /// </summary>
        /// <param name="key">Keyによる値の指定</param>
        /// <returns>Keyが含まれている場合は、対応するValueを返す。含まれていない場合はnullを返す</returns>
        public string GetArrayJoinValue(string key)
        {
            return GetArrayJoinValue(key, ", ");
        }
        /// <summary>
        /// Keyの値がArray,IEnumerableの場合は文字列結合して返す。
        /// 文字列結合作業を行いたくない場合はGetObjectValueを利用する。
        /// </summary>
        /// <param name="key">Keyによる値の指定</param>
        /// <returns>Keyが含まれている場合は、対応するValueを返す。含まれていない場合はnullを返す</returns>
        public string GetArrayJoinValue(string key, string separator)
        {
            // A string value is not treated as enumerable, so it comes back unchanged. An array
            // such as {"a","b"} joins to "a, b" with the default separator. A null separator joins
            // with nothing between items.
            object obj = this.GetValueOrDefault(key, null);
            if (obj == null)
            {
                return null;
            }
            if (obj.IsArrayOrIEnumerable())
            {
                return string.Join(separator ?? string.Empty, ((IEnumerable)obj).Cast<object>());
            }
            return obj.ToString();
        }
        /// <summary>
        /// 任意のKeyの値をObject型で返す。存在しない場合は空の配列。
        /// string型だったら文字列結合する場合は、GetValue関数、GetArrayJoinValue関数のほうがよい。
        /// </summary>
        /// <param name="key">対象文字列</param>
        /// <returns>対象文字列が含まれている場合は任意のValueを返す。存在しない場合は空の配列。</returns>
        public object GetObjectValue(string key)
        {
            // The empty object[] default lets GetObjectRegDataDic treat a missing key as an empty
            // list.
            return this.GetObjectValue(key, new object[0]);
        }
        /// <summary>
        /// 任意のKeyの値をObject型で返す。存在しない場合はdefault(初期値)を指定できる。
        /// string型だったら文字列結合する場合は、GetValue関数、GetArrayJoinValue関数のほうがよい。
        /// </summary>
        /// <param name="key">対象文字列</param>
        /// <returns>対象文字列が含まれている場合は任意のValueを返す。存在しない場合や、nullだった場合は、指定したdefaultValueを返す</returns>
        public object GetObjectValue(string key, object defaultValue)
        {
            return this.GetValueOrDefault(key, defaultValue);
        }
        /// <summary>
        /// 任意のキーの値をBool型で返す。指定したキーがbool型に変換できなかった場合は、デフォルト値を返す。
        /// </summary>
        /// <param name="key">対象文字列</param>
        /// <param name="defaultValue">指定キーがあっても、bool型に変換できなかった場合に返す値</param>
        /// <returns>対象文字列が含まれていて、true/falseのいずれかに変換できたらその値。含まれていなかったり、true/falseのいずれかに変換できなかったらdefaultValue。</returns>
        public bool GetBoolValue(string key, bool defaultValue)
        {
            // When the lookup falls back to the empty object[] default, its ToString is a type
            // name that does not parse, so a missing key gives defaultValue.
            object val = this.GetObjectValue(key);
            bool result = false;
            if (!bool.TryParse(val.ToString(), out result))
            {
                return defaultValue;
            }
            return result;
        }
        /// <summary>
        /// 任意のキーの値をBool型で取得して、逆転させたbool型文字列で返す。
        /// 内容を逆転させるので、大文字で返す。
        /// 指定したキーがbool型に変換できなかった場合は、指定したキーの値をそのまま返す。
        /// </summary>
        /// <param name="key">対象のキー</param>
        /// <returns>対象文字列が含まれていて、true/falseのいずれかに変換できたらその値の逆。含まれていなかったり、true/falseのいずれかに変換できなかったら指定キーの値。</returns>
        public string GetReverseBoolString(string key)
        {
            bool result = false;
            // Example: "true" gives the display string for false. A value that does not parse, or
            // a missing one, comes back as GetValue returned it.
            var value = this.GetValue(key);
            if (!bool.TryParse(value, out result))
            {
                return value;
            }
            return BoolEx.ToDisplayString(!result);
        }
        public RegDataDictionary GetObjectSingleRegDataDic(string key)
        {
            var ret = this.GetObjectRegDataDic(key);
            if ((ret == null) || (ret.Count == 0))
            {
                return new RegDataDictionary();
            }
            return ret.FirstOrDefault();
        }
        /// <summary>
        /// A scalar value becomes a one-element list. An array or generic enumerable gives one
        /// ConvertFrom result per item. A missing key reaches the empty object[] default and gives
        /// an empty list.
        /// </summary>
        public List<RegDataDictionary> GetObjectRegDataDic(string key)
        {
            var ret = new List<RegDataDictionary>();
            var val = GetObjectValue(key);
            if (val == null)
            {
                return ret;
            }
            if (!val.IsArrayOrIEnumerable())
            {
                ret.Add(ConvertFrom(val));
                return ret;
            }
            foreach (var v in ((IEnumerable)val).Cast<object>())
            {
                ret.Add(ConvertFrom(v));
            }
            return ret;
        }
        public XmlElement GetXmlElement()
        {
            return _xml.DocumentElement;
        }
        public void AddXmlRoot()
        {
            this.AddXmlRoot(null);
        }
        /// <summary>
        /// XmlDocumentのRootElement名を定義する。追加したいノードはrootの下にAddXmlChildを呼び出して追加する。
        /// </summary>
        /// <param name="name">ルートノード名。「/」で区切ると複数・階層指定が可能。例 name="root1/root2/root3"</param>
        public void AddXmlRoot(string name)
        {
            _root = name;
            if (string.IsNullOrEmpty(_root))
            {
                _root = DEFAULT_ROOT;
            }
            var roots = this._root.Split('/');
            if (_xml == null)
            {
                _xml = new XmlDocument();
            }
            if (_rootNavi == null)
            {
                _rootNavi = _xml.CreateNavigator();
                foreach (var root in roots)
                {
                    var elem = _xml.CreateElement(root);
                    var nav = elem.CreateNavigator();
                    _rootNavi.AppendChild(nav);
                    // MoveToChild with an empty namespace URI works here because every element is
                    // created without a namespace.
                    _rootNavi.MoveToChild(root, string.Empty);
                }
            }
            else
            {
                var cloneNavi = _xml.CreateNavigator();
                foreach (var root in roots)
                {
                    if (!cloneNavi.MoveToChild(root, string.Empty))
                    {
                        cloneNavi.AppendChild(_xml.CreateElement(root).CreateNavigator());
                        cloneNavi.MoveToChild(root, string.Empty);
                    }
                }
                var oldRoots = _rootNavi.Clone();
                if (!cloneNavi.IsSamePosition(oldRoots))
                {
                    foreach (XPathNavigator child in oldRoots.SelectChildren(XPathNodeType.All))
                    {
                        cloneNavi.AppendChild(child);
                    }
                    oldRoots.ReplaceSelf(cloneNavi);
                }
                _rootNavi = cloneNavi;
            }
        }

        /// <summary>
        /// AddXmlChildで作成する子要素について、keyが1つ以上含まれている時のみ生成する。
        /// </summary>
        /// <param name="elemNameAndKey">子要素名。RegDataDictionariesのKeyと合致している必要がある</param>
        public void AddStrictXmlChild(string elemNameAndKey)
        {
            if (!this.ContainsKey(elemNameAndKey))
            {
                return;
            }
            AddXmlChild(elemNameAndKey, elemNameAndKey, null as Func<string, string>);
        }

        /// <summary>
        /// AddXmlChildで作成する子要素について、keyが1つ以上含まれている時のみ生成する。
        /// </summary>
        /// <param name="elemName">子要素名</param>
        /// <param name="keyName">RegDataDictionariesのKey</param>
        public void AddStrictXmlChild(string elemName, string keyName)
        {
            if (!ContainsKey(keyName))
            {
                return;
            }
            AddXmlChild(elemName, keyName, null as Func<string, string>);
        }
        /// <summary>
        /// AddXmlChildで作成する子要素について、keyが1つ以上含まれている時のみ生成する。
        /// </summary>
        /// <param name="elemName">子要素名</param>
        /// <param name="keyName">RegDataDictionariesのKey</param>
        /// <param name="className">Valueの文字列を処理するメソッドを持つクラス名</param>
        /// <param name="methodName">Valueの文字列を処理するメソッド名。処理した結果を格納する。</param>
        public void AddStrictXmlChild(string elemName, string keyName, string className, string methodName)
        {
            if (!ContainsKey(keyName))
            {
                return;
            }
            AddXmlChild(elemName, keyName, className, methodName);
        }
        /// <summary>
        /// AddXmlChildで作成する子要素について、keyが1つ以上含まれている時のみ生成する。
        /// </summary>
        /// <param name="elemNameAndKey">子要素名。RegDataDictionariesのKey</param>
        /// <param name="func">RegDataDictionariesのKeyに合致するValueの文字列をFuncに指定して処理した結果を格納する。</param>
        public void AddStrictXmlChild(string elemNameAndKey, Func<string, string> func)
        {
            if (!this.ContainsKey(elemNameAndKey))
            {
                return;
            }
            AddXmlChild(elemNameAndKey, elemNameAndKey, func);
        }

        /// <summary>
        /// AddXmlChildで作成する子要素について、keyが1つ以上含まれている時のみ生成する。
        /// </summary>
        /// <param name="elemName">子要素名</param>
        /// <param name="keyName">RegDataDictionariesのKey</param>
        /// <param name="func">RegDataDictionariesのKeyに合致するValueの文字列をFuncに指定して処理した結果を格納する。</param>
        public void AddStrictXmlChild(string elemName, string keyName, Func<string, string> func)
        {
            if (!ContainsKey(keyName))
            {
                return;
            }
            AddXmlChild(elemName, keyName, func);
        }
        /// <summary>
        /// 単一要素のXML子ノード1つを追加する。
        /// </summary>
        /// <param name="elemNameAndKey">子要素名。KeyとValueが含まれている場合はValueの文字列を気のエレメントに文字として格納する。</param>
        public void AddXmlChild(string elemNameAndKey)
        {
            this.AddXmlChild(elemNameAndKey, elemNameAndKey);
        }

        /// <summary>
        /// 単一要素のXML子ノード1つを追加する。
        /// </summary>
        /// <param name="elemName">子要素名</param>
        /// <param name="keyName">KeyとValueが含まれている場合はValueの文字列を気のエレメントに文字として格納する。</param>
        public void AddXmlChild(string elemName, string keyName)
        {
            this.AddXmlChild(elemName, keyName, null as Func<string, string>);
        }
        public void AddXmlChild(string elemName, string keyName, string className, string methodName)
        {
            Func<string, string> func = null;
            if (!string.IsNullOrEmpty(className) && !string.IsNullOrEmpty(methodName))
            {
                // Type.GetType needs an assembly-qualified name unless the type is in the calling
                // assembly or mscorlib. If the type or method cannot be resolved, func stays null
                // and the raw value is written.
                var type = Type.GetType(className);
                if (type != null)
                {
                    var method = type.GetMethod(methodName, new Type[] { typeof(string) });
                    if ((method != null) && method.ReturnType.Equals(typeof(string)))
                    {
                        // CreateDelegate is given no target, so only a static string-to-string
                        // method fits Func<string,string>.
                        func = (Func<string, string>)method.CreateDelegate(typeof(Func<string, string>));
                    }
                }
            }
            AddXmlChild(elemName, keyName, func);
        }
        public void AddXmlChild(string elemName, string keyName, Func<string, string> func)
        {
            // Uses _xml to create the element, so a root must already exist. A null value, such as
            // a missing key, gives an empty element.
            AddXmlChildValue(elemName, this.GetValue(keyName, func));
        }

        /// <summary>
        /// 単一要素のXML子ノード1つを追加する。
        /// </summary>
        /// <param name="elemNameAndKey">子要素名。KeyにRegDataDictionaryタイプの値が含まれている場合、値となるRegDataDictionaryの中身をAddXmlAllChild関数を使ってXmlに変換してXmlDocumentに格納する。</param>
        public void AddXmlChildRegDataDic(string elemNameAndKey)
        {
            AddXmlChildRegDataDic(elemNameAndKey, elemNameAndKey);
        }

        /// <summary>
        /// 単一要素のXML子ノード1つを追加する。
        /// </summary>
        /// <param name="elemName">子要素名</param>
        /// <param name="keyName">KeyにRegDataDictionaryタイプの値が含まれている場合、値となるRegDataDictionaryの中身をAddXmlAllChild関数を使ってXmlに変換してXmlDocumentに格納する。</param>
        public void AddXmlChildRegDataDic(string elemName, string keyName)
        {
            if (string.IsNullOrEmpty(elemName) || string.IsNullOrEmpty(keyName))
            {
                return;
            }
            var childObj = GetObjectValue(keyName);
            // Only an exact RegDataDictionary value is nested. Subclasses and other types are
            // silently skipped.
            if ((childObj == null) || (childObj.GetType() != typeof(RegDataDictionary)))
            {
                return;
            }
            var child = childObj as RegDataDictionary;
            // Builds the child's own document with elemName as its root, then deep-imports that
            // root element under this dictionary's root.
            child.AddXmlAllChild(elemName);
            ImportNode(child.GetXmlElement());
        }
        /// <summary>
        /// AddXmlChildで追加したXmlエレメントについて、Keyの値がnullでなければ子ノードを追加し、Xmlドキュメントを作る。
        /// </summary>
        /// <param name="root">追加するXMLのルートエレメント名。「/」で区切って複数指定できる。例 name="root1/root2/root3"</param>
        public void AddXmlAllChild(string root)
        {
            this.AddXmlRoot(root);
            // Each key becomes an element name, so a key that is not a valid XML name makes
            // CreateElement throw.
            foreach (var key in this.Keys)
            {
                AddXmlChild(key);
            }
        }
        /// <summary>
        /// 単一要素のXML子ノード1つを追加する。
        /// </summary>
        /// <param name="elemNameAndKey">子要素名。KeyがList型の場合、文字列化して添え字付きで格納する。</param>
        /// <param name="childElemName">子要素名</param>
        public void AddXmlChildStringArray(string elemNameAndKey, string childElemName)
        {
            AddXmlChildStringArray(elemNameAndKey, elemNameAndKey, childElemName);
        }
        /// <summary>
        /// 単一要素のXML子ノード1つを追加する。
        /// </summary>
        /// <param name="elemName">子要素名</param>
        /// <param name="keyName">KeyがList型の場合、文字列化して添え字付きで格納する。</param>
        /// <param name="childElemName">子要素名</param>
        public void AddXmlChildStringArray(string elemName, string keyName, string childElemName)
        {
            if (string.IsNullOrEmpty(childElemName))
            {
                throw new XmlComposeException(Resources.Msg_Err_XmlCompose + " RegDataDictionary AddXmlChildStringArray");
            }
            // Each item becomes <childElemName>text</childElemName>, and a null item gives an
            // empty element. Example: Tags = {"a","b"} with child "Tag" gives
            // <Tags><Tag>a</Tag><Tag>b</Tag></Tags>.
            var func = new Func<object, IXPathNavigable>(data =>
            {
                var selemNode = _xml.CreateElement(childElemName);
                if (data != null)
                {
                    selemNode.InnerText = data.ToString();
                }
                return selemNode.CreateNavigator();
            });
            AddXmlChildArray(elemName, keyName, func);
        }
        public void AddXmlChildArray(string elemNameAndKey, Func<object, IXPathNavigable> func)
        {
            AddXmlChildArray(elemNameAndKey, elemNameAndKey, func);
        }
        /// <summary>
        /// List型の値に対して各アイテムごとに処理をして格納する。List型の子要素を作る。
        /// </summary>
        /// <param name="elemName">子要素名</param>
        /// <param name="keyName">値がList型の場合は各項目について、List型以外の場合は値そのものについてfuncの処理を行う。</param>
        /// <param name="func">List型の値に対して生成したObjectの引数を利用し、任意の処理を行う(Func型)</param>
        public void AddXmlChildArray(string elemName, string keyName, Func<object, IXPathNavigable> func)
        {
            // A missing key adds nothing, but a key whose value is null still adds an empty
            // container element.
            if (!this.ContainsKey(keyName))
            {
                return;
            }
            var items = GetObjectValue(keyName);
            var arrayElem = _xml.CreateElement(elemName).CreateNavigator();
            if (items != null)
            {
                IEnumerable list = null;
                if (items.IsArrayOrIEnumerable())
                {
                    list = (IEnumerable)items;
                }
                else
                {
                    // A scalar, including a string, is wrapped so that func runs exactly once on
                    // it.
                    list = new object[] { items };
                }
                foreach (var item in list)
                {
                    var navi = func(item);
                    // func can return null to leave an item out.
                    if (navi != null)
                    {
                        arrayElem.AppendChild(navi.CreateNavigator());
                    }
                }
            }
            AddXmlChildElem(arrayElem);
        }
        public void AddXmlChildArrayJoinValue(string elemNameAndKey)
        {
            AddXmlChildArrayJoinValue(elemNameAndKey, ", ");
        }
        /// <summary>
        /// Keyに対応するValueの値がArray, IEnumerable系の場合、文字列結合して単一要素のXML子ノード1つを追加する。
        /// </summary>
        /// <param name="elemNameAndKey">子要素名。KeyがArray,IEnumerableの場合は文字列結合した結果をXmlに格納する。</param>
        /// <param name="separator">Key指定のValue値がArray,IEnumerableの場合の文字列結合で使うセパレーター</param>
        public void AddXmlChildArrayJoinValue(string elemNameAndKey, string separator)
        {
            if (!this.ContainsKey(elemNameAndKey))
            {
                return;
            }
            AddXmlChildValue(elemNameAndKey, GetArrayJoinValue(elemNameAndKey, separator));
        }
        /// <summary>
        /// Intにキャストしたケースで該当する場合、キャストしてXmlComponentに格納する。
        /// </summary>
        /// <param name="elemNameAndKey">子要素名。KeyがIntに変換できない場合は、setPropertyDefaultIfFailure項目で指定した値を格納する</param>
        /// <param name="defaultValue">Keyの値をIntに変換できなかった場合に格納したい初期値</param>
        public void AddXmlChildForInt(string elemNameAndKey, string defaultValue)
        {
            this.AddXmlChildCastObject<int>(elemNameAndKey, defaultValue);
        }
        /// <summary>
        /// Keyに指定された値をクラスTにキャストして、キャストできない場合は規定の値を加えて得られたToString()を格納する。
        /// </summary>
        /// <typeparam name="T">変換処理を行う型(通常はクラス型)</typeparam>
        /// <param name="elemNameAndKey">子要素名。KeyがIntに変換できない場合は、setPropertyDefaultIfFailure項目で指定した値を格納する</param>
        /// <param name="defaultValue">Keyの値をTに変換できなかった場合に格納したい初期値</param>
        public void AddXmlChildCastObject<T>(string elemNameAndKey, string defaultValue)
        {
            if (string.IsNullOrEmpty(elemNameAndKey))
            {
                return;
            }
            string value = null;
            // defaultValue is the fallback handed to the lookup, so it can reach the cast in place
            // of a stored value.
            var obj = GetObjectValue(elemNameAndKey, defaultValue);
            try
            {
                // The cast works only on a boxed T. For T = int, a boxed long 5 or the string "5"
                // throws InvalidCastException, and the catch writes obj.ToString(), which is "5".
                // A null obj throws for a value type, so value stays null and the element is
                // empty.
                value = ((T)obj).ToString();
            }
            catch
            {
                if (obj != null)
                {
                    value = obj.ToString();
                }
            }
            AddXmlChildValue(elemNameAndKey, value);
        }
        public void AddStrictXmlChildValue(string elemName, string value)
        {
            // Adds the element only if the dictionary has at least one entry and value is not
            // null.
            if((this.Count > 0) && (value != null))
            {
                AddXmlChildValue(elemName, value);
            }
        }

        public void AddXmlChildValue(string elemName, string value)
        {
            var node = _xml.CreateElement(elemName);
            if (value != null)
            {
                node.InnerText = value;
            }
            AddXmlChildElem(node);
        }
        public void ImportNodeWithoutRoot(XmlElement rootElement)
        {
            if (rootElement == null)
            {
                return;
            }
            if (!rootElement.HasChildNodes)
            {
                return;
            }
            // Only element children are imported; text nodes and comments are skipped.
            foreach (XmlElement item in rootElement.ChildNodes.OfType<XmlElement>())
            {
                ImportNode(item);
            }
        }
        /// <summary>
        /// ルートノード配下に子ノードを取り込む(ノード名なし)
        /// </summary>
        /// <param name="subElem">追加したい子ノードのXmlElementインスタンス</param>
        public void ImportNode(XmlElement subElem)
        {
            ImportNode(null, subElem);
        }
        /// <summary>
        /// ルートノード配下に子ノードを取り込む
        /// </summary>
        /// <param name="elemName">追加する子ノード名を指定する。nullを指定しその場向はノード名をつけずに追加する。</param>
        /// <param name="subElem">追加したい子ノードのXmlElementインスタンス</param>
        public void ImportNode(string elemName, XmlElement subElem)
        {
            if (subElem == null)
            {
                return;
            }
            // Creates the default root on demand, so importing works before AddXmlRoot has been
            // called.
            if ((this._xml == null) || (this._rootNavi == null))
            {
                AddXmlRoot(DEFAULT_ROOT);
            }
            XPathNavigator addNode;
            if (!string.IsNullOrEmpty(elemName))
            {
                // With a name, reuses the first child of the root with that name, or creates it,
                // and imports under it.
                addNode = _rootNavi.Clone();
                if (!addNode.MoveToChild(elemName, string.Empty))
                {
                    addNode.AppendChild(_xml.CreateElement(elemName).CreateNavigator());
                    addNode.MoveToChild(elemName, string.Empty);
                }
            }
            else
            {
                addNode = _rootNavi.Clone();
            }
            // ImportNode copies the element into this document, because a node owned by another
            // XmlDocument cannot be appended directly.
            addNode.AppendChild(_xml.ImportNode(subElem, true).CreateNavigator());
        }
        public void AddXmlChildElem(IXPathNavigable child)
        {
            if (child == null)
            {
                return;
            }
            // Creates the default root when there is no document yet, so _rootNavi is set before
            // the append below.
            if (_xml == null)
            {
                AddXmlRoot();
            }
            _rootNavi.AppendChild(child.CreateNavigator());
        }
        /// <summary>
        /// XmlDocumentが作成済みなら该当文字列を返す
        /// </summary>
        /// <returns>Xmlの文字列</returns>
        public string GetXmlString()
        {
            if ((_xml == null) || (_xml.DocumentElement == null))
            {
                return null;
            }
            // Returns only the root element's markup, with no XML declaration.
            return _xml.DocumentElement.OuterXml;
        }

        /// <summary>
        /// Clone処理を定義
        /// </summary>
        /// <returns>このインスタンスのコピー</returns>
        public virtual RegDataDictionary Clone()
        {
            // Keeps the source comparer when it is a StringComparer, and otherwise uses the
            // case-insensitive one. Values are added as-is, so nested dictionaries and lists are
            // shared with the original. The XML document is not copied.
            var clone = new RegDataDictionary(this.Count, (this.Comparer as StringComparer) ?? StringComparer.OrdinalIgnoreCase);
            foreach (var item in this)
            {
                clone.Add(item.Key, item.Value);
            }
            return clone;
        }
    }
}

using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace TorvaTra.RALTALIX.CustomExtensions
{
	/// <summary>
	/// Xml Reader拡張クラス
	/// </summary>
	public class XmlReaderEx : XmlReader
	{
		// リーダーオブジェクト
		XmlReader reader = null;
		/// <summary>
		/// XML内の名前空間を無視するかどうか
		/// </summary>
		public bool IgnoreNamespace { get; set; }
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="baseReader">ベースとなるリーダー</param>
		public XmlReaderEx(XmlReader baseReader)
		{
			// The wrapped reader is owned by the caller; this class only forwards to it and never
			// closes it.
			reader = baseReader;
			// Namespaces are kept by default, so the wrapper behaves like the base reader until
			// the flag is set.
			IgnoreNamespace = false;
		}
		/// <summary>
		/// ノードタイプ
		/// </summary>
		public override XmlNodeType NodeType
		{
			get { return reader.NodeType; }
		}
		/// <summary>
		/// ローカル名
		/// プレフィックスを除いた要素名
		/// </summary>
		public override string LocalName
		{
			get { return reader.LocalName; }
		}
		/// <summary>
		/// 名前空間
		/// </summary>
		public override string NamespaceURI
		{
			get
			{
				// When IgnoreNamespace is set, every node reports an empty namespace, so a
				// deserializer bound to a namespaced root can read namespace-free XML; Prefix is
				// still passed through.
				if (!IgnoreNamespace)
				{
					return reader.NamespaceURI;
				}
                // Only NamespaceURI is stripped; LookupNamespace and the two-argument GetAttribute
                // and MoveToAttribute still see the real namespaces.
                return string.Empty;
			}
		}
		/// <summary>
		/// プレフィックス
		/// </summary>
		public override string Prefix
		{
			get { return reader.Prefix; }
		}
		/// <summary>
		/// 現在のノードの値
		/// </summary>
		public override string Value
		{
			get { return reader.Value; }
		}
		/// <summary>
		/// ノードの深さ
		/// </summary>
		public override int Depth
		{
			get { return reader.Depth; }
		}
		/// <summary>
		/// ベースURI
		/// </summary>
		public override string BaseURI
		{
			get { return reader.BaseURI; }
		}
		/// <summary>
		/// 現在のノードが空要素かどうか
		/// </summary>
		public override bool IsEmptyElement
		{
			get { return reader.IsEmptyElement; }
		}
		/// <summary>
		/// 現在のノードの属性数
		/// </summary>
		public override int AttributeCount
		{
			get { return reader.AttributeCount; }
		}
		/// <summary>
		/// 最後ののノードを表すかどうか
		/// </summary>
		public override bool EOF
		{
			get { return reader.EOF; }
		}
		/// <summary>
		/// 状態遷移
		/// </summary>
		public override ReadState ReadState
		{
			get { return reader.ReadState; }
		}
		/// <summary>
		/// 名前テーブル
		/// </summary>
		public override XmlNameTable NameTable
		{
			get { return reader.NameTable; }
		}
		/// <summary>
		/// 指定した属性の値を取得する
		/// </summary>
		/// <param name="name">属性名</param>
		/// <returns>属性値</returns>
		public override string GetAttribute(string name)
		{
			return reader.GetAttribute(name);
		}
		/// <summary>
		/// 指定された名前と名前空間を持つ属性の値を返す
		/// </summary>
		/// <param name="name">属性名</param>
		/// <param name="namespaceURI">ネームスペース</param>
		/// <returns>属性値</returns>
		public override string GetAttribute(string name, string namespaceURI)
		{
			return reader.GetAttribute(name, namespaceURI);
		}
		/// <summary>
		/// インデックスで指定した属性の値を返す
		/// 0 から始まり 属性数 -1 までのインデックスを指定
		/// </summary>
		/// <param name="i">インデックス</param>
		/// <returns>属性値</returns>
		public override string GetAttribute(int i)
		{
			return reader.GetAttribute(i);
		}
		/// <summary>
		/// 指定された属性値に移動
		/// </summary>
		/// <param name="name">属性名</param>
		/// <returns>true:指定された属性にいる false:位置を変更せず終了</returns>
		public override bool MoveToAttribute(string name)
		{
			return reader.MoveToAttribute(name);
		}
		/// <summary>
		/// 指定された名前と名前空間を持つ属性値に移動
		/// </summary>
		/// <param name="name">属性名</param>
		/// <param name="ns">ネームスペース</param>
		/// <returns>true:指定された属性にいる false:位置を変更せず終了</returns>
		public override bool MoveToAttribute(string name, string ns)
		{
			return reader.MoveToAttribute(name, ns);
		}
		/// <summary>
		/// 最初の属性に移動
		/// </summary>
		/// <returns>true:属性が検出 false:属性なし</returns>
		public override bool MoveToFirstAttribute()
		{
			if (!reader.MoveToFirstAttribute())
			{
				return false;
			}
			if (SkipNamespaceDeclarations())
			{
				return true;
			}
			reader.MoveToElement();
			return false;
		}
		/// <summary>
		/// 次の属性に移動
		/// </summary>
		/// <returns>true:次の属性に移動 それ以降属性がない false:属性がない</returns>
		public override bool MoveToNextAttribute()
		{
			return reader.MoveToNextAttribute() && SkipNamespaceDeclarations();
		}
		/// <summary>
		/// 名前空間を無視する場合、名前空間宣言(xmlns)の属性を読み飛ばす
		/// (宣言を残すと、名前空間なしの要素に対して不正な宣言となる)
		/// </summary>
		/// <returns>true:宣言以外の属性にいる false:以降の属性がない</returns>
		private bool SkipNamespaceDeclarations()
		{
			while (IgnoreNamespace && reader.NamespaceURI == "http://www.w3.org/2000/xmlns/")
			{
				if (!reader.MoveToNextAttribute())
				{
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// リーダーの位置を属性があるノードに戻す
		/// </summary>
		/// <returns>true:属性があるノードに戻した false:すでに属性があるノードにいた</returns>
		public override bool MoveToElement()
		{
			return reader.MoveToElement();
		}
		/// <summary>
		/// 属性値を解析してテキスト値が含まれる単一ノードに展開
		/// </summary>
		/// <returns>true:値を分解した false:すでに値を分解した</returns>
		public override bool ReadAttributeValue()
		{
			return reader.ReadAttributeValue();
		}
		/// <summary>
		/// 次のノードを読む
		/// </summary>
		/// <returns>true:ノードあり false:ノードなし</returns>
		public override bool Read()
		{
			return reader.Read();
		}
		/// <summary>
		/// ネームスペースが見つからない場合 null
		/// </summary>
		/// <param name="prefix">プレフィックス</param>
		/// <returns>ベースURI</returns>
		public override string LookupNamespace(string prefix)
		{
			return reader.LookupNamespace(prefix);
		}
		/// <summary>
		/// エンティティ参照ノードを解決する
		/// </summary>
		public override void ResolveEntity()
		{
			reader.ResolveEntity();
		}
	}

	/// <summary>
	/// Dictionary拡張クラス
	/// </summary>
	public static class DictionaryEx
	{
		/// <summary>
		/// キーに対応する値を返す
		/// </summary>
		/// <typeparam name="TKey">キーの型</typeparam>
		/// <typeparam name="TValue">値の型</typeparam>
		/// <param name="dic">辞書</param>
		/// <param name="key">キー</param>
		/// <param name="defaultValue">デフォルト値</param>
		/// <returns>値</returns>
		public static TValue GetValueOrDefault<TKey, TValue>(this Dictionary<TKey, TValue> dic, TKey key = default(TKey), TValue defaultValue = default(TValue))
		{
			// A null dictionary returns default(TValue), not the supplied defaultValue.
			if (dic == null)
			{
				return default(TValue);
			}
			TValue value;
			//キーで値を検索し、得られなかったらデフォルトを返す
			if (!dic.TryGetValue(key, out value))
			{
				return defaultValue;
			}
			return value;
		}

		/// <summary>
		/// 2つのDictionaryをマージした新しいインスタンスを返す
		/// </summary>
		/// <typeparam name="TKey">Keyの型</typeparam>
		/// <typeparam name="TValue">Valueの型</typeparam>
		/// <param name="first">1つめ</param>
		/// <param name="second">2つめ</param>
		/// <returns>Merged</returns>
		public static Dictionary<TKey, TValue> CreatMergeDictionary<TKey, TValue>(this Dictionary<TKey, TValue> first, Dictionary<TKey, TValue> second)
		{
			if (first == null && second == null)
			{
				return new Dictionary<TKey, TValue>();
			}
			// When only one side is non-null, that same instance is returned, not a copy, so later
			// changes to the result change the input.
			if (second == null)
			{
				return first;
			}
			if (first == null)
			{
				return second;
			}
			// Keys from first always win; a key from second is added only if first lacks it.
			// Example: first {a:1}, second {a:2,b:3} gives {a:1,b:3}.
			var result = new Dictionary<TKey, TValue>(first);
			foreach (var key in second.Keys.Where(key => key != null && !result.ContainsKey(key)))
			{
				result.Add(key, second[key]);
			}
			return result;

		}

		/// <summary>
		/// リーフを結合する(常に足りない部分を追加)
		/// </summary>
		/// <typeparam name="TKey">キーの型</typeparam>
		/// <typeparam name="TValue">ヴァリューの型</typeparam>
		/// <param name="source">操作先辞書</param>
		/// <param name="target">参照辞書</param>
		public static void Merge<TKey, TValue>(this IDictionary<TKey, TValue> source, IReadOnlyCollection<KeyValuePair<TKey, TValue>> target)
		{
			//比較の基となるやつがないとマージできないよー
			if (source == null || target == null || target.Any() == false)
			{
				return;
			}

			//追加対象のリーフを精査する
			foreach (var pair in target.Where(pair => pair.Key != null && source.ContainsKey(pair.Key) == false))
			{
				//もとリーフに含まれる値を追加対象になったリーフ群に追加
				source.Add(pair.Key, pair.Value);
			}
		}

		/// <summary>
		/// 文字列の辞書をRegDataDictionaryに変換します。
		/// </summary>
		/// <param name="dic">変換元の辞書です</param>
		/// <returns>変換した辞書</returns>
		public static RegDataDictionary ToRegData(this IDictionary<string, string> dic)
		{
			// A null input yields an empty RegDataDictionary rather than null, so callers can
			// enumerate without a check.
			if (dic == null)
			{
				return new RegDataDictionary(new Dictionary<string, object>());
			}

			// Values are boxed to object; keys are kept as they are, so a duplicate key cannot
			// occur because the source is already a dictionary.
			var result = new RegDataDictionary(dic.ToDictionary(pair => pair.Key, pair => (object)pair.Value));
			return result;
		}

		/// <summary>
		/// 辞書をRegDataDictionaryに変換します
		/// </summary>
		/// <param name="dic">値を変換したディクショナリ</param>
		/// <returns>値</returns>
		public static RegDataDictionary ToRegData(this IDictionary<string, object> dic)
		{
			if (dic == null)
			{
				return new RegDataDictionary(new Dictionary<string, object>());
			}
			var result = new RegDataDictionary(dic);
			return result;
		}

		/// <summary>
		/// リーフをまとめて追加する
		/// </summary>
		/// <typeparam name="TKey">キーの型</typeparam>
		/// <typeparam name="TValue">ヴァリューの型</typeparam>
		/// <param name="dic">操作先</param>
		/// <param name="pairs">追加リーフ</param>
		public static void AddRange<TKey, TValue>(this IDictionary<TKey, TValue> dic, IEnumerable<KeyValuePair<TKey, TValue>> pairs)
		{
			// Plain Add is used, so a key already present or a null key throws and leaves the
			// pairs before it already added.
			if (dic == null || pairs == null)
			{
				return;
			}
			foreach (var pair in pairs)
			{
				dic.Add(pair.Key, pair.Value);
			}
		}

		/// <summary>
		/// リーフを追加し、既存のキーは値を上書き
		/// </summary>
		/// <typeparam name="TKey">キーの型</typeparam>
		/// <typeparam name="TValue">ヴァリューの型</typeparam>
		/// <param name="dic">操作先</param>
		/// <param name="pairs">追加リーフ</param>
		public static void AddRangeOverwrite<TKey, TValue>(this IDictionary<TKey, TValue> dic, IEnumerable<KeyValuePair<TKey, TValue>> pairs)
		{
			if (dic == null || pairs == null)
			{
				return;
			}
			foreach (var pair in pairs)
			{
				var key = pair.Key;
				var val = pair.Value;
				// 対象リーフに含まれるリーフのkeyを比較
				if (dic.ContainsKey(key))
				{
					//一致していた場合は上書き
					dic[key] = val;
				}
				else
				{
					//無ければ追加
					dic.Add(key, val);
				}
			}
		}

		/// <summary>
		/// リーフを追加
		/// 但し対象が無いものだけを追加
		/// </summary>
		/// <typeparam name="TKey">キーの型</typeparam>
		/// <typeparam name="TValue">ヴァリューの型</typeparam>
		/// <param name="dic">操作先</param>
		/// <param name="pairs">追加リーフ</param>
		public static void AddRangeNoOverwrite<TKey, TValue>(this IDictionary<TKey, TValue> dic, IEnumerable<KeyValuePair<TKey, TValue>> pairs)
		{
			// Null keys and keys already present are skipped silently, so existing values are
			// never changed.
			if (dic == null || pairs == null || pairs.Any() == false)
			{
				return;
			}
			foreach (var pair in pairs)
			{
				var key = pair.Key;
				var val = pair.Value;
				if (key != null && !dic.ContainsKey(key))
				{
					dic.Add(key, val);
				}
			}
		}

		/// <summary>
		/// XML要素からDictionaryに値を追加
		/// </summary>
		/// <param name="dic">メインディクショナリー</param>
		/// <param name="xElement">XML要素</param>
		public static void SetXElementAttributes(this IDictionary<string, string> dic, XElement xElement)
		{
			//辞書と要素と属性があるかを確認
			if (dic == null || xElement == null || xElement.HasAttributes == false)
			{
				return;
			}

			//属性の値を設定
			foreach (XAttribute attribute in xElement.Attributes())
			{
				// Attribute.Name.ToString() includes the namespace in braces for namespaced
				// attributes, so those keys differ from the plain local name.
				var key = attribute.Name?.ToString();
				if (string.IsNullOrEmpty(key))
				{
					continue;
				}
				var value = attribute.Value;
				// 対象リーフに含まれるリーフのkeyを比較
				if (dic.ContainsKey(key))
				{
					//一致していた場合は上書き
					dic[key] = value;
				}
				else
				{
					//無ければ追加
					dic.Add(key, value);
				}
			}
		}

		/// <summary>
		/// Keyを直接指定して値を更新します
		/// </summary>
		/// <typeparam name="TKey">キーの型</typeparam>
		/// <typeparam name="TValue">値の型</typeparam>
		/// <param name="dic">操作するオブジェクト</param>
		/// <param name="key">検索するキー</param>
		/// <param name="value">更新する値</param>
		public static void UpdateValue<TKey, TValue>(this IDictionary<TKey, TValue> dic, TKey key, TValue value)
		{
			// A null key is ignored instead of throwing, so callers may pass unchecked keys.
			if (dic == null || key == null)
			{
				return;
			}
			if (!dic.ContainsKey(key))
			{
				// 無かったときは追加
				dic.Add(key, value);
				return;
			}
			dic[key] = value;
		}

		/// <summary>
		/// Dictionaryの指定したKeyを変更します
		/// </summary>
		/// <typeparam name="TKey">Dictionaryのキー</typeparam>
		/// <typeparam name="TValue">Dictionaryの値</typeparam>
		/// <param name="source">対象データ</param>
		/// <param name="oldKey">旧キー</param>
		/// <param name="newKey">新キー</param>
		public static void RenameKey<TKey, TValue>(this IDictionary<TKey, TValue> source, TKey oldKey, TKey newKey)
		{
			// Remove comes before the indexer set, so renaming to the same key keeps the value; an
			// existing newKey entry is overwritten.
			if (source == null || source.ContainsKey(oldKey) == false)
			{
				return;
			}
			var tmpValue = source[oldKey];
			source.Remove(oldKey);
			source[newKey] = tmpValue;
		}

		/// <summary>
		/// KEYの値を取得
		/// </summary>
		/// <typeparam name="TKey">KEYの型</typeparam>
		/// <typeparam name="TValue">VALUEの型</typeparam>
		/// <param name="source">対象データ</param>
		/// <param name="key">検索するKEY</param>
		/// <param name="value">戻り値用の引数</param>
		/// <returns>true:取得 false:未発見</returns>
		public static bool TryGetValue<TKey, TValue>(this IDictionary<TKey, TValue> source, TKey key, out object value)
		{
			// The out value starts as default(TValue) boxed, so a failed lookup still returns that
			// default, not null, for value types.
			value = default(TValue);
			if (source == null || key == null)
			{
				return false;
			}
			// Dictionaryの指定したpair.KEYの型が文字列の場合
			if (typeof(TKey) == typeof(string))
			{
				//ディクショナリーの型で検索します
				foreach (var pair in source as IDictionary<string, TValue>)
				{
					//一致したら値を返します
					if (!pair.Key.CompareEquals(key as string)) continue;
					// For string keys the match uses CompareEquals over every entry, a linear
					// scan, and the first match in enumeration order wins.
					value = pair.Value;
					return true;
				}
				return false;
			}
			// Non-string keys fall back to the dictionary's own key comparer.
			if (!source.ContainsKey(key))
			{
				return false;
			}
			value = source[key];
			return true;
		}
	}
}

using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;

namespace TorvaTra.RALTALIX.CollectSequence
{
	/// <summary>
	/// コレクションシーケンスのセット
	/// </summary>
	[XmlRoot(Namespace = "http://www.torvatra.co.jp/raltalix", ElementName = "sequences")]
	public class SequenceDatas
	{
		#region プロパティ

		/// <summary>
		/// 設定ファイルの値を保持しています
		/// </summary>
		[XmlElement("sequence")]
		public Collection<SequenceData> Data { get; private set; }

		#endregion

		#region コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SequenceDatas()
		{
			// Data is created here because it has a private setter; XmlSerializer adds items into
			// this collection instead of replacing it.
			Data = new Collection<SequenceData>();
		}

		#endregion

		#region メソッド

		/// <summary>
		/// XML出力するデータを取得
		/// </summary>
		/// <returns>XML用シーケンス</returns>
		public SequenceData[] GetXmlTargets()
		{
			return GetSequenceData("xml");
		}
		/// <summary>
		/// File出力するデータを取得
		/// </summary>
		/// <returns>File用シーケンス</returns>
		public SequenceData[] GetFileTargets()
		{
			return GetSequenceData("file");
		}

		internal SequenceData[] GetSequenceData()
		{
			// Ordered by Index and copied into a new array, so callers may change the array
			// without affecting Data; equal Index values keep their file order.
			return Data.OrderBy(e => e.Index).ToArray().Clone() as SequenceData[];
		}

		private SequenceData[] GetSequenceData(string outType)
		{
			// OutType is compared ignoring case, so "XML" and "xml" match; a sequence with no
			// out_type has a null OutType and makes this throw.
			return Data.Where(e => e.OutType.Equals(outType, System.StringComparison.CurrentCultureIgnoreCase)).OrderBy(e => e.Index).ToArray().Clone() as SequenceData[];
		}

		/// <summary>
		/// 設定ファイルを読み込む
		/// </summary>
		/// <param name="path">設定ファイルパス</param>
		/// <returns>XML Object</returns>
		public static SequenceDatas ReadConfig(string path)
		{
			//設定ファイルをXMLで読み込む
			SequenceDatas serial = null;
			//ファイルが存在しなければ埋め込みファイルから生成

			if (!System.IO.File.Exists(path))
			{
				// When the file at path is missing, the embedded default configuration is read
				// instead, so a missing file is never an error.
				using (var sr = new System.IO.StreamReader(AssemblyInfoMng.Executing.GetDefaultTargetConfig))
				{
					var xsr = new XmlSerializer(typeof(SequenceDatas));
					//XML解析して、返す
					serial = xsr.Deserialize(sr) as SequenceDatas;
				}
			}
			else
			{
				using (var sr = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read))
				{
					var xsr = new XmlSerializer(typeof(SequenceDatas));
					//XML解析して、返す
					serial = xsr.Deserialize(sr) as SequenceDatas;
				}
			}
			// The result can be null if the root element does not deserialize to SequenceDatas.
			return serial;
		}
		#endregion

	}

	/// <summary>
	/// シーケンス情報のリストです。
	/// </summary>
	[System.Serializable]
	public class SequenceData
	{
		#region プロパティ

		/// <summary>
		/// グループ
		/// </summary>
		[XmlAttribute("group")]
		public string Group { get; set; }

		/// <summary>
		/// シーケンス
		/// </summary>
		[XmlAttribute("index")]
		public int Index { get; set; }

		/// <summary>
		/// 出力形式
		/// </summary>
		[XmlAttribute("out_type")]
		public string OutType { get; set; }

		/// <summary>
		/// 出力パス
		/// </summary>
		[XmlElement("output")]
		public string OutputPath { get; set; }

		/// <summary>
		/// 実行データ
		/// </summary>
		[XmlElement("exec")]
		public ExecData ExecData { get; set; }

		#endregion

		#region どうしのために定義

		/// <summary>
		/// 名前をコマンド(特定の実行ファイルのパスを指示)
		/// </summary>
		public const string TypeCommand = "command";
		/// <summary>
		/// 名前を「アセンブリ(参照アセンブリのパスを指示する)」
		/// </summary>
		public const string TypeClass = "class";

		/// <summary>
		/// メソッド(アセンブリ内の関数に行きます)
		/// </summary>
		public const string TypeMethod = "method";
		/// <summary>
		/// スクリプト(ファイルからスクリプトを読み取るだけ)
		/// </summary>
		public const string TypeScript = "script";
		/// <summary>
		/// 存在チェック(ファイルの検索式)
		/// </summary>
		public const string TypeCheck = "check";
		/// <summary>
		/// パラメータ
		/// </summary>
		public const string TypeParam = "param";

		#endregion
	}

	/// <summary>
	/// このクラスは実行するコマンド内容を記録するデータです。
	/// </summary>
	[System.Serializable]
	public class ExecData
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ExecData()
		{
			Args = new Collection<ArgumentData>();
		}

		/// <summary>
		/// クラス名
		/// </summary>
		[XmlAttribute("className")]
		public string ClassName { get; set; }

		/// <summary>
		/// この要素の配下がArgumentDataとなります
		/// </summary>
		[XmlArray("args")]
		[XmlArrayItem("arg")]
		public Collection<ArgumentData> Args { get; private set; }

		/// <summary>
		/// すべてのパラメータを取得します
		/// </summary>
		/// <returns>パラメータのリスト</returns>
		public string[] GetParams()
		{
			// Arguments are ordered by their index attribute, not by their position in the file.
			return Args
				.OrderBy(e => e.Index)
				.Select(e => e.Arg)
				.ToArray()
				.Clone() as string[];
		}

		/// <summary>
		/// 指定したパラメータを取得する
		/// </summary>
		/// <param name="type">パラメータの種類</param>
		/// <returns>パラメータのリストから合致する指定指示</returns>
		public string[] GetParams(string type)
		{
			// Both sides are lowered with a fixed en-US culture so the match does not depend on
			// the machine's culture; a null type throws.
			return Args.Where(e => e.CommandType.ToLower(new System.Globalization.CultureInfo("en-US")) == type.ToLower(new System.Globalization.CultureInfo("en-US"))).
				 OrderBy(e => e.Index).
				 Select(e => e.Arg).
				 ToArray().
				 Clone() as string[];
		}

		/// <summary>
		/// 指定したタイプの最初のパラメータを取得します
		/// </summary>
		/// <param name="type">取得するパラメータの種類</param>
		/// <returns>1つの特定のパラメータ</returns>
		public string GetSingleParam(string type)
		{
			var args = GetParams(type);
			// Returns null rather than throwing when no argument of that type exists.
			return args.Length == 0 ? null : args.First();
		}
	}

	/// <summary>
	/// このコマンドは実行プログラムの要素１つを保存します
	/// </summary>
	[System.Serializable]
	public class ArgumentData
	{
		/// <summary>
		/// インデックス
		/// </summary>
		[XmlAttribute("index")]
		public int Index { get; set; }

		/// <summary>
		/// An arg without a commandtype attribute is treated as "command".
		/// </summary>
		private string commandType = "command";
		/// <summary>
		/// コマンドのタイプ
		/// </summary>
		[XmlAttribute("commandtype")]
		public string CommandType { get { return commandType; } set { commandType = value; } }

		/// <summary>
		/// 要素
		/// </summary>
		[XmlText]
		public string Arg { get; set; }
	}
}

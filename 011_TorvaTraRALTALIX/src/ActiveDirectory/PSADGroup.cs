using System.Collections.Generic;

namespace TorvaTra.RALTALIX.ActiveDirectory
{
	/// <summary>
	/// ADGroupのデータを直列化する用のクラス
	/// </summary>
	[ADDirectXmlAttribute(Body = "Group")]
	public class PSADGroup : ADDirectXml
	{
		/// <summary>
		/// アカウント名
		/// </summary>
		[DirectXmlProperty(order: 1, SourceName = "CanonicalName", Asc = 1)]
		public object CanonicalName { get; set; }

		/// <summary>
		/// 名前（相対識別名）
		/// </summary>
		[DirectXmlProperty(order: 2, SourceName = "Name")]
		public object Name { get; set; }

		/// <summary>
		/// グループの識別名
		/// </summary>
		[DirectXmlProperty(order: 3, SourceName = "DistinguishedName")]
		public object DistinguishedName { get; set; }

		/// <summary>
		/// グループのカテゴリ
		/// </summary>
		[DirectXmlProperty(order: 4, SourceName = "GroupCategory")]
		public object GroupCategory { get; set; }

		/// <summary>
		/// グループのスコープ
		/// </summary>
		[DirectXmlProperty(order: 5, SourceName = "GroupScope")]
		public object GroupScope { get; set; }

		/// <summary>
		/// 説明
		/// </summary>
		[DirectXmlProperty(order: 6, SourceName = "Description")]
		public object Description { get; set; }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PSADGroup(object source) : base(source)
		{
		}

		/// <summary>
		/// PSADGroupのリストを返します
		/// </summary>
		/// <param name="cmd">データ取得コマンド</param>
		/// <returns>変換したデータ</returns>
		public new static IReadOnlyList<PSADGroup> GetData(string cmd)
		{
			// The new keyword hides the base GetData so callers get PSADGroup items; properties
			// are filled by SourceName from each returned object.
			return GetPSData<PSADGroup>(cmd);
		}
	}
}

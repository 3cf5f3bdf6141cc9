namespace TorvaTra.RALTALIX.ActiveDirectory
{
	/// <summary>
	/// ADのデータを直列化する用のクラス
	/// </summary>
	[ADDirectXmlAttribute(Body = "ADObject")]
	public class PSADObject : ADDirectXml
	{
		/// <summary>
		/// アカウント名
		/// </summary>
		[DirectXmlProperty(order: 1, SourceName = "CanonicalName", Asc = 1)]
		public string CanonicalName { get; set; }

		/// <summary>
		/// 名前（相対識別名）
		/// </summary>
		[DirectXmlProperty(order: 2, SourceName = "Name")]
		public string Name { get; set; }

		/// <summary>
		/// オブジェクトのクラス
		/// </summary>
		[DirectXmlProperty(order: 3, SourceName = "ObjectClass")]
		public string ObjectClass { get; set; }

		/// <summary>
		/// 説明
		/// </summary>
		[DirectXmlProperty(order: 4, SourceName = "Description")]
		public string Description { get; set; }

		/// <summary>
		/// 削除からの保護
		/// </summary>
		[DirectXmlProperty(order: 5, SourceName = "ProtectedFromAccidentalDeletion")]
		public object ProtectedFromAccidentalDeletion { get; set; }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PSADObject(object source) : base(source)
		{
		}
	}
}

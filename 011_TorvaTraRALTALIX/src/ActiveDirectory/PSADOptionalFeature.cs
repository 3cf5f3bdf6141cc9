using System.Collections.Generic;

namespace TorvaTra.RALTALIX.ActiveDirectory
{
	/// <summary>
	/// ADのオプション機能のデータを直列化する用のクラス
	/// </summary>
	[ADDirectXmlAttribute(Body = "OptionalFeature")]
	public class PSADOptionalFeature : ADDirectXml
	{
		/// <summary>
		/// 名前
		/// </summary>
		[DirectXmlProperty(order: 1, SourceName = "Name")]
		public string Name { get; set; }

		/// <summary>
		/// 欲求される最低限の森のモード
		/// </summary>
		[DirectXmlProperty(order: 2, SourceName = "RequiredForestMode")]
		public object RequiredForestMode { get; set; }

		/// <summary>
		/// 有効範囲
		/// </summary>
		[DirectXmlProperty(order: 3, SourceName = "EnabledScopes", WithParentElementName = true, ConvertMethod = "ToStringList")]
		public IReadOnlyList<string> EnabledScopes { get; set; }

		/// <summary>
		/// 無効化可能か
		/// </summary>
		[DirectXmlProperty(order: 4, SourceName = "IsDisableable")]
		public object IsDisableable { get; set; }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PSADOptionalFeature(object source) : base(source)
		{
		}

		/// <summary>
		/// PSADOptionalFeatureのリストを返します
		/// </summary>
		/// <param name="cmd">データ取得コマンド</param>
		/// <returns>変換したデータ</returns>
		public new static IReadOnlyList<PSADOptionalFeature> GetData(string cmd)
		{
			// Returns the optional feature objects converted by GetPSData; EnabledScopes is turned
			// into a string list through ToStringList.
			return GetPSData<PSADOptionalFeature>(cmd);
		}
	}
}

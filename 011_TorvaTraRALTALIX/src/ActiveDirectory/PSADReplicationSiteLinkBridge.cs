/*
 * Maps a site link bridge from the output of a data-retrieval command onto five properties ordered
 * for serialization under the Body "SiteLinkBridge". Name, transport, description and deletion
 * protection are kept as plain objects. SiteLinksIncluded sets WithParentElementName and names the
 * ToStringList conversion. Unlike the site link, the bridge has no schedule and no set method.
 */
using System.Collections.Generic;

namespace TorvaTra.RALTALIX.ActiveDirectory
{
	/// <summary>
	/// ADのサイトリンクブリッジのデータを直列化する用のクラス
	/// </summary>
	[ADDirectXmlAttribute(Body = "SiteLinkBridge")]
	public class PSADReplicationSiteLinkBridge : ADDirectXml
	{
		/// <summary>
		/// 名前（相対識別名）
		/// </summary>
		[DirectXmlProperty(order: 1, SourceName = "Name")]
		public object Name { get; set; }

		/// <summary>
		/// レプリケーション発生時に使用されるトランスポート
		/// </summary>
		[DirectXmlProperty(order: 2, SourceName = "InterSiteTransportProtocol")]
		public object InterSiteTransportProtocol { get; set; }

		/// <summary>
		/// 説明
		/// </summary>
		[DirectXmlProperty(order: 3, SourceName = "Description")]
		public object Description { get; set; }

		/// <summary>
		/// 削除からの保護
		/// </summary>
		[DirectXmlProperty(order: 4, SourceName = "ProtectedFromAccidentalDeletion")]
		public object ProtectedFromAccidentalDeletion { get; set; }

		/// <summary>
		/// 含まれるサイトリンク一覧
		/// </summary>
		[DirectXmlProperty(order: 5, SourceName = "SiteLinksIncluded", WithParentElementName = true, ConvertMethod = "ToStringList")]
		public IReadOnlyList<string> SiteLinksIncluded { get; set; }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PSADReplicationSiteLinkBridge(object source) : base(source)
		{
		}

		/// <summary>
		/// PSADReplicationSiteLinkBridgeのリストを返します
		/// </summary>
		/// <param name="cmd">データ取得コマンド</param>
		/// <returns>変換したデータ</returns>
		public new static IReadOnlyList<PSADReplicationSiteLinkBridge> GetData(string cmd)
		{
			// Hides the inherited GetData and passes the command to the generic GetPSData, so
			// callers get a read-only list typed as bridges instead of the base type.
			return GetPSData<PSADReplicationSiteLinkBridge>(cmd);
		}
	}
}

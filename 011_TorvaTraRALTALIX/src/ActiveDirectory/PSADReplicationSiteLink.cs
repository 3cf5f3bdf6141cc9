/*
 * Maps one replication site link, taken from the output of a data-retrieval command, onto
 * properties ordered 1 to 8 for serialization under the Body "SiteLink" of an
 * ADDirectXmlAttribute, which defaults Prefix to "AD" and Suffix to "Data". Most values stay as
 * plain objects. SitesIncluded names the ToStringList conversion. ReplicationSchedule has no
 * setter: its attribute names SetReplicationSchedule as the set method and RawSchedule as the
 * child source, so the backing field is assigned only through that method. GetData is the static
 * entry point that builds the list from a command string.
 */
using System.Collections.Generic;

namespace TorvaTra.RALTALIX.ActiveDirectory
{
	/// <summary>
	/// AD用のサイトリンクのクラス
	/// </summary>
	[ADDirectXmlAttribute(Body = "SiteLink")]
	public class PSADReplicationSiteLink : ADDirectXml
	{
		/// <summary>
		/// スケジュール
		/// </summary>
		private IReadOnlyList<PSADScheduleDay> _replicationSchedule;

		/// <summary>
		/// 名前
		/// </summary>
		[DirectXmlProperty(order: 1, SourceName = "Name")]
		public object Name { get; set; }

		/// <summary>
		/// サイト間トランスポートプロトコル
		/// </summary>
		[DirectXmlProperty(order: 2, SourceName = "InterSiteTransportProtocol")]
		public object InterSiteTransportProtocol { get; set; }

		/// <summary>
		/// 説明
		/// </summary>
		[DirectXmlProperty(order: 3, SourceName = "Description")]
		public object Description { get; set; }

		/// <summary>
		/// コスト
		/// </summary>
		[DirectXmlProperty(order: 4, SourceName = "Cost")]
		public object Cost { get; set; }

		/// <summary>
		/// 複製間隔(分)
		/// </summary>
		[DirectXmlProperty(order: 5, SourceName = "ReplicationFrequencyInMinutes")]
		public object ReplicationFrequencyInMinutes { get; set; }

		/// <summary>
		/// 保護
		/// </summary>
		[DirectXmlProperty(order: 6, SourceName = "ProtectedFromAccidentalDeletion")]
		public object ProtectedFromAccidentalDeletion { get; set; }

		/// <summary>
		/// 含まれるサイト
		/// </summary>
		[DirectXmlProperty(order: 7, SourceName = "SitesIncluded", WithParentElementName = true, ConvertMethod = "ToStringList")]
		public IReadOnlyList<string> SitesIncluded { get; set; }

		/// <summary>
		/// レプリケーションスケジュール
		/// </summary>
		[DirectXmlProperty(order: 8, SourceName = "ReplicationSchedule", ChildSourceName = "RawSchedule", WithParentElementName = true, SetMethod = "SetReplicationSchedule")]
		public IReadOnlyList<PSADScheduleDay> ReplicationSchedule => _replicationSchedule;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PSADReplicationSiteLink(object source) : base(source)
		{
		}

		/// <summary>
		/// レプリケーションスケジュールを設定
		/// </summary>
		public void SetReplicationSchedule(object source)
		{
			// Builds the per-day schedule entries with PSADScheduleDay.GetPSADScheduleDayList,
			// passing true for all four flags. Until this method runs, the backing field is
			// unassigned, so ReplicationSchedule returns null.
			_replicationSchedule = PSADScheduleDay.GetPSADScheduleDayList(source, true, true, true, true);
		}

		/// <summary>
		/// PSADReplicationSiteLinkコレクションを返します
		/// </summary>
		/// <param name="cmd">データ取得コマンド</param>
		/// <returns>変換したデータ</returns>
		public new static IReadOnlyList<PSADReplicationSiteLink> GetData(string cmd)
		{
			// The new modifier hides the inherited GetData, so the generic GetPSData returns a
			// read-only list typed as PSADReplicationSiteLink rather than the base type.
			return GetPSData<PSADReplicationSiteLink>(cmd);
		}
	}
}

using System;
using System.Collections.Generic;
using System.Linq;
using TorvaTra.RALTALIX.CustomExtensions;

namespace TorvaTra.RALTALIX.ActiveDirectory
{
	/// <summary>
	/// ADのClass用のプロパティ
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
	public class ADDirectXmlAttribute : DirectXmlAttribute
	{
		/// <summary>
		/// PowerShellから直列化したことを明示する
		/// </summary>
		public override string Prefix { get; set; } = "AD";

		/// <summary>
		/// XML書き込み時に一旦出力してまとめて最後にDataをつける
		/// </summary>
		public override string Suffix { get; set; } = "Data";
	}

	/// <summary>
	/// PSADSchedule用のクラス
	/// </summary>
	[ADDirectXmlAttribute(Body = "Schedule")]
	public class PSADSchedule : ADDirectXml
	{
		/// <summary>
		/// Object内の値として使用できないComp値
		/// </summary>
		[DirectXmlProperty(0, IgnoreXml = true)]
		public int? First => _schedule[0];
		/// <summary>
		/// Object内の値として使用できないComp値
		/// </summary>
		[DirectXmlProperty(0, IgnoreXml = true)]
		public int? Second => _schedule[1];
		/// <summary>
		/// Object内の値として使用できないComp値
		/// </summary>
		[DirectXmlProperty(0, IgnoreXml = true)]
		public int? Third => _schedule[2];
		/// <summary>
		/// Object内の値として使用できないComp値
		/// </summary>
		[DirectXmlProperty(0, IgnoreXml = true)]
		public int? Fourth => _schedule[3];

		/// <summary>
		/// 時間
		/// </summary>
		[DirectXmlProperty(1)]
		public string Hour { get; private set; }

		/// <summary>
		/// 有効回数
		/// </summary>
		[DirectXmlProperty(2)]
		public int? Times => _schedule.Sum(o => o.GetValueOrDefault());

		/// <summary>
		/// スケジュールの値
		/// </summary>
		[DirectXmlProperty(3)]
		public string Value => $@"{Hour} [{First},{Second},{Third},{Fourth}]";

		// 15分間隔でのスケジュールを格納
		private readonly int?[] _schedule = new int?[4];

		/// <summary>
		/// 1時間毎のスケジュール設定
		/// </summary>
		/// <param name="hour">時</param>
		/// <param name="schedule">0-3 15分間隔</param>
		public PSADSchedule(int hour, bool?[] schedule) : base(null)
		{
			// Hour is set before the length check, so a schedule of the wrong length still yields
			// an object with its hour and four null slots.
			Hour = hour.ToString();
			// Exactly four entries are needed, one per quarter hour; any other length or null
			// leaves all slots null.
			if (schedule == null || _schedule.Length != schedule.Length)
			{
				return;
			}
			for (int i = 0; i < schedule.Length; i++)
			{
				// Each quarter-hour flag becomes a nullable int; a null flag stays null and counts
				// as 0 in Times.
				_schedule[i] = schedule[i].ToNullableInt();
			}
		}

		/// <summary>
		/// 表示用の文字列
		/// </summary>
		/// <returns> [時,15分間隔の値1,値2,値3,値4] </returns>
		public override string ToString()
		{
			// Example: hour 3 with slots 1,null,0,1 prints "[3,1,,0,1]"; a null slot leaves an
			// empty place between commas.
			var result = "[" + (Hour ?? string.Empty);
			foreach (var o in _schedule)
			{
				var mark = o == null ? string.Empty : o.ToString();
				result += "," + mark;
			}
			result += "]";
			return result;
		}
	}
}

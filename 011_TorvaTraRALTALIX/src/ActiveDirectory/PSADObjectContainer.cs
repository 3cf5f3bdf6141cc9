using System.Collections.Generic;

namespace TorvaTra.RALTALIX.ActiveDirectory
{
	/// <summary>
	/// ADのデータを直列化する用のクラス
	/// </summary>
	[ADDirectXmlAttribute(Body = "Container")]
	public class PSADObjectContainer : PSADObject
	{
		/// <summary>
		/// 直列化するデータ
		/// </summary>
		/// <param name="source">直列化対象のPSObject</param>
		public PSADObjectContainer(object source) : base(source)
		{
		}

		/// <summary>
		/// Sourceからパースした結果を返します
		/// </summary>
		/// <param name="cmd">データ取得コマンド</param>
		/// <returns>変換したデータ</returns>
		public new static IReadOnlyList<PSADObjectContainer> GetData(string cmd)
		{
			// The new keyword hides the base GetData so this call returns PSADObjectContainer
			// items with Container naming.
			return GetPSData<PSADObjectContainer>(cmd);
		}
	}
}

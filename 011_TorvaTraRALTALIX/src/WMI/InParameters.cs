using TorvaTra.RALTALIX.CustomExtensions;
using TorvaTra.RALTALIX.Network;
using TorvaTra.RALTALIX.ExternalCustomExtensions;

namespace TorvaTra.RALTALIX.WMI
{
    /// <summary>
    /// 入力パラメーター
    /// </summary>
    public class InParameters
    {
        #region Public Members
        /// <summary>
        /// 指定のコンピュータを対象とするには、WMI クラスの名前空間と、必要に応じて修飾子およびパス区切り文字を含めます。
        /// </summary>
        public string ComputerName { get; set; }
        #endregion
    }
}

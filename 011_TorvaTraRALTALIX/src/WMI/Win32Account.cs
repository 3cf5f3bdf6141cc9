/*
 * Copies selected properties of a Win32_Account WMI object into string properties. Each value is
 * taken with ?.ToString(), so a null WMI value stays null. LocalAccount is the only value passed
 * through CollectCommon.FormatBoolString before it is stored.
 */
using System.Management;

namespace TorvaTra.RALTALIX.WMI
{
    // Win32_Account クラス
    // https://msdn.microsoft.com/ja-jp/library/aa394030.aspx

    /// <summary>
    /// アカウント
    ///
    /// インターネット インフォメーション サービス（IIS）ー＞アプリケーションプール
    /// コントロールパネル＞管理ツール＞コンピュータの管理＞ローカルユーザーとグループ＞ユーザー
    /// </summary>
    public class Win32Account
    {
        #region Public Members

        public string SID { get; set; }

        /// <summary>
        /// SIDType holds the text of the WMI value, not an enum.
        /// </summary>
        public string SIDType { get; set; }

        /// <summary>
        /// ステータス
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// 名前
        /// </summary>
        public string Name { get; set; }

        public string Caption { get; set; }

        /// <summary>
        /// ドメイン
        /// </summary>
        public string Domain { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// InstallDate keeps the WMI value's text as it is, with no date parsing.
        /// </summary>
        public string InstallDate { get; set; }

        public string LocalAccount { get; set; }

        #endregion

        #region Method

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Win32Account() : this(null) { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mo">ManagementObject</param>
        public Win32Account(ManagementObject mo)
        {
            // The parameterless constructor chains here with null, which leaves every property
            // null.
            if (mo == null)
            {
                return;
            }

            SID = mo["SID"]?.ToString();
            SIDType = mo["SIDType"]?.ToString();
            Status = mo["Status"]?.ToString();
            Name = mo["Name"]?.ToString();
            Caption = mo["Caption"]?.ToString();
            Domain = mo["Domain"]?.ToString();
            Description = mo["Description"]?.ToString();
            InstallDate = mo["InstallDate"]?.ToString();
            LocalAccount = CollectCommon.FormatBoolString(mo["LocalAccount"]?.ToString());
        }
        #endregion
    }
}

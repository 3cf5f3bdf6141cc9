/*
 * Lists SMB shares from the SMB WMI namespace through WMIUtil.GetRootMSWindowsSMBData, running the
 * query on each read of Shares and returning a new list sorted by share Name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Management;
using TorvaTra.RALTALIX.CustomExtensions;

namespace TorvaTra.RALTALIX.WMI
{
    public static class MSFTSmbShare
    {
        #region Private Members
        // SMB 共有 (MSFT_SmbShare クラス)
        // https://msdn.microsoft.com/ja-jp/library/dn303365.aspx
        private const string SmbShareQuery = @"SELECT * FROM MSFT_SmbShare";
        #endregion

        #region Method
        /// <summary>
        /// Smbシェアを取得
        /// </summary>
        public static List<RegDataDictionary> Shares
        {
            get
            {
                return WMIUtil.GetRootMSWindowsSMBData(SmbShareQuery).OrderBy(o => o.GetValue("Name")).ToList();
            }
        }

        #endregion
    }
}

/*
 * Read-only access to NIC teaming data: teams, team members and team NICs, each read from the
 * standard CIMv2 WMI namespace with a fixed SELECT query. Each property getter runs its query on
 * every access and returns a new list sorted by Name. Repeated reads therefore repeat the WMI call
 * and can differ if the configuration changes between them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Management;
using TorvaTra.RALTALIX.CustomExtensions;

namespace TorvaTra.RALTALIX.WMI
{
    public static class MSFTNetLbfo
    {
        #region Private Members
        // ネットワーク負荷分散(NLB) および LBFO チーム クラス
        // https://docs.microsoft.com/ja-jp/windows/desktop/nlbprov/network-load-balancing-and-lbfo-teaming-classes

        // ネットワーク負荷分散 (MSFT_NetLbfo クラス)
        // https://docs.microsoft.com/ja-jp/windows/desktop/nlbprov/msft-netlbfo
        private const string TeamsQuery = @"SELECT * FROM MSFT_NetLbfoTeam";
        private const string MembersQuery = @"SELECT * FROM MSFT_NetLbfoTeamMember";
        private const string NICsQuery = @"SELECT * FROM MSFT_NetLbfoTeamNic";
        #endregion

        #region Method
        /// <summary>
        /// LBFOチームを取得
        /// </summary>
        public static List<RegDataDictionary> Teams
        {
            get
            {
                // Sorting uses the Name value with the default comparer; the entries are ordered
                // by that key alone.
                return WMIUtil.GetRootStandardCimv2Data(TeamsQuery).OrderBy(o => o.GetValue("Name")).ToList();
            }
        }

        /// <summary>
        /// LBFOチーム メンバーを取得
        /// </summary>
        public static List<RegDataDictionary> TeamMembers
        {
            get
            {
                return WMIUtil.GetRootStandardCimv2Data(MembersQuery).OrderBy(o => o.GetValue("Name")).ToList();
            }
        }

        /// <summary>
        /// LBFOチーム NICを取得
        /// </summary>
        public static List<RegDataDictionary> TeamNics
        {
            get
            {
                return WMIUtil.GetRootStandardCimv2Data(NICsQuery).OrderBy(o => o.GetValue("Name")).ToList();
            }
        }
        #endregion
    }
}

/*
 * Helpers for an integer mask of network profiles and for a reverse DNS lookup of an IP address.
 */
namespace TorvaTra.RALTALIX.Network
{
    /// <summary>共通</summary>
    public static class NetworkCommon
    {
        public static bool HasProfileDomain(int profiles)
            => NetworkCommon.HasProfile(profiles,
                NetworkConst.NetProfiles.Domain);

        public static bool HasProfilePrivate(int profiles)
            => NetworkCommon.HasProfile(profiles,
                NetworkConst.NetProfiles.Private);

        public static bool HasProfilePublic(int profiles)
            => NetworkCommon.HasProfile(profiles,
                NetworkConst.NetProfiles.Public);

        /// <summary>有無を確認</summary>
        public static bool HasProfile(int profiles,
            NetworkConst.NetProfiles target)
        {
            bool result = false;
            NetworkConst.NetProfiles ps = (NetworkConst.NetProfiles)profiles;
            // A mask of 0 matches every target, so all three HasProfile wrappers return true for
            // 0; otherwise any bit shared with target counts.
            if (profiles == 0 || (ps & target) != 0)
            {
                result = true;
            }
            return result;
        }

        /// <summary>プロファイルの文字列を取得</summary>
        public static string GetProfileString(int profiles)
        {
            // The mask is cast to NetworkConst.NetProfiles without checking, so the text comes
            // from Enum.ToString on that value.
            return ((NetworkConst.NetProfiles)profiles).ToString();
        }

        /// <summary>FQDN を取得する</summary>
        public static string GetFqdn(string ipAddress)
        {
            try
            {
                var entry = System.Net.Dns.GetHostEntry(ipAddress);
                return entry.HostName;
            }
            catch
            {
            }

            // Any exception from the lookup, such as an unresolvable or malformed address, is
            // swallowed and null is returned.
            return null;
        }
    }
}

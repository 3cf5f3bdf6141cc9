using System;
using System.Linq;
using Microsoft.Win32;

namespace TorvaTra.RALTALIX.RegistryAccess
{
    /// <summary>
    /// IPsec authentication sets in the local firewall store and in the group policy store. A set
    /// is a key named by its ID whose subkeys "0000", "0001", ... hold one suite (proposal) each,
    /// in preference order, with its method in the REG_SZ value "Method".
    /// </summary>
    public static class RegFirewall
    {
        private const string PathLocalStore = @"SYSTEM\CurrentControlSet\Services\SharedAccess\Parameters\FirewallPolicy";
        private const string PathGpoStore = @"SOFTWARE\Policies\Microsoft\WindowsFirewall";
        private const string NamePhase1AuthSets = "Phase1AuthenticationSets";
        private const string NamePhase2AuthSets = "Phase2AuthenticationSets";

        public static string GetIPsecRuleP1AuthSetDataGpo(string authSetId) => GetAuthSetData(PathGpoStore, NamePhase1AuthSets, authSetId);

        public static string GetIPsecRuleP2AuthSetDataGpo(string authSetId) => GetAuthSetData(PathGpoStore, NamePhase2AuthSets, authSetId);

        public static string[] GetIPsecRuleP1AuthSetSubKey(string authSetId) => GetAuthSetProposals(PathLocalStore, NamePhase1AuthSets, authSetId);

        public static string[] GetIPsecRuleP2AuthSetSubKey(string authSetId) => GetAuthSetProposals(PathLocalStore, NamePhase2AuthSets, authSetId);

        public static string[] GetIPsecRuleP1AuthSetSubKeyGpo(string authSetId) => GetAuthSetProposals(PathGpoStore, NamePhase1AuthSets, authSetId);

        public static string[] GetIPsecRuleP2AuthSetSubKeyGpo(string authSetId) => GetAuthSetProposals(PathGpoStore, NamePhase2AuthSets, authSetId);

        /// <summary>
        /// The value named by the set ID in the store's auth set key: for a default set, the ID of
        /// the set that replaces it. Null when absent.
        /// </summary>
        private static string GetAuthSetData(string store, string authSets, string authSetId)
        {
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default))
            using (RegistryKey key = baseKey.OpenSubKey(store + @"\" + authSets))
            {
                return key?.GetValue(authSetId)?.ToString();
            }
        }

        /// <summary>
        /// The methods of a set's suites (e.g. MachineKerb, Anonymous), from the "Method" value of
        /// each suite subkey in their index order, or null when the set is absent.
        /// </summary>
        private static string[] GetAuthSetProposals(string store, string authSets, string authSetId)
        {
            if (string.IsNullOrEmpty(authSetId)) { return null; }
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default))
            using (RegistryKey key = baseKey.OpenSubKey(store + @"\" + authSets + @"\" + authSetId))
            {
                if (key == null) { return null; }
                return key.GetSubKeyNames()
                    .Where(o => o.Length > 0 && o.All(c => c >= '0' && c <= '9'))
                    .OrderBy(o => o, StringComparer.Ordinal)
                    .Select(o =>
                    {
                        using (RegistryKey suite = key.OpenSubKey(o))
                        {
                            return suite?.GetValue("Method")?.ToString();
                        }
                    })
                    .ToArray();
            }
        }
    }
}

using System;
using System.Linq;
using Microsoft.Win32;

namespace TorvaTra.RALTALIX.RegistryAccess
{
    /// <summary>
    /// IPsec authentication sets in the local firewall store and in the group policy store. A set
    /// is a key named by its ID whose numbered values hold one proposal each
    /// ("v2.10|Method=MachineKerb|...").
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
        /// The proposals of a set in their numbered order, or null when the set is absent.
        /// </summary>
        private static string[] GetAuthSetProposals(string store, string authSets, string authSetId)
        {
            if (string.IsNullOrEmpty(authSetId)) { return null; }
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default))
            using (RegistryKey key = baseKey.OpenSubKey(store + @"\" + authSets + @"\" + authSetId))
            {
                if (key == null) { return null; }
                return key.GetValueNames()
                    .Where(o => o.Length > 0 && o.All(Uri.IsHexDigit))
                    .OrderBy(o => o, StringComparer.OrdinalIgnoreCase)
                    .Select(o => key.GetValue(o)?.ToString())
                    .ToArray();
            }
        }
    }
}

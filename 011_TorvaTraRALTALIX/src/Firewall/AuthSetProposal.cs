using TorvaTra.RALTALIX.RegistryAccess;

namespace TorvaTra.RALTALIX.Firewall
{
    /// <summary>
    /// One proposal (suite) of an IPsec auth set, read from its suite subkey such as
    /// "...\Phase1AuthenticationSets\{set ID}\0000".
    /// </summary>
    public class AuthSetProposal
    {
        /// <summary>Authentication method, e.g. MachineKerb, UserCert or Anonymous.</summary>
        public string Method { get; set; }

        /// <summary>A null subkey gives a proposal whose Method is null.</summary>
        public AuthSetProposal(string suiteSubKey)
        {
            Method = suiteSubKey == null ? null : RegFirewall.GetAuthSetSuiteMethod(suiteSubKey);
        }
    }
}

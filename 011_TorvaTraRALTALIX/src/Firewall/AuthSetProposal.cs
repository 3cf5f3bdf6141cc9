namespace TorvaTra.RALTALIX.Firewall
{
    /// <summary>
    /// One proposal (suite) of an IPsec auth set, with the method its suite subkey holds.
    /// </summary>
    public class AuthSetProposal
    {
        /// <summary>Authentication method, e.g. MachineKerb, UserCert or Anonymous.</summary>
        public string Method { get; set; }

        /// <summary>A null method gives a proposal whose Method is null.</summary>
        public AuthSetProposal(string method)
        {
            Method = method;
        }
    }
}

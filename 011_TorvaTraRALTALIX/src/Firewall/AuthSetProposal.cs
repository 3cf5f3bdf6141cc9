using System;
using System.Linq;

namespace TorvaTra.RALTALIX.Firewall
{
    /// <summary>
    /// One proposal of an IPsec auth set, read from its registry text such as
    /// "v2.10|Method=MachineKerb|".
    /// </summary>
    public class AuthSetProposal
    {
        private const string FieldMethod = "Method=";

        /// <summary>Authentication method, e.g. MachineKerb, UserCert or Anonymous.</summary>
        public string Method { get; set; }

        /// <summary>A null text gives a proposal whose Method is null.</summary>
        public AuthSetProposal(string value)
        {
            Method = value?.Split('|')
                .FirstOrDefault(o => o.StartsWith(FieldMethod, StringComparison.OrdinalIgnoreCase))
                ?.Substring(FieldMethod.Length);
        }
    }
}

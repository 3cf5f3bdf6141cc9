using System;

namespace TorvaTra.RALTALIX.Network
{
    public static class NetworkConst
    {
        /// <summary>
        /// Network profiles a firewall setting applies to, as the bit values of the firewall's
        /// profile mask.
        /// </summary>
        [Flags]
        public enum NetProfiles
        {
            Domain = 1,
            Private = 2,
            Public = 4
        }
    }
}

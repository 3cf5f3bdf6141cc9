namespace TorvaTra.RALTALIX.Firewall
{
    public static class FirewallConst
    {
        /// <summary>
        /// Where a firewall or IPsec rule comes from, as the PolicyStoreSourceType property of the
        /// NetSecurity cmdlets' output names it.
        /// </summary>
        public enum PolicyStoreSourceType
        {
            None = 0,
            Local = 1,
            GroupPolicy = 2,
            Dynamic = 3,
            Generated = 4,
            Hardcoded = 5
        }
    }
}

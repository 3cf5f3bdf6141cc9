/*
 * Holds one IIS feature's name, provider, section, install state, delegation mode and override
 * settings. GetData exports only four of these properties as text under fixed keys, and Clone
 * copies them all into a new instance.
 */
using TorvaTra.RALTALIX.CustomExtensions;

namespace TorvaTra.RALTALIX.IIS
{
    /// <summary>
    /// Feature Delegation
    /// </summary>
    public class IISFeature
    {
        /// <summary>
        /// These keys are the only ones GetData writes, so Section, OverrideMode, DelegationTarget
        /// and EnabledDelegation never reach the exported dictionary.
        /// </summary>
        private const string NameFeatureName = "name";
        private const string NameProvider = "provider";
        private const string NameDelegation = "delegation";
        private const string NameInstalled = "installed";

        public string FeatureName { get; set; }

        public string Provider { get; set; }

        public string Section { get; set; }

        public bool DelegationTarget { get; set; }

        public bool EnabledDelegation { get; set; }

        public bool Installed { get; set; }

        public string OverrideMode { get; set; }
        public FeatureDelegation Delegation { get; set; }

        public RegDataDictionary GetData()
        {
            RegDataDictionary data = new RegDataDictionary();

            data.Add(NameFeatureName, FeatureName);
            data.Add(NameProvider, Provider);
            // Installed is stored as the display string from ToDisplayString rather than as a raw
            // bool, matching how the flag dictionaries elsewhere encode true and false.
            data.Add(NameInstalled, Installed.ToDisplayString());
            data.Add(NameDelegation, Delegation.ToString());

            return data;
        }

        public IISFeature Clone()
        {
            // Each of the eight properties is assigned from this instance by plain assignment, so
            // Delegation is carried over as the same value.
            return new IISFeature()
            {
                FeatureName = FeatureName,
                Provider = Provider,
                Section = Section,
                DelegationTarget = DelegationTarget,
                EnabledDelegation = EnabledDelegation,
                Installed = Installed,
                OverrideMode = OverrideMode,
                Delegation = Delegation
            };
        }
    }
}

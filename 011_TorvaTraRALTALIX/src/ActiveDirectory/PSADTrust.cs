/*
 * Builds trust records from a command's results and adds two values that are not read from the
 * result. The trust type is looked up through System.DirectoryServices on the computer's domain or
 * forest. Transitivity is derived from DisallowTransivity and overridden for external trusts.
 * GetData does its own domain-controller check and then uses GetPSDataPassInstallCheck. It shares
 * one Domain object across every record's creation function and disposes of it once all records
 * are built.
 */
using System.Collections.Generic;
using System.DirectoryServices.ActiveDirectory;
using System.Management.Automation;
using TorvaTra.RALTALIX.CustomExtensions;
using TorvaTra.RALTALIX.Properties;

namespace TorvaTra.RALTALIX.ActiveDirectory
{
    [ADDirectXml(Body = "Trust")]
    public class PSADTrust : ADDirectXml
    {
        [DirectXmlProperty(1, SourceName = nameof(FromPSObjectExtensions.Source), Asc = 1)]
        public object Source { get; set; }

        [DirectXmlProperty(2, SourceName = nameof(FromPSObjectExtensions.Name), Asc = 2)]
        public object Name { get; set; }

        [DirectXmlProperty(3, SourceName = nameof(FromPSObjectExtensions.Direction))]
        public object Direction { get; set; }

        [DirectXmlProperty(4, SourceName = nameof(FromPSObjectExtensions.IntraForest))]
        public object IntraForest { get; set; }

        /// <summary>
        /// TrustType and Transitivity have no SourceName. GetData sets them after each record is
        /// constructed.
        /// </summary>
        [DirectXmlProperty(5)]
        public TrustType? TrustType { get; set; }

        [DirectXmlProperty(6)]
        public bool? Transitivity { get; set; }

        [DirectXmlProperty(7, SourceName = nameof(FromPSObjectExtensions.TrustType))]
        public object PSTrustType { get; set; }

        [DirectXmlProperty(8, SourceName = nameof(FromPSObjectExtensions.ForestTransitive))]
        public object? ForestTransitive { get; set; }

        [DirectXmlProperty(9, SourceName = nameof(FromPSObjectExtensions.DisallowTransivity))]
        public object? DisallowTransivity { get; set; }

        [DirectXmlProperty(10, SourceName = nameof(FromPSObjectExtensions.SelectiveAuthentication))]
        public object? SelectiveAuthentication { get; set; }

        [DirectXmlProperty(11, SourceName = "UplevelOnly")]
        public object? UplevelOnly { get; set; }

        [DirectXmlProperty(12, SourceName = "UsesAESKeys")]
        public object? UsesAESKeys { get; set; }

        [DirectXmlProperty(13, SourceName = "UsesRC4Encryption")]
        public object? UsesRC4Encryption { get; set; }

        public PSADTrust(object? source) : base(source) { }

        public static IReadOnlyList<PSADTrust> GetData(string cmd)
        {
            // The same domain-controller check that GetPSData does, done here so the Domain object
            // can be got before the results are built.
            if (!CurrentMachine.IsDomainController)
                throw new InstallModuleNotFoundException(
                    Resources.Msg_Info_NotInstalledActiveDirectoryFeature);
            // Got once and captured by the creation function, so every trust lookup uses this one
            // object.
            var domain = Domain.GetComputerDomain();
            try
            {
                return GetPSDataPassInstallCheck<PSADTrust>(cmd, (o) => {

                    PSADTrust trust = new PSADTrust(o);

                    TrustType? GetTrustType()
                    {
                        // Returns null when there is no domain or no target name.
                        if (domain == null)
                            return null;
                        var targetName = trust.Name?.ToString();
                        var forestTransitive = trust.ForestTransitive;
                        if (string.IsNullOrEmpty(targetName))
                            return null;
                        try
                        {
                            TrustRelationshipInformation? trustRelationshipInformation = null;
                            // ForestTransitive is converted with false as the default.
                            // Forest-transitive trusts are looked up on the forest, and all others
                            // on the domain.
                            if (forestTransitive.ToBool(false).Value)
                            {
                                trustRelationshipInformation = domain.Forest?.GetTrustRelationship(targetName);
                            }
                            else
                            {
                                trustRelationshipInformation = domain.GetTrustRelationship(targetName);
                            }

                            return trustRelationshipInformation?.TrustType;
                        }
                        catch
                        {
                            // Any lookup failure leaves TrustType null; the record is still
                            // returned.
                            return null;
                        }
                    }
                    
                    TrustType? tt = GetTrustType();
                    trust.TrustType = tt;

                    bool disallowTransivity;
                    bool? transitivity = null;
                    // The value is parsed from its string form. For example, "True" gives
                    // transitivity false. A value that cannot be parsed leaves transitivity null.
                    if (bool.TryParse(trust.DisallowTransivity.ToString(), out disallowTransivity))
                    {
                        transitivity = !disallowTransivity;
                    }

                    // External trusts are always marked non-transitive. A DisallowTransivity of
                    // "False" would give true, but it is overridden to false here.
                    if (tt != null && tt == System.DirectoryServices.ActiveDirectory.TrustType.External)
                    {
                        transitivity = false;
                    }
                    trust.Transitivity = transitivity;

                    return trust;
                });
            }
            finally
            {
                // Runs after the whole list has been returned or building it has failed.
                if (domain != null)
                    domain.Dispose();
            }
        }

    }
}

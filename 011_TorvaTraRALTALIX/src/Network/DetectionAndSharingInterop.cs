using System;
using System.Runtime.InteropServices;

namespace TorvaTra.RALTALIX.Network
{
    /// <summary>
    /// Firewall profile types (NET_FW_PROFILE_TYPE2).
    /// </summary>
    public enum NetFWProfile2
    {
        Domain = 0x1,
        Private = 0x2,
        Public = 0x4
    }

    /// <summary>
    /// Setting asked of the detection and sharing component: network discovery or file and
    /// printer sharing.
    /// </summary>
    public enum DtshType
    {
        NetworkDiscovery,
        FileAndPrinterSharing
    }

    /// <summary>
    /// State of a detection and sharing setting for one profile.
    /// </summary>
    public enum DtshState
    {
        On,
        Off,
        Custom
    }

    /// <summary>
    /// Action the component offers for a setting.
    /// </summary>
    public enum DtshAction
    {
        Toggle
    }

    /// <summary>
    /// The detection and sharing COM component behind the network and sharing settings. Bound
    /// late through IDispatch, by member name, because the component publishes no interface
    /// identifier of its own.
    /// </summary>
    [ComImport]
    [Guid("00020400-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDetectionAndSharing
    {
        /// <summary>
        /// State and offered action of the setting for the profile; a negative result is a failure.
        /// </summary>
        [PreserveSig]
        int GetStatusForProfile(NetFWProfile2 profile, DtshType type, out DtshState state, ref DtshAction action);
    }
}

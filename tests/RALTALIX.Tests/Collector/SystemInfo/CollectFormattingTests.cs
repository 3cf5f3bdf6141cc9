using System;
using TorvaTra.RALTALIX.DateAndTime;
using TorvaTra.RALTALIX.Firewall;
using TorvaTra.RALTALIX.IIS;
using TorvaTra.RALTALIX.RegistryAccess;
using TorvaTra.RALTALIX.SystemInfo;
using TorvaTra.RALTALIX.WMI;
using Xunit;

namespace TorvaTra.RALTALIX.Tests.Collector.SystemInfo
{
    /// <summary>
    /// How registry text becomes the collected value, and the registry and WMI jobs ending in the
    /// platform's error where the host lacks them.
    /// </summary>
    public class CollectFormattingTests
    {
        [Theory]
        [InlineData("1", "True")]
        [InlineData("0", "False")]
        [InlineData("FALSE", "False")]
        [InlineData("2", "2")]
        [InlineData(null, null)]
        public void FormatBoolString_MapsRegistryFlags(string value, string expected)
            => Assert.Equal(expected, CollectCommon.FormatBoolString(value));

        [Theory]
        [InlineData("8", "8:00")]
        [InlineData("25", "1:00")]
        [InlineData("n/a", "n/a")]
        [InlineData(null, null)]
        public void WindowsUpdateActiveHours_ShowHourAsTime(string value, string expected)
            => Assert.Equal(expected, WindowsUpdate.ConvertTimeFormatFromHourFunc(value));

        public static TheoryData<string, Action> WindowsOnlyJobs => new TheoryData<string, Action>
        {
            { "C10 IIS", () => IISManager.Create(null) },
            { "C11 DHCP", () => RegDhcpServer.GetDhcpServerParameters() },
            { "C12 DNS", () => DnsServer.GetServer() },
            { "C13 NIC teams", () => _ = MSFTNetLbfo.Teams },
            { "C14 OS", () => new Win32OperatingSystem() },
            { "C17 services", () => ServiceData.GetServiceData("W32Time") },
            { "C18 programs", () => _ = InstalledPrograms.Details },
            { "C19 crash control", () => new CrashControl() },
            { "C19 update", () => WindowsUpdate.GetData() },
            { "C20 time zone", () => new TimeZoneInformation() },
            { "C20 W32Time", () => new W32Time() },
            { "C21 auth set", () => new AuthSetPhase1("{E5A5D32A-4BCE-4e4d-B07F-4AB1BA7E5FE3}", "Local") },
        };

        [Theory]
        [MemberData(nameof(WindowsOnlyJobs))]
        public void WindowsOnlyJob_EndsInPlatformNotSupported(string job, Action collect)
        {
            Assert.NotNull(job);
            if (OperatingSystem.IsWindows())
            {
                return;
            }
            Assert.ThrowsAny<PlatformNotSupportedException>(collect);
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using TorvaTra.RALTALIX.CustomExtensions;
using TorvaTra.RALTALIX.Network;
using Xunit;

namespace TorvaTra.RALTALIX.Tests.Collector.Tools
{
    [Collection(StandInCollection.Name)]
    public class IpConfigTests
    {
        /// <summary>
        /// The Ethernet block has a DNS server continuation line and values with trailing spaces,
        /// and the tunnel block is a second adapter that reports only media state.
        /// </summary>
        private const string English =
            "\r\nWindows IP Configuration\r\n\r\n" +
            "   Host Name . . . . . . . . . . . . : WS01\r\n" +
            "   Primary Dns Suffix  . . . . . . . : example.local\r\n" +
            "   Node Type . . . . . . . . . . . . : Hybrid\r\n" +
            "   IP Routing Enabled. . . . . . . . : No\r\n" +
            "   DNS Suffix Search List. . . . . . : example.local\r\n\r\n" +
            "Ethernet adapter Ethernet0:\r\n\r\n" +
            "   Connection-specific DNS Suffix  . : \r\n" +
            "   Description . . . . . . . . . . . : Intel(R) 82574L Gigabit Network Connection\r\n" +
            "   Physical Address. . . . . . . . . : 00-0C-29-AA-BB-CC\r\n" +
            "   DHCP Enabled. . . . . . . . . . . : No\r\n" +
            "   Link-local IPv6 Address . . . . . : fe80::1c2b:3d4e:5f60:7182%12(Preferred) \r\n" +
            "   IPv4 Address. . . . . . . . . . . : 192.0.2.10(Preferred) \r\n" +
            "   Subnet Mask . . . . . . . . . . . : 255.255.255.0\r\n" +
            "   Default Gateway . . . . . . . . . : 192.0.2.1\r\n" +
            "   DNS Servers . . . . . . . . . . . : 192.0.2.53\r\n" +
            "                                       192.0.2.54\r\n" +
            "   NetBIOS over Tcpip. . . . . . . . : Enabled\r\n\r\n" +
            "Tunnel adapter isatap.example.local:\r\n\r\n" +
            "   Media State . . . . . . . . . . . : Media disconnected\r\n" +
            "   Description . . . . . . . . . . . : Microsoft ISATAP Adapter\r\n";

        /// <summary>
        /// Localized labels put the colon straight after the dots, and the address line is followed
        /// by a lease line.
        /// </summary>
        private const string Japanese =
            "\r\nWindows IP 構成\r\n\r\n" +
            "   ホスト名. . . . . . . . . . . . . . . .: WS02\r\n" +
            "   ノード タイプ . . . . . . . . . . . . .: ハイブリッド\r\n\r\n" +
            "イーサネット アダプター イーサネット:\r\n\r\n" +
            "   説明. . . . . . . . . . . . . . . . .: Intel(R) Ethernet Connection\r\n" +
            "   DHCP 有効 . . . . . . . . . . . . . .: はい\r\n" +
            "   IPv4 アドレス . . . . . . . . . . . .: 192.0.2.20(優先)\r\n" +
            "   サブネット マスク . . . . . . . . . .: 255.255.255.0\r\n" +
            "   リース取得. . . . . . . . . . . . . .: 2024年5月1日 9:00:00\r\n" +
            "   デフォルト ゲートウェイ . . . . . . .: 192.0.2.1\r\n" +
            "   NetBIOS over TCP/IP . . . . . . . . .: 有効\r\n";

        /// <summary>
        /// Casts the adapter's entry to a list, asserts it holds exactly one record and returns
        /// that record.
        /// </summary>
        private static RegDataDictionary Address(RegDataDictionary adapter, string key)
            => Assert.Single((List<RegDataDictionary>)adapter[key]);

        /// <summary>
        /// ipconfig /all through the stand-in: the first block is the machine, every later
        /// block an adapter whose mask and lease lines go to the address they follow.
        /// </summary>
        [Fact]
        public void SplitsMachineAndAdaptersInEnglishAndJapanese()
        {
            StandIns.Save("RALTALIX_STUB_IPCONFIG", English);
            var en = new IpConfig();
            Assert.Equal("WS01", en.IpConfiguration["HostName"]);
            Assert.Equal("example.local", en.IpConfiguration["PrimaryDnsSuffix"]);
            // The tunnel block counts as an adapter even though it holds only two lines.
            Assert.Equal(2, en.NetworkAdapters.Count);
            var ethernet = en.NetworkAdapters[0];
            // The adapter's header line, without its trailing colon, becomes its name.
            Assert.Equal("Ethernet adapter Ethernet0", ethernet["AdapterName"]);
            Assert.Equal("00-0C-29-AA-BB-CC", ethernet["PhysicalAddress"]);
            // The trailing space after the value is trimmed.
            Assert.Equal("fe80::1c2b:3d4e:5f60:7182%12(Preferred)", ethernet["LinkLocalIPv6Address"]);
            // The continuation line is appended to the DNS servers value, joined by CRLF.
            Assert.Equal("192.0.2.53\r\n192.0.2.54", ethernet["DNSServers"]);
            Assert.Equal("Enabled", ethernet["NetBIOSOverTcpip"]);
            // The subnet mask line follows the IPv4 address, so it is stored in that address's
            // record.
            var v4 = Address(ethernet, "IPv4Address");
            Assert.Equal("192.0.2.10(Preferred)", v4["IPv4AddressValue"]);
            Assert.Equal("255.255.255.0", v4["SubnetMask"]);
            // Only a link-local line is present, so the IPv6 list stays empty.
            Assert.Empty((List<RegDataDictionary>)ethernet["IPv6Address"]);
            Assert.Equal("Media disconnected", en.NetworkAdapters[1]["MediaState"]);

            StandIns.Save("RALTALIX_STUB_IPCONFIG", Japanese);
            var ja = new IpConfig();
            Assert.Equal("WS02", ja.IpConfiguration["HostName"]);
            // Japanese labels map to the same keys, and values stay untranslated.
            Assert.Equal("ハイブリッド", ja.IpConfiguration["NodeType"]);
            // The Japanese output has a single adapter block.
            var adapter = Assert.Single(ja.NetworkAdapters);
            Assert.Equal("イーサネット アダプター イーサネット", adapter["AdapterName"]);
            Assert.Equal("はい", adapter["DHCPEnabled"]);
            Assert.Equal("192.0.2.1", adapter["DefaultGateway"]);
            Assert.Equal("有効", adapter["NetBIOSOverTcpip"]);
            var jv4 = Address(adapter, "IPv4Address");
            Assert.Equal("192.0.2.20(優先)", jv4["IPv4AddressValue"]);
            Assert.Equal("255.255.255.0", jv4["SubnetMask"]);
            // The lease line after the address is attached to the address record, not to the
            // adapter.
            Assert.Equal("2024年5月1日 9:00:00", jv4["LeaseObtained"]);
        }
    }
}

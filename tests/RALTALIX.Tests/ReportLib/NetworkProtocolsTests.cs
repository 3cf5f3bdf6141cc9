/*
 * Checks NetworkProtocols lookups of protocol numbers, service ports, and ICMP types and codes,
 * where -1 means すべて.
 */
using TorvaTra.RALTALIXReportLib.References;
using Xunit;

namespace TorvaTra.RALTALIX.Tests.ReportLib
{
    public class NetworkProtocolsTests
    {
        private readonly NetworkProtocols _protocols = new NetworkProtocols();

        /// <summary>
        /// Input is trimmed but not parsed, so "06" misses 6 and comes back as given, while empty
        /// input gives null.
        /// </summary>
        [Theory]
        [InlineData(" 17 ", "UDP (17)")]
        [InlineData("-1", "すべて")]
        [InlineData("06", "06")]
        [InlineData("", null)]
        public void ProtocolNamesComeFromTheEmbeddedTable(string number, string expected)
            => Assert.Equal(expected, _protocols.GetDisplayProtocol(number));

        [Fact]
        public void PortAndIcmpNamesComeFromTheEmbeddedTables()
        {
            Assert.Equal("https", _protocols.GetProtocolType("tcp", " 443 "));
            Assert.Null(_protocols.GetProtocolType("UDP", "443"));

            Assert.Equal("Echo", _protocols.GetDisplayIcmpType(8));
            Assert.Equal("すべて", _protocols.GetDisplayIcmpType(-1));
            Assert.Null(_protocols.GetDisplayIcmpType(200));

            // Codes are looked up under their type, so even -1 gives null for the unknown type
            // 200.
            Assert.Equal("Port Unreachable", _protocols.GetDisplayIcmpCode(3, 3));
            Assert.Equal("すべて", _protocols.GetDisplayIcmpCode(3, -1));
            Assert.Null(_protocols.GetDisplayIcmpCode(3, 99));
            Assert.Null(_protocols.GetDisplayIcmpCode(200, -1));
        }
    }
}

/*
 * Builds a DnsServerResourceRecordCollection from records keyed by
 * DnsServer.PropertyNameRecordType and checks the getters for each type. Matching ignores case,
 * the SOA getter returns only the first SOA record, and an empty collection gives an empty SOA
 * record rather than null.
 */
using System.Collections.Generic;
using System.Linq;
using TorvaTra.RALTALIX.CustomExtensions;
using TorvaTra.RALTALIX.WMI;
using Xunit;

namespace TorvaTra.RALTALIX.Tests.Collector.WMI
{
    /// <summary>
    /// The record selection the DNS zone output rests on, over records as the WMI reader stores
    /// them.
    /// </summary>
    public class DnsServerResourceRecordCollectionTests
    {
        private static RegDataDictionary Record(string type, string host)
            => new RegDataDictionary { { DnsServer.PropertyNameRecordType, type }, { "HostName", host } };

        [Fact]
        public void RecordsAreSelectedByTypeIgnoringCase_SoaIsTheFirstOrEmpty()
        {
            // The lowercase "ns" and "soa" entries test case-insensitive matching, and "second" is
            // a later SOA that GetSOARecord must skip; the expected order ns1, ns2 shows input
            // order is kept.
            var records = new DnsServerResourceRecordCollection(new List<RegDataDictionary>
            {
                Record("NS", "ns1"), Record("SOA", "@"), Record("ns", "ns2"), Record("soa", "second"), Record("CNAME", "www")
            });

            Assert.Equal("@", records.GetSOARecord().GetValue("HostName"));
            Assert.Equal(new[] { "ns1", "ns2" }, records.GetNSRecord().Select(o => o.GetValue("HostName")));
            Assert.Single(records.GetCNAMERecord());
            Assert.Empty(records.GetSRVRecord());
            Assert.Empty(new DnsServerResourceRecordCollection().GetSOARecord());
        }
    }
}

/*
 * Holds the resource record dictionaries produced by DnsServer.GetZoneResourceRecord and selects
 * records by type through the base collection's Filter on the RecordType key. The type-specific
 * getters pass fixed strings that match the TargetResourceRecordType names.
 */
using System.Collections.Generic;
using System.Linq;
using TorvaTra.RALTALIX.CustomExtensions;

namespace TorvaTra.RALTALIX.WMI
{
    /// <summary>
    /// ResourceRecordの入れ物
    /// </summary>
    public class DnsServerResourceRecordCollection : RegDataDictionaryCollection<RegDataDictionary>
    {
        #region Constructor
        public DnsServerResourceRecordCollection() : base() { }
        public DnsServerResourceRecordCollection(List<RegDataDictionary> list) : base(list) { }
        #endregion

        #region Method
        /// <summary>
        /// SOA情報を取得
        /// </summary>
        /// <returns>RegDataDictionary</returns>
        public RegDataDictionary GetSOARecord()
        {
            // Only the first SOA match is returned; a null or empty filter result gives an empty
            // dictionary instead of null.
            List<RegDataDictionary> results = GetRecordByRRType("SOA");
            if (results == null || results.Count == 0)
            {
                return new RegDataDictionary();
            }
            return results.First();
        }

        /// <summary>
        /// NS情報を取得
        /// </summary>
        /// <returns>RegDataDictionary Collection</returns>
        public List<RegDataDictionary> GetNSRecord()
        {
            // Returns the filtered list exactly as Filter gives it, with no substitution for null
            // or empty, unlike GetSOARecord.
            return GetRecordByRRType("NS");
        }

        /// <summary>
        /// SRV情報を取得
        /// </summary>
        /// <returns>RegDataDictionary Collection</returns>
        public List<RegDataDictionary> GetSRVRecord()
        {
            return GetRecordByRRType("SRV");
        }

        /// <summary>
        /// CNAME情報を取得
        /// </summary>
        /// <returns>RegDataDictionary Collection</returns>
        public List<RegDataDictionary> GetCNAMERecord()
        {
            return GetRecordByRRType("CNAME");
        }

        /// <summary>
        /// リソースレコードを取得
        /// </summary>
        /// <param name="type">リソースレコードタイプ</param>
        /// <returns>RegDataDictionary Collection</returns>
        public List<RegDataDictionary> GetRecordByRRType(string type)
        {
            // Delegates to Filter with the RecordType key, so type is compared against the
            // RecordType value of each record, as with SOA, NS, SRV and CNAME above.
            return Filter(DnsServer.PropertyNameRecordType, type);
        }
        #endregion
    }
}

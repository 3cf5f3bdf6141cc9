/*
 * Extends RegDataDictionary with an order, a record type and an entry type. It writes these as XML
 * child values, keeps them across copies and binary serialization, and provides a sort comparison
 * by order.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using TorvaTra.RALTALIX.CustomExtensions;

namespace TorvaTra.RALTALIX.IIS
{
    [Serializable]
    public class IISRecordDictionary : RegDataDictionary
    {
        /// <summary>
        /// Zero-based; AddXmlDisplayOrderElement writes it plus one, while AddXmlOrderElement
        /// writes it unchanged.
        /// </summary>
        public int Order { get; set; }
        public RecordType RecordType { get; set; }
        public EntryType EntryType { get; set; }

        public void AddXmlOrderElement()
        {
            AddXmlChildValue("Order", Order.ToString());
        }

        public void AddXmlDisplayOrderElement()
        {
            // Order 0 is written as "1". Because of checked, Order equal to int.MaxValue throws
            // OverflowException instead of wrapping.
            AddXmlChildValue("Order", checked(Order + 1).ToString());
        }

        public void AddXmlRecordTypeElement()
        {
            AddXmlChildValue("RecordType", RecordType.ToString());
        }

        public void AddXmlEntryTypeElement()
        {
            AddXmlChildValue("EntryType", EntryType.ToString());
        }

        public IISRecordDictionary() : base()
        {
            // New records start as Local.
            EntryType = EntryType.Local;
        }

        public IISRecordDictionary(IISRecordDictionary data) : base(data)
        {
            // With null data the three properties keep their type defaults; EntryType is not set
            // to Local on this path.
            if (data == null) { return; }

            Order = data.Order;
            RecordType = data.RecordType;
            EntryType = data.EntryType;
        }

        public override RegDataDictionary Clone()
        {
            return new IISRecordDictionary(this);
        }

        /// <summary>
        /// Copy that differs from this record only in the entry type.
        /// </summary>
        public IISRecordDictionary Clone(EntryType entryType)
        {
            var cloned = new IISRecordDictionary(this);
            cloned.EntryType = entryType;
            return cloned;
        }

        #region ---- serializable ----

        protected IISRecordDictionary(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext)
        {
            // Scans every entry, so a missing key leaves its property at the type default. The
            // names carry the prefix used in GetObjectData, which keeps them apart from the base
            // class entries.
            foreach (SerializationEntry entry in serializationInfo)
            {
                if (entry.Name == "IISRecordDictionary.Order") { Order = serializationInfo.GetInt32(entry.Name); }
                else if (entry.Name == "IISRecordDictionary.RecordType") { RecordType = (RecordType)serializationInfo.GetValue(entry.Name, typeof(RecordType)); }
                else if (entry.Name == "IISRecordDictionary.EntryType") { EntryType = (EntryType)serializationInfo.GetValue(entry.Name, typeof(EntryType)); }
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("IISRecordDictionary.Order", Order);
            info.AddValue("IISRecordDictionary.RecordType", RecordType, typeof(RecordType));
            info.AddValue("IISRecordDictionary.EntryType", EntryType, typeof(EntryType));
        }
        #endregion

        #region ---- Sort Comparison ----

        public static readonly Comparison<IISRecordDictionary> ComparisonByOrder = delegate (IISRecordDictionary src, IISRecordDictionary cmp)
        {
            // Null sorts before any record and two nulls are equal; otherwise records sort by
            // ascending Order. For example, Orders 2 and 5 give -1.
            return src == null ? cmp == null ? 0 : -1 : cmp == null ? 1 : src.Order < cmp.Order ? -1 : src.Order > cmp.Order ? 1 : 0;
        };

        #endregion
    }
}

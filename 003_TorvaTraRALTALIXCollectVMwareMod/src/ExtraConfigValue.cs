/*
 * Splits an option's string value into lines and keeps them with the option's key. Each line is
 * wrapped as a ColumnValue numbered from zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TorvaTra.RALTALIX.CollectVMwareModel
{
    public class ExtraConfigValue
    {
        public string Key { get; set; }
        public List<ColumnValue> Lines { get; set; }

        public ExtraConfigValue() { }

        public ExtraConfigValue(OptionValue value)
        {
            if (value == null)
                return;

            this.Key = value.key;

            var str = value.StringValue;

            // A null or empty string still keeps Key, but Lines stays null.
            if (string.IsNullOrEmpty(str))
                return;

            int idx = 0;

            // Trimming a trailing '\r' after splitting on '\n' handles CRLF text. For example,
            // "a\r\nb" gives "a" at index 0 and "b" at index 1.
            var list = str.Split('\n')?.Select(o => o?.TrimEnd('\r'))?.Select(o =>
            {
                return new ColumnValue(o, idx++);

            })?.ToList();

            this.Lines = list == null || !list.Any() ? null : list;
        }
    }
}

/*
 * Holds one raw value and its position, and shows it as text or as a nullable long. Both views go
 * through TryGetValue, which also reports success when the value is null.
 */
using System;

namespace TorvaTra.RALTALIX.CollectVMwareModel
{
    public class ColumnValue
    {
        private object _value;
        public int Index { get; set; }

        public string StringValue
        {
            get
            {
                // A null value returns null here, because TryGetValue succeeds with the default.
                // Any value that is not a string falls back to ToString.
                if (this.TryGetValue<string>(out var val))
                    return val;

                return _value.ToString();
            }
        }

        public long? LongValue
        {
            get
            {
                // The null check is needed because TryGetValue succeeds on null and would give 0.
                // A boxed int is not a long, so it also gives null.
                if (this._value != null && this.TryGetValue<long>(out var val))
                    return val;

                return null;
            }
        }

        public ColumnValue() { }

        public ColumnValue(object value)
        {
            this._value = value;
        }

        public ColumnValue(object value, int index)
        {
            this._value = value;
            this.Index = index;
        }

        private bool TryGetValue<T>(out T value)
        {
            value = default(T);

            if (this._value == null)
                return true;

            if (this._value is T)
            {
                value = (T)_value;
                return true;
            }

            return false;
        }
    }
}

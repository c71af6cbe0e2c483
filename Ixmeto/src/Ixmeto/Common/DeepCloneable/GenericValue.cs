using System;

namespace Ixmeto.Common.DeepCloneable
{
    public class GenericValue<TV> : GenericValueChanged<TV>, IGenericValue<TV> where TV : IComparable<TV>
    {
        private TV _value;

        public GenericValue(TV value)
        {
            _value = value;
        }

        /// <summary>
        /// For reference types the default is null; the first set then assigns any non-null value.
        /// </summary>
        protected GenericValue() : this(default(TV))
        {
        }

        public TV Value
        {
            get => _value;
            set
            {
                // Any exception from CompareTo leaves the value
                // unchanged and raises no event.
                try
                {
                    if (_value == null ? value != null : _value.CompareTo(value) != 0)
                    {
                        var oldvalue = _value;
                        _value = value;

                        NotifyValueChanged(oldvalue, value);
                    }
                }
                // ingore not comparable values
                catch
                {
                }
            }
        }
    }
}

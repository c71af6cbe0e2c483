/*
 * Holds a boolean result that derived types update through SetValue. A change notification with
 * the old and new values is raised only when the result actually flips, so the initial false
 * raises nothing.
 */
namespace Ixmeto.Common.DeepCloneable
{
    public abstract class BoolCachedValue : GenericValueChanged<bool>
    {
        private bool _cachedValue;

        public bool Value
        {
            get => _cachedValue;
            set
            {
                if (_cachedValue != value)
                {
                    var oldValue = _cachedValue;
                    _cachedValue = value;
                    NotifyValueChanged(oldValue, value);
                }
            }
        }

        protected void SetValue(bool value)
        {
            Value = value;
        }
    }
}

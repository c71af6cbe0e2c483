using System;

namespace Ixmeto.Common.DeepCloneable
{
    /// <summary>
    /// Base of the value holders: raises ValueChanged with the old and new value; disposing drops
    /// all handlers.
    /// </summary>
    public abstract class GenericValueChanged<T> : IDisposable
    {
        public event EventHandler ValueChanged;

        protected void NotifyValueChanged(T oldValue, T newValue)
        {
            ValueChanged?.Invoke(this, new ValueChangedEventArgs(oldValue, newValue));
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ValueChanged = null;
            }
        }
    }
}

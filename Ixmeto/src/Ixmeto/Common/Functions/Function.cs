using System;

namespace Ixmeto.Common.Functions
{
    /// <summary>
    /// Base of the functions whose parameters can change; raises ParameterChanged for them.
    /// </summary>
    public abstract class Function
    {
        public event EventHandler ParameterChanged;

        protected void NotifyParameterChanged()
        {
            ParameterChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}

/*
 * Carries a target and a source name with an event; both are settable and visible only inside this
 * assembly.
 */
using System;

namespace Ixmeto.Common.DeviceControl.ValueItems
{
    internal class ValueItemChangedEventArgs : EventArgs
    {
        internal string Target { get; set; }
        internal string Source { get; set; }

        internal ValueItemChangedEventArgs(string target, string source)
        {
            this.Target = target;
            this.Source = source;
        }
    }
}

/*
 * Event data carrying the previous and the new value of a change, of which only the new value is
 * readable outside this class.
 */
using System;

namespace Ixmeto.Common.DeepCloneable
{
    public class ValueChangedEventArgs : EventArgs
    {
		public ValueChangedEventArgs(object oldvalue, object newvalue)
		{
			OldValue = oldvalue;
			NewValue = newvalue;
		}

		private object OldValue { get; set; }

		public object NewValue { get; private set; }
    }
}

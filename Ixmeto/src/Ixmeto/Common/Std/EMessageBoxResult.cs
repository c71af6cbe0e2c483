/*
 * Lists message box results; None is 0 and the default.
 */
using System;

namespace Ixmeto.Common.Std
{
    [Serializable()]
    public enum EMessageBoxResult
    {
        None = 0,
        Ok = 1,
        Cancel = 2,
        Yes = 6,
        No = 7,
    }
}

/*
 * Lists button sets for a message box; 2 has no name here.
 */
using System;

namespace Ixmeto.Common.Std
{
    [Serializable()]
    public enum EMessageBoxButton
    {
        Ok = 0,
        OkCancel = 1,
        YesNoCancel = 3,
        YesNo = 4,
    }
}

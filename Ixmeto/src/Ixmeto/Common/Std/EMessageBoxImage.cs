/*
 * Lists message box icons; several names share one number, so converting 16 back to a name yields
 * only one of Error, Hand or Stop.
 */
using System;

namespace Ixmeto.Common.Std
{
    [Serializable()]
    public enum EMessageBoxImage
    {
        None = 0,
        Error = 16,
        Hand = 16,
        Stop = 16,
        Question = 32,
        Exclamation = 48,
        Warning = 48,
        Asterisk = 64,
        Information = 64,
    }
}

/*
 * Ramp kinds as combinable bit flags: None is 0, and All is 1 | 2 | 4 | 8 = 15.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    using global::System;

    [Serializable]
    [Flags]
    public enum FunctionGeneratorRamp
    {
        None = 0,
        Amplitude = 1,
        Offset = 2,
        AapInputScale = 4,
        OutputTransition = 8,
        All = Amplitude | Offset | AapInputScale | OutputTransition
    }
}

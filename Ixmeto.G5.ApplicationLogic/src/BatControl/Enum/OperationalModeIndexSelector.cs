/*
 * Two numberings for the same six digital outputs. DigitalOutputIndexSelector is zero-based and
 * DigitalOutputNr is one-based, so an output number minus one gives its index: Output3 (3) matches
 * IdxOutput3 (2).
 */
namespace Ixmeto.G5.ApplicationLogic.BatControl.Enum
{
    public enum DigitalOutputIndexSelector : int
    {
        IdxOutput1 = 0,
        IdxOutput2 = 1,
        IdxOutput3,
        IdxOutput4,
        IdxOutput5,
        IdxOutput6
    }

    public enum DigitalOutputNr : int
    {
        Output1 = 1,
        Output2 = 2,
        Output3 = 3,
        Output4 = 4,
        Output5 = 5,
        Output6 = 6
    }
}

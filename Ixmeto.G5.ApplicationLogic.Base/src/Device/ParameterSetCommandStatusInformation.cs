/*
 * Immutable result of a parameter set command: one ParameterSetCommandResult plus up to three
 * optional 32-bit detail values, which ToString renders on one line.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Device;

public class ParameterSetCommandStatusInformation : IParameterSetCommandStatusInformation
{
    /// <summary>
    /// Shortcut for a result without details; all three details stay null and print as n.a.
    /// </summary>
    public ParameterSetCommandStatusInformation(ParameterSetCommandResult result)
      : this(result, null, null, null)
    {
    }

    public ParameterSetCommandStatusInformation(ParameterSetCommandResult result, uint? detail1, uint? detail2, uint? detail3)
    {
        this.Result = result;
        this.Detail1 = detail1;
        this.Detail2 = detail2;
        this.Detail3 = detail3;
    }

    public ParameterSetCommandResult Result { get; }

    public uint? Detail1 { get; }

    public uint? Detail2 { get; }

    public uint? Detail3 { get; }

    public override string ToString()
    {
        // X8 pads to eight uppercase hex digits, so 255 becomes 0x000000FF and a missing detail
        // prints n.a, giving text such as Result (0x000000FF | n.a | n.a).
        var detail1 = Detail1.HasValue ? $"0x{Detail1.Value:X8}" : "n.a";
        var detail2 = Detail2.HasValue ? $"0x{Detail2.Value:X8}" : "n.a";
        var detail3 = Detail3.HasValue ? $"0x{Detail3.Value:X8}" : "n.a";

        return $"{Result} ({detail1} | {detail2} | {detail3})";
    }
}

/*
 * Adds equal and different counts to the read/write statistics: read-only for items, settable for
 * parameters and variables.
 */
namespace Ixmeto.Common.DeviceControl.Models.Gridfile
{
    public interface IGridfileVerificationStatistics : IGridfileReadWriteStatistics
    {
        uint DifferentItems { get; }
        uint EqualItems { get; }
        uint DifferentParameters { get; set; }
        uint EqualParameters { get; set; }
        uint DifferentVariables { get; set; }
        uint EqualVariables { get; set; }
    }
}

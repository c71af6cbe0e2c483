/*
 * Counters for a gridfile read or write pass. The parameter and variable groups are settable by
 * callers, and read-only Item counters cover the same six kinds.
 */
namespace Ixmeto.Common.DeviceControl.Models.Gridfile
{
    public interface IGridfileReadWriteStatistics
    {
        /// <summary>
        /// Item counters have no setter, so callers cannot assign them.
        /// </summary>
        uint ErrorItems { get;}
        uint ProcessedItems { get;}
        uint SkippedItems { get;}
        uint NotSupportedItems { get;}
        uint SuccessfulItems { get;}
        uint TotalItems { get;}

        uint ErrorParameters { get; set;}
        uint ProcessedParameters { get; set;}
        uint SkippedParameters { get; set;}
        uint NotSupportedParameters { get; set;}
        uint SuccessfulParameters { get; set;}
        uint TotalParameters { get; set;}

        uint ErrorVariables { get; set;}
        uint ProcessedVariables { get; set;}
        uint SkippedVariables { get; set;}
        uint NotSupportedVariables { get; set;}
        uint SuccessfulVariables { get; set;}
        uint TotalVariables { get; set;}
    }
}

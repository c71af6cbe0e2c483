/*
 * Extends the read-write counts with how many parameters and variables verification found equal or
 * different, plus summed item totals for both. Three constructors build either an empty instance
 * or a copy of the counters from an existing statistics object. This lets a verification result
 * start from the counts of an earlier read or write.
 */
namespace Ixmeto.Common.DeviceControl.Models.Gridfile
{
    public class GridfileVerificationStatistics : GridfileReadWriteStatistics, IGridfileVerificationStatistics
    {
        public GridfileVerificationStatistics() : base()
        {
            this.DifferentParameters = 0;
            this.EqualParameters = 0;
            this.DifferentVariables = 0;
            this.EqualVariables = 0;
        }
        /// <summary>
        /// Chains to the parameterless constructor first, then copies the twelve read-write
        /// counters by value; the equal and different counts stay zero. A null argument fails on
        /// the first member access.
        /// </summary>
        public GridfileVerificationStatistics(IGridfileReadWriteStatistics readWriteStatistics) : this()
        {
            this.ErrorParameters = readWriteStatistics.ErrorParameters;
            this.ProcessedParameters = readWriteStatistics.ProcessedParameters;
            this.SkippedParameters = readWriteStatistics.SkippedParameters;
            this.NotSupportedParameters = readWriteStatistics.NotSupportedParameters;
            this.SuccessfulParameters = readWriteStatistics.SuccessfulParameters;
            this.TotalParameters = readWriteStatistics.TotalParameters;
            this.ErrorVariables = readWriteStatistics.ErrorVariables;
            this.ProcessedVariables = readWriteStatistics.ProcessedVariables;
            this.SkippedVariables = readWriteStatistics.SkippedVariables;
            this.NotSupportedVariables = readWriteStatistics.NotSupportedVariables;
            this.SuccessfulVariables = readWriteStatistics.SuccessfulVariables;
            this.TotalVariables = readWriteStatistics.TotalVariables;
        }
        /// <summary>
        /// The cast makes this call resolve to the read-write overload rather than to this
        /// constructor itself. The shared counters are copied there, and only the four verification
        /// counters are copied here.
        /// </summary>
        public GridfileVerificationStatistics(IGridfileVerificationStatistics verificationStatistics) : this((IGridfileReadWriteStatistics)verificationStatistics)
        {
            this.DifferentParameters = verificationStatistics.DifferentParameters;
            this.EqualParameters = verificationStatistics.EqualParameters;
            this.DifferentVariables = verificationStatistics.DifferentVariables;
            this.EqualVariables = verificationStatistics.EqualVariables;
        }
        /// <summary>
        /// Summed on each read; for example, 3 different parameters and 1 different variable give
        /// 4.
        /// </summary>
        public uint DifferentItems
        {
            get
            {
                return this.DifferentParameters + this.DifferentVariables;
            }
        }
        public uint EqualItems
        {
            get
            {
                return this.EqualParameters + this.EqualVariables;
            }
        }

        public uint DifferentParameters { get; set; }
        public uint EqualParameters { get; set; }
        public uint DifferentVariables { get; set; }
        public uint EqualVariables { get; set; }
    }
}

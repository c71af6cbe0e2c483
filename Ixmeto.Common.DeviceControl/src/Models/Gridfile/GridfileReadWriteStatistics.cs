/*
 * Holds counts from reading or writing a grid file, kept separately for parameters and for
 * variables, with read-only item totals that add the two sides together. Callers set the twelve
 * counters directly. The class does not check that the counts agree with one another, for example
 * that processed never exceeds total.
 */
namespace Ixmeto.Common.DeviceControl.Models.Gridfile
{
    public class GridfileReadWriteStatistics : IGridfileReadWriteStatistics
    {
        /// <summary>
        /// Starts every counter at zero so that a new instance can be incremented as the work goes
        /// on.
        /// </summary>
        public GridfileReadWriteStatistics()
        {
            this.ErrorParameters = 0;
            this.ProcessedParameters = 0;
            this.SkippedParameters = 0;
            this.NotSupportedParameters = 0;
            this.SuccessfulParameters = 0;
            this.TotalParameters = 0;
            this.ErrorVariables = 0;
            this.ProcessedVariables = 0;
            this.SkippedVariables = 0;
            this.NotSupportedVariables = 0;
            this.SuccessfulVariables = 0;
            this.TotalVariables = 0;
        }
        /// <summary>
        /// Computed on each read from the two counters, so it always reflects their latest values;
        /// for example, 2 parameter errors and 3 variable errors give 5. Unless the build enables
        /// overflow checking, a sum above uint.MaxValue wraps around.
        /// </summary>
        public uint ErrorItems
        {
            get
            {
                return this.ErrorParameters + this.ErrorVariables;
            }
        }
        public uint ProcessedItems
        {
            get
            {
                return this.ProcessedParameters + this.ProcessedVariables;
            }
        }
        public uint SkippedItems
        {
            get
            {
                return this.SkippedParameters + this.SkippedVariables;
            }
        }
        public uint NotSupportedItems
        {
            get
            {
                return this.NotSupportedParameters + this.NotSupportedVariables;
            }
        }
        public uint SuccessfulItems
        {
            get
            {
                return this.SuccessfulParameters + this.SuccessfulVariables;
            }
        }
        public uint TotalItems
        {
            get
            {
                return this.TotalParameters + this.TotalVariables;
            }
        }

        public uint ErrorParameters { get; set; }
        public uint ProcessedParameters { get; set; }
        public uint SkippedParameters { get; set; }
        public uint NotSupportedParameters { get; set; }
        public uint SuccessfulParameters { get; set; }
        public uint TotalParameters { get; set; }
        public uint ErrorVariables { get; set; }
        public uint ProcessedVariables { get; set; }
        public uint SkippedVariables { get; set; }
        public uint NotSupportedVariables { get; set; }
        public uint SuccessfulVariables { get; set; }
        public uint TotalVariables { get; set; }
    }
}

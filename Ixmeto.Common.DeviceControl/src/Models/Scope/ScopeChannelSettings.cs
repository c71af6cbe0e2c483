/*
 * Holds the settings of one scope channel and normalizes two of them when they are assigned:
 * DataType is stored upper-cased, and ScaleRange is snapped to the nearest entry of a fixed 1-2-5
 * series of per-division scales. The static GetNearestStandardPerDivScale does the snapping and
 * can also be called directly. The address to read is the sum of Address and Offset, exposed as
 * AddressBaseAndOffset.
 */
using System;
using System.Linq;

namespace Ixmeto.Common.DeviceControl.Models.Scope
{
    public class ScopeChannelSettings
    {
        private double _scaleRange;
        private string _dataType;

        public ScopeChannelSettings()
        {
            this.Address = 0;
            this.Offset = 0;
            // Goes through the ScaleRange setter; 100 is itself a standard scale, so it is kept
            // unchanged.
            this.ScaleRange = 100;
            this.Version = string.Empty;
            this.IsActive = false;
            this.IsSignalSelected = false;
            this.IsEnabled = true;
            this.DataType = string.Empty;
            this.PhysRef = string.Empty;
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public uint Address { get; set; }
        public uint Offset { get; set; }
        /// <summary>
        /// Computed on every read from the current Address and Offset, so it follows later changes
        /// to either; for example, Address 0x1000 with Offset 4 gives 0x1004.
        /// </summary>
        public uint AddressBaseAndOffset => this.Address + this.Offset;
        public string SubBoardType { get; set; }
        public float ScopeValue { get; set; }
        public string DataType
        {
            get
            {
                return _dataType;
            }
            set
            {
                // Null and empty are stored unchanged; any other value is upper-cased with the
                // current culture, so "float" is stored as "FLOAT".
                if (string.IsNullOrEmpty(value))
                {
                    _dataType = value;
                }
                else
                {
                    _dataType = value.ToUpper();
                }
            }
        }
        public string PhysRef { get; set; }
        public string Version { get; set; }
        public bool IsSignalSelected { get; set; }
        public bool IsActive { get; set; }
        public bool IsEnabled { get; set; }
        /// <summary>
        /// The setter never stores the assigned value directly but the nearest standard scale, so
        /// setting 3 and reading it back returns 5.
        /// </summary>
        public double ScaleRange
        {
            get => _scaleRange;
            set
            {
                var nearestStandardPerDivScale = ScopeChannelSettings.GetNearestStandardPerDivScale(value);
                _scaleRange = nearestStandardPerDivScale;
            }
        }

        /// <summary>
        /// Snaps a value to a table of 30 standard scales from 0.01 to 5e7. Values at or below the
        /// first entry return 0.01, and values at or above the last return 5e7. Otherwise the first
        /// entry greater than the value becomes the upper bound and its predecessor the lower
        /// bound, and the nearer of the two is chosen by reciprocal distance.
        /// </summary>
        public static double GetNearestStandardPerDivScale(double exactScale)
        {
            double lowerStandardScale = 0;
            double upperStandardScale = 0;
            var standardScales = new double[]
            {
                0.01, 0.02, 0.05, 0.1, 0.2, 0.5, 1, 2, 5, 10, 20, 50, 100, 200, 500,
                1000, 2000, 5000, 10000, 20000, 50000, 100000, 200000, 500000,
                1e6, 2e6, 5e6, 1e7, 2e7, 5e7
            };
            var count = standardScales.Count();

            // Exact scale is less or equal to the smallest allowed directly return it, no need for further calculation
            if(exactScale <= standardScales[0])
            {
                return standardScales[0];
            }

            // Exact scale is greater or equal to the biggest allowed directly return it, no need for further calculation
            if (exactScale >= standardScales[count - 1])
            {
                return standardScales[count - 1];
            }

            // Starts at 1 because the early returns already put the value above standardScales[0];
            // for any number between the two ends, the loop finds a bound.
            for (int i = 1; i < count; i++)
            {
                if (standardScales[i] > exactScale)
                {
                    // An exact table value lands here as the lower bound: 2 gives lower 2 and
                    // upper 5, and it then returns itself because its reciprocal distance is zero.
                    lowerStandardScale = standardScales[i - 1];
                    upperStandardScale = standardScales[i];
                    break;
                }
            }

            // The nearer standard scale is chosen by comparing the distances of the reciprocal values
            if (1 / lowerStandardScale - 1 / exactScale < 1 / exactScale - 1 / upperStandardScale)
            {
                // The split point between lower L and upper U lies at 2·L·U/(L+U), not at the
                // arithmetic midpoint. Between 2 and 5 it is about 2.857, so 2.8 gives 2 and 3
                // gives 5, because 1/2−1/3≈0.167 is not less than 1/3−1/5≈0.133. A value exactly
                // on the split point goes to the upper scale because the comparison is strict.
                return lowerStandardScale;
            }

            return upperStandardScale;
        }


    }
}

/*
 * Holds an integrator reading split into three int parts and combines them into one scaled double.
 */
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    public class IntegratorValue : IIntegratorValue
    {
        private const double IntegratorPartMaxValue = 1 << 30;

        public IntegratorValue(int low, int mid, int high)
        {
            Low = low;
            Mid = mid;
            High = high;
        }

        public int Low { get; }

        public int Mid { get; }

        public int High { get; }

        public static double ConvertToDouble(IIntegratorValue integratorValue, float conversionFactor)
        {
            if (integratorValue == null)
            {
                throw new ArgumentNullException(nameof(integratorValue));
            }

            // Each part is weighted by 1 << 30 (1073741824) in double arithmetic: High=0, Mid=1,
            // Low=5 and factor 0.5 give (1073741824+5)*0.5 = 536870914.5.
            return (((integratorValue.High * IntegratorPartMaxValue) + integratorValue.Mid) * IntegratorPartMaxValue + integratorValue.Low) * conversionFactor;
        }
    }
}

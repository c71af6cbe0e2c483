/*
 * Reciprocal function y = 1/x, reported as not monotonic. Because it is its own inverse,
 * CalculateX uses the same formula as CalculateY.
 */
using System;
using Ixmeto.Common.DeepCloneable;

namespace Ixmeto.Common.Functions
{
    public class Inverse : IFunction
    {
        #region Implementation of IFunction

        public double CalculateY(double x)
        {
            // Inputs within 1e-5 of zero return the fixed value 1e300 instead of dividing,
            // whatever their sign. For example, 0.000005 and -0.000005 both give 1e300, while 0.5
            // gives 2.
            if (Math.Abs(x) < 0.00001)
            {
                return 1e300;
            }

            return 1 / x;
        }

        public double CalculateX(double y)
        {
            if (Math.Abs(y) < 0.00001)
            {
                return 1e300;
            }

            return 1 / y;
        }

        public bool IsMonotonic()
        {
            return false;
        }

        #endregion

        #region Implementation of IObjectClone

        public object CloneStructure(ObjectPool pool)
        {
            return new Inverse();
        }

        /// <summary>
        /// The accessors store nothing, so handlers are never kept and the event is never raised.
        /// </summary>
        public event EventHandler ParameterChanged
        {
            add
            {
            }

            remove
            {
            }
        }

        #endregion
    }
}

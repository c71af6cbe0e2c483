/*
 * Scales a float by a fixed factor and undoes it by dividing. With factor 2, CalculateY(3) gives 6
 * and CalculateX(6) gives 3.
 */
using Ixmeto.Common.DeepCloneable;

namespace Ixmeto.Common.Functions
{
    /// <summary>
    /// y = factor * x, and x = y / factor back.
    /// </summary>
    public class FloatScalarFunction : Function, IFloatFunction, IObjectClone
    {
        public FloatScalarFunction(float factor)
        {
            Factor = factor;
        }

        public float Factor { get; }

        public float CalculateY(float x)
        {
            return Factor * x;
        }

        public float CalculateX(float y)
        {
            // A factor of 0 gives infinity, or NaN for y = 0.
            return y / Factor;
        }

        public bool IsMonotonic()
        {
            return true;
        }

        public object CloneStructure(ObjectPool pool)
        {
            return new FloatScalarFunction(Factor);
        }
    }
}

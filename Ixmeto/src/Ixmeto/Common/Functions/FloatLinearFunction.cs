using Ixmeto.Common.DeepCloneable;

namespace Ixmeto.Common.Functions
{
    /// <summary>
    /// Single-precision y = K * x + D through the points (x1, y1) and (x2, y2); like Linear, a flat
    /// line (x1 = x2 or K = 0) gives 0 from CalculateX.
    /// </summary>
    public class FloatLinearFunction : Function, IFloatFunction, IObjectClone
    {
        private readonly Linear _linear;

        public FloatLinearFunction(float x1, float y1, float x2, float y2)
        {
            _linear = new Linear(x1, y1, x2, y2);
        }

        private FloatLinearFunction(Linear linear)
        {
            _linear = linear;
        }

        public float CalculateY(float x)
        {
            return (float)_linear.CalculateY(x);
        }

        public float CalculateX(float y)
        {
            return (float)_linear.CalculateX(y);
        }

        public bool IsMonotonic()
        {
            return true;
        }

        public object CloneStructure(ObjectPool pool)
        {
            return new FloatLinearFunction((Linear)_linear.CloneStructure(pool));
        }
    }
}

/*
 * Linear function whose output is clamped to a min/max range. The range starts as the whole double
 * range, so it behaves like plain Linear until SetMinMax narrows it. Only CalculateY is clamped;
 * CalculateX is inherited unchanged.
 */
using Ixmeto.Common.DeepCloneable;

namespace Ixmeto.Common.Functions
{
    public class LinearLimited : Linear
    {
        private double _min;
        private double _max;

        public void SetMinMax(double min, double max)
        {
            _min = min;
            _max = max;
            NotifyParameterChanged();
        }
        private void InitMinMax()
        {
            SetMinMax(double.MinValue, double.MaxValue);
        }

        public LinearLimited(double k, double d) : base(k, d)
        {
            InitMinMax();
        }

        public LinearLimited(double x1, double y1, double x2, double y2) : base(x1, y1, x2, y2)
        {
            InitMinMax();
        }


        private double Min
        {
            get => _min;
            set
            {
                _min = value;
                NotifyParameterChanged();
            }
        }

        private double Max
        {
            get => _max;
            set
            {
                _max = value;
                NotifyParameterChanged();
            }
        }

        public override double CalculateY(double x)
        {
            var y = base.CalculateY(x);

            // Min is checked before Max. With min 0 and max 10 on y = x, input -3 gives 0 and 12
            // gives 10. If min exceeds max, any y below min returns min.
            if (y < Min)
            {
                return Min;
            }

            if (y > Max)
            {
                return Max;
            }

            return y;
        }

        public override object CloneStructure(ObjectPool pool)
        {
            // Rebuilt from K and D, then the limits are copied, because the constructor resets
            // them to the full range.
            var clone = new LinearLimited(K, D);
            clone.SetMinMax(Min, Max);
            return clone;
        }
    }
}

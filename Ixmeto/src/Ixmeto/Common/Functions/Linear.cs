/*
 * Straight line y = K*x + D with a cached inverse x = y/K - D/K that is kept in step whenever K or
 * D changes. The parameters come either directly or from two points. Every accepted change through
 * the K or D setter recomputes the inverse and calls NotifyParameterChanged. CalculateX reads only
 * the cached coefficients, so they must be rebuilt before anyone is notified.
 */
using Ch.Ixmeto.Common.Extensions;
using Ixmeto.Common.DeepCloneable;

namespace Ixmeto.Common.Functions
{
    public class Linear : Function, IFunction
    {
        /// <summary>
        /// float.Epsilon is the smallest positive float, and it serves as the tolerance for all
        /// parameter comparisons here.
        /// </summary>
        private const double Epsilon = float.Epsilon;
        private double _k;
        private double _d;
        private double _invk;
        private double _invd;

        public Linear(double k, double d)
        {
            K = k;
            D = d;

            CalculateInv();
        }

        public Linear(double x1, double y1, double x2, double y2)
        {
            double dx = x2 - x1;
            double dy = y2 - y1;
            // When x1 and x2 count as equal, K and D stay 0, giving the constant 0. Otherwise, for
            // example, (0,1) and (2,5) give K = 2 and D = 1.
            if (!dx.AlmostEquals(0, Epsilon))
            {
                K = dy / dx;
                D = y1 - x1*K;
            }
            CalculateInv();
        }

        private void CalculateInv()
        {
            // A flat line has no inverse, so both inverse coefficients are set to 0 and CalculateX
            // returns 0 for every y.
            if (K.AlmostEquals(0, Epsilon))
            {
				_invk = 0;
				_invd = 0;
            }
            else
            {
                _invk = 1 / K;
                // For K = 2 and D = 1 this gives 0.5 and -0.5, so CalculateX(5) = 2.5 - 0.5 = 2.
                _invd = -D / K;
            }
        }

        #region Implementation of IFunction

        public virtual double CalculateY(double x)
        {
            return K * x + D;
        }

        public double CalculateX(double y)
        {
            return _invk*y + _invd;
        }

        public bool IsMonotonic()
        {
            return true;
        }

        #endregion

        #region Properties

        public double K
        {
            get => _k;
            set
            {
                // The field is assigned before CalculateInv because that method reads K. A value
                // that counts as equal changes nothing and raises no notification.
                if (!_k.AlmostEquals(value, Epsilon))
                {
                    _k = value;
                    CalculateInv();
                    NotifyParameterChanged();
                }
            }
        }

        public double D
        {
            get => _d;
            set
            {
                if (!_d.AlmostEquals(value, Epsilon))
                {
                    _d = value;
                    CalculateInv();
                    NotifyParameterChanged();
                }
            }
        }

        #endregion

        public void Set(double k, double d)
        {
            // Both parameters are assigned through their setters, and nothing happens when neither
            // one differs.
            if (!K.AlmostEquals(k, Epsilon) || !D.AlmostEquals(d, Epsilon))
            {
                K = k;
                D = d;
                CalculateInv();
                NotifyParameterChanged();
            }
        }

        #region Implementation of IObjectClone

        public virtual object CloneStructure(ObjectPool pool)
        {
            // Copies only the parameters; the constructor rebuilds the inverse and the pool is not
            // used.
            return new Linear(_k, _d);
        }

        #endregion
    }
}

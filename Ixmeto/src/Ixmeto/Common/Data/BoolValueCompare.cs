/*
 * Maintains a boolean that is true while two observed comparable values compare as equal, and
 * recomputes it on every change of either. The constructor subscribes one handler to both sources
 * and then computes the first result, so the value is correct before any change arrives. Each
 * recalculation goes through the cached setter, which raises an event only when the result flips.
 * Dispose detaches both handlers, so the sources stop holding a reference to this object.
 */
using System;
using Ixmeto.Common.DeepCloneable;

namespace Ixmeto.Common.Data
{
    public class BoolValueCompare<TCompType> : BoolCachedValue, IBoolValue where TCompType : IComparable<TCompType>
    {
        private bool _disposed;

        private IGenericValue<TCompType> Left { get; set; }
        private IGenericValue<TCompType> Right { get; set; }

        public BoolValueCompare(IGenericValue<TCompType> left, IGenericValue<TCompType> right)
        {
            Left = left;
            Right = right;

            Left.ValueChanged += OnAValueChanged;
            Right.ValueChanged += OnAValueChanged;

            CalculateValue();
        }

        private void CalculateValue()
        {
            // Equality comes from CompareTo returning 0, not from Equals. For example, 2.0 against
            // 2.0 gives true and 2.0 against 3.0 gives false.
            SetValue(Left.Value.CompareTo(Right.Value) == 0);
        }

        private void OnAValueChanged(object sender, EventArgs e)
        {
            CalculateValue();
        }

        #region Implementation of IObjectClone

        public object CloneStructure(ObjectPool pool)
        {
            // Both sources are cloned through the pool, so if Left and Right are the same object,
            // the clone also observes one shared cloned source.
            return new BoolValueCompare<TCompType>((IGenericValue<TCompType>)pool.GetClone(Left), (IGenericValue<TCompType>)pool.GetClone(Right));
        }

        #endregion

        #region Overrides of Object

        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    if (Left != null)
                    {
                        Left.ValueChanged -= OnAValueChanged;
                    }

                    if (Right != null)
                    {
                        Right.ValueChanged -= OnAValueChanged;
                    }
                }

                base.Dispose(disposing);

                _disposed = true;
            }
        }

        #endregion
    }
}

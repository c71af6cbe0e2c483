/*
 * Tracks the minimum and maximum of all inserted values and derives an output start/end range from
 * them, widened on each side by a margin proportional to the span. A start or end value set by the
 * user takes priority over the derived one. Inserts update the limits first, then
 * CheckOutputPropertys recomputes both outputs. Value-change and limit-change events are raised
 * separately. NaN marks "no data" for both limits and outputs until the first value arrives.
 */
using System.Collections.Generic;
using System;

namespace Ixmeto.Common.Data
{
    public class PreviewRange
    {
	    /// <summary>
	    /// Stays NaN until the first insert; InsertValueInternal and IsValid rely on this.
	    /// </summary>
	    private double _minimumValue;

        public PreviewRange(double valueClearance) : this()
        {
            _valueClearance = valueClearance;
        }

        protected PreviewRange()
        {
            _minimumValue = double.NaN;
            _maximumValue = double.NaN;
            _outputStartValue = double.NaN;
            _outputEndValue = double.NaN;
        }

        public virtual event EventHandler OnValueChanged;

        public virtual event EventHandler OnLimitsChanged;

	    private double _maximumValue;

	    private double _outputStartValue;

	    private double _outputEndValue;

	    private double? _userStartValue;

	    private double? _userEndValue;

	    /// <summary>
	    /// Factor applied to the limit span to get the margin below the minimum and above the
	    /// maximum. Only the public constructor sets it, so the protected one leaves it at 0 and
	    /// the outputs equal the raw limits.
	    /// </summary>
	    private readonly double _valueClearance;

        public virtual double StartValue
        {
            get => _outputStartValue;
            // Assigning a start stores it as a user value, so it stays fixed while later inserts
            // move the limits.
            set => OnStartValueSet(value);
        }

        public virtual double EndValue
        {
            get => _outputEndValue;
            set => OnEndValueSet(value);
        }

        public virtual Region Value
        {
            get
            {
                // NaN outputs fail this comparison, so before any data arrives, and with no user
                // values, an empty Region is returned.
                if (StartValue <= EndValue)
                {
                    return new Region(StartValue, EndValue);
                }

                return new Region();
            }
        }

        public virtual double MinimumValue => _minimumValue;

        public virtual double MaximumValue => _maximumValue;

        public virtual Region Limits
        {
            get
            {
                if (MinimumValue <= MaximumValue)
                {
                    return new Region(MinimumValue, MaximumValue);
                }

                return new Region();
            }
        }

		/// <summary>
		/// Nachschauen ob das aktuelle Minimum/Maximum unterschritten/überschritten wird
		/// min/max nachziehen
		/// ggf. Notifications an die UI, wenn sich was geändert hat
		/// </summary>
		/// <param name="value"></param>
		public virtual void InsertValue(double value)
        {
	        // Captured before inserting because InsertValueInternal replaces the NaNs. When true,
	        // a value-changed notification is forced even if the recomputed outputs compare equal
	        // to the seeded ones.
	        var isFirst = double.IsNaN(MinimumValue) && double.IsNaN(MaximumValue);
	        var notifyRange = InsertValueInternal(value);

            CheckOutputPropertys(isFirst);
            
            if (notifyRange)
            {
                NotifyLimitsChanged();
            }
        }

        public virtual void InsertValue(IEnumerable<double> values)
        {
            var counter = 0;
            // Each value updates the limits, but the outputs are recomputed and events raised only
            // once, after the loop. An empty sequence raises no limit event, though the output
            // check still runs.
            foreach (var v in values)
            {
                if (InsertValueInternal(v))
                {
                    ++counter;
                }
            }

            CheckOutputPropertys();
            
            if (counter > 0)
            {
                NotifyLimitsChanged();
            }
        }

        public virtual void InsertValue(Region range)
        {
	        // The non-short-circuit | ensures Max is inserted even when inserting Min already
	        // changed the limits.
	        var hasNotified = InsertValueInternal(range.Min) | InsertValueInternal(range.Max);

            CheckOutputPropertys();

            if (hasNotified)
            {
                NotifyLimitsChanged();
            }
        }

        /// <summary>
        /// User values are kept, so outputs fall back to NaN only where no user value is set. Both
        /// events are raised unconditionally.
        /// </summary>
        public virtual void ClearValues()
        {
            ClearValuesInternal();
            CheckOutputPropertys(true);
            NotifyLimitsChanged();
        }

        protected void ClearValuesInternal()
        {
            _minimumValue = double.NaN;
            _maximumValue = double.NaN;
        }

        protected bool InsertValueInternal(double value)
        {
            var hasNotified = false;

            if (double.IsNaN(_minimumValue))
            {
                // first value inserted
                _minimumValue = value;
                // Seeds the output so it is no longer NaN. CheckOutputPropertys, which runs right
                // after, replaces it with the limit minus the margin.
                _outputStartValue = value;
                hasNotified = true;
            }
            else if (value < _minimumValue)
            {
                _minimumValue = value;
                hasNotified = true;
            }

            if (double.IsNaN(_maximumValue))
            {
                // first value inserted
                _maximumValue = value;
                _outputEndValue = value;
                hasNotified = true;
            }
            else if (value > _maximumValue)
            {
                _maximumValue = value;
                hasNotified = true;
            }

            return hasNotified;
        }

		/// <summary>
		/// False while either limit is NaN, because every comparison with NaN is false.
		/// </summary>
		public virtual bool IsValid => (_minimumValue <= _maximumValue);

		public virtual bool HasUserValue => (_userStartValue.HasValue || _userEndValue.HasValue);

		private double ValueClearance => _valueClearance;

		protected virtual void NotifyValueChanged()
        {
            OnValueChanged?.Invoke(this, null);
        }

        protected virtual void NotifyLimitsChanged()
        {
            OnLimitsChanged?.Invoke(this, null);
        }

        /// <summary>
        /// Sets both user values at once. The outputs take them over directly, with no margin
        /// applied.
        /// </summary>
        public virtual void SetUserValue(double start, double end)
        {
            _userStartValue = start;
            _userEndValue = end;

            CheckOutputPropertys();
        }

        /// <summary>
        /// Without user values, the outputs fall back to the limits widened by the margin.
        /// </summary>
        public virtual void ClearUserValue()
        {
            _userStartValue = null;
            _userEndValue = null;

            CheckOutputPropertys();
        }

        private void OnStartValueSet(double value)
        {
            _userStartValue = value;

            CheckOutputPropertys();
        }

        private void OnEndValueSet(double value)
        {
            _userEndValue = value;

            CheckOutputPropertys();
        }

        protected void CheckOutputPropertys(bool firstValueSetAfterInit = false)
        {
            var clearance = CalculateClearanceValue();

            // The single | evaluates both checks, so both outputs are always updated; the || only
            // adds the forced notification. With min 1, max 3 and factor 0.1, the margin is 0.2,
            // so without user values start becomes 0.8 and end becomes 3.2.
            var notify = CheckOneOutputProperty(ref _outputStartValue, _userStartValue, MinimumValue - clearance) |
                         CheckOneOutputProperty(ref _outputEndValue, _userEndValue, MaximumValue + clearance) || firstValueSetAfterInit;

            if (notify)
            {
                NotifyValueChanged();                
            }
        }

        /// <summary>
        /// A change between NaN and a number always replaces the output.
        /// </summary>
        private bool CheckOneOutputProperty(ref double output, double? user, double limit)
        {
            // the user value has priority
            var value = user.HasValue ? user.Value : limit;
            // Differences of 1e-8 or less count as equal, so they neither overwrite the output nor
            // notify.
            if (Math.Abs(output - value) > 0.00000001 || double.IsNaN(output) != double.IsNaN(value))
            {
                output = value;
                return true;
            }

            return false;
        }

        private double CalculateClearanceValue()
        {
            // With NaN limits, r stays NaN because the comparison below fails, so the margin and
            // both limit-based outputs become NaN.
            var r = MaximumValue - MinimumValue;

            // 10mV as minimum
            // avoid problems with precision
            if (r < 0.01)
            {
                // A zero span, for example a single inserted value 5 with factor 0.1, gives a
                // margin of 0.001 and outputs of 4.999 and 5.001.
                r = 0.01;
            }

            return r*ValueClearance;
        }
    }
}

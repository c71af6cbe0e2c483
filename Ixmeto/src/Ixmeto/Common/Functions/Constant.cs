/*
 * Two constant functions, one on double and one on float, return their stored value from
 * CalculateY whatever x is passed. The value is set only through a private setter, which the
 * constructor calls. The setter stores the new value, and calls NotifyParameterChanged, only when
 * it differs from the current value by more than 1E-8. CloneStructure builds a fresh instance from
 * the stored value and does not use the pool.
 */
using System;
using Ixmeto.Common.DeepCloneable;

namespace Ixmeto.Common.Functions
{
    /// <summary>
    /// Creates a constant function that always returns the same y value for any x
    /// </summary>
    public class Constant: Function, IFunction, IObjectClone
    {
        private double _value;
           
        private double Value
        {
            get => _value;
            set
            {
                // The field starts at 0, so a constructor argument of 0, or of 5E-9, leaves 0
                // stored and sends no notification.
                if (Math.Abs(_value - value) > 1E-8)
                {
                    _value = value;
                    NotifyParameterChanged();
                }
            }
        }

        public Constant(double value)
        {
            Value = value;
        }

        public double CalculateY(double x)
        {
            return Value;
        }

        public double CalculateX(double y)
        {
            return y;
        }

        public object CloneStructure(ObjectPool pool)
        {
            return new Constant(Value);
        }

        public bool IsMonotonic()
        {
            return true;
        }
    }
    
    /// <summary>
    /// Creates a constant function that always returns the same y value for any x
    /// </summary>
    public class FloatConstantFunction: Function, IFloatFunction, IObjectClone
    {
        private float _value;
           
        public FloatConstantFunction(float value)
        {
            Value = value;
        }

        private float Value
        {
            get => _value;
            set
            {
                // Same rule in float: new FloatConstantFunction(0) keeps 0 and never calls
                // NotifyParameterChanged.
                if (Math.Abs(_value - value) > 1E-8f)
                {
                    _value = value;
                    NotifyParameterChanged();
                }
            }
        }

        public float CalculateY(float x)
        {
            return Value;
        }

        public float CalculateX(float y)
        {
            return y;
        }

        public object CloneStructure(ObjectPool pool)
        {
            return new FloatConstantFunction(Value);
        }

        public bool IsMonotonic()
        {
            return true;
        }
    }
}

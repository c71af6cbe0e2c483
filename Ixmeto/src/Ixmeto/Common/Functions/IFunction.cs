/*
 * Declares two function contracts, one over double and one over float, with the same member set;
 * both add pool-based cloning but share no other base, so code written for one cannot accept the
 * other.
 */
using System;
using Ixmeto.Common.DeepCloneable;

namespace Ixmeto.Common.Functions
{
    public interface IFunction : IObjectClone
    {
        event EventHandler ParameterChanged;

        double CalculateY(double x);

        double CalculateX(double y);

        bool IsMonotonic();
    }

    public interface IFloatFunction : IObjectClone
    {
        event EventHandler ParameterChanged;

        float CalculateY(float x);

        float CalculateX(float y);

        bool IsMonotonic();
    }
}

/*
 * Defines a curve type that takes all of its behaviour from FuncGenAapCurve and adds nothing
 * beyond a constructor that forwards its arguments.
 */
using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;

namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator
{
    internal class FuncGenSasCurve : FuncGenAapCurve
    {
        internal FuncGenSasCurve(FuncGenBlockSettings settings, ISystemConstraints systemConstraints)
            : base(settings, systemConstraints)
        { }
    }
}

/*
 * Switches measurement at voltage off on and off, and reports whether it is enabled and whether
 * measurement is active. Each call is forwarded to the output measurement interface taken from the
 * system. SetConnection records the caller id and initialized flag and reads that interface again,
 * so the constructor must assign the system before calling it.
 */
#region Usings

using System;

using Ixmeto.Common.Logging;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.ApplicationLogic.Base.System;

// ReSharper disable InconsistentNaming

#endregion Usings

namespace Ixmeto.G5.Api.System.Internals
{
    internal sealed class OutputMeasurementWorker : ApiBase
    {
        private readonly ISystem _system;

        // ReSharper disable once UnusedMember.Local
        private OutputMeasurementWorker()
        {
        }

        internal OutputMeasurementWorker(
            ISystem system,
            ILogging logger,
            // ReSharper disable once SuggestBaseTypeForParameter
            byte callerId)
            : base(logger)
        {
            _system = system ?? throw new ArgumentNullException(nameof(system));

            SetConnection(true, callerId);
        }

        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            Initialized = connected;

            OutputMeasurement = _system.OutputMeasurement;
        }

        private IOutputMeasurement OutputMeasurement { get; set; }

        /// <summary>
        /// Each of the four methods returns the bool from the underlying call unchanged. None of
        /// them checks the Initialized flag or the connection first.
        /// </summary>
        internal bool EnableMeasurementAtVoltageOff()
        {
            return OutputMeasurement.EnableMeasurementAtVoltageOff(0);
        }

        internal bool DisableMeasurementAtVoltageOff()
        {
            return OutputMeasurement.DisableMeasurementAtVoltageOff(0);
        }

        internal bool IsMeasurementAtVoltageOffEnabled()
        {
            return OutputMeasurement.IsMeasurementAtVoltageOffEnabled(0);
        }

        internal bool IsMeasurementActive()
        {
            return OutputMeasurement.IsMeasurementActive(0);
        }
    }
}

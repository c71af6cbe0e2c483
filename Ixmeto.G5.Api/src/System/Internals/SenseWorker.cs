/*
 * Controls voltage sensing: switching it on and off, limiting the sense voltage adjustment, and
 * observing sense voltage drop against a maximum level and delay. The constructor stores the
 * system and calls SetConnection, which takes the sense interface from it. Each method forwards
 * one call with CallerId, and the setters return the interface's bool result.
 */
#region Usings

using System;

using Ixmeto.Common.Logging;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.ApplicationLogic.Base.System;

#endregion Usings

namespace Ixmeto.G5.Api.System.Internals
{
    internal sealed class SenseWorker : ApiBase
    {
        private readonly ISystem _system;

        // ReSharper disable once UnusedMember.Local
        private SenseWorker()
        {
        }

        internal SenseWorker(
            ISystem system,
            ILogging logger,
            // ReSharper disable once SuggestBaseTypeForParameter
            byte callerId)
            : base(logger)
        {
            _system = system ?? throw new ArgumentNullException(nameof(system));

            SetConnection(true, callerId);
        }

        /// <summary>
        /// Declared before SetConnection but assigned only there, so it stays null until the
        /// constructor's SetConnection call completes.
        /// </summary>
        private ISense Sense { get; set; }

        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            Initialized = connected;

           Sense = _system.Sense;
        }

        internal bool EnableVoltageSensing()
        {
            return Sense.EnableVoltageSensing(CallerId);
        }
        
        internal bool DisableVoltageSensing()
        {
            return Sense.DisableVoltageSensing(CallerId);
        }

        internal bool IsVoltageSensingEnabled()
        {
            return Sense.IsVoltageSensingEnabled(CallerId);
        }

        internal float GetSenseVoltageAdjustmentMaximum()
        {
            return Sense.GetSenseVoltageAdjustmentMaximum(CallerId);
        }

        /// <summary>
        /// The value goes to the interface unchanged, and this worker does no range check of its
        /// own.
        /// </summary>
        internal bool SetSenseVoltageAdjustmentMaximum(float maximum)
        {
            return Sense.SetSenseVoltageAdjustmentMaximum(maximum, CallerId);
        }

        internal bool EnableSenseVoltageDropObservation()
        {
            return Sense.EnableSenseVoltageDropObservation(CallerId);
        }

        internal bool DisableSenseVoltageDropObservation()
        {
            return Sense.DisableSenseVoltageDropObservation(CallerId);
        }

        internal bool IsSenseVoltageDropObservationEnabled()
        {
            return Sense.IsSenseVoltageDropObservationEnabled(CallerId);
        }

        /// <summary>
        /// The drop observation level and delay are floats, passed in and returned without any
        /// scaling here.
        /// </summary>
        internal float GetSenseVoltageDropObservationMaximumLevel()
        {
            return Sense.GetSenseVoltageDropObservationMaximumLevel(CallerId);
        }

        internal bool SetSenseVoltageDropObservationMaximumLevel(float level)
        {
            return Sense.SetSenseVoltageDropObservationMaximumLevel(level, CallerId);
        }

        internal float GetSenseVoltageDropObservationMaximumDelay()
        {
            return Sense.GetSenseVoltageDropObservationMaximumDelay(CallerId);
        }

        internal bool SetSenseVoltageDropObservationMaximumDelay(float delay)
        {
            return Sense.SetSenseVoltageDropObservationMaximumDelay(delay, CallerId);
        }
    }
}

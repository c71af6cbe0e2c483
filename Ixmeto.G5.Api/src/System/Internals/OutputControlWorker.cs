/*
 * Exposes controller status, sense-limit flags and the tuning parameters of the voltage, current
 * and power output controllers to the API layer. The constructor stores the system and calls
 * SetConnection, which records the caller id and copies four control interfaces out of the system
 * into fields. Every other method is a single forwarding call on one of those fields. Status and
 * sense-limit queries forward CallerId, and the parameter accessors pass a trailing 0. The setters
 * return nothing, so a failure can only reach the caller through an exception from the underlying
 * interface.
 */
#region Usings

using System;

using Ixmeto.Common.Logging;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Common;

// ReSharper disable InconsistentNaming

#endregion Usings

namespace Ixmeto.G5.Api.System.Internals
{
    internal sealed class OutputControlWorker : ApiBase
    {
        /// <summary>
        /// Source of the four control interfaces. It is readonly, so only the constructor sets it,
        /// and SetConnection can read from it again later.
        /// </summary>
        private readonly ISystem _system;
        /// <summary>
        /// These cached references are refreshed on every SetConnection call. They are read without
        /// null checks, so a null interface from the system makes the first call on it throw
        /// NullReferenceException.
        /// </summary>
        private IOutputControl _outputControl;
        private IVoltageOutputControl _voltageOutputControl;
        private ICurrentOutputControl _currentOutputControl;
        private IPowerOutputControl _powerOutputControl;

        // ReSharper disable once UnusedMember.Local
        private OutputControlWorker()
        {
        }

        internal OutputControlWorker(
            ISystem system,
            ILogging logger,
            // ReSharper disable once SuggestBaseTypeForParameter
            byte callerId)
            : base(logger)
        {
            // The system must be assigned before SetConnection runs, because SetConnection reads
            // all four control interfaces from it.
            _system = system ?? throw new ArgumentNullException(nameof(system));

            SetConnection(true, callerId);
        }

        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            Initialized = connected;

            // The properties are read again on each SetConnection call, not once in the
            // constructor. A later call therefore picks up whatever interface instances the system
            // exposes at that time.
            _outputControl = _system.OutputControl;

            _voltageOutputControl = _system.VoltageOutputControl;

            _currentOutputControl = _system.CurrentOutputControl;

            _powerOutputControl = _system.PowerOutputControl;
        }

        internal ControllerStatus GetControllerStatus()
        {
            return _outputControl.GetControllerStatus(CallerId);
        }

        internal bool IsSenseVoltageLimitActive()
        {
            return _outputControl.IsSenseVoltageLimitActive(CallerId);
        }

        internal bool IsSensePowerLimitActive()
        {
            return _outputControl.IsSensePowerLimitActive(CallerId);
        }

        /// <summary>
        /// The boolean argument selects the capacity variant: false for these low-capacity
        /// accessors and true for the high-capacity ones further down. The ControllerParameter
        /// chooses Kp or Tn.
        /// </summary>
        internal float GetVoltageControlLowCapacityParameterKp()
        {
            return _voltageOutputControl.GetControlParameter(ControllerParameter.Kp, false, 0);
        }

        internal void SetVoltageControlLowCapacityParameterKp(float kp)
        {
            _voltageOutputControl.SetControlParameter(ControllerParameter.Kp, false, kp, 0);
        }

        internal float GetVoltageControlLowCapacityParameterTn()
        {
            return _voltageOutputControl.GetControlParameter(ControllerParameter.Tn, false, 0);
        }

        internal void SetVoltageControlLowCapacityParameterTn(float tn)
        {
            _voltageOutputControl.SetControlParameter(ControllerParameter.Tn, false, tn, 0);
        }

        /// <summary>
        /// These are the same calls as the low-capacity accessors with the flag set to true.
        /// Swapping the flag would read or write the other parameter set.
        /// </summary>
        internal float GetVoltageControlHighCapacityParameterKp()
        {
            return _voltageOutputControl.GetControlParameter(ControllerParameter.Kp, true, 0);
        }

        internal void SetVoltageControlHighCapacityParameterKp(float kp)
        {
            _voltageOutputControl.SetControlParameter(ControllerParameter.Kp, true, kp, 0);
        }

        internal float GetVoltageControlHighCapacityParameterTn()
        {
            return _voltageOutputControl.GetControlParameter(ControllerParameter.Tn, true, 0);
        }

        internal void SetVoltageControlHighCapacityParameterTn(float tn)
        {
            _voltageOutputControl.SetControlParameter(ControllerParameter.Tn, true, tn, 0);
        }

        /// <summary>
        /// The current controller has no capacity variant, so its getters and setters pass only the
        /// ControllerParameter and the value.
        /// </summary>
        internal float GetCurrentControlParameterKp()
        {
            return _currentOutputControl.GetControlParameter(ControllerParameter.Kp, 0);
        }

        internal void SetCurrentControlParameterKp(float kp)
        {
            _currentOutputControl.SetControlParameter(ControllerParameter.Kp, kp, 0);
        }

        internal float GetCurrentControlParameterTn()
        {
            return _currentOutputControl.GetControlParameter(ControllerParameter.Tn, 0);
        }

        internal void SetCurrentControlParameterTn(float tn)
        {
            _currentOutputControl.SetControlParameter(ControllerParameter.Tn, tn, 0);
        }

        /// <summary>
        /// The power controller filter accessors pass no ControllerParameter. The Kp in the method
        /// name maps to the filter's single control-parameter call. The voltage and current filters
        /// each also have a separate getter and setter pair for the cut-off frequency.
        /// </summary>
        internal float GetPowerControlVoltageFilterParameterKp()
        {
            return _powerOutputControl.GetVoltageFilterControlParameter(0);
        }

        internal void SetPowerControlVoltageFilterParameterKp(float kp)
        {
            _powerOutputControl.SetVoltageFilterControlParameter(kp, 0);
        }

        internal float GetPowerControlVoltageFilterCutOffFrequency()
        {
            return _powerOutputControl.GetVoltageFilterCutOffFrequency(0);
        }

        internal void SetPowerControlVoltageFilterCutOffFrequency(float frequency)
        {
            _powerOutputControl.SetVoltageFilterCutOffFrequency(frequency, 0);
        }

        internal float GetPowerControlCurrentFilterParameterKp()
        {
            return _powerOutputControl.GetCurrentFilterControlParameter(0);
        }

        internal void SetPowerControlCurrentFilterParameterKp(float kp)
        {
            _powerOutputControl.SetCurrentFilterControlParameter(kp, 0);
        }

        internal float GetPowerControlCurrentFilterCutOffFrequency()
        {
            return _powerOutputControl.GetCurrentFilterCutOffFrequency(0);
        }

        internal void SetPowerControlCurrentFilterCutOffFrequency(float frequency)
        {
            _powerOutputControl.SetCurrentFilterCutOffFrequency(frequency, 0);
        }
    }
}

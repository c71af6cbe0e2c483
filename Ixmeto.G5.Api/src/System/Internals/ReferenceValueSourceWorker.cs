/*
 * Reports where each reference value and control mode of the system takes its value from. It also
 * reports whether reference modulation is enabled for voltage, current, power and load resistance.
 * SetConnection records the caller id and initialized flag and takes the system's reference values
 * multiplexer, so the constructor assigns the system first. Every query is one forwarding call on
 * that multiplexer, returning its ReferenceValueOrigin or bool unchanged.
 */
#region Usings

using System;

using Ixmeto.Common.Logging;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Common;

// ReSharper disable InconsistentNaming

#endregion Usings

namespace Ixmeto.G5.Api.System.Internals
{
    internal sealed class ReferenceValueSourceWorker : ApiBase
    {
        private readonly ISystem _system;

        // ReSharper disable once UnusedMember.Local
        private ReferenceValueSourceWorker()
        {
        }

        internal ReferenceValueSourceWorker(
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

            ReferenceValues = _system.ReferenceValuesMultiplexer;
        }

        /// <summary>
        /// Replaced on each SetConnection call, and read without a null check by every query below.
        /// </summary>
        private IReferenceValuesMultiplexer ReferenceValues { get; set; }

        /// <summary>
        /// Voltage, current and power each have a minimum, a setpoint and a maximum origin query,
        /// in that order. Each maps one to one onto the multiplexer method of the same name.
        /// </summary>
        internal ReferenceValueOrigin GetVoltageMinimumSource()
        {
            return ReferenceValues.GetVoltageMinimumSource(CallerId);
        }

        internal ReferenceValueOrigin GetVoltageSource()
        {
            return ReferenceValues.GetVoltageSource(0);
        }

        internal ReferenceValueOrigin GetVoltageMaximumSource()
        {
            return ReferenceValues.GetVoltageMaximumSource(0);
        }

        internal ReferenceValueOrigin GetCurrentMinimumSource()
        {
            return ReferenceValues.GetCurrentMinimumSource(0);
        }

        internal ReferenceValueOrigin GetCurrentSource()
        {
            return ReferenceValues.GetCurrentSource(0);
        }

        internal ReferenceValueOrigin GetCurrentMaximumSource()
        {
            return ReferenceValues.GetCurrentMaximumSource(0);
        }

        internal ReferenceValueOrigin GetPowerMinimumSource()
        {
            return ReferenceValues.GetPowerMinimumSource(0);
        }

        internal ReferenceValueOrigin GetPowerSource()
        {
            return ReferenceValues.GetPowerSource(0);
        }

        internal ReferenceValueOrigin GetPowerMaximumSource()
        {
            return ReferenceValues.GetPowerMaximumSource(0);
        }

        /// <summary>
        /// The internal resistance, internal conductance and load resistance origins follow, then
        /// the origins of the controller mode and the equipment-under-test control mode.
        /// </summary>
        internal ReferenceValueOrigin GetInternalResistanceSource()
        {
            return ReferenceValues.GetInternalResistanceSource(0);
        }

        internal ReferenceValueOrigin GetInternalConductanceSource()
        {
            return ReferenceValues.GetInternalConductanceSource(0);
        }

        internal ReferenceValueOrigin GetLoadResistanceSource()
        {
            return ReferenceValues.GetLoadResistanceSource(0);
        }

        internal ReferenceValueOrigin GetControllerModeSource()
        {
            return ReferenceValues.GetControllerModeSource(0);
        }

        internal ReferenceValueOrigin GetEquipmentUnderTestControlModeSource()
        {
            return ReferenceValues.GetEquipmentUnderTestControlModeSource(0);
        }

        /// <summary>
        /// The public names say ControlModulation while the multiplexer methods say
        /// ReferenceModulation. The mapping is one to one, voltage to voltage and so on. Internal
        /// resistance and conductance have no modulation query here.
        /// </summary>
        internal bool IsVoltageControlModulationEnabled()
        {
            return ReferenceValues.IsVoltageReferenceModulationEnabled(0);
        }

        internal bool IsCurrentControlModulationEnabled()
        {
            return ReferenceValues.IsCurrentReferenceModulationEnabled(0);
        }

        internal bool IsPowerControlModulationEnabled()
        {
            return ReferenceValues.IsPowerReferenceModulationEnabled(0);
        }

        internal bool IsLoadResistanceControlModulationEnabled()
        {
            return ReferenceValues.IsLoadResistanceReferenceModulationEnabled(0);
        }
    }
}

using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Common;
using Ixmeto.Common.Logging;
using System;

namespace Ixmeto.G5.Api.System
{
    /// <summary>
    /// Represents the actual values of the System, for example current, voltage, temperature etc.
    /// This class needs a connection to a TopCon5Device!
    /// </summary>
    public sealed class ActualSystemValues : ApiBase
    {
        #region Instance Variables
        /// <summary>
        /// Kept for the life of the adapter, so every reconnect rebinds to the same system.
        /// </summary>
        private readonly ISystem _system;

        /// <summary>
        /// Re-read from the system on every SetConnection call, including a disconnect, so it
        /// follows the system's current object.
        /// </summary>
        private IActualSystemControlValues ActualCtrValues { get; set; }
		#endregion Instance Variables

        /// <summary>
        /// Output Voltage.
        /// </summary>
        /// <returns>Voltage at the output terminals.</returns>
        /// <exception cref="G5ApiException">Any operation fails.</exception>
        public float GetOutputVoltage()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // The caller id is passed with each read so the device side can tell API reads
                // apart from other callers.
                return ActualCtrValues.GetOutputVoltage(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// Output Current.
        /// </summary>
        /// <returns>Current at the output terminals.</returns>
        /// <exception cref="G5ApiException">Any operation fails.</exception>
        public float GetOutputCurrent()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ActualCtrValues.GetOutputCurrent(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// Output Power.
        /// </summary>
        /// <returns>Power at the output terminals.</returns>
        /// <exception cref="G5ApiException">Any operation fails.</exception>
        public float GetOutputPower()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ActualCtrValues.GetOutputPower(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// Load Resistance.
        /// </summary>
        /// <returns>Resistance for the connected load.</returns>
        /// <exception cref="G5ApiException">Any operation fails.</exception>
        public float GetLoadResistance()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ActualCtrValues.GetOutputResistance(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// Sense Voltage.
        /// </summary>
        /// <returns>(depicted as [V], "Dest Value +Voltage" according to TopCon manual).</returns>
        /// <exception cref="G5ApiException">Any operation fails.</exception>
        public float GetSenseVoltage()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ActualCtrValues.GetSenseVoltage(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// Sense Power.
        /// </summary>
        /// <returns>(depicted as [kW], "Dest Value +Voltage" according to TopCon manual).</returns>
        /// <exception cref="G5ApiException">Any operation fails.</exception>
        public float GetSensePower()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ActualCtrValues.GetSensePower(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// Kept private so that instances always have a system.
        /// </summary>
        private ActualSystemValues()
        {
        }

        /// <summary>
        /// Initializes adapter.
        /// </summary>
        /// <param name="system">Mediator to <see cref="ISystem"/>.</param>
        /// <param name="logger">Logger (has to be initialized)</param>
        internal ActualSystemValues(ISystem system, ILogging logger, byte callerId)
            : base(logger)
        {
			// The system is required because SetConnection reads the control values from it right
			// away.
			_system = system ?? throw new ArgumentNullException("system");
			SetConnection(true, callerId);
        }

		/// <summary>
		/// A disconnect only clears the flag; the control values reference is still refreshed from
		/// the system.
		/// </summary>
		protected internal override void SetConnection(bool connected, byte callerId)
		{
			CallerId = callerId;
			Initialized = connected;

			ActualCtrValues = _system.ActualControlValues;
        }
    }
}

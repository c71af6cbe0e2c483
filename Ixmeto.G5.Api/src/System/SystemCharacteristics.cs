/*
 * Reports the device's rated limits for voltage, current, power, load resistance, internal
 * resistance and internal conductance by reading them from the system's type plate. The
 * constructor stores the system and calls SetConnection. SetConnection records the caller id and
 * the connection flag, and caches the type plate taken from the system. Later SetConnection calls
 * refresh that cache, whether they connect or disconnect. Each getter runs the initialization
 * guard first, then queries the cached type plate with the stored caller id. It passes any failure
 * to LogAndWrapException, so callers get the wrapped exception.
 */
using System;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Common;
using Ixmeto.Common.Logging;

namespace Ixmeto.G5.Api.System
{
    /// <summary>
    /// The system characteristics.
    /// </summary>
    public sealed class SystemCharacteristics : ApiBase
    {
        /// <summary>
        /// Kept so that every SetConnection call can read the type plate again from the same
        /// system.
        /// </summary>
        private readonly ISystem _system;

        #region Constructors

        private SystemCharacteristics()
        {

        }


        /// <summary>
        /// The instance starts connected, with the caller id given here.
        /// </summary>
        internal SystemCharacteristics(ISystem system, ILogging logger, byte callerId) : base(logger)
        {
            // The null check has to run before SetConnection below, because SetConnection
            // dereferences _system to fetch the type plate.
            _system = system ?? throw new ArgumentNullException(nameof(system));

            SetConnection(true, callerId);
        }

        #endregion

        #region ApiBase

        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            // On disconnect only this flag changes, apart from the type-plate refresh below.
            Initialized = connected;

            // Refreshed on every call, including a disconnect with connected false, so the getters
            // use whatever plate the system reports at that moment.
            SystemTypePlate = _system.SystemTypePlate;
        }

        #endregion


        #region Private

        /// <summary>
        /// Cached type plate read by all getters; SetConnection is the only code that assigns it.
        /// </summary>
        private ISystemTypePlate SystemTypePlate { get; set; }

        #endregion

        #region Public

        /// <summary>
        /// Gets the maximum voltage.
        /// </summary>
        public float GetMaximumVoltage()
        {
            // Runs before the try block, so an exception from this guard does not go through
            // LogAndWrapException.
            ThrowExceptionIfNotInitialized();

            try
            {
                // Every type-plate query carries the caller id that SetConnection stored.
                return SystemTypePlate.GetMaximumNominalVoltage(CallerId);
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Gets the minimum voltage.
        /// </summary>
        public float GetMinimumVoltage()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                return SystemTypePlate.GetMinimumNominalVoltage(CallerId);
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Gets the maximum current.
        /// </summary>
        public float GetMaximumCurrent()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                // The maximum current is taken from quadrant Q1.
                return SystemTypePlate.GetMaximumCurrent(Quadrant.Q1, CallerId);
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Gets the minimum current.
        /// </summary>
        public float GetMinimumCurrent()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                // The minimum comes from the same GetMaximumCurrent call as the maximum, with
                // quadrant Q4 in place of Q1, so this method returns the type plate's Q4 figure.
                return SystemTypePlate.GetMaximumCurrent(Quadrant.Q4, CallerId);
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Gets the maximum power - this will be done dependent on the quadrant (sinking or sourcing).
        /// </summary>
        public float GetMaximumPower()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                // The maximum power is the nominal power of quadrant Q1; GetMinimumPower makes the
                // same call with Q4.
                return SystemTypePlate.GetNominalPower(Quadrant.Q1, CallerId);
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Gets the minimum power - this will be done dependent on the quadrant (sinking or sourcing).
        /// </summary>
        public float GetMinimumPower()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                // This is the same nominal-power call as GetMaximumPower, with quadrant Q4.
                return SystemTypePlate.GetNominalPower(Quadrant.Q4, CallerId);
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Gets the maximum load resistance.
        /// </summary>
        public float GetMaximumLoadResistance()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                // Resistance and conductance limits have their own type-plate calls and take no
                // quadrant, unlike current and power.
                return SystemTypePlate.GetMaximumLoadResistance(CallerId);
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Gets the minimum load resistance.
        /// </summary>
        public float GetMinimumLoadResistance()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                return SystemTypePlate.GetMinimumLoadResistance(CallerId);
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Gets the maximum internal resistance.
        /// </summary>
        public float GetMaximumInternalResistance()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                return SystemTypePlate.GetMaximumInternalResistance(CallerId);
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Gets the minimum internal resistance.
        /// </summary>
        public float GetMinimumInternalResistance()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                return SystemTypePlate.GetMinimumInternalResistance(CallerId);
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Gets the maximum internal conductance.
        /// </summary>
        public float GetMaximumInternalConductance()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                return SystemTypePlate.GetMaximumInternalConductance(CallerId);
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Gets the minimum internal conductance.
        /// </summary>
        public float GetMinimumInternalConductance()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                return SystemTypePlate.GetMinimumInternalConductance(CallerId);
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        #endregion
    }
}

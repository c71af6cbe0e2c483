using System;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.Api.System.Internals;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Common;
using Ixmeto.Common.Logging;

namespace Ixmeto.G5.Api.System
{
    /// <summary>
    /// Methods are within this class for getting the source of the reference values.
    /// </summary>
    public sealed class ReferenceValueSource : ApiBase
    {
        #region Constructors

        /// <summary>
        /// Keeps callers outside the assembly from building an instance without a worker; every
        /// public method would fail on a null worker.
        /// </summary>
        private ReferenceValueSource()
        {

        }


        /// <summary>
        /// Creates the worker first so that SetConnection below has a worker to hand the disconnect
        /// to.
        /// </summary>
        internal ReferenceValueSource(ISystem system, ILogging logger, byte callerId) : base(logger)
        {
            Worker = new ReferenceValueSourceWorker(system, logger, callerId);

            // The instance starts connected, so the public getters work straight after
            // construction.
            SetConnection(true, callerId);
        }

        #endregion

        #region ApiBase

        /// <summary>
        /// On disconnect the worker is told first and then dropped; a second disconnect would then
        /// call SetConnection on a null worker and throw.
        /// </summary>
        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            // Initialized is set before the worker is released, so a getter racing with disconnect
            // fails the initialization check instead of reaching a released worker.
            Initialized = connected;

            if (!Initialized)
            {
                // The worker gets caller id 0 on disconnect rather than the id stored above.
                Worker.SetConnection(false, 0);
                Worker = null;
            }
        }

        #endregion

        #region Private

        private ReferenceValueSourceWorker Worker { get; set; }

        #endregion

        #region Public

        /// <summary>
        /// Gets the origin of the voltage minimum reference value.
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// // Gets the origin of the voltage minimum reference value.
        /// private ReferenceValueOrigin GetVoltageSource()
        /// {
        ///     return _referenceValueSource.GetVoltageMinimumSource();
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <returns>
        /// Origin of the voltage minimum reference value.
        /// </returns>
        /// <exception cref="ApiException">
        /// Thrown if something fails.
        /// </exception>
        public ReferenceValueOrigin GetVoltageMinimumSource()
        {
            // Every getter checks initialization before touching Worker, since Worker is null once
            // the instance is disconnected.
            ThrowExceptionIfNotInitialized();

            try
            {
                // Returns whatever origin the worker reports; this class adds no caching, so each
                // call goes to the worker again.
                return Worker.GetVoltageMinimumSource();
            }
            catch (Exception exception)
            {
                // Any failure from the worker, including device read errors, reaches the caller
                // wrapped through LogAndWrapException so the exception type seen outside stays
                // uniform.
                throw LogAndWrapException(exception);
            }
        }


        /// <summary>
        /// Gets the origin of the voltage nominal reference value.
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// // Gets the origin of the voltage nominal reference value.
        /// private ReferenceValueOrigin GetVoltageSource()
        /// {
        ///     return _referenceValueSource.GetVoltageSource();
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <returns>
        /// Origin of the voltage nominal reference value.
        /// </returns>
        /// <exception cref="ApiException">
        /// Thrown if something fails.
        /// </exception>
        public ReferenceValueOrigin GetVoltageSource()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                // The nominal getter has no Nominal in its name, unlike its minimum and maximum
                // siblings.
                return Worker.GetVoltageSource();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }


        /// <summary>
        /// Gets the origin of the voltage maximum reference value.
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// // Gets the origin of the voltage maximum reference value.
        /// private ReferenceValueOrigin GetVoltageSource()
        /// {
        ///     return _referenceValueSource.GetVoltageMaximumSource();
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <returns>
        /// Origin of the voltage maximum reference value.
        /// </returns>
        /// <exception cref="ApiException">
        /// Thrown if something fails.
        /// </exception>
        public ReferenceValueOrigin GetVoltageMaximumSource()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                return Worker.GetVoltageMaximumSource();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Gets the origin of the current minimum reference value.
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// // Gets the origin of the current minimum reference value.
        /// private ReferenceValueOrigin GetCurrentSource()
        /// {
        ///     return _referenceValueSource.GetCurrentMinimumSource();
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <returns>
        /// Origin of the current minimum reference value.
        /// </returns>
        /// <exception cref="ApiException">
        /// Thrown if something fails.
        /// </exception>
        public ReferenceValueOrigin GetCurrentMinimumSource()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                return Worker.GetCurrentMinimumSource();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Gets the origin of the current nominalreference value.
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// // Gets the origin of the current nominal reference value.
        /// private ReferenceValueOrigin GetCurrentSource()
        /// {
        ///     return _referenceValueSource.GetCurrentSource();
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <returns>
        /// Origin of the current nominal reference value.
        /// </returns>
        /// <exception cref="ApiException">
        /// Thrown if something fails.
        /// </exception>
        public ReferenceValueOrigin GetCurrentSource()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                return Worker.GetCurrentSource();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Gets the origin of the current maximum reference value.
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// // Gets the origin of the current maximum reference value.
        /// private ReferenceValueOrigin GetCurrentSource()
        /// {
        ///     return _referenceValueSource.GetCurrentMaximumSource();
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <returns>
        /// Origin of the current maximum reference value.
        /// </returns>
        /// <exception cref="ApiException">
        /// Thrown if something fails.
        /// </exception>
        public ReferenceValueOrigin GetCurrentMaximumSource()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                // The current getters follow the same minimum, nominal and maximum triple as
                // voltage and power.
                return Worker.GetCurrentMaximumSource();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Gets the origin of the power minimum reference value.
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// // Gets the origin of the power minimum reference value.
        /// private ReferenceValueOrigin GetPowerSource()
        /// {
        ///     return _referenceValueSource.GetPowerMinimumSource();
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <returns>
        /// Origin of the power minimum reference value.
        /// </returns>
        /// <exception cref="ApiException">
        /// Thrown if something fails.
        /// </exception>
        public ReferenceValueOrigin GetPowerMinimumSource()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                return Worker.GetPowerMinimumSource();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Gets the origin of the power nominal reference value.
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// // Gets the origin of the power nominal reference value.
        /// private ReferenceValueOrigin GetPowerSource()
        /// {
        ///     return _referenceValueSource.GetPowerSource();
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <returns>
        /// Origin of the power nominal reference value.
        /// </returns>
        /// <exception cref="ApiException">
        /// Thrown if something fails.
        /// </exception>
        public ReferenceValueOrigin GetPowerSource()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                return Worker.GetPowerSource();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Gets the origin of the power maximum reference value.
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// // Gets the origin of the power maximum reference value.
        /// private ReferenceValueOrigin GetPowerSource()
        /// {
        ///     return _referenceValueSource.GetPowerMaximumSource();
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <returns>
        /// Origin of the power maximum reference value.
        /// </returns>
        /// <exception cref="ApiException">
        /// Thrown if something fails.
        /// </exception>
        public ReferenceValueOrigin GetPowerMaximumSource()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                return Worker.GetPowerMaximumSource();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Gets the origin of the internal conductance reference value.
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// // Gets the origin of the internal conductance reference value.
        /// private ReferenceValueOrigin GetInternalConductanceSource()
        /// {
        ///     return _referenceValueSource.GetInternalConductanceSource();
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <returns>
        /// Origin of the internal conductance reference value.
        /// </returns>
        /// <exception cref="ApiException">
        /// Thrown if something fails.
        /// </exception>
        public ReferenceValueOrigin GetInternalConductanceSource()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                // Conductance, load resistance and internal resistance each have one origin only,
                // with no minimum or maximum variant.
                return Worker.GetInternalConductanceSource();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Gets the origin of the load resistance reference value.
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// // Gets the origin of the load resistance reference value.
        /// private ReferenceValueOrigin GetLoadResistanceSource()
        /// {
        ///     return _referenceValueSource.GetLoadResistanceSource();
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <returns>
        /// Origin of the load resistance reference value.
        /// </returns>
        /// <exception cref="ApiException">
        /// Thrown if something fails.
        /// </exception>
        public ReferenceValueOrigin GetLoadResistanceSource()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                return Worker.GetLoadResistanceSource();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Gets the origin of the internal resistance reference value.
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// // Gets the origin of the internal resistance reference value.
        /// private ReferenceValueOrigin GetInternalResistanceSource()
        /// {
        ///     return _referenceValueSource.GetInternalResistanceSource();
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <returns>
        /// Origin of the internal resistance reference value.
        /// </returns>
        /// <exception cref="ApiException">
        /// Thrown if something fails.
        /// </exception>
        public ReferenceValueOrigin GetInternalResistanceSource()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                return Worker.GetInternalResistanceSource();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Gets the origin of the controller mode value.
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// // Gets the origin of the controller mode value.
        /// private ReferenceValueOrigin GetControllerModeSource()
        /// {
        ///     return _referenceValueSource.GetControllerModeSource();
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <returns>
        /// Origin of the controller mode value.
        /// </returns>
        /// <exception cref="ApiException">
        /// Thrown if something fails.
        /// </exception>
        public ReferenceValueOrigin GetControllerModeSource()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                // The controller mode origin is asked for the same way as a setpoint origin even
                // though it is a mode rather than a value.
                return Worker.GetControllerModeSource();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Gets the origin of the equipment under test control mode value.
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// // Gets the origin of the equipment under test control mode value.
        /// private ReferenceValueOrigin GetEquipmentUnderTestControlModeSource()
        /// {
        ///     return _referenceValueSource.GetEquipmentUnderTestControlModeSource();
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <returns>
        /// Origin of the equipment under test control mode value.
        /// </returns>
        /// <exception cref="ApiException">
        /// Thrown if something fails.
        /// </exception>
        public ReferenceValueOrigin GetEquipmentUnderTestControlModeSource()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                return Worker.GetEquipmentUnderTestControlModeSource();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Checks if the voltage control modulation is enabled.
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// // Checks if the voltage modulation enabled.
        /// private bool IsVoltageControlModulationEnabled()
        /// {
        ///     return _referenceValueSource.IsVoltageControlModulationEnabled();
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <returns>
        /// <c>true</c> if voltage control modulation is enabled, otherwise <c>false</c>.
        /// </returns>
        /// <exception cref="ApiException">
        /// Thrown if something fails.
        /// </exception>
        public bool IsVoltageControlModulationEnabled()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                // Modulation checks return a plain flag instead of an origin; they follow the same
                // initialization and wrapping rules.
                return Worker.IsVoltageControlModulationEnabled();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Checks if the current control modulation is enabled.
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// // Checks if the current modulation enabled.
        /// private bool IsCurrentControlModulationEnabled()
        /// {
        ///     return _referenceValueSource.IsCurrentControlModulationEnabled();
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <returns>
        /// <c>true</c> if current control modulation is enabled, otherwise <c>false</c>.
        /// </returns>
        /// <exception cref="ApiException">
        /// Thrown if something fails.
        /// </exception>
        public bool IsCurrentControlModulationEnabled()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                return Worker.IsCurrentControlModulationEnabled();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Checks if the power control modulation is enabled.
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// // Checks if the power modulation enabled.
        /// private bool IsPowerControlModulationEnabled()
        /// {
        ///     return _referenceValueSource.IsPowerControlModulationEnabled();
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <returns>
        /// <c>true</c> if power control modulation is enabled, otherwise <c>false</c>.
        /// </returns>
        /// <exception cref="ApiException">
        /// Thrown if something fails.
        /// </exception>
        public bool IsPowerControlModulationEnabled()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                return Worker.IsPowerControlModulationEnabled();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Checks if the load resistance control modulation is enabled.
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// // Checks if the load resistance modulation enabled.
        /// private bool IsLoadResistanceControlModulationEnabled()
        /// {
        ///     return _referenceValueSource.IsLoadResistanceControlModulationEnabled();
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <returns>
        /// <c>true</c> if load resistance control modulation is enabled, otherwise <c>false</c>.
        /// </returns>
        /// <exception cref="ApiException">
        /// Thrown if something fails.
        /// </exception>
        public bool IsLoadResistanceControlModulationEnabled()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                return Worker.IsLoadResistanceControlModulationEnabled();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        #endregion


    }
}

using Ixmeto.G5.Api.System.Internals;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.Api.System
{
    /// <summary>
    /// Provides access to the output control class.
    /// </summary>
    public sealed class OutputControl : Api.Internals.ApiBase
    {
        /// <summary>
        /// Determines whether the sense voltage limit is active or not.
        /// </summary>
        /// <returns>true, if the sense voltage limit is active; otherwise false.</returns>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public bool IsSenseVoltageLimitActive()
        {
            // The wrapped worker call runs only through InvokeApiSpecific, so this class never
            // calls Worker directly outside the constructor and SetConnection; any new accessor
            // should follow the same pattern so failures reach the caller as one API exception.
            return InvokeApiSpecific<bool>(Worker.IsSenseVoltageLimitActive);
        }

        /// <summary>
        /// Determines whether the sense power limit is active or not.
        /// </summary>
        /// <returns>true, if the sense power limit is active; otherwise false.</returns>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public bool IsSensePowerLimitActive()
        {
            return InvokeApiSpecific<bool>(Worker.IsSensePowerLimitActive);
        }

        /// <summary>
        /// Gets the controller status.
        /// </summary>
        /// <returns>The controller status</returns>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public ControllerStatus GetControllerStatus()
        {
            // Like the other getters here, the worker method is passed as a method group, and its
            // return type becomes the return type of InvokeApiSpecific.
            return InvokeApiSpecific(Worker.GetControllerStatus);
        }

        /// <summary>
        /// Gets the parameter Kp for the voltage control low capacity.
        /// </summary>
        /// <returns>The Kp parameter.</returns>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public float GetVoltageControlLowCapacityParameterKp()
        {
            // Low capacity and high capacity voltage control keep separate Kp and Tn pairs, so
            // tuning one pair leaves the other unchanged.
            return InvokeApiSpecific(Worker.GetVoltageControlLowCapacityParameterKp);
        }

        /// <summary>
        /// Sets the parameter Kp for the voltage control low capacity.
        /// </summary>
        /// <param name="kp">The Kp parameter to set</param>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public void SetVoltageControlLowCapacityParameterKp(float kp)
        {
            // Setters wrap the worker call in a lambda because the worker setter takes an argument
            // and returns nothing, which a method group cannot pass here.
            InvokeApiSpecific(() => 
            {
                // The value is passed through unchecked; any range limit on Kp is left to the
                // worker or the device.
                Worker.SetVoltageControlLowCapacityParameterKp(kp);
            });
        }

        /// <summary>
        /// Gets the parameter Tn for the voltage control low capacity.
        /// </summary>
        /// <returns>The Tn parameter.</returns>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public float GetVoltageControlLowCapacityParameterTn()
        {
            return InvokeApiSpecific(Worker.GetVoltageControlLowCapacityParameterTn);
        }

        /// <summary>
        /// Sets the parameter Tn for the voltage control low capacity.
        /// </summary>
        /// <param name="tn">The Tn parameter to set</param>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public void SetVoltageControlLowCapacityParameterTn(float tn)
        {
            InvokeApiSpecific(() =>
            {
                // Tn is forwarded as given, with no check for zero or negative values at this
                // level.
                Worker.SetVoltageControlLowCapacityParameterTn(tn);
            });
        }

        /// <summary>
        /// Gets the parameter Kp for the voltage control high capacity.
        /// </summary>
        /// <returns>The Kp parameter.</returns>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public float GetVoltageControlHighCapacityParameterKp()
        {
            return InvokeApiSpecific(Worker.GetVoltageControlHighCapacityParameterKp);
        }

        /// <summary>
        /// Sets the parameter Kp for the voltage control high capacity.
        /// </summary>
        /// <param name="kp">The Kp parameter to set</param>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public void SetVoltageControlHighCapacityParameterKp(float kp)
        {
            InvokeApiSpecific(() =>
            {
                Worker.SetVoltageControlHighCapacityParameterKp(kp);
            });
        }

        /// <summary>
        /// Gets the parameter Tn for the voltage control high capacity.
        /// </summary>
        /// <returns>The Tn parameter.</returns>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public float GetVoltageControlHighCapacityParameterTn()
        {
            return InvokeApiSpecific(Worker.GetVoltageControlHighCapacityParameterTn);
        }

        /// <summary>
        /// Sets the parameter Tn for the voltage control high capacity.
        /// </summary>
        /// <param name="tn">The Tn parameter to set</param>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public void SetVoltageControlHighCapacityParameterTn(float tn)
        {
            InvokeApiSpecific(() =>
            {
                Worker.SetVoltageControlHighCapacityParameterTn(tn);
            });
        }

        /// <summary>
        /// Gets the parameter Kp for the current control.
        /// </summary>
        /// <returns>The Kp parameter.</returns>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public float GetCurrentControlParameterKp()
        {
            return InvokeApiSpecific(Worker.GetCurrentControlParameterKp);
        }

        /// <summary>
        /// Sets the parameter Kp for the current control.
        /// </summary>
        /// <param name="kp">The Kp parameter to set</param>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public void SetCurrentControlParameterKp(float kp)
        {
            InvokeApiSpecific(() =>
            {
                Worker.SetCurrentControlParameterKp(kp);
            });
        }

        /// <summary>
        /// Gets the parameter Tn for the current control.
        /// </summary>
        /// <returns>The Tn parameter.</returns>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public float GetCurrentControlParameterTn()
        {
            return InvokeApiSpecific(Worker.GetCurrentControlParameterTn);
        }

        /// <summary>
        /// Sets the parameter Tn for the current control.
        /// </summary>
        /// <param name="tn">The Tn parameter to set</param>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public void SetCurrentControlParameterTn(float tn)
        {
            InvokeApiSpecific(() =>
            {
                Worker.SetCurrentControlParameterTn(tn);
            });
        }

        /// <summary>
        /// Gets the parameter Kp for the power control voltage filter.
        /// </summary>
        /// <returns>The Kp parameter.</returns>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public float GetPowerControlVoltageFilterParameterKp()
        {
            // The power control filters have a Kp and a cut off frequency rather than a Tn, unlike
            // the voltage and current controllers above.
            return InvokeApiSpecific(Worker.GetPowerControlVoltageFilterParameterKp);
        }

        /// <summary>
        /// Sets the parameter Kp for the power control voltage filter.
        /// </summary>
        /// <param name="kp">The Kp parameter to set</param>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public void SetPowerControlVoltageFilterParameterKp(float kp)
        {
            InvokeApiSpecific(() =>
            {
                Worker.SetPowerControlVoltageFilterParameterKp(kp);
            });
        }

        /// <summary>
        /// Gets the cut off frequency for the power control voltage filter.
        /// </summary>
        /// <returns>The cut off frequency.</returns>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public float GetPowerControlVoltageFilterCutOffFrequency()
        {
            return InvokeApiSpecific(Worker.GetPowerControlVoltageFilterCutOffFrequency);
        }

        /// <summary>
        /// Sets the cut off frequency for the power control voltage filter.
        /// </summary>
        /// <param name="frequency">The cut off frequency to set</param>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public void SetPowerControlVoltageFilterCutOffFrequency(float frequency)
        {
            InvokeApiSpecific(() =>
            {
                // The frequency is passed on without a range check, so zero or negative values
                // reach the worker unchanged.
                Worker.SetPowerControlVoltageFilterCutOffFrequency(frequency);
            });
        }

        /// <summary>
        /// Gets the parameter Kp for the power control current filter.
        /// </summary>
        /// <returns>The Kp parameter.</returns>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public float GetPowerControlCurrentFilterParameterKp()
        {
            return InvokeApiSpecific(Worker.GetPowerControlCurrentFilterParameterKp);
        }

        /// <summary>
        /// Sets the parameter Kp for the power control current filter.
        /// </summary>
        /// <param name="kp">The Kp parameter to set</param>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public void SetPowerControlCurrentFilterParameterKp(float kp)
        {
            InvokeApiSpecific(() =>
            {
                Worker.SetPowerControlCurrentFilterParameterKp(kp);
            });
        }

        /// <summary>
        /// Gets the cut off frequency for the power control current filter.
        /// </summary>
        /// <returns>The cut off frequency.</returns>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public float GetPowerControlCurrentFilterCutOffFrequency()
        {
            return InvokeApiSpecific(Worker.GetPowerControlCurrentFilterCutOffFrequency);
        }

        /// <summary>
        /// Sets the cut off frequency for the power control current filter.
        /// </summary>
        /// <param name="frequency">The cut off frequency to set</param>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public void SetPowerControlCurrentFilterCutOffFrequency(float frequency)
        {
            InvokeApiSpecific(() =>
            {
                Worker.SetPowerControlCurrentFilterCutOffFrequency(frequency);
            });
        }

        #region Construct/Destruct.

        /// <summary>
        /// The private parameterless constructor keeps the class from being created without a
        /// system, logger and worker.
        /// </summary>
        private OutputControl()
        {
        }

        /// <summary>
        /// Creates an instance of the output control.
        /// </summary>
        /// <param name="system">The system representing the top level object.</param>
        /// <param name="logger">The logging instance.</param>
        /// <param name="callerId">The value of the caller id.</param>
        internal OutputControl(Ixmeto.G5.ApplicationLogic.Base.System.ISystem system, Ixmeto.Common.Logging.ILogging logger, byte callerId) : base(logger)
        {
            // The worker must exist before SetConnection runs, because a disconnect in
            // SetConnection calls into the worker.
            Worker = new OutputControlWorker(system, logger, callerId);
            // Passing true marks the instance initialized and only records the caller id; the
            // worker is not touched on this path.
            SetConnection(true, callerId);
        }

        /// <summary>
        /// Sets the state of the connection.
        /// </summary>
        /// <param name="connected">true for connection established; otherwise disconnected.</param>
        /// <param name="callerId">The value of the caller id.</param>
        protected internal override void SetConnection(bool connected, byte callerId)
        {
            // The caller id is stored before the connection check so it is updated on both connect
            // and disconnect.
            CallerId = callerId;
            // This is an assignment, not a comparison: Initialized takes the value of connected,
            // and the method returns early when connected is true.
            if (Initialized = connected)
            {
                return;
            }
            // On disconnect the worker is told first, with caller id 0, and only then dropped;
            // swapping these lines would call a null worker.
            Worker.SetConnection(false, 0);
            // After this line any call that reaches Worker throws a null reference, which the API
            // wrapper turns into its exception; reconnecting needs a new instance because no
            // worker is created again.
            Worker = null;
        }

        /// <summary>
        /// Gets or sets the instance using for worker - which is doing business logic and hardware accesses.
        /// </summary>
        OutputControlWorker Worker { get; set; }

        #endregion
    }
}

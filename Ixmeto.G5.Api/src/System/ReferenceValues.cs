using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Common;
using System;
using Log = Ixmeto.Common.Logging;

namespace Ixmeto.G5.Api.System
{
    /// <summary>
    /// Provides access to the refrence values of a controller device.
    /// </summary>
    public sealed class ReferenceValues : Api.Internals.ApiBase
    {
        /// <summary>
        /// Gets the reference value, that stands for minimum voltage of the device
        /// </summary>
        /// <returns>reference value of type float</returns>
        public float GetMinimumVoltage()
        {
            // Every public method here checks initialization first, outside the try, so a
            // not-initialized error is not logged and wrapped twice.
            ThrowExceptionIfNotInitialized();
            try
            {
                return ReferenceValuesInstance.GetVoltageMinimum(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// Sets the reference value, that stands for minimum voltage of the device
        /// </summary>
        /// <param name="voltage">
        /// value for reference value minimum voltage of type float
        /// </param>
        public void SetMinimumVoltage(float voltage)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // A false result from the device is turned into an exception, which the catch
                // block below then logs and wraps.
                if (!ReferenceValuesInstance.SetVoltageMinimum(voltage, CallerId))
                {
                    // Thrown inside the try, so it is caught and passed through
                    // LogAndWrapException like any other failure.
                    throw new G5ApiException("SetMinimumVoltage() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// Gets the reference value, that stands for voltage of the device
        /// </summary>
        /// <returns>reference value of type float</returns>
        public float GetVoltage()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ReferenceValuesInstance.GetVoltage(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// Sets the reference value, that stands for voltage of the device
        /// </summary>
        /// <param name="voltage">
        /// value for reference value voltage of type float
        /// </param>
        public void SetVoltage(float voltage)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                if (!ReferenceValuesInstance.SetVoltage(voltage, CallerId))
                {
                    throw new G5ApiException("SetVoltage() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// Gets the reference value, that stands for maximum voltage of the device
        /// </summary>
        /// <returns>reference value of type float</returns>
        public float GetMaximumVoltage()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ReferenceValuesInstance.GetVoltageMaximum(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// Sets the reference value, that stands for maximum voltage of the device
        /// </summary>
        /// <param name="voltage">
        /// value for reference value maximum voltage of type float
        /// </param>
        public void SetMaximumVoltage(float voltage)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                if (!ReferenceValuesInstance.SetVoltageMaximum(voltage, CallerId))
                {
                    throw new G5ApiException("SetMaximumVoltage() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// Gets the reference value, that stands for minimum current of the device
        /// </summary>
        /// <returns>reference value of type float</returns>
        public float GetMinimumCurrent()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ReferenceValuesInstance.GetCurrentMinimum(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// Sets the reference value, that stands for minimum current of the device
        /// </summary>
        /// <param name="current">
        /// value for reference value minimum current of type float
        /// </param>
        public void SetMinimumCurrent(float current)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                if (!ReferenceValuesInstance.SetCurrentMinimum(current, CallerId))
                {
                    throw new G5ApiException("SetMinimumCurrent() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// Gets the reference value, that stands for current of the device
        /// </summary>
        /// <returns>reference value of type float</returns>
        public float GetCurrent()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ReferenceValuesInstance.GetCurrent(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// Sets the reference value, that stands for current of the device
        /// </summary>
        /// <param name="current">
        /// value for reference value current of type float
        /// </param>
        public void SetCurrent(float current)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                if (!ReferenceValuesInstance.SetCurrent(current, CallerId))
                {
                    throw new G5ApiException("SetCurrent() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// Gets the reference value, that stands for maximum current of the device
        /// </summary>
        /// <returns>reference value of type float</returns>
        public float GetMaximumCurrent()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ReferenceValuesInstance.GetCurrentMaximum(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// Sets the reference value, that stands for maximum current of the device
        /// </summary>
        /// <param name="current">
        /// value for reference value maximum current of type float
        /// </param>
        public void SetMaximumCurrent(float current)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                if (!ReferenceValuesInstance.SetCurrentMaximum(current, CallerId))
                {
                    throw new G5ApiException("SetMaximumCurrent() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// Gets the reference value, that stands for minimum power of the device
        /// </summary>
        /// <returns>reference value of type float</returns>
        public float GetMinimumPower()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ReferenceValuesInstance.GetPowerMinimum(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// Sets the reference value, that stands for minimum power of the device
        /// </summary>
        /// <param name="power">
        /// value for reference value minimum power of type float
        /// </param>
        public void SetMinimumPower(float power)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                if (!ReferenceValuesInstance.SetPowerMinimum(power, CallerId))
                {
                    throw new G5ApiException("SetMinimumPower() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// Gets the reference value, that stands for power of the device
        /// </summary>
        /// <returns>reference value of type float</returns>
        public float GetPower()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ReferenceValuesInstance.GetPower(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// Sets the reference value, that stands for power of the device
        /// </summary>
        /// <param name="power">
        /// value for reference value power of type float
        /// </param>
        public void SetPower(float power)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                if (!ReferenceValuesInstance.SetPower(power, CallerId))
                {
                    throw new G5ApiException("SetPower() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// Gets the reference value, that stands for maximum power of the device
        /// </summary>
        /// <returns>reference value of type float</returns>
        public float GetMaximumPower()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ReferenceValuesInstance.GetPowerMaximum(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// Sets the reference value, that stands for maximum power of the device
        /// </summary>
        /// <param name="power">
        /// value for reference value maximum power of type float
        /// </param>
        public void SetMaximumPower(float power)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                if (!ReferenceValuesInstance.SetPowerMaximum(power, CallerId))
                {
                    throw new G5ApiException("SetMaximumPower() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// Gets the reference value, that stands for minimum load resistance of the device
        /// </summary>
        /// <returns>reference value of type float</returns>
        public float GetMinimumLoadResistance()
        {
            // Minimum and maximum load resistance can only be read through this class; only the
            // load resistance itself can be set.
            ThrowExceptionIfNotInitialized();
            try
            {
                return ReferenceValuesInstance.GetLoadResistanceMinimum(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// Gets the reference value, that stands for load resistance of the device
        /// </summary>
        /// <returns>reference value of type float</returns>
        public float GetLoadResistance()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ReferenceValuesInstance.GetLoadResistance(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// Sets the reference value, that stands for load resistance of the device
        /// </summary>
        /// <param name="resistance">
        /// value for reference value load resistance of type float
        /// </param>
        /// <returns>
        /// returns true, when load resistance reference value is set, otherwise returns false
        /// </returns>
        public bool SetLoadResistance(float resistance)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // Unlike most setters here, this one returns the device result and does not throw
                // on false.
                return ReferenceValuesInstance.SetLoadResistance(resistance, CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// Gets the reference value, that stands for maximum load resistance of the device
        /// </summary>
        /// <returns>reference value of type float</returns>
        public float GetMaximumLoadResistance()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ReferenceValuesInstance.GetLoadResistanceMaximum(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// Gets the reference value, that stands for minimum internal resistance of the device
        /// </summary>
        /// <returns>reference value of type float</returns>
        public float GetMinimumInternalResistance()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ReferenceValuesInstance.GetInternalResistanceMinimum(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// Gets the reference value, that stands for internal resistance of the device
        /// </summary>
        /// <returns>reference value of type float</returns>
        public float GetInternalResistance()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ReferenceValuesInstance.GetInternalResistance(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// Sets the reference value, that stands for internal resistance of the device
        /// </summary>
        /// <param name="resistance">
        /// value for reference value internal resistance of type float
        /// </param>
        public void SetInternalResistance(float resistance)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // This setter throws on false, while SetInternalConductance below returns its
                // result instead.
                if (!ReferenceValuesInstance.SetInternalResistance(resistance, CallerId))
                {
                    throw new G5ApiException("SetInternalResistance() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// Gets the reference value, that stands for maximum internal resistance of the device
        /// </summary>
        /// <returns>reference value of type float</returns>
        public float GetMaximumInternalResistance()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ReferenceValuesInstance.GetInternalResistanceMaximum(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// Gets the reference value, that stands for minimum internal conductance of the device
        /// </summary>
        /// <returns>reference value of type float</returns>
        public float GetMinimumInternalConductance()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ReferenceValuesInstance.GetInternalConductanceMinimum(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// Gets the reference value, that stands for internal conductance of the device
        /// </summary>
        /// <returns>reference value of type float</returns>
        public float GetInternalConductance()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ReferenceValuesInstance.GetInternalConductance(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// Sets the reference value, that stands for internal conductance of the device
        /// </summary>
        /// <param name="conductance">
        /// value for reference value internal conductance of type float
        /// </param>
        /// <returns>
        /// returns true, when internal conductance-reference value is set, otherwise returns false
        /// </returns>
        public bool SetInternalConductance(float conductance)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // Returns the device result directly; false is not turned into an exception.
                return ReferenceValuesInstance.SetInternalConductance(conductance, CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// Gets the reference value, that stands for maximum internal conductance of the device
        /// </summary>
        /// <returns>reference value of type float</returns>
        public float GetMaximumInternalConductance()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ReferenceValuesInstance.GetInternalConductanceMaximum(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// Gets the current controller mode of the device
        /// </summary>
        /// <returns>current controller mode as enum value of type ControllerMode</returns>
        public ControllerMode GetControllerMode()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ReferenceValuesInstance.GetControllerMode(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// Sets the reference value, that stands for controller mode of the device
        /// </summary>
        /// <param name="controllerMode">
        /// change controller mode using enum value of type ControllerMode
        /// </param>
        public void SetControllerMode(ControllerMode controllerMode)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // A rejected controller mode raises an API exception instead of returning false.
                if (!ReferenceValuesInstance.SetControllerMode(controllerMode, CallerId))
                {
                    throw new G5ApiException("SetControllerMode() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// Gets the controller mode for the equipment under test of the device
        /// </summary>
        /// <returns>
        /// returns the equipment under test controller mode as enum value of type EquipmentUnderTestControlMode
        /// </returns>
        public EquipmentUnderTestControlMode GetEquipmentUnderTestControlMode()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ReferenceValuesInstance.GetEquipmentUnderTestControlMode(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// Sets the reference value, that stands for controller mode for equipment under test of the device
        /// </summary>
        /// <param name="mode">
        /// change equipment under test controller mode using enum value of type EquipmentUnderTestControlMode
        /// </param>
        /// <returns>
        /// returns true, when equipment under test controller-reference value is set, otherwise returns false
        /// </returns>
        public bool SetEquipmentUnderTestControlMode(EquipmentUnderTestControlMode mode)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // The result is returned, so callers must check false themselves.
                return ReferenceValuesInstance.SetEquipmentUnderTestControlMode(mode, CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// Gets the quadrant mode of the device
        /// </summary>
        /// <returns>current quadrant mode as enum value of type QuadrantMode</returns>
        public QuadrantMode GetQuadrantMode()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ReferenceValuesInstance.GetQuadrantMode(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// Sets the reference value, that stands for quadrant mode of the device
        /// </summary>
        /// <param name="quadrantMode">
        /// change quadrant mode using enum value of type QuadrantMode
        /// </param>
        /// <returns>
        /// returns true, when quadrant-reference value is set, otherwise returns false
        /// </returns>
        public bool SetQuadrantMode(QuadrantMode quadrantMode)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // The license check runs before the mode is written; a handler that throws stops
                // the write, and the exception is wrapped. With no handler attached, the mode is
                // set without a check.
                OnValidateQuadrantLicenseAvailable?.Invoke(quadrantMode);
                // Reached only if every license handler returned without throwing.
                return ReferenceValuesInstance.SetQuadrantMode(quadrantMode, CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// Gets the reference value, that stands for voltage slope of the device
        /// </summary>
        /// <returns>
        /// returns voltage-slope-reference value of type float
        /// </returns>
        public float GetVoltageSlopeLimit()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ReferenceValuesInstance.GetVoltageSlope(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// Sets the reference value, that stands for voltage slope of the device
        /// </summary>
        /// <param name="slope">
        /// value for reference value voltage slope of type float
        /// </param>
        public void SetVoltageSlopeLimit(float slope)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // Setting the slope value does not enable the limit; EnableVoltageSlopeLimit does
                // that separately.
                if (!ReferenceValuesInstance.SetVoltageSlope(slope, CallerId))
                {
                    throw new G5ApiException("SetVoltageSlopeLimit() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// Enables the voltage slope limit of the device
        /// </summary>
        /// <returns>
        /// returns true, when voltage slope limit is switched on, otherwise returns false
        /// </returns>
        public bool EnableVoltageSlopeLimit()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // Enable and disable return the device result instead of throwing on false.
                return ReferenceValuesInstance.EnableVoltageSlope(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// Disables the voltage slope limit of the device
        /// </summary>
        /// <returns>
        /// returns true, when voltage slope limit is switched off, otherwise returns false
        /// </returns>
        public bool DisableVoltageSlopeLimit()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ReferenceValuesInstance.DisableVoltageSlope(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// Checks whether the voltage slope limit is enabled or not
        /// </summary>
        /// <returns>
        /// returns true, when voltage slope limit is switched on, otherwise returns false
        /// </returns>
        public bool IsVoltageSlopeLimitEnabled()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ReferenceValuesInstance.IsVoltageSlopeEnabled(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// Gets the reference value, that stands for current slope of the device
        /// </summary>
        /// <returns>
        /// returns current-slope-reference value of type float
        /// </returns>
        public float GetCurrentSlopeLimit()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ReferenceValuesInstance.GetCurrentSlope(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// Sets the reference value, that stands for current slope of the device
        /// </summary>
        /// <param name="slope">
        /// value for reference value current slope of type float
        /// </param>
        public void SetCurrentSlopeLimit(float slope)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // As with voltage, the current slope value and its enabled state are set through
                // separate calls.
                if (!ReferenceValuesInstance.SetCurrentSlope(slope, CallerId))
                {
                    throw new G5ApiException("SetCurrentSlopeLimit() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// Enables the current slope limit of the device
        /// </summary>
        /// <returns>
        /// returns true, when current slope limit is switched on, otherwise returns false
        /// </returns>
        public bool EnableCurrentSlopeLimit()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ReferenceValuesInstance.EnableCurrentSlope(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// Disables the current slope limit of the device
        /// </summary>
        /// <returns>
        /// returns true, when current slope limit is switched off, otherwise returns false
        /// </returns>
        public bool DisableCurrentSlopeLimit()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ReferenceValuesInstance.DisableCurrentSlope(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// Checks whether the current slope limit is enabled or not
        /// </summary>
        /// <returns>
        /// returns true, when current slope limit is switched on, otherwise returns false
        /// </returns>
        public bool IsCurrentSlopeLimitEnabled()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ReferenceValuesInstance.IsCurrentSlopeEnabled(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// Gets the reference value, that stands for power slope of the device
        /// </summary>
        /// <returns>
        /// returns power-slope-reference value of type float
        /// </returns>
        public float GetPowerSlopeLimit()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ReferenceValuesInstance.GetPowerSlope(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// Sets the reference value, that stands for power slope of the device
        /// </summary>
        /// <param name="slope">
        /// value for reference value power slope of type float
        /// </param>
        public void SetPowerSlopeLimit(float slope)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // A false result becomes an exception here, while the enable and disable calls
                // below return theirs.
                if (!ReferenceValuesInstance.SetPowerSlope(slope, CallerId))
                {
                    throw new G5ApiException("SetPowerSlopeLimit() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// Enables the power slope limit of the device
        /// </summary>
        /// <returns>
        /// returns true, when power slope limit is switched on, otherwise returns false
        /// </returns>
        public bool EnablePowerSlopeLimit()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ReferenceValuesInstance.EnablePowerSlope(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// Disables the power slope limit of the device
        /// </summary>
        /// <returns>
        /// returns true, when power slope limit is switched off, otherwise returns false
        /// </returns>
        public bool DisablePowerSlopeLimit()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ReferenceValuesInstance.DisablePowerSlope(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// Checks whether the power slope limit is enabled or not
        /// </summary>
        /// <returns>
        /// returns true, when power slope limit is switched on, otherwise returns false
        /// </returns>
        public bool IsPowerSlopeLimitEnabled()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ReferenceValuesInstance.IsPowerSlopeEnabled(CallerId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// Attached by code inside the assembly; it is invoked only by SetQuadrantMode.
        /// </summary>
        internal event ValidateQuadrantLicenseAvailableDelegate OnValidateQuadrantLicenseAvailable = null;

        #region Construct/Destruct.

        /// <summary>
        /// The private constructor keeps the class from being created without a system.
        /// </summary>
        private ReferenceValues()
        {
        }

        internal ReferenceValues(ISystem system, Log::ILogging logger, byte callerId) : base(logger)
        {
            // The system is required because every SetConnection call reads its reference values.
            _system = system ?? throw new ArgumentNullException(nameof(system));
            // Runs after _system is set, since SetConnection reads _system.ReferenceValues.
            SetConnection(true, callerId);
        }

        /// <summary>
        /// Sets the state of the connection
        /// </summary>
        /// <param name="connected">true for connection established; otherwise disconnected</param>
        /// <param name="callerId">the value of the caller id</param>
        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            // Unlike the other API classes, a disconnect here only clears Initialized and keeps
            // the reference values instance; calls are blocked by the initialization checks
            // instead.
            Initialized = connected;
            // Read again on every connection change, so a reconnect picks up the system's current
            // reference values instance.
            ReferenceValuesInstance = _system.ReferenceValues;
        }


        /// <summary>
        /// Kept for the object's lifetime so SetConnection can fetch the reference values again.
        /// </summary>
        private readonly ISystem _system;

        #endregion

        /// <summary>
        /// Gets or sets the controller device instance using for hardware access.
        /// </summary>
        private IReferenceValues ReferenceValuesInstance { get; set; }
    }
}

using System;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.Common.Logging;

namespace Ixmeto.G5.Api.System
{
    /// <summary>
    /// This interface can be used to handle all voltage related protection events.
    /// </summary>
    public sealed class VoltageLoadProtection : Api.Internals.ApiBase
    {
        /// <summary>
        ///  It disables adjusting the END FUNCTION Target Voltage Power to Off.
        /// </summary>
        public void DisableMinimumObservation()
        {
            // The initialization check sits outside the try block, so a call made before
            // initialization or after disconnect surfaces as thrown by the base class and is not
            // passed through LogAndWrapException.
            ThrowExceptionIfNotInitialized();
            try
            {
                if (!Voltage.DisableMinimumObservation())
                {
                    // The internal layer reports refusal with a false result instead of an
                    // exception. Throwing here turns that into an error, and the catch below logs
                    // and wraps it like any other failure.
                    throw new G5ApiException("DisableMinimumObservation() return false ");
                }
            }
            catch (Exception e)
            {
                // Every failure inside the try, including the G5ApiException thrown just above,
                // leaves this method only in wrapped form, so callers see one error shape per
                // call.
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  It enables for the output voltage adjusting the END FUNCTION Target Voltage Power to On.
        /// </summary>
        public void EnableMinimumObservation()
        {
            // This runs before Voltage is touched. After SetConnection(false) has set Voltage to
            // null, this check is what keeps a late call from reaching the null member.
            ThrowExceptionIfNotInitialized();
            try
            {
                // Enable and disable are separate calls rather than one call with a flag. Each
                // checks its own boolean result.
                if (!Voltage.EnableMinimumObservation())
                {
                    throw new G5ApiException("EnableMinimumObservation() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This checks if the minimum voltage observation is enable or not.
        /// </summary>
        public bool IsMinimumObservationEnabled()
        {
            // The query only fails by exception. Its boolean result is the observation state
            // itself, not a success flag, so it is returned unchanged.
            ThrowExceptionIfNotInitialized();
            try
            {
                // The value comes straight from the internal layer with no caching, so each call
                // reflects the state it reports at that moment.
                return Voltage.IsMinimumObservationEnabled();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  It disables adjusting the END FUNCTION Target Voltage Power to Off. 
        /// </summary>
        public void DisableMaximumObservation()
        {
            // This follows the same rule as the minimum variant: check initialization first, then
            // turn a false result into a wrapped exception.
            ThrowExceptionIfNotInitialized();
            try
            {
                // The maximum and minimum observations are switched independently. Disabling one
                // leaves the other as it was.
                if (!Voltage.DisableMaximumObservation())
                {
                    throw new G5ApiException("DisableMaximumObservation() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  It enables for the output voltage adjusting the END FUNCTION Target Voltage Power to On.
        /// </summary>
        public void EnableMaximumObservation()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                if (!Voltage.EnableMaximumObservation())
                {
                    throw new G5ApiException("EnableMaximumObservation() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This checks if the maximum voltage observation is enable or not.
        /// </summary>
        public bool IsMaximumObservationEnabled()
        {
            // This reports the maximum observation only. The minimum state has to be queried
            // separately.
            ThrowExceptionIfNotInitialized();
            try
            {
                return Voltage.IsMaximumObservationEnabled();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode gets the upper limit value of the voltage error trip limit in absolute V value.
        /// </summary>
        public float GetUpperErrorTripLimit()
        {
            // The API names "UpperErrorTripLimit" and "LowerErrorTripLimit" map to the internal
            // MaximumErrorLevel and MinimumErrorLevel, so upper means maximum and lower means
            // minimum throughout this class.
            ThrowExceptionIfNotInitialized();
            try
            {
                // The level is returned as the internal layer gives it, with no unit conversion
                // here. The summary states it is in volts.
                return Voltage.GetMaximumErrorLevel();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode sets the upper limit value of the voltage error trip limit in absolute V value.
        /// </summary>
        public void SetUpperErrorTripLimit(float value)
        {
            // No range check is made on value in this layer. Whether a level is accepted is
            // decided entirely by the internal call's boolean result.
            ThrowExceptionIfNotInitialized();
            try
            {
                // A rejected value, for example one outside what the internal layer allows, shows
                // up only as a false result and becomes the exception below.
                if (!Voltage.SetMaximumErrorLevel(value))
                {
                    // The message names the public method rather than the internal
                    // SetMaximumErrorLevel, so log entries match what the caller invoked.
                    throw new G5ApiException("SetUpperErrorTripLimit() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode gets the lower limit value of the voltage error trip limit in absolute V value.
        /// </summary>
        public float GetLowerErrorTripLimit()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Voltage.GetMinimumErrorLevel();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode sets the lower limit value of the voltage error trip limit in absolute V value.
        /// </summary>
        public void SetLowerErrorTripLimit(float value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // The lower error level is set on its own. Nothing here keeps it below the upper
                // level; any such rule is left to the internal call.
                if (!Voltage.SetMinimumErrorLevel(value))
                {
                    throw new G5ApiException("SetLowerErrorTripLimit() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode gets the delay time in seconds for the upper limit voltage error.
        /// </summary>
        public float GetUpperErrorTripLimitDelay()
        {
            // Delays are read and written as float seconds, so fractions such as 0.5 for half a
            // second pass through unchanged.
            ThrowExceptionIfNotInitialized();
            try
            {
                return Voltage.GetMaximumErrorDelay();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode sets the delay time in seconds for the upper limit voltage error.
        /// </summary>
        public void SetUpperErrorTripLimitDelay(float value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // The error delay for the maximum side is independent of the warning delay for the
                // same side.
                if (!Voltage.SetMaximumErrorDelay(value))
                {
                    throw new G5ApiException("SetUpperErrorTripLimitDelay() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode gets the delay time in seconds for the lower limit voltage error.
        /// </summary>
        public float GetLowerErrorTripLimitDelay()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Voltage.GetMinimumErrorDelay();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode sets the delay time in seconds for the lower limit voltage error.
        /// </summary>
        public void SetLowerErrorTripLimitDelay(float value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                if (!Voltage.SetMinimumErrorDelay(value))
                {
                    throw new G5ApiException("SetLowerErrorTripLimitDelay() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode gets the upper limit value of the voltage warning trip limit in absolute V value.
        /// </summary>
        public float GetUpperWarningTripLimit()
        {
            // Warning limits form a separate set of four values beside the error limits. Upper and
            // lower again map to maximum and minimum.
            ThrowExceptionIfNotInitialized();
            try
            {
                return Voltage.GetMaximumWarningLevel();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode sets the upper limit value of the voltage warning trip limit in absolute V value.
        /// </summary>
        public void SetUpperWarningTripLimit(float value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // Nothing here orders warning and error levels against each other. The value is
                // handed on as given.
                if (!Voltage.SetMaximumWarningLevel(value))
                {
                    throw new G5ApiException("SetUpperWarningTripLimit() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode gets the lower limit value of the voltage warning trip limit in absolute V value.
        /// </summary>
        public float GetLowerWarningTripLimit()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Voltage.GetMinimumWarningLevel();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode sets the lower limit value of the voltage warning trip limit in absolute V value.
        /// </summary>
        public void SetLowerWarningTripLimit(float value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // Setting the lower warning level does not change the lower error level.
                if (!Voltage.SetMinimumWarningLevel(value))
                {
                    throw new G5ApiException("SetLowerWarningTripLimit() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode gets the delay time in seconds for the upper limit voltage warning.
        /// </summary>
        public float GetUpperWarningTripLimitDelay()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Voltage.GetMaximumWarningDelay();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode sets the delay time in seconds for the upper limit voltage warning.
        /// </summary>
        public void SetUpperWarningTripLimitDelay(float value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // This follows the same pattern as the other setters: a false result becomes a
                // G5ApiException, which the catch then logs and wraps.
                if (!Voltage.SetMaximumWarningDelay(value))
                {
                    throw new G5ApiException("SetUpperWarningTripLimitDelay() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode gets the delay time in seconds for the lower limit voltage warning.
        /// </summary>
        public float GetLowerWarningTripLimitDelay()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Voltage.GetMinimumWarningDelay();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode sets the delay time in seconds for the lower limit voltage warning.
        /// </summary>
        public void SetLowerWarningTripLimitDelay(float value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                if (!Voltage.SetMinimumWarningDelay(value))
                {
                    throw new G5ApiException("SetLowerWarningTripLimitDelay() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode gets the lower trip limit activation delay.
        /// </summary>
        public float GetLowerTripLimitActivationDelay()
        {
            // This delay exists only on the voltage class. The current and power classes offer no
            // activation delay for the lower limit.
            ThrowExceptionIfNotInitialized();
            try
            {
                return Voltage.GetLowerTripLimitActivationDelay();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode sets the lower trip limit activation delay.
        /// </summary>
        public void SetLowerTripLimitActivationDelay(float value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // The internal method name matches the public one here, unlike the level and delay
                // setters, which are renamed from Minimum and Maximum.
                if (!Voltage.SetLowerTripLimitActivationDelay(value))
                {
                    throw new G5ApiException("SetLowerTripLimitActivationDelay() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }




        /// <summary>
        /// This stays private so the class can only be built through the internal constructor,
        /// which supplies the system, logger and caller id.
        /// </summary>
        private VoltageLoadProtection() { /* force using internal constructor */ }

        internal VoltageLoadProtection(ISystem system, ILogging logger, byte callerId) : base(logger)
        {
            // The internal object is created before SetConnection(true) marks the instance
            // initialized, so no public call can pass the initialization check while Voltage is
            // still null.
            Voltage = new Internals.Voltage(system, logger, callerId);
            // Set created and initialized API immediately.
            SetConnection(true, callerId);
        }

        /// <summary>
        /// A disconnect passes the flag down to the internal object, then drops the reference. This
        /// class never reconnects the member itself.
        /// </summary>
        protected internal override void SetConnection(bool connected, byte callerId)
        {
            // The caller id is stored even on disconnect, so after SetConnection(false, 0) the
            // stored id is 0.
            CallerId = callerId; // store callerId reference
            // Initialized is set before the member is released, so the guard in every public
            // method already refuses calls when Voltage becomes null.
            Initialized = connected;
            if (!Initialized)
            {
                // Deinitialize members
                Voltage.SetConnection(false, 0);
                // Once this is null, only the initialization check stands between a public call
                // and a null access on Voltage.
                Voltage = null;
            }
        }

        /// <summary>
        /// Private property holding the internal voltage object. It is non-null from construction
        /// until a disconnect.
        /// </summary>
        Internals.Voltage Voltage { get; set; }
    }

    /// <summary>
    /// This interface can be used to handle all current related protection events.
    /// </summary>
    public sealed class CurrentLoadProtection : Api.Internals.ApiBase
    {
        /// <summary>
        ///  It disables adjusting the END FUNCTION Target Current Power to Off.
        /// </summary>
        public void DisableMinimumObservation()
        {
            // This class mirrors VoltageLoadProtection for current. The check runs outside the try
            // and is not wrapped.
            ThrowExceptionIfNotInitialized();
            try
            {
                // A false result from the internal current object is turned into the exception
                // below, then logged and wrapped by the catch.
                if (!Current.DisableMinimumObservation())
                {
                    throw new G5ApiException("DisableMinimumObservation() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  It enables for the output current adjusting the END FUNCTION Target Current Power to On.
        /// </summary>
        public void EnableMinimumObservation()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                if (!Current.EnableMinimumObservation())
                {
                    throw new G5ApiException("EnableMinimumObservation() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This checks if the minimum current observation is enable or not.
        /// </summary>
        public bool IsMinimumObservationEnabled()
        {
            // The returned boolean is the observation state and is passed through unchanged.
            ThrowExceptionIfNotInitialized();
            try
            {
                return Current.IsMinimumObservationEnabled();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  It disables adjusting the END FUNCTION Target Current Power to Off. 
        /// </summary>
        public void DisableMaximumObservation()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                if (!Current.DisableMaximumObservation())
                {
                    throw new G5ApiException("DisableMaximumObservation() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  It enables for the output current adjusting the END FUNCTION Target Current Power to On.
        /// </summary>
        public void EnableMaximumObservation()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                if (!Current.EnableMaximumObservation())
                {
                    throw new G5ApiException("EnableMaximumObservation() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This checks if the maximum current observation is enable or not.
        /// </summary>
        public bool IsMaximumObservationEnabled()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Current.IsMaximumObservationEnabled();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode gets the upper limit value of the current error trip limit in absolute A value.
        /// </summary>
        public float GetUpperErrorTripLimit()
        {
            // Upper maps to the internal MaximumErrorLevel. The summary gives the unit as amperes.
            ThrowExceptionIfNotInitialized();
            try
            {
                return Current.GetMaximumErrorLevel();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode sets the upper limit value of the current error trip limit in absolute A value.
        /// </summary>
        public void SetUpperErrorTripLimit(float value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // No range check is made here. Acceptance depends only on the internal call's
                // result.
                if (!Current.SetMaximumErrorLevel(value))
                {
                    throw new G5ApiException("SetUpperErrorTripLimit() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode gets the lower limit value of the current error trip limit in absolute A value.
        /// </summary>
        public float GetLowerErrorTripLimit()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Current.GetMinimumErrorLevel();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode sets the lower limit value of the current error trip limit in absolute A value.
        /// </summary>
        public void SetLowerErrorTripLimit(float value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // The lower error level is set independently of the upper one. Their relative
                // order is not checked here.
                if (!Current.SetMinimumErrorLevel(value))
                {
                    throw new G5ApiException("SetLowerErrorTripLimit() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode gets the delay time in seconds for the upper limit current error.
        /// </summary>
        public float GetUpperErrorTripLimitDelay()
        {
            // Delays are float seconds, passed through unchanged in both directions.
            ThrowExceptionIfNotInitialized();
            try
            {
                return Current.GetMaximumErrorDelay();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode sets the delay time in seconds for the upper limit current error.
        /// </summary>
        public void SetUpperErrorTripLimitDelay(float value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                if (!Current.SetMaximumErrorDelay(value))
                {
                    throw new G5ApiException("SetUpperErrorTripLimitDelay() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode gets the delay time in seconds for the lower limit current error.
        /// </summary>
        public float GetLowerErrorTripLimitDelay()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Current.GetMinimumErrorDelay();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode sets the delay time in seconds for the lower limit current error.
        /// </summary>
        public void SetLowerErrorTripLimitDelay(float value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                if (!Current.SetMinimumErrorDelay(value))
                {
                    throw new G5ApiException("SetLowerErrorTripLimitDelay() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode gets the upper limit value of the current warning trip limit in absolute A value.
        /// </summary>
        public float GetUpperWarningTripLimit()
        {
            // Warning limits are kept separately from the error limits and are not checked against
            // them here.
            ThrowExceptionIfNotInitialized();
            try
            {
                return Current.GetMaximumWarningLevel();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode sets the upper limit value of the current warning trip limit in absolute A value.
        /// </summary>
        public void SetUpperWarningTripLimit(float value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                if (!Current.SetMaximumWarningLevel(value))
                {
                    throw new G5ApiException("SetUpperWarningTripLimit() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode gets the lower limit value of the current warning trip limit in absolute A value.
        /// </summary>
        public float GetLowerWarningTripLimit()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Current.GetMinimumWarningLevel();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode sets the lower limit value of the current warning trip limit in absolute A value.
        /// </summary>
        public void SetLowerWarningTripLimit(float value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                if (!Current.SetMinimumWarningLevel(value))
                {
                    throw new G5ApiException("SetLowerWarningTripLimit() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode gets the delay time in seconds for the upper limit current warning.
        /// </summary>
        public float GetUpperWarningTripLimitDelay()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Current.GetMaximumWarningDelay();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode sets the delay time in seconds for the upper limit current warning.
        /// </summary>
        public void SetUpperWarningTripLimitDelay(float value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                if (!Current.SetMaximumWarningDelay(value))
                {
                    throw new G5ApiException("SetUpperWarningTripLimitDelay() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode gets the delay time in seconds for the lower limit current warning.
        /// </summary>
        public float GetLowerWarningTripLimitDelay()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Current.GetMinimumWarningDelay();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode sets the delay time in seconds for the lower limit current warning.
        /// </summary>
        public void SetLowerWarningTripLimitDelay(float value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                if (!Current.SetMinimumWarningDelay(value))
                {
                    throw new G5ApiException("SetLowerWarningTripLimitDelay() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
 

        /// <summary>
        /// This stays private so construction goes through the internal constructor with its
        /// dependencies.
        /// </summary>
        private CurrentLoadProtection() { /* force using internal constructor */ }

        internal CurrentLoadProtection(ISystem system, ILogging logger, byte callerId) : base(logger)
        {
            // The member is created before the instance is marked initialized, so no call can
            // reach a null Current while the instance counts as initialized.
            Current = new Internals.Current(system, logger, callerId);
            // Set created and initialized API immediately.
            SetConnection(true, callerId);
        }

        protected internal override void SetConnection(bool connected, byte callerId)
        {
            // The caller id is overwritten on every call, including disconnects, which pass 0.
            CallerId = callerId; // store callerId reference
            // The flag is set before the member is released, so public methods reject calls from
            // this point on.
            Initialized = connected;
            if (!Initialized)
            {
                // Deinitialize members
                Current.SetConnection(false, 0);
                // After this, only the initialization guard prevents a null access on Current.
                Current = null;
            }
        }

        /// <summary>
        /// Private property holding the internal current object, valid between construction and
        /// disconnect.
        /// </summary>
        Internals.Current Current { get; set; }
    }
    /// <summary>
    /// This interface can be used to handle all Power related protection events.
    /// </summary>
    public sealed class PowerLoadProtection : Api.Internals.ApiBase
    {
        /// <summary>
        ///  It disables adjusting the END FUNCTION Target Power Power to Off.
        /// </summary>
        public void DisableMinimumObservation()
        {
            // This class mirrors the voltage and current classes for power, using the same guard
            // and wrap pattern.
            ThrowExceptionIfNotInitialized();
            try
            {
                // A false result is converted into an exception here and then wrapped by the
                // catch.
                if (!Power.DisableMinimumObservation())
                {
                    throw new G5ApiException("DisableMinimumObservation() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  It enables for the output Power adjusting the END FUNCTION Target Power Power to On.
        /// </summary>
        public void EnableMinimumObservation()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                if (!Power.EnableMinimumObservation())
                {
                    throw new G5ApiException("EnableMinimumObservation() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This checks if the minimum Power observation is enable or not.
        /// </summary>
        public bool IsMinimumObservationEnabled()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Power.IsMinimumObservationEnabled();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  It disables adjusting the END FUNCTION Target Power Power to Off. 
        /// </summary>
        public void DisableMaximumObservation()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                if (!Power.DisableMaximumObservation())
                {
                    throw new G5ApiException("DisableMaximumObservation() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  It enables for the output Power adjusting the END FUNCTION Target Power Power to On.
        /// </summary>
        public void EnableMaximumObservation()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                if (!Power.EnableMaximumObservation())
                {
                    throw new G5ApiException("EnableMaximumObservation() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This checks if the maximum Power observation is enable or not.
        /// </summary>
        public bool IsMaximumObservationEnabled()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Power.IsMaximumObservationEnabled();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode gets the upper limit value of the Power error trip limit in absolute W value.
        /// </summary>
        public float GetUpperErrorTripLimit()
        {
            // Upper maps to MaximumErrorLevel. The summary gives the unit as watts.
            ThrowExceptionIfNotInitialized();
            try
            {
                return Power.GetMaximumErrorLevel();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode sets the upper limit value of the Power error trip limit in absolute W value.
        /// </summary>
        public void SetUpperErrorTripLimit(float value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // The value is not validated in this layer. The internal call's boolean result
                // decides acceptance.
                if (!Power.SetMaximumErrorLevel(value))
                {
                    throw new G5ApiException("SetUpperErrorTripLimit() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode gets the lower limit value of the Power error trip limit in absolute W value.
        /// </summary>
        public float GetLowerErrorTripLimit()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Power.GetMinimumErrorLevel();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode sets the lower limit value of the Power error trip limit in absolute W value.
        /// </summary>
        public void SetLowerErrorTripLimit(float value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                if (!Power.SetMinimumErrorLevel(value))
                {
                    throw new G5ApiException("SetLowerErrorTripLimit() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode gets the delay time in seconds for the upper limit Power error.
        /// </summary>
        public float GetUpperErrorTripLimitDelay()
        {
            // Delays are float seconds and are not converted.
            ThrowExceptionIfNotInitialized();
            try
            {
                return Power.GetMaximumErrorDelay();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode sets the delay time in seconds for the upper limit Power error.
        /// </summary>
        public void SetUpperErrorTripLimitDelay(float value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                if (!Power.SetMaximumErrorDelay(value))
                {
                    throw new G5ApiException("SetUpperErrorTripLimitDelay() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode gets the delay time in seconds for the lower limit Power error.
        /// </summary>
        public float GetLowerErrorTripLimitDelay()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Power.GetMinimumErrorDelay();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode sets the delay time in seconds for the lower limit Power error.
        /// </summary>
        public void SetLowerErrorTripLimitDelay(float value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                if (!Power.SetMinimumErrorDelay(value))
                {
                    throw new G5ApiException("SetLowerErrorTripLimitDelay() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode gets the upper limit value of the Power warning trip limit in absolute W value.
        /// </summary>
        public float GetUpperWarningTripLimit()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Power.GetMaximumWarningLevel();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode sets the upper limit value of the Power warning trip limit in absolute W value.
        /// </summary>
        public void SetUpperWarningTripLimit(float value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                if (!Power.SetMaximumWarningLevel(value))
                {
                    throw new G5ApiException("SetUpperWarningTripLimit() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode gets the lower limit value of the Power warning trip limit in absolute W value.
        /// </summary>
        public float GetLowerWarningTripLimit()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Power.GetMinimumWarningLevel();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode sets the lower limit value of the Power warning trip limit in absolute W value.
        /// </summary>
        public void SetLowerWarningTripLimit(float value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                if (!Power.SetMinimumWarningLevel(value))
                {
                    throw new G5ApiException("SetLowerWarningTripLimit() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode gets the delay time in seconds for the upper limit Power warning.
        /// </summary>
        public float GetUpperWarningTripLimitDelay()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Power.GetMaximumWarningDelay();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode sets the delay time in seconds for the upper limit Power warning.
        /// </summary>
        public void SetUpperWarningTripLimitDelay(float value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                if (!Power.SetMaximumWarningDelay(value))
                {
                    throw new G5ApiException("SetUpperWarningTripLimitDelay() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode gets the delay time in seconds for the lower limit Power warning.
        /// </summary>
        public float GetLowerWarningTripLimitDelay()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Power.GetMinimumWarningDelay();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        ///  This methode sets the delay time in seconds for the lower limit Power warning.
        /// </summary>
        public void SetLowerWarningTripLimitDelay(float value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                if (!Power.SetMinimumWarningDelay(value))
                {
                    throw new G5ApiException("SetLowerWarningTripLimitDelay() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// This stays private so the class can only be created internally with its dependencies.
        /// </summary>
        private PowerLoadProtection() { /* force using internal constructor */ }

        internal PowerLoadProtection(ISystem system, ILogging logger, byte callerId) : base(logger)
        {
            // The member is created before SetConnection(true) marks the instance initialized.
            Power = new Internals.Power(system, logger, callerId);
            // Set created and initialized API immediately.
            SetConnection(true, callerId);
        }

        protected internal override void SetConnection(bool connected, byte callerId)
        {
            // The caller id is stored on every call, so a disconnect leaves it at 0.
            CallerId = callerId; // store callerId reference
            // Initialized becomes false before Power is nulled, keeping public methods from
            // reaching the null member.
            Initialized = connected;
            if (!Initialized)
            {
                // Deinitialize members
                Power.SetConnection(false, 0);
                Power = null;
            }
        }

      
        /// <summary>
        /// Private property holding the internal power object, non-null only between construction
        /// and disconnect.
        /// </summary>
        Internals.Power Power { get; set; }
    }

    /// <summary>
    /// This interface can be used to handle I²T observation related events.
    /// </summary>
    public sealed class I2TObservation : Api.Internals.ApiBase
    {
        /// <summary>
        /// It enables the continuious current I²T observation
        /// </summary>
        public void EnableObservation()
        {
            // This class wraps the I²T observation, which has a single on/off switch rather than
            // separate minimum and maximum switches.
            ThrowExceptionIfNotInitialized();
            try
            {
                // A false result from enabling becomes a G5ApiException, which the catch then logs
                // and wraps.
                if (!I2TProtection.EnableObservation())
                {
                    throw new G5ApiException("EnableObservation() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// It disables the continuious current I²T observation
        /// </summary>
        public void DisableObservation()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                if (!I2TProtection.DisableObservation())
                {
                    throw new G5ApiException("DisableObservation() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// It checks if the continuious current I²T observation is enable or not
        /// </summary>
        public bool IsObservationEnabled()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // The boolean returned is the observation state, not a success flag.
                return I2TProtection.IsObservationEnabled();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// It gets the I²T limit in A for trip.
        /// </summary>
        public float GetCurrentErrorLimit()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // The summary gives the trip limit in amperes. It is returned unchanged from the
                // internal layer.
                return I2TProtection.GetCurrentErrorLimit();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// It sets the I²T limit in A for trip.
        /// </summary>
        public void SetCurrentErrorLimit(float value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // No validation is done here. Whether the limit is accepted is decided only by the
                // internal result.
                if (!I2TProtection.SetCurrentErrorLimit(value))
                {
                    throw new G5ApiException("SetCurrentErrorLimit() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// It gets the delay time in seconds before the I²T limit for trip becomes enabled.
        /// </summary>
        public float GetCurrentErrorTime()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // The "Time" values are float seconds, read without conversion.
                return I2TProtection.GetCurrentErrorTime();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// It sets the delay time in seconds before the I²T limit for trip becomes enabled.
        /// </summary>
        public void SetCurrentErrorTime(float value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // The error time is set independently of the warning time. Their relative order is
                // not checked here.
                if (!I2TProtection.SetCurrentErrorTime(value))
                {
                    throw new G5ApiException("SetCurrentErrorTime() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// It gets the I²T limit in A for warning.
        /// </summary>
        public float GetCurrentWarningLimit()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return I2TProtection.GetCurrentWarningLimit();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// It sets the I²T limit in A for warning.
        /// </summary>
        public void SetCurrentWarningLimit(float value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // The warning limit is independent of the error limit set through
                // SetCurrentErrorLimit.
                if (!I2TProtection.SetCurrentWarningLimit(value))
                {
                    throw new G5ApiException("SetCurrentWarningLimit() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// It gets the delay time in seconds before the I²T limit for warning becomes enabled.
        /// </summary>
        public float GetCurrentWarningTime()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return I2TProtection.GetCurrentWarningTime();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// It sets the delay time in seconds before the I²T limit for warning becomes enabled.
        /// </summary>
        public void SetCurrentWarningTime(float value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                if (!I2TProtection.SetCurrentWarningTime(value))
                {
                    throw new G5ApiException("SetCurrentWarningTime() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// It gets the continuous current in A.
        /// </summary>
        public float GetContinuousCurrent()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // The continuous current is a separate float value in amperes, alongside the
                // warning and error limits.
                return I2TProtection.GetContinuousCurrent();
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
        /// <summary>
        /// It sets the continuous current in A.
        /// </summary>
        public void SetContinuousCurrent(float value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // A rejected value comes back only as false and becomes the exception below.
                if (!I2TProtection.SetContinuousCurrent(value))
                {
                    throw new G5ApiException("SetContinuousCurrent() return false ");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }
  

        /// <summary>
        /// This stays private so the class can only be built through the internal constructor.
        /// </summary>
        private I2TObservation() { /* force using internal constructor */ }

        internal I2TObservation(ISystem system, ILogging logger, byte callerId) : base(logger)
        {
            // The internal object is created before SetConnection(true), so every guarded call
            // finds I2TProtection set.
            I2TProtection = new Internals.I2TProtection(system,logger, callerId);
            // Set created and initialized API immediately.
            SetConnection(true, callerId);
        }

        protected internal override void SetConnection(bool connected, byte callerId)
        {
            // The caller id is overwritten on disconnect with the 0 passed in.
            CallerId = callerId; // store callerId reference
            // The flag is cleared before the member is released, so the guard rejects later calls.
            Initialized = connected;
            if (!Initialized)
            {
                // Deinitialize members
                I2TProtection.SetConnection(false, 0);
                // After this, I2TProtection stays null. Every public method depends on the
                // initialization check to avoid using it.
                I2TProtection = null;
            }
        }

        /// <summary>
        /// Private property holding the internal I²T object, valid from construction until
        /// disconnect.
        /// </summary>
        Internals.I2TProtection I2TProtection { get; set; }
    }

    /// <summary>
    /// System interface for managing the protection of the system
    /// </summary>
    public sealed class LoadProtection : Api.Internals.ApiBase
    {
        /// <summary>
        /// These four fields are set once in the constructor and cleared to null on disconnect.
        /// Until construction completes they hold null.
        /// </summary>
        private VoltageLoadProtection _voltageLoadProtection = null;
        private CurrentLoadProtection _currentLoadProtection = null;
        private PowerLoadProtection _powerLoadProtection = null;
        private I2TObservation _i2tObservation = null;
        /// <summary>
        /// Returns the VoltageLoadProtection object.
        /// </summary>
      public VoltageLoadProtection GetVoltageLoadProtection()
        {
            // The getters return the stored reference directly, so after a disconnect they return
            // null rather than throwing.
            return _voltageLoadProtection;
        }
        /// <summary>
        /// Returns the CurrentLoadProtection object.
        /// </summary>
        public CurrentLoadProtection GetCurrentLoadProtection()
        {
            return _currentLoadProtection;
        }
        /// <summary>
        /// Returns the PowerLoadProtection object.
        /// </summary>
      public PowerLoadProtection GetPowerLoadProtection()
        {
            return _powerLoadProtection;
        }
        /// <summary>
        /// Returns the I2TObservation object.
        /// </summary>
        public I2TObservation GetI2TObservation()
        {
            // These getters make no initialization check, unlike the methods of the child classes.
            return _i2tObservation;
        }

        /// <summary>
        /// This stays private so LoadProtection is only created internally with a system, logger
        /// and caller id.
        /// </summary>
        private LoadProtection() { /* force using internal constructor */ }

        /// <summary>
        /// Each child gets the same system, logger and caller id but builds its own internal
        /// object. The children share no state through this class.
        /// </summary>
        internal LoadProtection(ISystem system, ILogging logger, byte callerId) : base(logger)
        {
            // Each child's constructor marks that child initialized on its own. The
            // SetConnection(true) below affects only this container, not the children.
            _voltageLoadProtection = new VoltageLoadProtection(system, logger, callerId);
            _currentLoadProtection = new CurrentLoadProtection(system,logger,callerId);
            _powerLoadProtection = new PowerLoadProtection(system, logger, callerId);
            _i2tObservation = new I2TObservation(system,logger,callerId);
 
            // Set created and initialized API immediately.
            SetConnection(true, callerId);
        }

        /// <summary>
        /// Disconnecting the container cascades to all four children. Connecting does not, because
        /// with true the children are left untouched.
        /// </summary>
        protected internal override void SetConnection(bool connected, byte callerId)
        {
            // The caller id is overwritten even on disconnect, and the children receive 0.
            CallerId = callerId; // store callerId reference
            // The container's flag is updated before the children are disconnected.
            Initialized = connected;
            if (!Initialized)
            {
                // Deinitialize members
                _voltageLoadProtection.SetConnection(false, 0);
                // Each child is disconnected before its reference is dropped, so its own internal
                // object is released first. The order runs voltage, current, power, then I²T.
                _voltageLoadProtection = null;
                _currentLoadProtection.SetConnection(false, 0);
                _currentLoadProtection = null;
                _powerLoadProtection.SetConnection(false, 0);
                _powerLoadProtection = null;
                _i2tObservation.SetConnection(false, 0);
                // After this, all four getters return null.
                _i2tObservation = null;
            }
        }
    }
}

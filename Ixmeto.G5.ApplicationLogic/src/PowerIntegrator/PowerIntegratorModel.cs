using System;
using Ch.Ixmeto.Common.Extensions;
using Ixmeto.Common.DeviceControl.CommonSystem;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.ApplicationLogic.Base.System;

namespace Ixmeto.G5.ApplicationLogic.PowerIntegrator
{
    /// <summary>
    /// Dedicated PowerIntegrator Model
    /// </summary>
    public class PowerIntegratorModel : IDisposable
    {
        /// <summary>
        /// Flag used to detect unnecessary calls
        /// to dispose
        /// </summary>
        private bool _disposed;

        private byte CallerId { get; }// dummy constant

        /// <summary>
        /// Gets and sets the system associated to a power integrator model
        /// </summary>
        private ISystem System { get; set; }

        /// <summary>
        /// Gets and sets the output integrator
        /// </summary>
        private IOutputIntegrator OutputIntegrator { get; set; }

        /// <summary>
        /// Gets and sets the system type plate
        /// </summary>
        private ISystemTypePlate SystemTypePlate { get; set; }

        /// <summary>
        /// Gets and sets the MPP energy value at measurement start
        /// </summary>
        private double MppEnergyAtMeasurementStart { get; set; }

        /// <summary>
        /// Gets and sets the device energy value at measurement start
        /// </summary>
        private double DeviceEnergyAtMeasurementStart { get; set; }

        /// <summary>
        /// Gets and sets whether the system interfaces are initialized
        /// </summary>
        private bool SystemInterfacesInitialized { get; set; }

        /// <summary>
        /// Power Integrator Model constructor
        /// </summary>
        /// <param name="system">System</param>
        public PowerIntegratorModel(ISystem system)
        {
            // The system is mandatory; every later read goes through it, so a null here would only
            // surface as a failure on first use.
            if (system == null) { throw new ArgumentNullException(); }

            // All integrator and type plate reads below pass this id, so they all act as caller 0.
            CallerId = 0;

            // Reusing the change handler wires the event and reads the interfaces in one place, so
            // construction and later system switches set the same state.
            SystemChangedHandler(system);
        }

        /// <summary>
        /// Handles system changes
        /// </summary>
        /// <param name="system"></param>
        private void SystemChangedHandler(ICommonSystem system)
        {
            // Unsubscribing from the previous instance first keeps an old system from still
            // calling in after it has been replaced.
            if (System != null) { System.OnSystemChanged -= SystemChangedHandler; }

            //store system instance
            System = (ISystem)system ?? throw new ArgumentNullException();

            // The handler re-subscribes itself on every change, which keeps the model following
            // whichever system instance is current.
            System.OnSystemChanged += SystemChangedHandler;

            // Interfaces are re-read after every switch because the cached integrator and type
            // plate belong to the previous system.
            InitializeSystemInterfaces(System);
        }

        /// <summary>
        /// Initializes system interfaces
        /// </summary>
        /// <param name="system">System</param>
        private void InitializeSystemInterfaces(ISystem system)
        {
            if (system != null)
            {
                OutputIntegrator = System.OutputIntegrator;
                SystemTypePlate = System.SystemTypePlate;
            }

            // Every public read checks this flag first, so a system lacking either interface makes
            // them all return their neutral value instead of throwing.
            SystemInterfacesInitialized = ((OutputIntegrator != null) && (SystemTypePlate != null));
        }

        /// <summary>
        /// Gets the MPP tracking efficiency
        /// </summary>
        /// <returns>Efficiency value, 0 in case of error</returns>
        public float GetMppTrackingEfficiency()
        {
            float retval = default;

            if (SystemInterfacesInitialized)
            {
                // The shadow register has to be assigned before the integrators are read; if
                // assignment fails the method returns 0.
                if ((System.IsConnected) && (System.OutputIntegrator.AssignShadowRegister(0)))
                {
                    //Calculate current energy value
                    double mppEnergyCurrentValue = IntegratorValue.ConvertToDouble(
                        System.OutputIntegrator.GetSystemMppEnergyIntegrator(0),
                        GetEnergyCounterConversionFactor()) - MppEnergyAtMeasurementStart;
                    // Both energies are taken relative to the values stored by the last reset, so
                    // the ratio covers only the period since then.
                    double devEnergyCurrentValue = IntegratorValue.ConvertToDouble(
                        System.OutputIntegrator.GetSystemEnergyIntegrator(0),
                        GetEnergyCounterConversionFactor()) - DeviceEnergyAtMeasurementStart;

                    //Divide present value by the first measured value - avoid division by 0
                    if ((!devEnergyCurrentValue.AlmostEquals(default, 1E-3)) && (!mppEnergyCurrentValue.AlmostEquals(default, double.Epsilon)))
                    {
                        // The result is device energy over MPP energy, rounded to five places; for
                        // example 95.2 over 100.0 gives 0.952. If the device delta is within 1E-3
                        // of zero, or the MPP delta is exactly zero, the method returns 0.
                        retval = (float)Math.Round(devEnergyCurrentValue / mppEnergyCurrentValue, 5);
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// Resets the MPP tracking efficiency
        /// </summary>
        /// <returns></returns>
        //This method here is the pressing of the reset button on the gui
        public bool ResetMppTrackingEfficiency()
        {
            bool retval = false;

            if (SystemInterfacesInitialized)
            {
                if (System.IsConnected)  //requirement M_UI_CFG_25 - check for connection
                {
                    // The baseline is stored only after the shadow register assignment succeeds,
                    // so a failed reset keeps the previous start values.
                    retval = System.OutputIntegrator.AssignShadowRegister(0);

                    if (retval)
                    {
                        //store present value
                        MppEnergyAtMeasurementStart = IntegratorValue.ConvertToDouble(
                            System.OutputIntegrator.GetSystemMppEnergyIntegrator(0),
                            GetEnergyCounterConversionFactor());
                        // Both baselines are captured together, so the efficiency ratio compares
                        // the same interval for MPP and device energy.
                        DeviceEnergyAtMeasurementStart = IntegratorValue.ConvertToDouble(
                            System.OutputIntegrator.GetSystemEnergyIntegrator(0),
                            GetEnergyCounterConversionFactor());
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// Gets the output charge
        /// </summary>
        /// <returns>Output charge</returns>
        public double GetOutputCharge()
        {
            double retval = 0;

            // The short-circuit order matters: the register is only assigned once the interfaces
            // exist and the device is connected.
            if ((SystemInterfacesInitialized) && (System.IsConnected) && (OutputIntegrator.AssignShadowRegister(CallerId)))
            {
                retval = IntegratorValue.ConvertToDouble(OutputIntegrator.GetSystemChargeIntegrator(CallerId), GetChargeCounterConversionFactor());
            }

            return retval;
        }

        /// <summary>
        /// Gets the output energy
        /// </summary>
        /// <returns>Output energy</returns>
        public double GetOutputEnergy()
        {
            double retval = 0;

            if ((SystemInterfacesInitialized) && (System.IsConnected) && (OutputIntegrator.AssignShadowRegister(CallerId)))
            {
                retval = IntegratorValue.ConvertToDouble(OutputIntegrator.GetSystemEnergyIntegrator(CallerId), GetEnergyCounterConversionFactor());
            }

            return retval;
        }

        /// <summary>
        /// Gets energy counter conversion factor
        /// </summary>
        /// <returns>Energy counter conversion factor</returns>
        public float GetEnergyCounterConversionFactor()
        {
            // NaN marks "no factor available" and then flows into the integrator conversion, where
            // it gives a non-numeric result rather than a wrong number.
            float retval = float.NaN;

            if ((SystemInterfacesInitialized) && (System.IsConnected))
            {
                try
                {
                    retval = OutputIntegrator.GetEnergyCounterConversionFactor(CallerId);
                }
                catch (ValueItemException e) when ((ValueItemResult)e.Result == ValueItemResult.FunctionNotImplemented)
                {
                    // Devices that do not implement the factor read get it derived from the type
                    // plate rating, using maximum nominal voltage and the larger absolute current
                    // limit.
                    float maxVoltage = SystemTypePlate.GetMaximumNominalVoltage(CallerId);
                    float maxAbsCurrent = CalculateCurrentMaximumAbsoluteValue(SystemTypePlate);

                    // If either rating is unavailable the factor stays NaN instead of being
                    // calculated from a partial rating.
                    if ((!float.IsNaN(maxVoltage)) && (!float.IsNaN(maxAbsCurrent)))
                    {
                        retval = global::Ixmeto.G5.ApplicationLogic.Base.System.OutputIntegrator.CalculateEnergyCounterConversionFactor(maxVoltage, maxAbsCurrent);
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// Gets charge counter conversion factor
        /// </summary>
        /// <returns>Charge counter conversion factor</returns>
        private float GetChargeCounterConversionFactor()
        {
            float retval = float.NaN;

            // Unlike the energy factor, this only checks the integrator and not the connection;
            // its only caller already ensures both.
            if (OutputIntegrator != null)
            {
                try
                {
                    retval = OutputIntegrator.GetChargeCounterConversionFactor(CallerId);
                }
                catch (ValueItemException e) when ((ValueItemResult)e.Result == ValueItemResult.FunctionNotImplemented)
                {
                    // The fallback charge factor depends only on the current rating, not on
                    // voltage.
                    float maxAbsCurrent = CalculateCurrentMaximumAbsoluteValue(SystemTypePlate);

                    if (!float.IsNaN(maxAbsCurrent))
                    {
                        retval = global::Ixmeto.G5.ApplicationLogic.Base.System.OutputIntegrator.CalculateChargeCounterConversionFactor(maxAbsCurrent);
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// Calculates the maximum absolute value of current
        /// </summary>
        /// <param name="systemTypePlate">System type plate associated to the system</param>
        /// <returns>Maximum absolute value of current</returns>
        private float CalculateCurrentMaximumAbsoluteValue(ISystemTypePlate systemTypePlate)
        {
            float maximumCurrentAbsoluteValue = float.NaN;

            if (systemTypePlate != null)
            {
                // Quadrant 4 can report a negative current limit, which is why both limits are
                // compared by absolute value; for example -60 and 50 give 60.
                float maxCurrentQ4 = systemTypePlate.GetMaximumCurrent(Common.Quadrant.Q4, CallerId);
                float maxCurrentQ1 = systemTypePlate.GetMaximumCurrent(Common.Quadrant.Q1, CallerId);

                // NaN in both quadrants leaves the result NaN; a single missing quadrant is
                // counted as zero by the substitutions that follow.
                if ((!float.IsNaN(maxCurrentQ4)) || (!float.IsNaN(maxCurrentQ1)))
                {
                    maxCurrentQ4 = float.IsNaN(maxCurrentQ4) ? 0.0f : maxCurrentQ4;
                    maxCurrentQ1 = float.IsNaN(maxCurrentQ1) ? 0.0f : maxCurrentQ1;

                    maximumCurrentAbsoluteValue = Math.Max(Math.Abs(maxCurrentQ4), Math.Abs(maxCurrentQ1));
                }
            }

            return maximumCurrentAbsoluteValue;
        }

        /// <summary>
        /// Releases event handler
        /// </summary>
        private void ReleaseEvents()
        {
            // Only the event subscription is released; the system instance itself is not owned
            // here and stays alive.
            if (System != null) { System.OnSystemChanged -= SystemChangedHandler; }
        }

        /// <summary>
        /// Public implementation of IDispose
        /// </summary>
        public void Dispose()
        {
            //call helper method
            DoDispose(false);
            // Use SupressFinalize in case a subclass
            // of this type implements a finalizer.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposing
        /// </summary>
        /// <param name="calledByFinalizer"> Finalizer help variable</param>
        public void DoDispose(bool calledByFinalizer)
        {
            //check to see if Dispose has already been called
            if (!_disposed)
            {
                //release resources
                ReleaseEvents();

                //set persistent flag
                _disposed = true;

            }
        }

        /// <summary>
        /// Finalizer
        /// </summary>
        ~PowerIntegratorModel()
        {
            // call helper method
            DoDispose(true);
        }
    }
}

/*
 * Stands in for a hardware SAS value broker without talking to any device. Every setter and getter
 * only asks the connection manager whether a TopCon device is connected, and reports that flag as
 * success. Getters pair the flag with fixed constants, so their results never change between calls
 * and never reflect values passed to the setters. The float or parameter object is returned even
 * when the flag is false, so callers must test the flag before using the value.
 */
using Ixmeto.G5.WebAPI.Core.BrokerBase;
using Ixmeto.G5.WebAPI.Core.Helper;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Models;
using Ixmeto.G5.WebAPI.Core.Models.FuncGen;
using System.Diagnostics.CodeAnalysis;

namespace Ixmeto.G5.WebAPI.SimServices.Brokers
{
    [ExcludeFromCodeCoverage]
    public class SasValueBrokerSim : SasValueBrokerBase
    {
        public const int MaxNumberOfFunctionPoints = 1000;

        /// <summary>
        /// Constants read by the getters below. No setter writes them, so a value sent through
        /// SetActualIrradiance or SetActualTemperature is never read back.
        /// </summary>
        public const float RemainingTimeOfIrradianceRampDefaultValue = 0.05f;
        public const float RemainingTimeOfTemperatureRampDefaultValue = 0.45f;
        public const float ActualIrradianceDefaultValue = 22.8f;
        public const float ActualTemperatureDefaultValue = 66.2f;
        public const float MppVoltageDefaultValue = 31.1f;
        public const float MppCurrentDefaultValue = 3.15f;
        public const float MppTrackingEfficiencyDefaultValue = 0.99f;
        public const float CalculatedUocDefaultValue = 15.1f;
        public const float CalculatedIscDefaultValue = 3.14f;
        public const float CalculatedMppVoltageDefaultValue = 20f;
        public const float CalculatedMppCurrentDefaultValue = 3f;

        /// <summary>
        /// Only forwards the dependencies to the base class; the ConnectionManager used by every
        /// method below is inherited from it.
        /// </summary>
        public SasValueBrokerSim(ISasValuePropagator valPropagator, ITargetConnectionManager connectionMgr, IWebApiSettings settings) : base(valPropagator, connectionMgr, settings)
        {
        }

        public override bool SetCsiCurveWithMppData(float umpp, float impp)
        {
            // umpp and impp are ignored, so any pair, including negative or NaN values, yields
            // true whenever a device is connected and false otherwise.
            return this.ConnectionManager.IsConnectedToTopConDevice() ? true : false;
        }

        public override bool SetCsiCurveWithUocAndIsc(float uoc, float isc)
        {
            return this.ConnectionManager.IsConnectedToTopConDevice() ? true : false;
        }

        public override bool SetThinFilmCurveWithMppData(float umpp, float impp)
        {
            return this.ConnectionManager.IsConnectedToTopConDevice() ? true : false;
        }
        public override bool SetThinFilmCurveWithUocAndIsc(float uoc, float isc)
        {
            return this.ConnectionManager.IsConnectedToTopConDevice() ? true : false;
        }

        public override bool SetUserDefinedTechnologyCurveWithMppData(SolarArraySimulationCellTechnologyParameters cellTechnologyParameters, float umpp, float impp)
        {
            return this.ConnectionManager.IsConnectedToTopConDevice() ? true : false;
        }

        public override bool SetUserDefinedTechnologyCurveWithUocAndIsc(SolarArraySimulationCellTechnologyParameters cellTechnologyParameters, float uoc, float isc)
        {
            return this.ConnectionManager.IsConnectedToTopConDevice() ? true : false;
        }

        /// <summary>
        /// curvePoints is not inspected, so a null list or one with more than
        /// MaxNumberOfFunctionPoints entries still gives true while connected.
        /// </summary>
        public override bool SetCustomCurve(FunctionPointList curvePoints)
        {
            return this.ConnectionManager.IsConnectedToTopConDevice() ? true : false;
        }

        /// <summary>
        /// No ramp is started and rampTime is ignored, so GetRemainingTimeOfIrradianceRamp keeps
        /// reporting 0.05 after this call.
        /// </summary>
        public override bool SetActualIrradiance(float actualIrradiance, float rampTime)
        {
            return this.ConnectionManager.IsConnectedToTopConDevice() ? true : false;
        }

        public override bool SetActualTemperature(float actualTemperature, float rampTime)
        {
            return this.ConnectionManager.IsConnectedToTopConDevice() ? true : false;
        }

        public override (bool, float) GetRemainingTimeOfIrradianceRamp()
        {
            // When disconnected, this still returns (false, 0.05), so the float is only meaningful
            // when the flag is true.
            return (this.ConnectionManager.IsConnectedToTopConDevice(), RemainingTimeOfIrradianceRampDefaultValue);
        }

        public override (bool, float) GetRemainingTimeOfTemperatureRamp()
        {
            return (this.ConnectionManager.IsConnectedToTopConDevice(), RemainingTimeOfTemperatureRampDefaultValue);
        }

        public override (bool, float) GetActualIrradiance()
        {
            return (this.ConnectionManager.IsConnectedToTopConDevice(), ActualIrradianceDefaultValue);
        }

        public override (bool, float) GetActualTemperature()
        {
            return (this.ConnectionManager.IsConnectedToTopConDevice(), ActualTemperatureDefaultValue);
        }

        public override (bool, float) GetMppVoltage()
        {
            return (this.ConnectionManager.IsConnectedToTopConDevice(), MppVoltageDefaultValue);
        }

        public override (bool, float) GetMppCurrent()
        {
            return (this.ConnectionManager.IsConnectedToTopConDevice(), MppCurrentDefaultValue);
        }

        public override (bool, float) GetMppPower()
        {
            // Derived from the two MPP constants rather than stored: 31.1 × 3.15 gives about 97.97
            // in float arithmetic.
            return (this.ConnectionManager.IsConnectedToTopConDevice(), (MppVoltageDefaultValue * MppCurrentDefaultValue)); 
        }

        public override (bool, float) GetMppTrackingEfficiency()
        {
            return (this.ConnectionManager.IsConnectedToTopConDevice(), MppTrackingEfficiencyDefaultValue);
        }

        public override (bool, float) GetCalculatedUoc()
        {
            return (this.ConnectionManager.IsConnectedToTopConDevice(), CalculatedUocDefaultValue);
        }

        public override (bool, float) GetCalculatedIsc()
        {
            return (this.ConnectionManager.IsConnectedToTopConDevice(), CalculatedIscDefaultValue);
        }

        public override (bool, float) GetCalculatedMppVoltage()
        {
            return (this.ConnectionManager.IsConnectedToTopConDevice(), CalculatedMppVoltageDefaultValue);
        }

        public override (bool, float) GetCalculatedMppCurrent()
        {
            // Multiplying and then dividing by the same voltage returns the current constant. For
            // example, (20 × 3) / 20 = 60 / 20 = 3, and because 60 and 20 are exact in float, the
            // result is exactly 3.
            return (this.ConnectionManager.IsConnectedToTopConDevice(), (CalculatedMppVoltageDefaultValue * CalculatedMppCurrentDefaultValue) / CalculatedMppVoltageDefaultValue);
        }

        public override (bool, SolarArraySimulationCellTechnologyParameters) GetCellTechnologyParameter()
        {
            // A new object is built with the same fixed arguments on each call, so a caller
            // changing the returned instance does not alter what later calls return.
            var cellParameters = new SolarArraySimulationCellTechnologyParameters(
                0.75f, 0.85f, 0.0027140f, 0.07593f, 0.000129f, 0.035f, -0.35f, 0.85f);
            return (this.ConnectionManager.IsConnectedToTopConDevice(), cellParameters);
        }

        public override bool ResetMppTrackingEfficiency()
        {
            // Nothing is reset here, so GetMppTrackingEfficiency still returns 0.99 afterwards.
            // The result depends only on the connection state.
            return this.ConnectionManager.IsConnectedToTopConDevice() ? true : false;
        }
    }
}

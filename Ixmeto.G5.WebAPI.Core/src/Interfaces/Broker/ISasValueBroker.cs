using Ixmeto.Common.Task;

namespace Ixmeto.G5.WebAPI.Core.Interfaces.Broker
{
    /// <summary>
    /// Interface for the solar array simulator value broker. 
    /// As a value provider and periodic task is is used as member of the value provider list.
    /// </summary>
    public interface ISasValueBroker : IValueProvider, IPeriodicTask
    {
        /// <summary>
        /// A technology curve should be defined for the echter 
        /// simulationmodel. To setup this curve, the model has
        /// to calculate optimal curve parameters on Umpp and Impp
        /// for different irradiance and temperatures
        /// 
        /// Set this calculated CSI curve to the model for the defined
        /// irradiance and temperature
        /// </summary>
        /// <param name="umpp">umpp</param>
        /// <param name="impp">impp</param>
        bool SetCsiCurveWithMppData(float umpp, float impp);

        /// <summary>
        /// A technology curve should be defined for the echter 
        /// simulationmodel. To setup this curve, the model has
        /// to calculate optimal curve parameters on uoc and isc 
        /// for different irradiance and temperatures, using
        /// the user defined simulation model parameters.
        /// To this to the correct way on the physical SAS it is
        /// necessary to invoke the method.
        /// <see cref="Ixmeto.G5.WebAPI.Core.Interfaces.Broker.ISasValueBroker.SetCsiCurveWithMppData"/>
        /// using the corresponding Umpp and Impp
        /// </summary>
        /// <param name="uoc">uoc</param>
        /// <param name="isc">isc</param>
        bool SetCsiCurveWithUocAndIsc(float uoc, float isc);

        /// <summary>
        /// A technology curve should be defined for the echter 
        /// simulationmodel. To setup this curve, the model has
        /// to calculate optimal curve parameters on Umpp and Impp
        /// for different irradiance and temperatures
        /// 
        /// Set this calculated ThinFiom curve to the model for the defined
        /// irradiance and temperature
        /// </summary>
        /// <param name="umpp">umpp</param>
        /// <param name="impp">impp</param>
        bool SetThinFilmCurveWithMppData(float umpp, float impp);

        /// <summary>
        /// A technology curve should be defined for the echter 
        /// simulationmodel. To setup this curve, the model has
        /// to calculate optimal curve parameters on uoc and isc 
        /// for different irradiance and temperatures, using
        /// the user defined simulation model parameters.
        /// To this to the correct way on the physical SAS it is
        /// necessary to invoke the method.
        /// <see cref="Ixmeto.G5.WebAPI.Core.Interfaces.Broker.ISasValueBroker.SetThinFilmCurveWithMppData"/>
        /// using the corresponding Umpp and Impp
        /// </summary>
        /// <param name="uoc">uoc</param>
        /// <param name="isc">isc</param>
        bool SetThinFilmCurveWithUocAndIsc(float uoc, float isc);

        /// <summary>
        /// A technology curve should be defined for the echter 
        /// simulationmodel. To setup this curve, the model has
        /// to calculate optimal curve parameters on Umpp and Impp
        /// for different irradiance and temperatures
        /// 
        /// Set this calculated CSI curve to the model for the defined
        /// irradiance and temperature
        /// </summary>
        /// <param name="umpp">umpp</param>
        /// <param name="impp">impp</param>
        bool SetUserDefinedTechnologyCurveWithMppData(Models.SolarArraySimulationCellTechnologyParameters cellTechnologyParameters, float umpp, float impp);

        /// <summary>
        /// A technology curve should be defined for the echter 
        /// simulationmodel. To setup this curve, the model has
        /// to calculate optimal curve parameters on uoc and isc 
        /// for different irradiance and temperatures, using
        /// the user defined simulation model parameters.
        /// To this to the correct way on the physical SAS it is
        /// necessary to invoke the method.
        /// <see cref="Ixmeto.G5.WebAPI.Core.Interfaces.Broker.ISasValueBroker.SetUserDefinedTechnologyCurveWithMppData"/>
        /// using the corresponding Umpp and Impp
        /// </summary>
        /// <param name="uoc">uoc</param>
        /// <param name="isc">isc</param>
        bool SetUserDefinedTechnologyCurveWithUocAndIsc(Models.SolarArraySimulationCellTechnologyParameters cellTechnologyParameters, float uoc, float isc);

        /// <summary>
        /// If the model calculated to physical SAS curve parameters directly and write them
        /// to the physical SAS, this method can be used to call the ramp generator.
        /// </summary>
        /// <param name="curvePoints">the user defined curve point over 0 and 1</param>
        bool SetCustomCurve(Models.FuncGen.FunctionPointList curvePoints);


        /// <summary>
        /// Sets the actual irradiation ramp between 0 and 1 within rampTime seconds
        /// </summary>
        /// <param name="actualIrradiance">irradiation value</param>
        /// <param name="rampTime">the ramp time</param>
        /// <returns>bool</returns>
        bool SetActualIrradiance(float actualIrradiance, float rampTime);

        /// <summary>
        /// Sets the actual temperature ramp in Kelvin within rampTime seconds
        /// </summary>
        /// <param name="actualTemperature">the actual temperature</param>
        /// <param name="rampTime">rampTime</param>
        /// <returns>bool</returns>
        bool SetActualTemperature(float actualTemperature, float rampTime);

        /// <summary>
        /// Gets the result OCV, showing the remaining time of the irradiation ramp
        /// </summary>
        /// <returns>tuple with success and the remaining time of the irradiation ramp</returns> 
        (bool Success, float Time) GetRemainingTimeOfIrradianceRamp();

        /// <summary>
        /// Gets the result OCV, showing the remaining time of the temperature ramp
        /// </summary>
        /// <returns>tuple with success and the remaining time of the irradiation ramp</returns> 
        (bool Success, float Time) GetRemainingTimeOfTemperatureRamp();

        /// <summary>
        /// Gets the actual irradiance
        /// </summary>
        /// <returns>tuple with success and the actual irradiance</returns>
        (bool Success, float Irradiance) GetActualIrradiance();

        /// <summary>
        /// Gets the actual temperature
        /// </summary>
        /// <returns>tuple with success and the actual temperature</returns>
        (bool Success, float Temperature) GetActualTemperature();

        /// <summary>
        /// Gets the result OCV Umpp
        /// </summary>
        /// <returns>tuple with success and result VMPP</returns> 
        (bool Success, float Voltage) GetMppVoltage();

        /// <summary>
        /// Gets the result OCV Impp
        /// </summary>
        /// <returns>tuple with success and result Impp</returns> 
        (bool Success, float Current) GetMppCurrent();

        /// <summary>
        /// Gets the result OCV Pmpp
        /// </summary>
        /// <returns>tuple with success and result Pmpp</returns> 
        (bool Success, float Power) GetMppPower();

        /// <summary>
        /// Gets the result OCV MPP TE
        /// </summary>
        /// <returns>tuple with success and result MPP TE</returns> 
        (bool Success, float TrackingEfficiency) GetMppTrackingEfficiency();

        /// <summary>
        /// Gets the result OCV Uoc
        /// </summary>
        /// <returns>tuple with success and result Uoc</returns> 
        (bool Success, float Uoc) GetCalculatedUoc();


        /// <summary>
        /// Gets the result OCV Isc
        /// </summary>
        /// <returns>tuple with success and result Isc</returns> 
        (bool Success, float Isc) GetCalculatedIsc();


        /// <summary>
        /// Gets the result OCV MPP Voltage
        /// </summary>
        /// <returns>tuple with success and result MPP Voltage</returns> 
        (bool Success, float MppVoltage) GetCalculatedMppVoltage();

        /// <summary>
        /// Gets the result OCV MPP Current
        /// </summary>
        /// <returns>tuple with success and result MPP Current</returns> 
        (bool Success, float MppCurrent) GetCalculatedMppCurrent();

        /// <summary>
        /// Gets the set cell technology parameter
        /// </summary>
        /// <returns>tuple with success and real parameters</returns> 
        (bool Success, Models.SolarArraySimulationCellTechnologyParameters Parameter) GetCellTechnologyParameter();

        /// <summary>
        /// Resets the MPP tracking efficiency
        /// </summary>
        /// <returns>bool</returns>
        bool ResetMppTrackingEfficiency();
    }
}

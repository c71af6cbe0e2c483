using System;

namespace Ixmeto.G5.MathModelEN50530Wrapper;

/// <summary>
/// Wrapper class for the C++ math model for the solar calculations of the EN50530 solar simulator.
/// </summary>
public sealed class MathModelEN50530 : IDisposable
{
    /// <summary>
    /// This is the handle to the native model created in the constructor. Every call on this class
    /// passes it as the first argument. The native state behind it (parameters and the last MPP)
    /// belongs only to this wrapper instance. In .NET 6, nint and IntPtr are the same type, so the
    /// nint returned by the native factory can be stored here directly.
    /// </summary>
    private readonly IntPtr _instanceOfCMathModelEn50530;
    private bool _disposed;

    /// <summary>
    /// Initializes a new instance of the <see cref="MathModelEN50530"/> class.
    /// </summary>
    /// <remarks>
    /// The constructor calls the native library to create an instance of the C++ math model.
    /// </remarks>
    public MathModelEN50530()
    {
        // Each wrapper creates its own native model, so parameters set on one instance do not
        // affect another instance.
        _instanceOfCMathModelEn50530 = NativeMethods.CreateInstanceOfCMathModelEN50530();
    }

    /// <summary>
    /// Sets the nominal irradiance <b>G</b> of the EN50530 solar simulator.
    /// </summary>
    /// <param name="nominalIrradiance">
    /// The nominal irradiance <b>G</b> in [W/m^2].
    /// </param>
    public void SetNominalIrradiance(double nominalIrradiance)
    {
        // Setters pass their value straight to the native instance. There is no range or NaN check
        // on the managed side, so any double reaches the model unchanged.
        NativeMethods.SetNominalIrradiance(_instanceOfCMathModelEn50530, nominalIrradiance);
    }

    /// <summary>
    /// Sets the nominal temperature <b>T<sub>C</sub></b> of the EN50530 solar simulator.
    /// </summary>
    /// <param name="nominalTemperature">
    /// The nominal temperature <b>T<sub>C</sub></b> in [°C].
    /// </param>
    public void SetNominalTemperature(double nominalTemperature)
    {
        NativeMethods.SetNominalTemperature(_instanceOfCMathModelEn50530, nominalTemperature);
    }

    /// <summary>
    /// Sets the open circuit voltage values <b>U<sub>C</sub></b> of the EN50530 solar simulator.
    /// </summary>
    /// <remarks>
    /// <param>
    /// This value is an absolute value.
    /// </param>
    /// </remarks>
    /// <param name="openCircuitVoltage">
    /// The open circuit voltage <b>U<sub>C</sub></b> in [V].
    /// </param>
    public void SetOpenCircuitVoltage(double openCircuitVoltage)
    {
        // The value is stored in the native model as given; the documentation above calls it an
        // absolute value.
        NativeMethods.SetOpenCircuitVoltage(_instanceOfCMathModelEn50530, openCircuitVoltage);
    }

    /// <summary>
    /// Sets the short circuit current values <b>I<sub>C</sub></b> of the EN50530 solar simulator.
    /// </summary>
    /// <param name="shortCircuitCurrent">
    /// The short circuit current <b>I<sub>C</sub></b> in [A].
    /// </param>
    public void SetShortCircuitCurrent(double shortCircuitCurrent)
    {
        NativeMethods.SetShortCircuitCurrent(_instanceOfCMathModelEn50530, shortCircuitCurrent);
    }

    /// <summary>
    /// Sets the fill factor <c>FF<sub>U</sub></c> of the EN50530 solar simulator.
    /// </summary>
    /// <param name="ffu">
    /// The fill factor <c>FF<sub>U</sub></c> of type 1 lamps (for voltage correction).
    /// </param>
    public void SetFFu(double ffu)
    {
        NativeMethods.SetFFu(_instanceOfCMathModelEn50530, ffu);
    }

    /// <summary>
    /// Sets the fill factor <c>FF<sub>I</sub></c> of the EN50530 solar simulator.
    /// </summary>
    /// <param name="ffi">
    /// The fill factor <c>FF<sub>I</sub></c> of type 2 lamps (for irradiation correction).
    /// </param>
    public void SetFFi(double ffi)
    {
        NativeMethods.SetFFi(_instanceOfCMathModelEn50530, ffi);
    }

    /// <summary>
    /// Sets the coefficient of the irradiance correction factor <b>C<sub>G</sub></b> of the EN50530 solar simulator.
    /// </summary>
    /// <param name="cg">
    /// The coefficient of the irradiance correction factor <b>C<sub>G</sub></b> in [1/W/m^2].
    /// </param>
    public void SetCG(double cg)
    {
        NativeMethods.SetCG(_instanceOfCMathModelEn50530, cg);
    }

    /// <summary>
    /// Sets the coefficient of the voltage correction factor <b>C<sub>V</sub></b> of the EN50530 solar simulator.
    /// </summary>
    /// <param name="cv">
    /// The coefficient of the voltage correction factor <b>C<sub>V</sub></b> in [1/W/m^2].
    /// </param>
    public void SetCV(double cv)
    {
        NativeMethods.SetCV(_instanceOfCMathModelEn50530, cv);
    }

    /// <summary>
    /// Sets the coefficient of the irradiation correction factor <b>C<sub>R</sub></b> of the EN50530 solar simulator.
    /// </summary>
    /// <param name="cr">
    /// The coefficient of the irradiation correction factor <b>C<sub>R</sub></b> in [1/W/m^2].
    /// </param>
    public void SetCR(double cr)
    {
        NativeMethods.SetCR(_instanceOfCMathModelEn50530, cr);
    }

    /// <summary>
    /// Sets the world-wide best design value for the temperature coefficient <b>&#x3b1;</b> of the EN50530 solar simulator.
    /// </summary>
    /// <param name="alpha">
    /// The world-wide best design value for the temperature coefficient <b>&#x3b1;</b> in [1/°C].
    /// </param>
    public void SetAlpha(double alpha)
    {
        NativeMethods.SetAlpha(_instanceOfCMathModelEn50530, alpha);
    }

    /// <summary>
    /// Sets the world-wide best design value for the temperature coefficient <b>&#x3b2;</b> of the EN50530 solar simulator.
    /// </summary>
    /// <remarks>
    /// <param>
    /// This value is an absolute value.
    /// </param>
    /// </remarks>
    /// <param name="beta">
    /// The world-wide best design value for the temperature coefficient <b>&#x3b2;</b> in [1/°C].
    /// </param>
    public void SetBeta(double beta)
    {
        // As with the open circuit voltage, beta is documented as an absolute value, so any sign
        // handling is left to the native model.
        NativeMethods.SetBeta(_instanceOfCMathModelEn50530, beta);
    }

    /// <summary>
    /// Returns the nominal irradiance <b>G</b> of the EN50530 solar simulator.
    /// </summary>
    /// <returns>
    /// The nominal irradiance <b>G</b> in [W/m^2].
    /// </returns>
    public double GetNominalIrradiance()
    {
        return NativeMethods.GetNominalIrradiance(_instanceOfCMathModelEn50530);
    }

    /// <summary>
    /// Returns the nominal temperature <b>T<sub>C</sub></b> of the EN50530 solar simulator.
    /// </summary>
    /// <returns>
    /// The nominal temperature <b>T<sub>C</sub></b> in [°C].
    /// </returns>
    public double GetNominalTemperature()
    {
        return NativeMethods.GetNominalTemperature(_instanceOfCMathModelEn50530);
    }

    /// <summary>
    /// Returns the short circuit current <b>I<sub>C</sub></b> of the EN50530 solar simulator.
    /// </summary>
    /// <returns>
    /// The short circuit current <b>I<sub>C</sub></b> in [A].
    /// </returns>
    public double GetShortCircuitCurrent()
    {
        return NativeMethods.GetShortCircuitCurrent(_instanceOfCMathModelEn50530);
    }

    /// <summary>
    /// Returns the fill factor <c>FF<sub>U</sub></c> of the EN50530 solar simulator.
    /// </summary>
    /// <returns>
    /// The fill factor <c>FF<sub>U</sub></c> (for voltage correction).
    /// </returns>
    public double GetFFu()
    {
        return NativeMethods.GetFFu(_instanceOfCMathModelEn50530);
    }

    /// <summary>
    /// Returns the fill factor <c>FF<sub>I</sub></c> of the EN50530 solar simulator.
    /// </summary>
    /// <returns>
    /// The fill factor <c>FF<sub>I</sub></c> (for irradiation correction).
    /// </returns>
    public double GetFFi()
    {
        return NativeMethods.GetFFi(_instanceOfCMathModelEn50530);
    }

    /// <summary>
    /// Returns the the coefficient of the irradiance correction factor <b>C<sub>G</sub></b> of the EN50530 solar simulator.
    /// </summary>
    /// <returns>
    /// The coefficient of the irradiance correction factor <b>C<sub>G</sub></b> in [1/W/m^2].
    /// </returns>
    public double GetCG()
    {
        return NativeMethods.GetCG(_instanceOfCMathModelEn50530);
    }

    /// <summary>
    /// Returns the the coefficient of the voltage correction factor <b>C<sub>V</sub></b> of the EN50530 solar simulator.
    /// </summary>
    /// <returns>
    /// The coefficient of the voltage correction factor <b>C<sub>V</sub></b> in [1/W/m^2].
    /// </returns>
    public double GetCV()
    {
        return NativeMethods.GetCV(_instanceOfCMathModelEn50530);
    }

    /// <summary>
    /// Returns the the coefficient of the irradiation correction factor <b>C<sub>R</sub></b> of the EN50530 solar simulator.
    /// </summary>
    /// <returns>
    /// The coefficient of the irradiation correction factor <b>C<sub>R</sub></b> in [1/W/m^2].
    /// </returns>
    public double GetCR()
    {
        return NativeMethods.GetCR(_instanceOfCMathModelEn50530);
    }

    /// <summary>
    /// Returns the world-wide best design value of the temperature coefficient <b>&#x3b1;</b> of the EN50530 solar simulator.
    /// </summary>
    /// <returns>
    /// The world-wide best design value for the temperature coefficient <b>&#x3b1;</b> in [1/°C].
    /// </returns>
    public double GetAlpha()
    {
        return NativeMethods.GetAlpha(_instanceOfCMathModelEn50530);
    }

    /// <summary>
    /// Returns the world-wide best design value of the temperature coefficient <b>&#x3b2;</b> of the EN50530 solar simulator.
    /// </summary>
    /// <returns>
    /// The world-wide best design value for the temperature coefficient <b>&#x3b2;</b> in [1/°C].
    /// </returns>
    public double GetBeta()
    {
        return NativeMethods.GetBeta(_instanceOfCMathModelEn50530);
    }

    /// <summary>
    /// Creates the I-V-curve of the EN50530 solar simulator.
    /// </summary>
    /// <remarks>
    /// Attention should be paid to the fact that the method is called before setting the values of the voltage and current arrays.
    /// Memory is freed for these arrays. Thus the method in C# very likely fails during execution.!
    ///  </remarks>
    /// <param name="voltageResolution">
    /// The defined voltage resolution of the solar simulator in [V].
    /// </param>
    /// <param name="currentResolution">
    /// The defined current resolution of the solar simulator in [A].
    /// </param>
    /// <param name="maxNumReducedPoints">
    /// The maximum number of reduced points.
    /// </param>
    /// <param name="maxError">
    /// The maximum error for the simulated I-V-curve in [W].
    /// </param>
    /// <param name="pVoltageArray">
    /// The voltage array that holds the voltage values of the I-V-curve.
    /// </param>
    /// <param name="pCurrentArray">
    /// The current array that holds the current values of the I-V-curve.
    /// </param>
    /// <returns>
    /// True if the I-V-curve could be calculated; otherwise, false.
    /// </returns>
    public bool CreateCurve(double voltageResolution, double currentResolution, uint maxNumReducedPoints, double maxError, ref uint numPointsCreated, ref double[] pVoltageArray, ref double[] pCurrentArray)
    {
        // The arrays are passed on by value even though this method takes them by ref. Double
        // arrays are blittable, so the marshaller pins them and hands their addresses to the
        // native side, which writes the curve straight into the caller's buffers. The native side
        // gets no array length, so the caller must allocate both arrays large enough for every
        // point the curve can produce. After the call, numPointsCreated holds the count the native
        // side wrote back.
        return NativeMethods.CreateCurve(_instanceOfCMathModelEn50530, voltageResolution, currentResolution, maxNumReducedPoints, maxError, ref numPointsCreated, pVoltageArray, pCurrentArray);
    }

    /// <summary>
    /// Creates the I-V-curve of the EN50530 solar simulator and additionally determines the MPP of the solar simulator.
    /// </summary>
    /// <remarks>
    /// Attention should be paid to the fact that the method is called before setting the values of the voltage and current arrays.
    /// Memory is freed for these arrays. Thus the method in C# very likely fails during execution.!
    /// </remarks>
    /// <param name="voltageResolution">
    /// The defined voltage resolution of the solar simulator in [V].
    /// </param>
    /// <param name="currentResolution">
    /// The defined current resolution of the solar simulator in [A].
    /// </param>
    /// <param name="maxNumReducedPoints">
    /// The maximum number of reduced points.
    /// </param>
    /// <param name="maxError">
    /// The maximum error for the simulated I-V-curve in [W].
    /// </param>
    /// <param name="voltageResolutionMpp">
    /// The defined voltage resolution for the MPP values of the solar simulator in [V].
    /// </param>
    /// <param name="currentResolutionMpp">
    /// The defined current resolution for the MPP values of the solar simulator in [A].
    /// </param>
    /// <param name="doResolutionRounding">
    /// Determines whether the MPP voltage and current values shall be rounded with regard to their resolutions.
    /// </param>
    /// <param name="pVoltageArray">
    /// The voltage array that holds the voltage values of the I-V-curve.
    /// </param>
    /// <param name="pCurrentArray">
    /// The current array that holds the current values of the I-V-curve.
    /// </param>
    /// <returns>
    /// True if the I-V-curve could be calculated; otherwise, false.
    /// </returns>
    public bool CreateCurveAndCalculateMpp(double voltageResolution, double currentResolution, uint maxNumReducedPoints,
        double maxError, double voltageResolutionMpp, double currentResolutionMpp, bool doResolutionRounding,
        ref uint numPointsCreated, ref double[] pVoltageArray, ref double[] pCurrentArray)
    {
        // Same buffer rules as CreateCurve: both arrays are pinned for the call, and the native
        // side writes into them without knowing their length. The MPP found here stays in the
        // native instance and is read afterwards through GetCalculatedMPPVoltage and
        // GetCalculatedMPPCurrent.
        return NativeMethods.CreateCurveAndCalculateMpp(_instanceOfCMathModelEn50530, voltageResolution, currentResolution, maxNumReducedPoints,
            maxError, voltageResolutionMpp, currentResolutionMpp, doResolutionRounding, ref numPointsCreated,
            pVoltageArray, pCurrentArray);
    }

    /// <summary>
    /// Returns the short circuit current of the EN50530 solar simulator at a given forward temperature T<sub>forward</sub> and 
    /// irradiance G<sub>forward</sub>.
    /// </summary>
    /// <remarks>
    /// Please note that this method does not perform any checks against the limits of the solar simulator,
    /// e.g. minimum short circuit current.
    /// </remarks>
    /// <param name="irradiance">
    /// The forward irradiance G<sub>forward</sub> in [W/m^2].
    /// </param>
    /// <param name="temperature">
    /// The forward temperature T<sub>forward</sub> in [°C].
    /// </param>
    /// <returns>
    /// The short circuit current I<sub>SC,forward</sub> in [A].
    /// </returns>
    public double GetShortCircuitCurrentAt(double irradiance, double temperature)
    {
        // The result is computed from the parameters currently set on this instance, so every
        // setter that should affect it must be called first.
        return NativeMethods.GetShortCircuitCurrentAt(_instanceOfCMathModelEn50530, irradiance, temperature);
    }

    /// <summary>
    /// Returns the open circuit voltage of the EN50530 solar simulator at a given forward temperature T<sub>forward</sub> and irradiance
    /// G<sub>forward</sub>.
    /// Returns the calculated open circuit voltage considering the desired U<sub>OC</sub> of the solar simulator.
    /// </summary>
    /// <remarks>
    /// Please note that this method does not perform any checks against the limits of the solar simulator,
    /// e.g. minimum open circuit voltage.
    /// </remarks>
    /// <param name="irradiance">
    /// The forward irradiance G<sub>forward</sub> in [W/m^2].
    /// </param>
    /// <param name="temperature">
    /// The forward temperature T<sub>forward</sub> in [°C].
    /// </param>
    /// <returns>
    /// The open circuit voltage U<sub>OC,forward</sub> in [V].
    /// </returns>
    public double GetOpenCircuitVoltageAt(double irradiance, double temperature)
    {
        // This result includes the configured open circuit voltage, while
        // GetOpenCircuitVoltageRealAt excludes it. Both use the same irradiance and temperature
        // inputs.
        return NativeMethods.GetOpenCircuitVoltageAt(_instanceOfCMathModelEn50530, irradiance, temperature);
    }

    /// <summary>
    /// Returns the open circuit voltage of the EN50530 solar simulator at a given forward temperature T<sub>forward</sub> and irradiance
    /// G<sub>forward</sub>.
    /// Returns the real open circuit voltage excluding the desired U<sub>OC</sub> of the solar simulator.
    /// </summary>
    /// <remarks>
    /// Please note that this method does not perform any checks against the limits of the solar simulator,
    /// e.g. minimum open circuit voltage.
    /// </remarks>
    /// <param name="irradiance">
    /// The forward irradiance G<sub>forward</sub> in [W/m^2].
    /// </param>
    /// <param name="temperature">
    /// The forward temperature T<sub>forward</sub> in [°C].
    /// </param>
    /// <returns>
    /// The open circuit voltage U<sub>OC,forward</sub> in [V].
    /// </returns>
    public double GetOpenCircuitVoltageRealAt(double irradiance, double temperature)
    {
        return NativeMethods.GetOpenCircuitVoltageRealAt(_instanceOfCMathModelEn50530, irradiance, temperature);
    }

    /// <summary>
    /// Enable or disable debug output from the MathModell.
    /// </summary>
    public void EnableDebugOutput(bool enable)
    {
        // In DllImport, bool is marshalled by default as a 4-byte Win32 BOOL. The native signature
        // must use a matching 4-byte type, and the same applies to the bool results of the curve
        // functions and to doResolutionRounding.
        NativeMethods.EnableDebugOutput(_instanceOfCMathModelEn50530, enable);
    }

    /// <summary>
    /// Rounds a given number based on a given resolution and gives the resulting nominal value back.
    /// </summary>
    /// <remarks>
    /// The method takes a given number and rounds it based on a given resolution.
    /// The returning value is given back as nominal value in bit. The returning round value
    /// is just a value from the variable handed over to be executed.
    ///
    /// E.g. 23.8 in A with a resolution of 0.02 A round to 23.80, what has a nominal value of 3081 (of 4095).
    /// The method just returns '3081'.
    /// 23.8 in V with a resolution of 0.3 V round to 23.7, what has a nominal value of 1358 (of 1800).
    /// The method just returns '1358'.
    ///
    /// First: The number will be rounded by resolution to a round number as description.
    /// Second: The rounded number is used to calculate the nominal value and return it as number.
    ///
    /// </remarks>
    /// <param name="valueToRound">
    ///	 The number to round referred to resolution's unit.
    ///	 E.g. resolution 0.02 A => round to A (23.8),
    ///	 E.g. resolution 0.3 V => round to V (23.8).
    /// </param>
    /// <param name="nominalValue">
    /// Holds the nominal value of the handed over number which is adjusted based on the resolution.
    /// </param>
    /// <returns>
    /// The number that was handed over in the function with rounding (resolution-handling).
    /// </returns>
    public double Round(double valueToRound, double resolution, ref int nominalValue)
    {
        // One native call gives two results. The return value is the value rounded to the
        // resolution, in the caller's unit; for example, 23.8 at 0.3 V gives 23.7. The device
        // count is written to nominalValue through the ref parameter.
        return NativeMethods.Round(_instanceOfCMathModelEn50530, valueToRound, resolution, ref nominalValue);
    }

    /// <summary>
    /// Returns the calculated MPP voltage of the last I-V-curve created.
    /// </summary>
    /// <returns>
    /// The last calculated MPP voltage.
    /// </returns>
    public double GetCalculatedMPPVoltage()
    {
        // This reads state left in the native instance by the last curve calculation. The value
        // stays the same until another curve is created on this instance.
        return NativeMethods.GetCalculatedMPPVoltage(_instanceOfCMathModelEn50530);
    }

    /// <summary>
    /// Returns the calculated MPP current of the last I-V-curve created.
    /// </summary>
    /// <returns>
    /// The last calculated MPP current.
    /// </returns>
    public double GetCalculatedMPPCurrent()
    {
        return NativeMethods.GetCalculatedMPPCurrent(_instanceOfCMathModelEn50530);
    }

    #region iDispose

    /// <summary>
    /// Disposes the MathModelEN50530 instance. After the instance is disposed no further method can be called
    /// on this type.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        // After an explicit dispose the finalizer has nothing left to do, so it is suppressed.
        // This also keeps the GC from holding the object for an extra finalization pass.
        GC.SuppressFinalize(this);
    }

    private void Dispose(bool calledFromDispose)
    {
        // This guard makes repeated Dispose calls no-ops, so the native release runs at most once
        // for each wrapper.
        if (!_disposed)
        {
            // The native instance is unmanaged, so both the explicit Dispose path and the
            // finalizer path release it.
            NativeMethods.DisposeInstanceOfCMathModelEN50530(_instanceOfCMathModelEn50530);

            // The flag is set on both paths, so Dispose called after finalization has started, or
            // called twice, does nothing.
            _disposed = true;
        }
    }

    /// <summary>
    /// Called from the destructor. A dispose will automatically take place.
    /// </summary>
    ~MathModelEN50530()
    {
        // This runs only when Dispose was never called, because Dispose suppresses finalization.
        Dispose(false);
    }

    #endregion
}

using System;
using System.Runtime.InteropServices;

namespace Ixmeto.G5.MathModelEN50530Wrapper;

/// <summary>
/// Provides access to the native methods of the wrapped library.
/// </summary>
internal static class NativeMethods
{
    /// <summary>
    /// The name of the dynamic link library.
    /// </summary>
    private const string DllName = "libIxmeto.G5.MathModelEN50530Native.so";

    /// <summary>
    /// Wrapper method for the native function for creating an instance of the mathmodel.
    /// </summary>
    /// <returns>
    /// A pointer to the mathmodel instance.
    /// </returns>
    [DllImport(DllName, EntryPoint = "CreateInstance", CallingConvention = CallingConvention.Cdecl)]
    internal static extern nint
        CreateInstanceOfCMathModelEN50530(); 
    
    /// <summary>
    /// Wrapper method for the native function for disposing an instance of the mathmodel.
    /// </summary>
    [DllImport(DllName, EntryPoint = "DisposeInstance", CallingConvention = CallingConvention.Cdecl)]
    internal static extern nint
        DisposeInstanceOfCMathModelEN50530(IntPtr instanceOfCMathModelEn50530);

    /// <summary>
    /// Wrapper method for the native function for setting the nominal irradiance of the mathmodel.
    /// </summary>
    [DllImport(DllName, EntryPoint = "SetNominalIrradiance", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void SetNominalIrradiance(IntPtr instance, double nominalIrradiance);
    
    /// <summary>
    /// Wrapper method for the native function for setting the nominal temperature of the mathmodel.
    /// </summary>
    [DllImport(DllName, EntryPoint = "SetNominalTemperature", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void SetNominalTemperature(IntPtr instance, double nominalTemperature);

    /// <summary>
    /// Wrapper method for the native function for setting the open circuit voltage of the mathmodel.
    /// </summary>
    [DllImport(DllName, EntryPoint = "SetOpenCircuitVoltage", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void SetOpenCircuitVoltage(IntPtr instance, double openCircuitVoltage);
    
    /// <summary>
    /// Wrapper method for the native function for setting the short circuit current of the mathmodel.
    /// </summary>
    [DllImport(DllName, EntryPoint = "SetShortCircuitCurrent", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void SetShortCircuitCurrent(IntPtr instance, double shortCircuitCurrent);
    
    /// <summary>
    /// Wrapper method for the native function for setting the fill factor <b>U</b> of the mathmodel.
    /// </summary>
    [DllImport(DllName, EntryPoint = "SetFFu", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void SetFFu(IntPtr instance, double ffu);

    /// <summary>
    /// Wrapper method for the native function for setting the fill factor <b>I</b> of the mathmodel.
    /// </summary>
    [DllImport(DllName, EntryPoint = "SetFFi", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void SetFFi(IntPtr instance, double ffi);

    /// <summary>
    /// Wrapper method for the native function for setting the irradiance correction coefficient 
    /// <b>C<sub>G</sub></b> of the mathemodel
    /// </summary>
    [DllImport(DllName, EntryPoint = "SetCG", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void SetCG(IntPtr instance, double cg);

    /// <summary>
    /// Wrapper method for the native function for setting the voltage correction coefficient 
    /// <b>C<sub>V</sub></b> of the mathemodel
    /// </summary>
    [DllImport(DllName, EntryPoint = "SetCV", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void SetCV(IntPtr instance, double cv);

    /// <summary>
    /// Wrapper method for the native function for setting the irradiance correction coefficient 
    /// <b>C<sub>R</sub></b> of the mathemodel
    /// </summary>
    [DllImport(DllName, EntryPoint = "SetCR", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void SetCR(IntPtr instance, double cr);

    /// <summary>
    /// Wrapper method for the native function for setting the temperature coefficient 
    /// <b>&#x3b1;</b> of the mathemodel
    /// </summary>
    [DllImport(DllName, EntryPoint = "SetAlpha", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void SetAlpha(IntPtr instance, double alpha);

    /// <summary>
    /// Wrapper method for the native function for setting the temperature coefficient 
    /// <b>&#x3b2;</b> of the mathemodel
    /// </summary>
    [DllImport(DllName, EntryPoint = "SetBeta", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void SetBeta(IntPtr instance, double beta);

    /// <summary>
    /// Wrapper method for the native function for getting the nominal irradiance of the mathmodel.
    /// </summary>
    [DllImport(DllName, EntryPoint = "GetNominalIrradiance", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double GetNominalIrradiance(IntPtr instance);
    
    /// <summary>
    /// Wrapper method for the native function for getting the nominal temperature of the mathmodel.
    /// </summary>
    [DllImport(DllName, EntryPoint = "GetNominalTemperature", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double GetNominalTemperature(IntPtr instance);

    /// <summary>
    /// Wrapper method for the native function for getting the short circuit current of the mathmodel.
    /// </summary>
    [DllImport(DllName, EntryPoint = "GetShortCircuitCurrent", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double GetShortCircuitCurrent(IntPtr instance);
    
    /// <summary>
    /// Wrapper method for the native function for getting the fill factor <b>U</b> of the mathmodel.
    /// </summary>
    [DllImport(DllName, EntryPoint = "GetFFu", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double GetFFu(IntPtr instance);

    /// <summary>
    /// Wrapper method for the native function for getting the fill factor <b>I</b> of the mathmodel.
    /// </summary>
    [DllImport(DllName, EntryPoint = "GetFFi", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double GetFFi(IntPtr instance);

    /// <summary>
    /// Wrapper method for the native function for getting the irradiance correction coefficient 
    /// <b>C<sub>G</sub></b> of the mathemodel
    /// </summary>
    [DllImport(DllName, EntryPoint = "GetCG", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double GetCG(IntPtr instance);

    /// <summary>
    /// Wrapper method for the native function for getting the voltage correction coefficient 
    /// <b>C<sub>V</sub></b> of the mathemodel
    /// </summary>
    [DllImport(DllName, EntryPoint = "GetCV", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double GetCV(IntPtr instance);

    /// <summary>
    /// Wrapper method for the native function for getting the irradiance correction coefficient 
    /// <b>C<sub>R</sub></b> of the mathemodel
    /// </summary>
    [DllImport(DllName, EntryPoint = "GetCR", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double GetCR(IntPtr instance);

    /// <summary>
    /// Wrapper method for the native function for getting the temperature coefficient 
    /// <b>&#x3b1;</b> of the mathemodel
    /// </summary>
    [DllImport(DllName, EntryPoint = "GetAlpha", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double GetAlpha(IntPtr instance);

    /// <summary>
    /// Wrapper method for the native function for getting the temperature coefficient 
    /// <b>&#x3b2;</b> of the mathemodel
    /// </summary>
    [DllImport(DllName, EntryPoint = "GetBeta", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double GetBeta(IntPtr instance);
    
    /// <summary>
    /// Wrapper method for the native function for creating the I-V-curve based on the mathmodel.
    /// </summary>
    [DllImport(DllName, EntryPoint = "CreateCurve", CallingConvention = CallingConvention.Cdecl)]
    internal static extern bool CreateCurve(IntPtr instance, double voltageResolution, double currentResolution, 
        uint maxNumReducedPoints, double maxError, ref uint numPointsCreated, [MarshalAs(UnmanagedType.LPArray)] double [] pVoltageArray, [MarshalAs(UnmanagedType.LPArray)] double [] pCurrentArray);

    /// <summary>
    /// Wrapper method for the native function for creating the I-V-curve based on the mathmodel.
    /// This method additionally calculates the MPP of the solar simulator.
    /// </summary>
    [DllImport(DllName, EntryPoint = "CreateCurveAndCalculateMpp", CallingConvention = CallingConvention.Cdecl)]
    internal static extern bool CreateCurveAndCalculateMpp(IntPtr instance, double voltageResolution, double currentResolution,
        uint maxNumReducedPoints, double maxError, double voltageResolutionMpp, double currentResolutionMpp,
        bool doResolutionRounding, ref uint numPointsCreated, [MarshalAs(UnmanagedType.LPArray)] double[] pVoltageArray, [MarshalAs(UnmanagedType.LPArray)] double[] pCurrentArray);
    
    
    /// <summary>
    /// Wrapper method for the native function for returning the short circuit current of 
    /// the mathmodel at a given forward irradiance and temperature.
    /// </summary>
    [DllImport(DllName, EntryPoint = "GetShortCircuitCurrentAt", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double GetShortCircuitCurrentAt(IntPtr instance, double irradiance, double temperature);

    /// <summary>
    /// Wrapper method for the native function for returning the calculated open circuit voltage of 
    /// the mathmodel at a given forward irradiance and temperature considering the desired open circuit voltage.
    /// </summary>
    [DllImport(DllName, EntryPoint = "GetOpenCircuitVoltageAt", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double GetOpenCircuitVoltageAt(IntPtr instance, double irradiance, double temperature);

    /// <summary>
    /// Wrapper method for the native function for returning the open circuit voltage of 
    /// the mathmodel at a given forward irradiance and temperature excluding the desired open circuit voltage.
    /// </summary>
    [DllImport(DllName, EntryPoint = "GetOpenCircuitVoltageRealAt", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double GetOpenCircuitVoltageRealAt(IntPtr instance, double irradiance, double temperature);

    /// <summary>
    /// Wrapper method for the native function for enabling or disabling debug-output of the mathmodel.
    /// </summary>
    [DllImport(DllName, EntryPoint = "EnableDebugOutput", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void EnableDebugOutput(IntPtr instance, bool enable);

    /// <summary>
    /// Wrapper method for the native function for rounding the given resolution.
    /// </summary>
    [DllImport(DllName, EntryPoint = "Round", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double Round(IntPtr instance, double valueToRound, double resolution, ref int nominalValue);

    /// <summary>
    /// Wrapper method for the native function for getting the calculate MPP voltage of the last I-V-curve created.
    /// </summary>
    [DllImport(DllName, EntryPoint = "GetCalculatedMPPVoltage", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double GetCalculatedMPPVoltage(IntPtr instance);
    
    /// <summary>
    /// Wrapper method for the native function for getting the calculate MPP current of the last I-V-curve created.
    /// </summary>
    [DllImport(DllName, EntryPoint = "GetCalculatedMPPCurrent", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double GetCalculatedMPPCurrent(IntPtr instance);

}

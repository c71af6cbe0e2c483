using System;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.FunctionGeneratorWrapper
{
    internal static class NativeMethods
    {
        /// <summary>
        /// Name of the dynamic link library.
        /// Depending on the operating system, the file name is platform dependent:
        /// Windows => Ixmeto.G5.FunctionGeneratorNative.dll
        /// Linux => libIxmeto.G5.FunctionGeneratorNative.so
        /// </summary>
#if PLATFORM_WINDOWS
        #warning Platform = PLATFORM_WINDOWS, DLL Name in Custom.NET Code => "Ixmeto.G5.FunctionGeneratorNative"
        private const string DllName = "Ixmeto.G5.FunctionGeneratorNative";
#elif PLATFORM_LINUX
        #warning Platform = PLATFORM_LINUX, DLL Name in Custom.NET Code => "libIxmeto.G5.FunctionGeneratorNative.so"
        private const string DllName = "libIxmeto.G5.FunctionGeneratorNative.so";
#else
        #warning Platform = UNKNOWN, DLL Name in Custom.NET Code => "libIxmeto.G5.FunctionGeneratorNative.so"
        private const string DllName = "libIxmeto.G5.FunctionGeneratorNative.so";
#endif

        #region general management

        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_GetNewInstance", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern IntPtr GetNewInstance();

        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_FreeInstance", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void FreeInstance(IntPtr instanceToFree);

        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_GetExecutionFrequency", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern UInt32 GetExecutionFrequency();

        #endregion general management

        #region setters - each function-block configuration setting

        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetType", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void SetType(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, Waveform functionType);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetAmplitude", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void SetAmplitude(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float amplitude);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetFrequency", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void SetFrequency(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float frequency);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_GetFrequency", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern float GetFrequency(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetSymmetry", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void SetSymmetry(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float symmetry);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetExponentialTimeConstant", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void SetExponentialTimeConstant(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float exponentialTimeConstant);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetRectifyAmplitudeEnable", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void SetRectifyAmplitudeEnable(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, bool rectifyAmplitudeEnable);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetExpEnvelopeEnable", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void SetExpEnvelopeEnable(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, bool expEnvelopeEnable);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetScale", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void SetScale(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float scale);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetOffset", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void SetOffset(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float offset);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetRampTime", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void SetRampTime(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float rampTime);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetNumberOfPeriods", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void SetNumberOfPeriods(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, uint numberOfPeriods);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetInputFilterFrequency", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void SetInputFilterFrequency(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float inputFilterFrequency);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetInputScalingFactor", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void SetInputScalingFactor(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float inputScalingFactor);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetNumberOfPoints", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void SetNumberOfPoints(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, uint numberOfPoints);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetPoint", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void SetPoint(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, uint number, float xValue, float yValue);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetAAPInputType", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void SetAAPInputType(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, FunctionGeneratorPhysicalQuantity aapInputType);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetAAPFilterEnable", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void SetAAPFilterEnable(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, bool aapFilterEnable);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetSweepFunctionRepeatTimes", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void SetSweepFunctionRepeatTimes(IntPtr functionGeneratorHandle, uint sweepFunctionRepeatTimes);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_EnableFunction", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void EnableFunction(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, bool enableFunction);

        #endregion setters - each function-block configuration setting

        #region setter - sequencer configuration

        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetDelay", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void SetDelay(IntPtr functionGeneratorHandle, float delay);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetEndActionCallback", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void SetEndActionCallback(IntPtr functionGeneratorHandle, FunctionGeneratorSequenceFinishBehaviour endAction, EndActionCallBack endActionCallback);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetEndAction", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void SetEndAction(IntPtr functionGeneratorHandle, FunctionGeneratorSequenceFinishBehaviour endAction);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_TriggerStart", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void TriggerStart(IntPtr functionGeneratorHandle);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_Stop", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void Stop(IntPtr functionGeneratorHandle);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_PauseExecution", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void PauseExecution(IntPtr functionGeneratorHandle);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetGeneralEnable", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void SetGeneralEnable(IntPtr functionGeneratorHandle, bool generalEnable);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetTriggerMode", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void SetTriggerMode(IntPtr functionGeneratorHandle, FunctionGeneratorTriggerMode triggerMode);

        #endregion setter - sequencer configuration

        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_Run", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void Run(IntPtr functionGeneratorHandle);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetAAPInput", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        unsafe internal static extern void SetAAPInput(IntPtr functionGeneratorHandle, float*[] inputs);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_Init", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void Init(IntPtr functionGeneratorHandle);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_GetActualOutput", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern float GetActualOutput(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetFrequencySweepEnable", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern float SetFrequencySweepEnable(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, bool sweepEnable);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetFrequencySweepStart", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern float SetFrequencySweepStartFrequency(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float startFrequency);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetFrequencySweepStop", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern float SetFrequencySweepStopFrequency(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float stopFrequency);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetFrequencySweepTime", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern float SetFrequencySweepSweepTime(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float sweepTime);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_CalculateFrequencySweepTimeFromPeriods", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern float CalculateFrequencySweepTimeFromPeriods(float startFrequency, float stopFrequency, ushort pointsPerSweep, ushort dwellPeriodsPerPoint,
            FunctionGeneratorSweepMode growth);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetFrequencySweepPointsPerSweep", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern float SetFrequencySweepPointsPerSweep(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, ushort pointsPerSweep);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetFrequencySweepDwellTimePerPoint", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern float SetFrequencySweepDwellTimePerPoint(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float dwellTimePerPoint);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetFrequencySweepGrowth", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern float SetFrequencySweepSweepMode(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, FunctionGeneratorSweepMode growth);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetFrequencySweepRepeatBehaviour", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern float SetFrequencySweepEndBehavior(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, FrequencySweepEndBehavior sweepRepeatBehaviour);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetFrequencySweepDwellPeriodsPerPoint", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void SetFrequencySweepDwellPeriodsPerPoint(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, ushort dwellPeriodsPerPoint);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetFrequencySweepDwellMode", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void SetFrequencySweepDwellMode(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, FunctionGeneratorSweepDwellMode sweepDwellMode);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetAmplitudeSweepEnable", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern float SetPeakSweepEnable(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, bool sweepEnable);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetAmplitudeSweepStart", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern float SetPeakSweepStart(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float startPeak);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetAmplitudeSweepStop", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern float SetPeakSweepStop(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float stopPeak);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetAmplitudeSweepTime", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern float SetPeakSweepSweepTime(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float sweepTime);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetAmplitudeSweepPointsPerSweep", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern float SetPeakSweepPointsPerSweep(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, ushort pointsPerSweep);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetAmplitudeSweepDwellTimePerPoint", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern float SetPeakSweepDwellTimePerPoint(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float dwellTime);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetAmplitudeSweepGrowth", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern float SetPeakSweepSweepMode(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, FunctionGeneratorSweepMode growth);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetAmplitudeSweepRepeatBehaviour", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern float SetPeakSweepEndBehavior(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, PeakSweepEndBehavior sweepRepeatBehaviour);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_SetSweepBlockTime", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern float SetSweepBlockTime(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float blockTime);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_GetFrequencySweepCalculatedFrequency", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern float GetFrequencySweepCalculatedFrequency(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset);
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "FNG_GetAmplitudeSweepCalculatedAmplitude", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern float GetAmplitudeSweepCalculatedAmplitude(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset);
        
        internal delegate void EndActionCallBack();
    }
}

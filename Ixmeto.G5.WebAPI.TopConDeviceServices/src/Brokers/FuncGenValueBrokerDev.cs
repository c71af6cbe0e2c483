/*
 * Connects the web-side function generator model to the device's .NET API. Each read, write,
 * command or preview request becomes a call on an object fetched from the factory singleton. The
 * device getters and setters first ask the connection manager whether a device is connected. They
 * then call the API inside a try block that logs failures, so in most paths callers get a flag or
 * a fallback rather than an exception. Private converters translate web enums and sweep models
 * into device types and back. The preview methods take timing from Model.PreviewTimeSettings, skip
 * the connection check, and reserve memory with MemoryFailPoint before building their result
 * lists.
 */
using Ixmeto.G5.Api;
using Ixmeto.G5.Api.System;
using Ixmeto.G5.Common;
using Ixmeto.G5.WebAPI.Core.BrokerBase;
using Ixmeto.G5.WebAPI.Core.Helper;
using Ixmeto.G5.WebAPI.Core.Helper.FuncGen;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Models.FuncGen;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Ixmeto.G5.WebAPI.TopConDeviceServices.Brokers
{
	/// <summary>
	/// Broker that talks to the connected device. Every getter returns a success flag with a
	/// fallback value, and every setter reports whether the call was issued. When not connected,
	/// nothing is sent and false is returned.
	/// </summary>
	public class FuncGenValueBrokerDev : FuncGenValueBrokerBase
	{
		/// <summary>
		/// Each access fetches a fresh object through the factory singleton. When no system
		/// instance exists, it yields null, and the chained properties below become null as well.
		/// </summary>
		private FunctionGenerator? DeviceFuncGen
		{
			// Every chained property below calls this getter once per access. A setter that runs
			// FuncGenBlockConfig?.SetX() and then tests FuncGenBlockConfig != null therefore walks
			// the whole factory chain twice, and its result flag reflects only the second lookup.
			get { return Api.System.G5FactorySystem.Instance?.GetFunctionGenerator(); }
		}

		/// <summary>
		/// Sequence storage, loading, deletion and the auto-load number all go through this object.
		/// No other method in this class reaches the sequence manager.
		/// </summary>
		private FunctionGeneratorSequenceManagement? DeviceFuncGenSequenceMgr
		{
			get { return DeviceFuncGen?.GetFunctionGeneratorSequenceManagement(); }
		}

		/// <summary>
		/// Serves both the plain sample preview and the invalid range query. CalculateCurve reaches
		/// it with ?., while CalculateCurveFull and GetInvalidRanges use !. and rely on their
		/// general catch blocks to log the NullReferenceException.
		/// </summary>
		private FunctionGeneratorPreview? DevicePreview
		{
			get { return DeviceFuncGen?.GetFunctionGeneratorPreview(); }
		}

		/// <summary>
		/// Serves the duration calculation, the envelope preview and the optimized preview. Like
		/// DevicePreview, it is fetched fresh on each access, so each preview call starts from a
		/// new lookup.
		/// </summary>
		private FunctionGeneratorPreviewOptimization? DevicePreviewOpt
		{
			get { return DeviceFuncGen?.GetFunctionGeneratorPreviewOptimization(); }
		}

		/// <summary>
		/// Holds the per-block settings: control mode, base function, peak, frequency, offset,
		/// symmetry, base function repetitions, ramp, envelope, AAP input and function points. Most
		/// getters and setters in this class go through it.
		/// </summary>
		private FunctionGeneratorBlockConfiguration? FuncGenBlockConfig
		{
			get { return DeviceFuncGen?.GetFunctionGeneratorBlockConfiguration(); }
		}

		/// <summary>
		/// Holds the settings that sit around the blocks: block repetitions, the delay between
		/// them, trigger mode and the sequence finish behaviour.
		/// </summary>
		private FunctionGeneratorSequenceConfiguration? FuncGenSequenceConfig
		{
			get { return DeviceFuncGen?.GetFunctionGeneratorSequenceConfiguration(); }
		}

		/// <summary>
		/// The model is seeded with defaults so previews and the web side have values before any
		/// read from the device. CycleTime is 1/48000 s, about 20.8 µs.
		/// </summary>
		public FuncGenValueBrokerDev(IFuncGenValuePropagator valPropagator, ITargetConnectionManager connectionMgr, IWebApiSettings settings) : base(valPropagator, connectionMgr, settings)
		{
			// The seeds describe a manual-trigger sine with peak 200 at 50 Hz, no offset and one
			// block repetition. No method in this class writes these Model values back from the
			// device; the getters only return what they read.
			Model = new Core.Models.FuncGen.FuncGenModel
			{
				ActualFuncGenState = Core.Models.FuncGen.FuncGenModel.FuncGenState.Disabled,
				SequenceFinishedBehaviour = Core.Models.FuncGen.FuncGenModel.FuncGenBehaviour.VoltageOff,
				BaseFunction = Core.Models.FuncGen.FuncGenModel.BaseFunctionType.Sine,
				TriggerMode = Core.Models.FuncGen.FuncGenModel.FuncGenTrigger.Manual,
				PeakValue = 200.0f,
				Frequency = 50.0f,
				Offset = 0.0f,
				Symmetry = 50,
				BlockRepetitions = 1u,
				AapInputScale = 1.5f,
				AapInputFilterCutOffFrequency = 10.0f,
				ManualScalingEnabled = true,
				RampTime = 20.0f,
				ExponentialEnvelopeTimeConstant = 33.0f,
				CycleTime = 1.0f / 48000.0f,
				AapPhysicalQuantityInputValue = Core.Models.FuncGen.FuncGenModel.AapPhysicalQuantityInputType.Voltage
			};

			// Both sweep parameter objects are created here, so the peak sweep branch in
			// CalculateOptimizedCurve never dereferences null.
			Model.FrequencySweepParameters = new Core.Models.FuncGen.FrequencySweepParameters();
			Model.PeakSweepParameters = new Core.Models.FuncGen.PeakSweepParameters();
		}

		// Part to communicate with device only -------------------------------------------------
		public override (bool, Core.Models.FuncGen.FuncGenModel.FuncGenControlModeType) GetFuncGenControlMode()
		{
			// The pair (false, Unknown) is what callers receive when disconnected, when the block
			// configuration is missing, or when the API throws. The flag, not the mode, tells
			// these cases apart from a real read.
			var valueRead = false;
			var controlMode = Core.Models.FuncGen.FuncGenModel.FuncGenControlModeType.Unknown;

			// The connection is asked on every call, so nothing learned in one call is reused by
			// the next.
			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug("\tFuncGenValueBrokerDev: .NetAPI Call: GetControlMode.");
					var devControlMode = FuncGenBlockConfig?.GetControlMode();
					// The value is cast back from the nullable that the null-conditional access
					// produced. A null means no block configuration, and the result then stays
					// (false, Unknown).
					if (devControlMode != null)
					{
						(valueRead, controlMode) = ConvertControlMode((FunctionGeneratorControlMode)devControlMode);
					}
				}
				catch (Exception ex)
				{
					// Every exception type is caught here, so this getter never throws to its
					// caller. The same broad catch is used by most getters and setters below, but
					// not by the function point, sequence management and AAP input methods.
					Log.LogError($"FuncGenValueBrokerDev.GetFuncGenControlMode caught an API exception: {ex.Message}");
				}
			}

			return (valueRead, controlMode);
		}

		public override bool SetFuncGenControlMode(Core.Models.FuncGen.FuncGenModel.FuncGenControlModeType mode)
		{
			// Stays false on every path except a mapped mode written while a block configuration
			// is found.
			var valueWritten = false;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					// Unmapped modes such as Unknown are rejected before anything reaches the device.
					var (converted, newMode) = ConvertControlMode(mode);
					if (converted)
					{
						Log.LogDebug($"\tFuncGenValueBrokerDev: .NetAPI Call: SetControlMode {newMode}.");
						// With no block configuration available, the null-conditional call does
						// nothing and false is reported. The same holds for every ?. setter in
						// this class.
						FuncGenBlockConfig?.SetControlMode(newMode);
						// The flag only records that a fresh lookup found a block configuration.
						// It carries no confirmation from the device that the mode took effect.
						valueWritten = FuncGenBlockConfig != null;
					}
				}
				catch (Exception ex)
				{
					// The broad catch means a device rejection of the mode also ends as false
					// here, not as an exception.
					Log.LogError($"FuncGenValueBrokerDev.GetFuncGenControlMode caught an API exception: {ex.Message}");
				}
			}

			return valueWritten;
		}

		public override (bool, Core.Models.FuncGen.FuncGenModel.FuncGenState) GetFuncGenState()
		{
			// This state is read from the generator object itself, not from the block or sequence
			// configuration.
			var valueRead = false;
			var state = Core.Models.FuncGen.FuncGenModel.FuncGenState.Unknown;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug("\tFuncGenValueBrokerDev: .NetAPI Call: GetState.");
					// A missing generator leaves devFuncGenState null, which leads to the error
					// branch below rather than the catch.
					var devFuncGenState = DeviceFuncGen?.GetState();
					if (devFuncGenState != null)
					{
						state = ConvertFuncGenState((FunctionGeneratorState)devFuncGenState);
						valueRead = true;
					}
					else
					{
						// Among the tuple getters, only this one logs a null device result. The
						// others return their fallback without a log entry.
						Log.LogError("FuncGenValueBrokerDev:GetFuncGenState query failed.");
					}
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev:GetFuncGenState caught an exception: {ex.Message}");
				}
			}

			return (valueRead, state);
		}

		public override bool ExecuteCommand(Core.Models.FuncGen.FuncGenModel.FuncGenCommand command)
		{
			// Unlike the getters and setters, ExecuteCommand catches only G5ApiException. Any
			// other exception type thrown by SetCommand propagates to the caller, not just the
			// null case noted below.
			var commandExecuted = false;
			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					// An unknown command is logged and reported as not executed, and the device is
					// never called.
					var (converted, cmd) = ConvertFuncGenCommand(command);
					if (converted)
					{
						Log.LogDebug($"\tFuncGenValueBrokerDev: .NetAPI Call: SetCommand {cmd}.");
						// A null DeviceFuncGen throws NullReferenceException here. Only
						// G5ApiException is caught, so that exception reaches the caller.
						DeviceFuncGen!.SetCommand(cmd);
						// Set only after SetCommand returns without throwing, so true means the
						// device accepted the call without a G5ApiException.
						commandExecuted = true;
					}
					else
					{
						// An unmapped command has already been logged by ConvertFuncGenCommand, so
						// this failure path produces two log entries.
						Log.LogError($"ExecuteCommand conversion failed");
					}
				}
				catch (G5ApiException ex)
				{
					Log.LogError($@"ExecuteCommand {command} caught an exception {ex.Message}");
				}
			}
			else
			{
				// This is the only method here that logs a skipped call when disconnected. The
				// other device methods return their fallback silently.
				Log.LogWarning($"Executing the command {command} skipped not connected");
			}

			return commandExecuted;
		}

		// function part
		public override (bool, Core.Models.FuncGen.FuncGenModel.BaseFunctionType) GetBaseFunction()
		{
			// valueRead is taken from ConvertWaveForm below rather than set directly, so a device
			// waveform without a web counterpart yields (false, Unknown).
			var valueRead = false;
			var baseFunction = Core.Models.FuncGen.FuncGenModel.BaseFunctionType.Unknown;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug("\tFuncGenValueBrokerDev: .NetAPI Call: GetBaseFunction.");
					// That converter's default branch does not log, so an unmapped device waveform
					// fails here without any log entry.
					var baseFormDev = FuncGenBlockConfig?.GetBaseFunction();
					if (baseFormDev != null)
					{
						(valueRead, baseFunction) = ConvertWaveForm((FunctionGeneratorFunctionType)baseFormDev);
					}
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.GetBaseFunction caught an API exception: {ex.Message}");
				}
			}

			return (valueRead, baseFunction);
		}

		public override bool SetBaseFunction(Core.Models.FuncGen.FuncGenModel.BaseFunctionType baseFunctionType)
		{
			var valueWritten = false;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					// ConvertWaveForm maps the web Square to the device's Rectangle and Sas to
					// SolarArraySimulation. The other names match one to one.
					var (converted, waveForm) = ConvertWaveForm(baseFunctionType);
					if (converted)
					{
						Log.LogDebug($"\tFuncGenValueBrokerDev: .NetAPI Call: SetBaseFunction {waveForm}.");
						FuncGenBlockConfig?.SetBaseFunction(waveForm);
						valueWritten = FuncGenBlockConfig != null;
					}
					else
					{
						// The converter has already logged this type, so a refused waveform is
						// logged twice.
						Log.LogError($"FuncGenValueBrokerDev.SetBaseFunction unsupported waveform: {baseFunctionType}");
					}
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.SetBaseFunction caught an API exception: {ex.Message}");
				}
			}

			return valueWritten;
		}

		// amplitude part
		public override (bool, float) GetPeakValue()
		{
			var valueRead = false;
			// A real peak of 0 and a failed read carry the same value, so callers must check the
			// flag. This getter does not store the result in Model.PeakValue.
			var amplitude = 0.0f;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug("\tFuncGenValueBrokerDev: .NetAPI Call: GetPeakValue.");
					var peakValueDev = FuncGenBlockConfig?.GetPeakValue();
					if (peakValueDev != null)
					{
						// The cast unwraps the nullable produced by ?. and happens only after the
						// null test, so it cannot throw for a missing configuration.
						amplitude = (float)peakValueDev;
						valueRead = true;
					}
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.GetPeakValue caught an API exception: {ex.Message}");
				}
			}

			return (valueRead, amplitude);
		}

		public override bool SetPeakValue(float amplitude)
		{
			var valueWritten = false;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug($"\tFuncGenValueBrokerDev: .NetAPI Call: SetPeakValue {amplitude}.");
					// The amplitude is forwarded unchanged. No range or sign check is made on this
					// side.
					FuncGenBlockConfig?.SetPeakValue(amplitude);
					valueWritten = FuncGenBlockConfig != null;
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.SetPeakValue caught an API exception: {ex.Message}");
				}
			}

			return valueWritten;
		}

		public override (bool, bool) IsPeakSweepEnabled()
		{
			var valueRead = false;
			// The second item has meaning only when the first is true. A failed read also reports
			// sweep disabled.
			var sweepEnabled = false;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug("\tFuncGenValueBrokerDev: .NetAPI Call: IsPeakSweepEnabled.");
					var sweepEnabledDev = FuncGenBlockConfig?.IsPeakSweepEnabled();
					if (sweepEnabledDev != null)
					{
						sweepEnabled = (bool)sweepEnabledDev;
						valueRead = true;
					}
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.IsPeakSweepEnabled caught an API exception: {ex.Message}");
				}
			}

			return (valueRead, sweepEnabled);
		}

		public override bool EnablePeakSweep(bool enable)
		{
			var valueWritten = false;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug($"\tFuncGenValueBrokerDev: .NetAPI Call: EnablePeakSweep {enable}.");
					// Enabling and disabling are separate API calls, and the bool argument only
					// chooses which one runs.
					if (enable)
						FuncGenBlockConfig?.EnablePeakSweep();
					else
						FuncGenBlockConfig?.DisablePeakSweep();
					valueWritten = FuncGenBlockConfig != null;
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.EnablePeakSweep caught an API exception: {ex.Message}");
				}
			}

			return valueWritten;
		}

		public override (bool, Core.Models.FuncGen.PeakSweepParameters?) GetPeakSweepParameters()
		{
			var valueRead = false;
			// Stays null unless the device object converts, so callers receive null with false on
			// every failure path.
			Core.Models.FuncGen.PeakSweepParameters? param = null;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug("\tFuncGenValueBrokerDev: .NetAPI Call: GetPeakSweepParameters.");
					// paramDev has the device's peak sweep type, which selects the peak overload
					// of ConvertSweepParametersToWeb.
					var paramDev = FuncGenBlockConfig?.GetPeakSweepParameters();
					param = ConvertSweepParametersToWeb(paramDev);
					// When the configuration is missing, paramDev is null and the conversion above
					// throws before this line. Keep the flag after the conversion so that case
					// still reports false.
					valueRead = true;
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.GetPeakSweepParameters caught an API exception: {ex.Message}");
				}
			}

			return (valueRead, param);
		}

		public override bool SetPeakSweepParameters(Core.Models.FuncGen.PeakSweepParameters parameters)
		{
			var valueWritten = false;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug("\tFuncGenValueBrokerDev: .NetAPI Call: SetPeakSweepParameters.");
					// The conversion runs even when no block configuration exists, and only the
					// write is skipped then. A null parameters object throws inside the
					// conversion, and the broad catch turns that into false.
					var param = ConvertSweepParametersToNet(parameters);
					FuncGenBlockConfig?.SetPeakSweepParameters(param);
					valueWritten = FuncGenBlockConfig != null;
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.SetPeakSweepParameters caught an API exception: {ex.Message}");
				}
			}

			return valueWritten;
		}
		// Frequency part
		public override (bool, float) GetFrequency()
		{
			var valueRead = false;
			// As with the peak value, 0 doubles as the fallback and as a value the device could
			// return.
			var frequency = 0.0f;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug("\tFuncGenValueBrokerDev: .NetAPI Call: GetFrequency.");
					// Reads the fixed frequency regardless of whether a frequency sweep is active.
					// The sweep range comes from GetFrequencySweepParameters.
					var frequencyDev = FuncGenBlockConfig?.GetFrequency();
					if (frequencyDev != null)
					{
						frequency = (float)frequencyDev;
						valueRead = true;
					}
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.GetFrequency caught an API exception: {ex.Message}");
				}
			}

			return (valueRead, frequency);
		}

		public override bool SetFrequency(float value)
		{
			var valueWritten = false;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug($"\tFuncGenValueBrokerDev: .NetAPI Call: SetFrequency {value}.");
					// Forwarded without range checks, as the other float setters are.
					FuncGenBlockConfig?.SetFrequency(value);
					valueWritten = FuncGenBlockConfig != null;
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.SetFrequency caught an API exception: {ex.Message}");
				}
			}

			return valueWritten;
		}

		public override (bool, bool) IsFrequencySweepEnabled()
		{
			var valueRead = false;
			// A failed read reports the sweep as disabled, so the flag must be tested first.
			var sweepEnabled = false;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug("\tFuncGenValueBrokerDev: .NetAPI Call: IsFrequencySweepEnabled.");
					var sweepEnabledDev = FuncGenBlockConfig?.IsFrequencySweepEnabled();
					if (sweepEnabledDev != null)
					{
						sweepEnabled = (bool)sweepEnabledDev;
						valueRead = true;
					}
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.IsFrequencySweepEnabled caught an API exception: {ex.Message}");
				}
			}

			return (valueRead, sweepEnabled);
		}

		public override bool EnableFrequencySweep(bool enable)
		{
			var valueWritten = false;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug($"\tFuncGenValueBrokerDev: .NetAPI Call: EnableFrequencySweep {enable}.");
					if (enable)
						FuncGenBlockConfig?.EnableFrequencySweep();
					else
						FuncGenBlockConfig?.DisableFrequencySweep();
					// As in the other setters, the flag only reflects the second lookup, not which
					// of the two calls ran.
					valueWritten = FuncGenBlockConfig != null;
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.EnableFrequencySweep caught an API exception: {ex.Message}");
				}
			}

			return valueWritten;
		}

		public override (bool, Core.Models.FuncGen.FrequencySweepParameters?) GetFrequencySweepParameters()
		{
			var valueRead = false;
			Core.Models.FuncGen.FrequencySweepParameters? param = null;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug("\tFuncGenValueBrokerDev: .NetAPI Call: GetFrequencySweepParameters.");
					// If the configuration is missing, paramDev is null, the frequency overload of
					// ConvertSweepParametersToWeb throws, and the result is (false, null).
					var paramDev = FuncGenBlockConfig?.GetFrequencySweepParameters();
					param = ConvertSweepParametersToWeb(paramDev);
					// Set only after the conversion has produced a web object.
					valueRead = true;
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.GetFrequencySweepParameters caught an API exception: {ex.Message}");
				}
			}

			return (valueRead, param);
		}

		public override bool SetFrequencySweepParameters(Core.Models.FuncGen.FrequencySweepParameters parameters)
		{
			var valueWritten = false;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug($"\tFuncGenValueBrokerDev: .NetAPI Call: SetFrequncySweepParameters.");
					// The parameter's static type selects the frequency overload of
					// ConvertSweepParametersToNet, whose enum casts follow the numeric rule
					// described at the converter.
					var param = ConvertSweepParametersToNet(parameters);
					FuncGenBlockConfig?.SetFrequencySweepParameters(param);
					valueWritten = FuncGenBlockConfig != null;
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.SetFrequncySweepParameters caught an API exception: {ex.Message}");
				}
			}

			return valueWritten;
		}

		// offset part
		public override (bool, float) GetOffset()
		{
			var valueRead = false;
			// An offset of 0 is both the fallback and a common real setting, so only the flag
			// distinguishes them.
			var offset = 0.0f;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug("\tFuncGenValueBrokerDev: .NetAPI Call: GetOffset.");
					var offsetDev = FuncGenBlockConfig?.GetOffset();
					if (offsetDev != null)
					{
						offset = (float)offsetDev;
						valueRead = true;
					}
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.GetOffset caught an API exception: {ex.Message}");
				}
			}

			return (valueRead, offset);
		}

		public override bool SetOffset(float offset)
		{
			var valueWritten = false;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug($"\tFuncGenValueBrokerDev: .NetAPI Call: SetOffset {offset}.");
					// Negative offsets pass through unchanged; nothing here restricts the sign.
					FuncGenBlockConfig?.SetOffset(offset);
					valueWritten = FuncGenBlockConfig != null;
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.SetOffset caught an API exception: {ex.Message}");
				}
			}

			return valueWritten;
		}

		// symmetry part
		public override (bool, float) GetSymmetry()
		{
			var valueRead = false;
			// Symmetry is returned as a float whatever numeric type the device call yields,
			// because the nullable result is cast to float.
			var symmetry = 0.0f;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug("\tFuncGenValueBrokerDev: .NetAPI Call: GetSymmetry.");
					var symmetryDev = FuncGenBlockConfig?.GetSymmetry();
					if (symmetryDev != null)
					{
						symmetry = (float)symmetryDev;
						valueRead = true;
					}
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.GetSymmetry caught an API exception: {ex.Message}");
				}
			}

			return (valueRead, symmetry);
		}

		public override bool SetSymmetry(float symmetry)
		{
			var valueWritten = false;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug($"\tFuncGenValueBrokerDev: .NetAPI Call: SetSymmetry {symmetry}.");
					// Forwarded without a range check; the model seed of 50 comes from the
					// constructor, not from this path.
					FuncGenBlockConfig?.SetSymmetry(symmetry);
					valueWritten = FuncGenBlockConfig != null;
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.SetSymmetry caught an API exception: {ex.Message}");
				}
			}

			return valueWritten;
		}

		// Base Function repetition
		public override (bool, uint) GetBaseFunctionRepetition()
		{
			var valueRead = false;
			// The count is unsigned, so the fallback 0 is also the lowest count the device could
			// report.
			var repeatCount = 0u;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug("\tFuncGenValueBrokerDev: .NetAPI Call: GetBaseFunctionRepetitions.");
					var repeatCountDev = FuncGenBlockConfig?.GetBaseFunctionRepetitions();
					if (repeatCountDev != null)
					{
						// The cast to uint unwraps the nullable result after the null test.
						repeatCount = (uint)repeatCountDev;
						valueRead = true;
					}
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.GetBaseFunctionRepetition caught an API exception: {ex.Message}");
				}
			}

			return (valueRead, repeatCount);
		}

		public override bool SetBaseFunctionRepetition(uint repeatCount)
		{
			var valueWritten = false;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug($"\tFuncGenValueBrokerDev: .NetAPI Call: SetBaseFunctionRepetitions {repeatCount}.");
					// A repetition count of 0 is passed through like any other value.
					FuncGenBlockConfig?.SetBaseFunctionRepetitions(repeatCount);
					valueWritten = FuncGenBlockConfig != null;
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.SetBaseFunctionRepetition caught an API exception: {ex.Message}");
				}
			}

			return valueWritten;
		}

		// ramp time
		public override (bool, float) GetRampTime()
		{
			var valueRead = false;
			// The fallback 0 matches no model seed; the constructor seeds RampTime with 20.
			var time = 0.0f;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug("\tFuncGenValueBrokerDev: .NetAPI Call: GetRampTime.");
					var rampTimeDev = FuncGenBlockConfig?.GetRampTime();
					if (rampTimeDev != null)
					{
						time = (float)rampTimeDev;
						valueRead = true;
					}
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.GetRampTime caught an API exception: {ex.Message}");
				}
			}

			return (valueRead, time);
		}

		public override bool SetRampTime(float time)
		{
			var valueWritten = false;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug($"\tFuncGenValueBrokerDev: .NetAPI Call: SetRampTime {time}.");
					// Forwarded unchanged, with the usual re-lookup deciding the returned flag.
					FuncGenBlockConfig?.SetRampTime(time);
					valueWritten = FuncGenBlockConfig != null;
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.SetRampTime caught an API exception: {ex.Message}");
				}
			}

			return valueWritten;
		}

		// Exponential envelope
		public override (bool, float) GetExponentialEnvelopeTimeConstant()
		{
			var valueRead = false;
			// The constructor seeds this time constant with 33; this getter returns the device
			// value and leaves the model untouched.
			var timeConstant = 0.0f;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug("\tFuncGenValueBrokerDev: .NetAPI Call: GetExponentialEnvelopeTimeConstant.");
					var timeConstantDev = FuncGenBlockConfig?.GetExponentialEnvelopeTimeConstant();
					if (timeConstantDev != null)
					{
						timeConstant = (float)timeConstantDev;
						valueRead = true;
					}
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.GetExponentialEnvelopeTimeConstant caught an API exception: {ex.Message}");
				}
			}

			return (valueRead, timeConstant);
		}

		public override bool SetExponentialEnvelopeTimeConstant(float timeConstant)
		{
			var valueWritten = false;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug($"\tFuncGenValueBrokerDev: .NetAPI Call: SetExponentialEnvelopeTimeConstant {timeConstant}.");
					// Whether the envelope is applied is set separately by
					// EnableExponentialEnvelope; this call only changes the time constant.
					FuncGenBlockConfig?.SetExponentialEnvelopeTimeConstant(timeConstant);
					valueWritten = FuncGenBlockConfig != null;
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.SetExpEnvelopeTime caught an API exception: {ex.Message}");
				}
			}

			return valueWritten;
		}

		public override (bool, bool) IsExponentialEnvelopeEnabled()
		{
			var valueRead = false;
			// A failed read reports the envelope as disabled, so check the first item before
			// trusting the second.
			var enabled = false;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug("\tFuncGenValueBrokerDev: .NetAPI Call: IsExponentialEnvelopeEnabled.");
					var enabledDev = FuncGenBlockConfig?.IsExponentialEnvelopeEnabled();
					if (enabledDev != null)
					{
						enabled = (bool)enabledDev;
						valueRead = true;
					}
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.IsExponentialEnvelopeEnabled caught an API exception: {ex.Message}");
				}
			}

			return (valueRead, enabled);
		}

		public override bool EnableExponentialEnvelope(bool enable)
		{
			var valueWritten = false;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug($"\tFuncGenValueBrokerDev: .NetAPI Call: EnableExponentialEnvelope {enable}.");
					// One of two separate API calls runs, picked by the argument.
					if (enable)
						FuncGenBlockConfig?.EnableExponentialEnvelope();
					else
						FuncGenBlockConfig?.DisableExponentialEnvelope();
					valueWritten = FuncGenBlockConfig != null;
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.EnableExponentialEnvelope caught an API exception: {ex.Message}");
				}
			}

			return valueWritten;
		}

		// aap part
		public override (bool, float) GetAapInputFilterCutOffFrequency()
		{
			var valueRead = false;
			// The constructor seeds the model cut-off with 10; this getter returns only what the
			// device reports.
			var cutOffFrequency = 0.0f;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug("\tFuncGenValueBrokerDev: .NetAPI Call: GetAapInputFilterCutOffFrequency.");
					var cutOffFrequencyDev = FuncGenBlockConfig?.GetAapInputFilterCutOffFrequency();
					if (cutOffFrequencyDev != null)
					{
						cutOffFrequency = (float)cutOffFrequencyDev;
						valueRead = true;
					}
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.GetAapInputFilterCutOffFrequency caught an API exception: {ex.Message}");
				}
			}

			return (valueRead, cutOffFrequency);
		}

		public override bool SetAapInputFilterCutOffFrequency(float frequency)
		{
			var valueWritten = false;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug($"\tFuncGenValueBrokerDev: .NetAPI Call: SetAapInputFilterCutOffFrequency {frequency}.");
					// Changing the cut-off does not switch the filter on; EnableAapInputFilter
					// does that.
					FuncGenBlockConfig?.SetAapInputFilterCutOffFrequency(frequency);
					valueWritten = FuncGenBlockConfig != null;
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.SetAapInputFilterCutOffFrequency caught an API exception: {ex.Message}");
				}
			}

			return valueWritten;
		}

		public override (bool, float) GetAapInputScale()
		{
			var valueRead = false;
			// Fallback 0 on failure; the model seed of 1.5 is not used as a fallback here.
			var scale = 0.0f;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug("\tFuncGenValueBrokerDev: .NetAPI Call: GetAapInputScale.");
					var scaleDev = FuncGenBlockConfig?.GetAapInputScale();
					if (scaleDev != null)
					{
						scale = (float)scaleDev;
						valueRead = true;
					}
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.GetAapInputScale caught an API exception: {ex.Message}");
				}
			}

			return (valueRead, scale);
		}

		public override bool SetAapInputScale(float scaleFactor)
		{
			var valueWritten = false;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug($"\tFuncGenValueBrokerDev: .NetAPI Call: SetAapInputScale {scaleFactor}.");
					// Forwarded unchanged, including zero or negative factors.
					FuncGenBlockConfig?.SetAapInputScale(scaleFactor);
					valueWritten = FuncGenBlockConfig != null;
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.SetAapInputScale caught an API exception: {ex.Message}");
				}
			}

			return valueWritten;
		}

		public override (bool, bool) IsManualScalingEnabled()
		{
			var valueRead = false;
			// A failed read reports manual scaling as off, although the model seed has it on.
			var manualScalingEnabled = false;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug("\tFuncGenValueBrokerDev: .NetAPI Call: IsManualScalingEnabled.");
					var manualScalingEnabledDev = FuncGenBlockConfig?.IsManualScalingEnabled();
					if (manualScalingEnabledDev != null)
					{
						manualScalingEnabled = (bool)manualScalingEnabledDev;
						valueRead = true;
					}
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.IsManualScalingEnabled caught an API exception: {ex.Message}");
				}
			}

			return (valueRead, manualScalingEnabled);
		}

		public override bool EnableManualScaling(bool enable)
		{
			var valueWritten = false;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					// Unlike the other enable methods, this one writes a separate debug line for
					// each direction.
					if (enable)
					{
						Log.LogDebug("\tFuncGenValueBrokerDev: .NetAPI Call: EnableManualScaling.");
						FuncGenBlockConfig?.EnableManualScaling();
					}
					else
					{
						Log.LogDebug("\tFuncGenValueBrokerDev: .NetAPI Call: DisableManualScaling.");
						FuncGenBlockConfig?.DisableManualScaling();
					}
					valueWritten = FuncGenBlockConfig != null;
				}
				catch (Exception ex)
				{
					// Every exception type is caught, so the caller only sees false.
					Log.LogError($"FuncGenValueBrokerDev.SetAapInputScale caught an API exception: {ex.Message}");
				}
			}

			return valueWritten;
		}

		// function point list
		public override FunctionPointList ReadFunctionPointList()
		{
			// Returned unchanged when disconnected or when a G5ApiException is caught. Other
			// exception types are not caught here and propagate.
			var functionPointList = new FunctionPointList();

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug("\tFuncGenValueBrokerDev: .NetAPI Call: GetFunctionPoints.");
					var functionPoints = FuncGenBlockConfig?.GetFunctionPoints();
					// An empty or null result is only logged. GenerateFunctionPointList still
					// returns an empty list in that case, never null.
					if (functionPoints == null || functionPoints.Count == 0)
					{
						Log.LogWarning("FuncGenValueBrokerDev.ReadFunctionPointList .Net API delivered empty list.");
					}
					// Runs even after the warning above, so the returned list is always a fresh
					// object built from the device result.
					functionPointList = GenerateFunctionPointList(functionPoints);
				}
				catch (G5ApiException ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.ReadFunctionPointList caught an API exception: {ex.Message}");
				}
			}

			return functionPointList;
		}

		public override (bool, uint) GetMaxFunctionPoints()
		{
			var valueRead = false;
			// Like the other function point methods, this catches only G5ApiException. The
			// nullable count is cast to uint after the null test.
			var count = 0u;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug("\tFuncGenValueBrokerDev: .NetAPI Call: GetMaximalNumberOfFunctionPoints.");
					var countDev = FuncGenBlockConfig?.GetMaximalNumberOfFunctionPoints();
					if (countDev != null)
					{
						count = (uint)countDev;
						valueRead = true;
					}
				}
				catch (G5ApiException ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.GetMaxFunctionPoints caught an API exception: {ex.Message}");
				}
			}

			return (valueRead, count);
		}

		public override bool DeleteFunctionPoints()
		{
			var valueDeleted = false;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug("\tFuncGenValueBrokerDev: .NetAPI Call: RemoveAllFunctionPoints.");
					// ReplaceFunctionPointList does not call this first; it passes the whole new
					// list to SetFunctionPoints in one call.
					FuncGenBlockConfig?.RemoveAllFunctionPoints();
					valueDeleted = FuncGenBlockConfig != null;
				}
				catch (G5ApiException ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.DeleteFunctionPoints caught an API exception: {ex.Message}");
				}
			}

			return valueDeleted;
		}

		public override bool ReplaceFunctionPointList(FunctionPointList newFunction)
		{
			// GenerateTupleList keeps the point order and turns each point into an (X, Y) pair
			// before the single SetFunctionPoints call.
			var valueWritten = false;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					// An empty or null point list becomes null here and is passed to the device as
					// is.
					var tupleList = GenerateTupleList(newFunction);
					// The interpolated list prints its type name, not its points.
					Log.LogDebug($"\tFuncGenValueBrokerDev: .NetAPI Call: SetFunctionPoints {tupleList}.");
					FuncGenBlockConfig?.SetFunctionPoints(tupleList);
					valueWritten = FuncGenBlockConfig != null;
				}
				catch (G5ApiException ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.ReplaceFunctionPointList caught an API exception: {ex.Message}");
				}
			}

			return valueWritten;
		}

		// block and sequence configuration
		public override (bool, uint) GetBlockRepetitions()
		{
			var valueRead = false;
			// From here to SetSequenceFinishedBehaviour, reads and writes go through the sequence
			// configuration instead of the block configuration.
			var repetitions = 0u;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug("\tFuncGenValueBrokerDev: .NetAPI Call: GetBlockRepetitions.");
					var repetitionsDev = FuncGenSequenceConfig?.GetBlockRepetitions();
					if (repetitionsDev != null)
					{
						// Block repetitions are unsigned, so the fallback 0 is also the lowest
						// valid device value.
						repetitions = (uint)repetitionsDev;
						valueRead = true;
					}
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.GetBlockRepetitions caught an API exception: {ex.Message}");
				}
			}

			return (valueRead, repetitions);
		}

		public override bool SetBlockRepetitions(uint repetitions)
		{
			var valueWritten = false;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug($"\tFuncGenValueBrokerDev: .NetAPI Call: SetBlockRepetitions {repetitions}.");
					// The flag tests the sequence configuration, not the block configuration,
					// matching the object used for the write.
					FuncGenSequenceConfig?.SetBlockRepetitions(repetitions);
					valueWritten = FuncGenSequenceConfig != null;
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.SetBlockRepetitions caught an API exception: {ex.Message}");
				}
			}

			return valueWritten;
		}

		public override (bool, float) GetDelayBetweenBlockRepetitions()
		{
			var valueRead = false;
			// A delay of 0 is both the fallback and a plausible device value, so callers must read
			// the flag.
			var delay = 0.0f;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug("\tFuncGenValueBrokerDev: .NetAPI Call: GetDelayBetweenBlockRepetitions.");
					var delayDev = FuncGenSequenceConfig?.GetDelayBetweenBlockRepetitions();
					if (delayDev != null)
					{
						delay = (float)delayDev;
						valueRead = true;
					}
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.GetDelayBetweenBlockRepetitions caught an API exception: {ex.Message}");
				}
			}

			return (valueRead, delay);
		}

		public override bool SetDelayBetweenBlockRepetitions(float delay)
		{
			var valueWritten = false;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug($"\tFuncGenValueBrokerDev: .NetAPI Call: SetDelayBetweenBlockRepetitions {delay}.");
					// The delay is forwarded unchanged, including negative values.
					FuncGenSequenceConfig?.SetDelayBetweenBlockRepetitions(delay);
					valueWritten = FuncGenSequenceConfig != null;
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.SetDelayBetweenBlockRepetitions caught an API exception: {ex.Message}");
				}
			}

			return valueWritten;
		}

		public override (bool, Core.Models.FuncGen.FuncGenModel.FuncGenTrigger) GetTriggerMode()
		{
			var valueRead = false;
			// ConvertTriggerMode maps device modes without a case to Unknown, yet valueRead below
			// still becomes true for them.
			var triggerMode = Core.Models.FuncGen.FuncGenModel.FuncGenTrigger.Unknown;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug("\tFuncGenValueBrokerDev: .NetAPI Call: GetTriggerMode.");
					var modeDev = FuncGenSequenceConfig?.GetTriggerMode();
					if (modeDev != null)
					{
						triggerMode = ConvertTriggerMode((FunctionGeneratorTriggerMode)modeDev);
						valueRead = true;
					}
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.GetDelayBetweenBlockRepetitions caught an API exception: {ex.Message}");
				}
			}

			return (valueRead, triggerMode);
		}

		public override bool SetTriggerMode(Core.Models.FuncGen.FuncGenModel.FuncGenTrigger mode)
		{
			var valueWritten = false;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					// This converter has no failure flag, so unlike SetFuncGenControlMode, an
					// unmapped trigger such as Unknown is still written, as Manual.
					var modeDev = ConvertTriggerMode(mode);
					Log.LogDebug($"\tFuncGenValueBrokerDev: .NetAPI Call: SetTriggerMode {modeDev}.");
					FuncGenSequenceConfig?.SetTriggerMode(modeDev);
					valueWritten = FuncGenSequenceConfig != null;
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.SetTriggerMode caught an API exception: {ex.Message}");
				}
			}

			return valueWritten;
		}

		public override (bool, Core.Models.FuncGen.FuncGenModel.FuncGenBehaviour) GetSequenceFinishedBehaviour()
		{
			var valueRead = false;
			// As with the trigger mode, an unmapped device behaviour becomes Unknown while the
			// read still counts as successful.
			var behavior = Core.Models.FuncGen.FuncGenModel.FuncGenBehaviour.Unknown;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug("\tFuncGenValueBrokerDev: .NetAPI Call: GetSequenceFinishBehaviour.");
					var behaviorDev = FuncGenSequenceConfig?.GetSequenceFinishBehaviour();
					if (behaviorDev != null)
					{
						behavior = ConvertBehaviourMode((FunctionGeneratorSequenceFinishBehaviour)behaviorDev);
						valueRead = true;
					}
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.GetSequenceFinishedBehaviour caught an API exception: {ex.Message}");
				}
			}

			return (valueRead, behavior);
		}

		public override bool SetSequenceFinishedBehaviour(Core.Models.FuncGen.FuncGenModel.FuncGenBehaviour behaviour)
		{
			var valueWritten = false;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					// No request is refused here: the converter always returns a device value, so
					// the write goes ahead whatever the input.
					var behaviourDev = ConvertBehaviourMode(behaviour);
					Log.LogDebug($"\tFuncGenValueBrokerDev: .NetAPI Call: SetSequenceFinishBehaviour {behaviourDev}.");
					FuncGenSequenceConfig?.SetSequenceFinishBehaviour(behaviourDev);
					valueWritten = FuncGenSequenceConfig != null;
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.SetSequenceFinishedBehaviour caught an API exception: {ex.Message}");
				}
			}

			return valueWritten;
		}

		// sequence management part
		public override SequenceInfoItemDict ReadSequenceInfoDict()
		{
			// Stays null on both the disconnected path and the G5ApiException path.
			SequenceInfoItemDict? infoDict = null;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug("\tFuncGenValueBrokerDev: .NetAPI Call: GetSequenceInformationList.");
					// The null-forgiving operator turns a missing sequence manager into a
					// NullReferenceException. Only G5ApiException is caught here, so that
					// exception propagates to the caller.
					var infoList = DeviceFuncGenSequenceMgr!.GetSequenceInformationList();
					if (infoList == null)
					{
						Log.LogWarning("FuncGenValueBrokerDev.ReadSequenceInfoDict .netAPI delivered invalid list");
					}
					// A null list still reaches GenerateInfoDict, which turns it into an empty
					// dictionary. Callers therefore see an empty dictionary rather than null
					// whenever the call itself succeeds.
					infoDict = GenerateInfoDict(infoList);
				}
				catch (G5ApiException ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.ReadSequenceInfoDict caught an API exception: {ex.Message}");
				}
			}

			// Returns null when disconnected or when the API threw, so callers must tell null
			// apart from an empty dictionary.
			return infoDict;
		}

		public override bool DeleteSequenceInfo(uint number)
		{
			var valueDeleted = false;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug($"\tFuncGenValueBrokerDev: .NetAPI Call: DeleteSequence {number}.");
					// DeleteSequence takes the sequence number. The flag reflects only that the
					// manager was found again afterwards.
					DeviceFuncGenSequenceMgr?.DeleteSequence(number);
					valueDeleted = DeviceFuncGenSequenceMgr != null;
				}
				catch (G5ApiException ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.DeleteSequenceInfo caught an API exception: {ex.Message}");
				}
			}

			return valueDeleted;
		}

		public override bool StoreSequence(SequenceNumberNameItem newSequence)
		{
			// Only G5ApiException is caught. A null newSequence throws NullReferenceException in
			// the debug line below, before any device call, and that exception reaches the caller.
			var sequenceStored = false;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug($"\tFuncGenValueBrokerDev: .NetAPI Call: StoreSequence {newSequence.Number},{newSequence.Name}.");
					// Only the number and the name are passed to the device.
					DeviceFuncGenSequenceMgr?.StoreSequence(newSequence.Number, newSequence.Name);
					sequenceStored = DeviceFuncGenSequenceMgr != null;
				}
				catch (G5ApiException ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.StoreSequence caught an API exception: {ex.Message}");
				}
			}

			return sequenceStored;
		}

		public override (bool, int) GetSequenceAutoLoadNumber()
		{
			var valueRead = false;
			// The auto-load number is a signed int, unlike the uint numbers taken by LoadSequence
			// and DeleteSequenceInfo. The nullable result is cast to int only after the null test.
			var number = 0;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug("\tFuncGenValueBrokerDev: .NetAPI Call: GetAutoLoadSequenceNumber.");
					var numberDev = DeviceFuncGenSequenceMgr?.GetAutoLoadSequenceNumber();
					if (numberDev != null)
					{
						number = (int)numberDev;
						valueRead = true;
					}
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.GetSequenceAutloadNumber caught an API exception: {ex.Message}");
				}
			}

			return (valueRead, number);
		}

		public override bool SetSequenceAutoLoadNumber(int number)
		{
			var valueWritten = false;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug($"\tFuncGenValueBrokerDev: .NetAPI Call: SetAutoLoadSequenceNumber {number}.");
					// The number is forwarded as given, and negative values are not filtered here.
					DeviceFuncGenSequenceMgr?.SetAutoLoadSequenceNumber(number);
					valueWritten = DeviceFuncGenSequenceMgr != null;
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.SetSequenceAutloadNumber caught an API exception: {ex.Message}");
				}
			}

			return valueWritten;
		}

		public override bool LoadSequence(uint number)
		{
			var sequenceLoaded = false;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug($"\tFuncGenValueBrokerDev: .NetAPI Call: LoadSequence {number}.");
					// This only issues the load. Nothing in this method re-reads settings into
					// Model afterwards.
					DeviceFuncGenSequenceMgr?.LoadSequence(number);
					sequenceLoaded = DeviceFuncGenSequenceMgr != null;
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.SetSequenceAutloadNumber caught an API exception: {ex.Message}");
				}
			}

			return sequenceLoaded;
		}

		// aap part
		public override (bool, Core.Models.FuncGen.FuncGenModel.AapPhysicalQuantityInputType) GetAapPhysicalQuantityInput()
		{
			var valueRead = false;
			// This and the next three AAP methods catch only G5ApiException, so other exceptions
			// from the block configuration reach the caller.
			var physicalQuantityInput = Core.Models.FuncGen.FuncGenModel.AapPhysicalQuantityInputType.Unknown;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug("\tFuncGenValueBrokerDev: .NetAPI Call: GetAapPhysicalQuantityInput.");
					var physicalQuantityInputDev = FuncGenBlockConfig?.GetAapPhysicalQuantityInput();
					if (physicalQuantityInputDev != null)
					{
						physicalQuantityInput = ConvertAapInputType((FunctionGeneratorPhysicalQuantity)physicalQuantityInputDev);
						valueRead = true;
					}
				}
				catch (G5ApiException ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.GetAapPhysicalQuantityInput caught an API exception: {ex.Message}");
				}
			}

			return (valueRead, physicalQuantityInput);
		}

		public override (bool, bool) IsAapInputFilterEnabled()
		{
			var valueRead = false;
			// A failed read reports the filter as off, so the flag must be checked first.
			var filterOn = false;
			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug("\tFuncGenValueBrokerDev: .NetAPI Call: IsAapInputFilterEnabled.");
					var filterEnabledDev = FuncGenBlockConfig?.IsAapInputFilterEnabled();
					if (filterEnabledDev != null)
					{
						filterOn = (bool)filterEnabledDev;
						valueRead = true;
					}
				}
				catch (G5ApiException ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.IsAapInputFilterEnabled caught an API exception: {ex.Message}");
				}
			}

			return (valueRead, filterOn);
		}

		public override bool EnableAapInputFilter(bool enable)
		{
			var valueWritten = false;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug($"\tFuncGenValueBrokerDev: .NetAPI Call: EnableAapInputFilter {enable}.");
					// Separate enable and disable calls, chosen by the argument.
					if (enable)
						FuncGenBlockConfig?.EnableAapInputFilter();
					else
						FuncGenBlockConfig?.DisableAapInputFilter();
					valueWritten = FuncGenBlockConfig != null;
				}
				catch (G5ApiException ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.EnableAapInputFilter caught an API exception: {ex.Message}");
				}
			}

			return valueWritten;
		}

		public override bool SetAapPhysicalQuantityInput(Core.Models.FuncGen.FuncGenModel.AapPhysicalQuantityInputType physicalQuantityInputType)
		{
			var valueWritten = false;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					// There is no converted flag, so the write happens for every input value.
					var physQuantityDev = ConvertAapInputType(physicalQuantityInputType);
					Log.LogDebug($"\tFuncGenValueBrokerDev: .NetAPI Call: SetAapPhysicalQuantityInput {physQuantityDev}.");
					FuncGenBlockConfig?.SetAapPhysicalQuantityInput(physQuantityDev);
					valueWritten = FuncGenBlockConfig != null;
				}
				catch (G5ApiException ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.SetAapPhysicalQuantityInput caught an API exception: {ex.Message}");
				}
			}

			return valueWritten;
		}

		// preview part
		public override (bool, float) GetDurationForPeriods(float numberOfPeriods)
		{
			// The number of periods is forwarded unchanged to the device.
			var duration = 0.0f;
			var valueRead = false;

			// This call has no connection check, unlike the device getters. A missing preview
			// object ends up in the general catch, and the method returns (false, 0).
			try
			{
				// Any exception from the device or a null DevicePreviewOpt makes this report
				// failure with a duration of 0.
				duration = DevicePreviewOpt!.CalculateDurationForPeriods(numberOfPeriods);
				valueRead = true;
			}
			catch (InsufficientMemoryException)
			{
				// This clause must stay ahead of the general Exception clause, because C# rejects
				// a catch that an earlier catch already covers.
				Log.LogError("FuncGenValueBrokerDev.GetDurationForPeriods not enough memory available.");
			}
			catch (Exception ex)
			{
				Log.LogError($"FuncGenValueBrokerDev.GetDurationForPeriods caught an API exception: {ex.Message}");
			}

			return (valueRead, duration);
		}

		public override (bool, float) GetCycleTime()
		{
			var valueRead = false;
			// The value is only returned. Model.CycleTime, seeded as 1/48000 in the constructor,
			// is not updated here.
			var cycleTime = 0f;

			if (ConnectionManager.IsConnectedToTopConDevice())
			{
				try
				{
					Log.LogDebug("\tFuncGenValueBrokerDev: .NetAPI Call: GetCycleTime.");
					var cycleTimeDev = DeviceFuncGen?.GetCycleTime();
					if (cycleTimeDev != null)
					{
						cycleTime = (float)cycleTimeDev;
						valueRead = true;
					}
				}
				catch (Exception ex)
				{
					Log.LogError($"FuncGenValueBrokerDev.GetCycleTime caught an API exception: {ex.Message}");
				}
			}

			return (valueRead, cycleTime);
		}

		public override List<float> CalculateCurve()
		{
			// The stopwatch spans the whole try block, including the device call, the memory
			// reservation and the list building.
			var timer = new Stopwatch();
			timer.Start();
			var amplitudes = new List<float>();
			try
			{
				// Unlike the other preview methods, CalculateCurve does not call ReadValues first,
				// so it uses whatever PreviewTimeSettings the model already holds.
				Log.LogDebug($"\tFuncGenValueBrokerDev: .NetAPI Call: CalculatePreview {Model.PreviewTimeSettings.Duration},{Model.PreviewTimeSettings.StartTime}.");
				// CalculatePreview takes the duration first and the start time second.
				// GetInvalidRanges instead passes start and end.
				var fullCurve = DevicePreview?.CalculatePreview(Model.PreviewTimeSettings.Duration, Model.PreviewTimeSettings.StartTime);
				if (fullCurve != null && fullCurve.Count > 0)
				{
					// Each preview sample holds two floats, yet the estimate counts only 4 bytes
					// per sample; it covers just the amplitude list built below. Example:
					// 3,000,000 samples * 4 / 1048576 = 11 MB requested.
					var requiredMemoryMb = fullCurve.Count * 4 / 1048576;
					// Integer division gives 0 for any curve under 262,144 samples, so the request
					// is raised to at least 1 MB.
					if (requiredMemoryMb == 0)
					{
						requiredMemoryMb = 1;
					}

					// The memory gate is reserved before the result list is allocated. If the
					// reservation cannot be met it throws InsufficientMemoryException, which is
					// logged below and an empty list is returned. The gate is released when the
					// block ends.
					using var failFast = new System.Runtime.MemoryFailPoint(requiredMemoryMb);
					// The capacity of the new list is set from fullCurve.Count, so it is allocated
					// in one step while the reservation is held.
					amplitudes = GeneratePreviewAmplitudeList(fullCurve);
				}
				else
				{
					Log.LogWarning("FuncGenValueBrokerDev.CalculateCurve net API delivered Emtpy list");
				}
			}
			catch (InsufficientMemoryException)
			{
				Log.LogError($"FuncGenValueBrokerDev.CalculateCurve not enough memory available.");
			}
			catch (Exception ex)
			{
				Log.LogError($"FuncGenValueBrokerDev.CalculateCurve caught an API exception: {ex.Message}");
			}

			timer.Stop();
			// The elapsed time is written at error level, so it appears even when debug logging is
			// off. It is logged on every call, whether or not the preview succeeded.
			Log.LogError($"FuncGenValueBrokerDev.CalculateCurve duration for {Model.PreviewTimeSettings.Duration}s Preview took: {timer.ElapsedMilliseconds}ms.");
			// Returns the empty list, never null, on every failure path, including a missing
			// preview object or memory failure.
			return amplitudes;
		}

		public override List<EnvelopeValue> CalculateEnvelope()
		{
			// Every failure path, including a missing preview optimization object, leaves this
			// empty list as the result.
			var optimizedCurve = new List<EnvelopeValue>();
			try
			{
				FunctionPointList? funcPoints = null;
				// The UserDefined test on the next line also depends on this call having run, or
				// the function points could be skipped or read for the wrong waveform.
				ReadValues();
				// Function points are read only for the UserDefined waveform. For every other
				// waveform the helper gets null.
				if (Model.BaseFunction == Core.Models.FuncGen.FuncGenModel.BaseFunctionType.UserDefined)
					funcPoints = ReadFunctionPointList();
				var pointsPerPeriod = new FuncGenPreviewHelper(Model.PeriodTime, Model.BaseFunctionRepetition, Model.BlockRepetitions, Model.BaseFunction,
					Model.Symmetry, Model.DelayBetweenBlockRepetitions, Model.ExponentialEnvelopeEnabled, funcPoints).CalcMinPointsPerPeriod();
				// The helper derives the minimum point density from the model values that
				// ReadValues refreshed just above. The helper must be built after ReadValues, or
				// it works on stale settings.
				var fullCurve = DevicePreviewOpt?.CalculateEnvelopePreview(Model.PreviewTimeSettings.Duration, Model.PreviewTimeSettings.StartTime, pointsPerPeriod);

				if (fullCurve != null && fullCurve.Count > 0)
				{
					// The size is counted per EnvelopeValue, the element type of the list built
					// below. Marshal.SizeOf gives the unmanaged size, so this is only an estimate
					// of the managed cost.
					var requiredMemoryMb = fullCurve.Count * System.Runtime.InteropServices.Marshal.SizeOf(
						typeof(EnvelopeValue)) / 1048576;
					// Example: if Marshal.SizeOf reports 12 bytes, 50,000 entries give 600,000 /
					// 1048576 = 0, which is raised to 1.
					if (requiredMemoryMb == 0)
					{
						requiredMemoryMb = 1;
					}

					using var failFast = new System.Runtime.MemoryFailPoint(requiredMemoryMb);
					// The three-float tuples select the EnvelopeValue overload of
					// GeneratePreviewList, which keeps the device order.
					optimizedCurve = GeneratePreviewList(fullCurve);
				}
				else
				{
					Log.LogWarning("FuncGenValueBrokerDev.CalculateEnvelope net API delivered Emtpy list");
				}
			}
			catch (InsufficientMemoryException)
			{
				Log.LogError($"FuncGenValueBrokerDev.CalculateEnvelope not enough memory available.");
			}
			catch (Exception ex)
			{
				Log.LogError($"FuncGenValueBrokerDev.CalculateEnvelope caught an API exception: {ex.Message}");
			}

			return optimizedCurve;
		}

		public override List<PreviewValue> CalculateOptimizedCurve()
		{
			var optimizedCurve = new List<PreviewValue>();
			try
			{
				// ReadValues runs first so that PeakSweepEnabled and the peak values read below
				// reflect the current settings.
				ReadValues();
				// This 0.5 is always overwritten by one of the branches below, so it never reaches
				// the device.
				var minAmplitude = 0.5f;
				if (!Model.PeakSweepEnabled)
				{
					// The smallest amplitude passed to the optimizer is one thousandth of the
					// peak. Example: a peak of 200 gives 0.2.
					minAmplitude = Model.PeakValue / 1000f;
				}
				else
				{
					// When peak sweep is on, the amplitude changes over the run, so the lower of
					// the start and end values sets the threshold. Example: a sweep from 50 to 300
					// gives 0.05.
					minAmplitude = Math.Min(Model.PeakSweepParameters.StartValue,
						Model.PeakSweepParameters.EndValue) / 1000f;
				}

				// The threshold computed above is the third argument; duration and start time come
				// first, as in CalculatePreview.
				var fullCurve = DevicePreviewOpt?.CalculateOptimizedPreview(Model.PreviewTimeSettings.Duration, Model.PreviewTimeSettings.StartTime, minAmplitude);

				if (fullCurve != null && fullCurve.Count > 0)
				{
					var requiredMemoryMb = fullCurve.Count * System.Runtime.InteropServices.Marshal.SizeOf(
						typeof(PreviewValue)) / 1048576;
					if (requiredMemoryMb == 0)
					{
						requiredMemoryMb = 1;
					}

					using var failFast = new System.Runtime.MemoryFailPoint(requiredMemoryMb);
					// The two-float tuples select the PreviewValue overload, which builds each
					// value from Item1 and Item2.
					optimizedCurve = GeneratePreviewList(fullCurve);
				}
				else
				{
					Log.LogWarning("FuncGenValueBrokerDev.CalculateOptimizedCurve net API delivered Emtpy list");
				}
			}
			catch (InsufficientMemoryException)
			{
				Log.LogError($"FuncGenValueBrokerDev.CalculateOptimizedCurve not enough memory available.");
			}
			catch (Exception ex)
			{
				Log.LogError($"FuncGenValueBrokerDev.CalculateOptimizedCurve caught an API exception: {ex.Message}");
			}

			return optimizedCurve;
		}

		public override List<PreviewValue> CalculateCurveFull()
		{
			var fullCurve = new List<PreviewValue>();
			try
			{
				ReadValues();
				// Uses !., so a missing preview object throws NullReferenceException, which the
				// general catch logs before the empty list is returned.
				var curve = DevicePreview!.CalculatePreview(Model.PreviewTimeSettings.Duration, Model.PreviewTimeSettings.StartTime);
				if (curve != null && curve.Count > 0)
				{
					var requiredMemoryMb = curve.Count * System.Runtime.InteropServices.Marshal.SizeOf(
						typeof(PreviewValue)) / 1048576;
					if (requiredMemoryMb == 0)
					{
						requiredMemoryMb = 1;
					}

					using var failFast = new System.Runtime.MemoryFailPoint(requiredMemoryMb);
					// Unlike CalculateCurve, this keeps both items of each pair rather than only
					// the second.
					fullCurve = GeneratePreviewList(curve);
				}
				else
				{
					Log.LogWarning("FuncGenValueBrokerDev.CalculateCurveFull net API delivered empty list");
				}
			}
			catch (InsufficientMemoryException)
			{
				Log.LogError($"FuncGenValueBrokerDev.CalculateCurveFull not enough memory available.");
			}
			catch (Exception ex)
			{
				Log.LogError($"FuncGenValueBrokerDev.CalculateCurveFull caught an API exception: {ex.Message}");
			}

			return fullCurve;
		}

		public override List<(float, float)> GetInvalidRanges()
		{
			// No memory reservation is made here, unlike the preview curve methods.
			var invalidRanges = new List<(float, float)>();
			try
			{
				ReadValues();
				// The device takes an absolute window from start to start plus duration, not a
				// start and a length. Example: start 2 with duration 5 asks for 2..7.
				var ranges = DevicePreview!.GetInvalidRangesInPreview(Model.PreviewTimeSettings.StartTime, Model.PreviewTimeSettings.StartTime + Model.PreviewTimeSettings.Duration);
				// GenerateInvalidPreviewList turns a null result into an empty list, so this
				// method never returns null.
				invalidRanges = GenerateInvalidPreviewList(ranges);
			}
			catch (Exception ex)
			{
				Log.LogError($"FuncGenValueBrokerDev.GetInvalidRanges caught an API exception: {ex.Message}");
			}

			return invalidRanges;
		}

		// methods to convert transport object to dev types ----------------------------------
		private (bool, FunctionGeneratorCommand) ConvertFuncGenCommand(Core.Models.FuncGen.FuncGenModel.FuncGenCommand apiCommand)
		{
			// When the flag is false, the returned command is still ManualStart, so callers must
			// test the flag before using it, as ExecuteCommand does.
			var command = FunctionGeneratorCommand.ManualStart;
			var converted = true;

			switch (apiCommand)
			{
				case Core.Models.FuncGen.FuncGenModel.FuncGenCommand.ManualStart:
					command = FunctionGeneratorCommand.ManualStart;
					break;
				case Core.Models.FuncGen.FuncGenModel.FuncGenCommand.ManualStop:
					command = FunctionGeneratorCommand.ManualStop;
					break;
				case Core.Models.FuncGen.FuncGenModel.FuncGenCommand.Pause:
					command = FunctionGeneratorCommand.Pause;
					break;
				case Core.Models.FuncGen.FuncGenModel.FuncGenCommand.Resume:
					command = FunctionGeneratorCommand.Resume;
					break;
				case Core.Models.FuncGen.FuncGenModel.FuncGenCommand.Enable:
					command = FunctionGeneratorCommand.Enable;
					break;
				case Core.Models.FuncGen.FuncGenModel.FuncGenCommand.Disable:
					command = FunctionGeneratorCommand.Disable;
					break;
				default:
					Log.LogError($"FuncGenValueBrokerDev.ConvertFuncGenCommand invalid api command: {apiCommand}");
					converted = false;
					break;
			}

			return (converted, command);
		}

		/// <summary>
		/// Device states without a case map to Unknown, while GetFuncGenState still reports that the
		/// read worked.
		/// </summary>
		private Core.Models.FuncGen.FuncGenModel.FuncGenState ConvertFuncGenState(FunctionGeneratorState devState)
		{
			// Only four device states have a case; any other value falls through the switch and
			// keeps this initial Unknown.
			var state = Core.Models.FuncGen.FuncGenModel.FuncGenState.Unknown;

			switch (devState)
			{
				case FunctionGeneratorState.Disabled:
					state = Core.Models.FuncGen.FuncGenModel.FuncGenState.Disabled;
					break;
				case FunctionGeneratorState.Running:
					state = Core.Models.FuncGen.FuncGenModel.FuncGenState.Running;
					break;
				case FunctionGeneratorState.Paused:
					state = Core.Models.FuncGen.FuncGenModel.FuncGenState.Paused;
					break;
				case FunctionGeneratorState.WaitingForTrigger:
					state = Core.Models.FuncGen.FuncGenModel.FuncGenState.WaitingForTrigger;
					break;
			}

			return state;
		}

		private Core.Models.FuncGen.FuncGenModel.FuncGenTrigger ConvertTriggerMode(FunctionGeneratorTriggerMode devInputType)
		{
			// Device modes without a case become Unknown, and GetTriggerMode still sets valueRead
			// for them.
			var trigger = Core.Models.FuncGen.FuncGenModel.FuncGenTrigger.Unknown;

			switch (devInputType)
			{
				case FunctionGeneratorTriggerMode.ExternalInput:
					trigger = Core.Models.FuncGen.FuncGenModel.FuncGenTrigger.ExternalInput;
					break;
				case FunctionGeneratorTriggerMode.Manual:
					trigger = Core.Models.FuncGen.FuncGenModel.FuncGenTrigger.Manual;
					break;
				case FunctionGeneratorTriggerMode.VoltageOn:
					trigger = Core.Models.FuncGen.FuncGenModel.FuncGenTrigger.VoltageOn;
					break;
			}

			return trigger;
		}

		/// <summary>
		/// An unmatched value such as Unknown falls back to manual trigger and is not reported as an
		/// error.
		/// </summary>
		private FunctionGeneratorTriggerMode ConvertTriggerMode(Core.Models.FuncGen.FuncGenModel.FuncGenTrigger apiMode)
		{
			var trigger = FunctionGeneratorTriggerMode.Manual;

			// The three named modes map one to one in both directions.
			switch (apiMode)
			{
				case Core.Models.FuncGen.FuncGenModel.FuncGenTrigger.ExternalInput:
					trigger = FunctionGeneratorTriggerMode.ExternalInput;
					break;
				case Core.Models.FuncGen.FuncGenModel.FuncGenTrigger.Manual:
					trigger = FunctionGeneratorTriggerMode.Manual;
					break;
				case Core.Models.FuncGen.FuncGenModel.FuncGenTrigger.VoltageOn:
					trigger = FunctionGeneratorTriggerMode.VoltageOn;
					break;
			}

			return trigger;
		}

		private Core.Models.FuncGen.FuncGenModel.FuncGenBehaviour ConvertBehaviourMode(FunctionGeneratorSequenceFinishBehaviour devMode)
		{
			// The device's StandardInput is named StdInput on the web side; the other two names
			// match.
			var behaviour = Core.Models.FuncGen.FuncGenModel.FuncGenBehaviour.Unknown;

			switch (devMode)
			{
				case FunctionGeneratorSequenceFinishBehaviour.StandardInput:
					behaviour = Core.Models.FuncGen.FuncGenModel.FuncGenBehaviour.StdInput;
					break;
				case FunctionGeneratorSequenceFinishBehaviour.HoldLevel:
					behaviour = Core.Models.FuncGen.FuncGenModel.FuncGenBehaviour.HoldLevel;
					break;
				case FunctionGeneratorSequenceFinishBehaviour.VoltageOff:
					behaviour = Core.Models.FuncGen.FuncGenModel.FuncGenBehaviour.VoltageOff;
					break;
			}

			return behaviour;
		}

		/// <summary>
		/// An unmatched value such as Unknown falls back to HoldLevel, which differs from the
		/// VoltageOff default set in the constructor's model.
		/// </summary>
		private FunctionGeneratorSequenceFinishBehaviour ConvertBehaviourMode(Core.Models.FuncGen.FuncGenModel.FuncGenBehaviour apiMode)
		{
			var behaviour = FunctionGeneratorSequenceFinishBehaviour.HoldLevel;

			switch (apiMode)
			{
				case Core.Models.FuncGen.FuncGenModel.FuncGenBehaviour.StdInput:
					behaviour = FunctionGeneratorSequenceFinishBehaviour.StandardInput;
					break;
				case Core.Models.FuncGen.FuncGenModel.FuncGenBehaviour.HoldLevel:
					behaviour = FunctionGeneratorSequenceFinishBehaviour.HoldLevel;
					break;
				case Core.Models.FuncGen.FuncGenModel.FuncGenBehaviour.VoltageOff:
					behaviour = FunctionGeneratorSequenceFinishBehaviour.VoltageOff;
					break;
			}

			return behaviour;
		}

		private (bool, Core.Models.FuncGen.FuncGenModel.FuncGenControlModeType) ConvertControlMode(FunctionGeneratorControlMode devMode)
		{
			var apiMode = Core.Models.FuncGen.FuncGenModel.FuncGenControlModeType.Unknown;

			switch (devMode)
			{
				case FunctionGeneratorControlMode.Voltage:
					apiMode = Core.Models.FuncGen.FuncGenModel.FuncGenControlModeType.Voltage;
					break;
				case FunctionGeneratorControlMode.Current:
					apiMode = Core.Models.FuncGen.FuncGenModel.FuncGenControlModeType.Current;
					break;
				case FunctionGeneratorControlMode.Power:
					apiMode = Core.Models.FuncGen.FuncGenModel.FuncGenControlModeType.Power;
					break;
			}
			// Always reports success, even for a device mode with no case here, which then maps to
			// Unknown.
			return (true, apiMode);
		}

		/// <summary>
		/// Unlike the reverse mapping, unknown values here are flagged so the setter can refuse
		/// them.
		/// </summary>
		private (bool, FunctionGeneratorControlMode) ConvertControlMode(Core.Models.FuncGen.FuncGenModel.FuncGenControlModeType apiMode)
		{
			// Voltage is returned with true only when Voltage was asked for. For any unmatched
			// value the same Voltage comes back with false.
			var mode = FunctionGeneratorControlMode.Voltage;
			var converted = true;

			switch (apiMode)
			{
				case Core.Models.FuncGen.FuncGenModel.FuncGenControlModeType.Current:
					mode = FunctionGeneratorControlMode.Current;
					break;
				case Core.Models.FuncGen.FuncGenModel.FuncGenControlModeType.Power:
					mode = FunctionGeneratorControlMode.Power;
					break;
				case Core.Models.FuncGen.FuncGenModel.FuncGenControlModeType.Voltage:
					mode = FunctionGeneratorControlMode.Voltage;
					break;
				default:
					converted = false;
					Log.LogError($"ConvertControlMode passed invalid api Mode vor conversion {apiMode}");
					break;
			}

			return (converted, mode);
		}

		/// <summary>
		/// Device values without a web counterpart are not converted.
		/// </summary>
		private (bool, Core.Models.FuncGen.FuncGenModel.BaseFunctionType) ConvertWaveForm(FunctionGeneratorFunctionType devWaveForm)
		{
			// Values outside the seven cases give (false, Unknown) and, unlike the reverse
			// direction, are not logged.
			var waveForm = Core.Models.FuncGen.FuncGenModel.BaseFunctionType.Unknown;
			var converted = true;
			switch (devWaveForm)
			{
				case FunctionGeneratorFunctionType.Sine:
					waveForm = Core.Models.FuncGen.FuncGenModel.BaseFunctionType.Sine;
					break;
				case FunctionGeneratorFunctionType.RectifiedSine:
					waveForm = Core.Models.FuncGen.FuncGenModel.BaseFunctionType.RectifiedSine;
					break;
				case FunctionGeneratorFunctionType.Rectangle:
					waveForm = Core.Models.FuncGen.FuncGenModel.BaseFunctionType.Square;
					break;
				case FunctionGeneratorFunctionType.Triangle:
					waveForm = Core.Models.FuncGen.FuncGenModel.BaseFunctionType.Triangle;
					break;
				case FunctionGeneratorFunctionType.UserDefined:
					waveForm = Core.Models.FuncGen.FuncGenModel.BaseFunctionType.UserDefined;
					break;
				case FunctionGeneratorFunctionType.Aap:
					waveForm = Core.Models.FuncGen.FuncGenModel.BaseFunctionType.Aap;
					break;
				case FunctionGeneratorFunctionType.SolarArraySimulation:
					waveForm = Core.Models.FuncGen.FuncGenModel.BaseFunctionType.Sas;
					break;
				default:
					converted = false;
					break;
			}
			return (converted, waveForm);
		}

		/// <summary>
		/// Types without a case, including Unknown, are refused, so SetBaseFunction writes nothing for
		/// them.
		/// </summary>
		private (bool, FunctionGeneratorFunctionType) ConvertWaveForm(Core.Models.FuncGen.FuncGenModel.BaseFunctionType apiWaveForm)
		{
			// Sine is only the initial value; an unmatched type returns it with false, and
			// SetBaseFunction then skips the write.
			var waveForm = FunctionGeneratorFunctionType.Sine;
			var converted = true;
			switch (apiWaveForm)
			{
				case Core.Models.FuncGen.FuncGenModel.BaseFunctionType.Sine:
					waveForm = FunctionGeneratorFunctionType.Sine;
					break;
				case Core.Models.FuncGen.FuncGenModel.BaseFunctionType.RectifiedSine:
					waveForm = FunctionGeneratorFunctionType.RectifiedSine;
					break;
				case Core.Models.FuncGen.FuncGenModel.BaseFunctionType.Square:
					waveForm = FunctionGeneratorFunctionType.Rectangle;
					break;
				case Core.Models.FuncGen.FuncGenModel.BaseFunctionType.Triangle:
					waveForm = FunctionGeneratorFunctionType.Triangle;
					break;
				case Core.Models.FuncGen.FuncGenModel.BaseFunctionType.UserDefined:
					waveForm = FunctionGeneratorFunctionType.UserDefined;
					break;
				case Core.Models.FuncGen.FuncGenModel.BaseFunctionType.Aap:
					waveForm = FunctionGeneratorFunctionType.Aap;
					break;
				case Core.Models.FuncGen.FuncGenModel.BaseFunctionType.Sas:
					waveForm = FunctionGeneratorFunctionType.SolarArraySimulation;
					break;
				default:
					Log.LogError($"ConvertWaveForm: unsupported api waveform type {apiWaveForm} passed.");
					converted = false;
					break;
			}
			return (converted, waveForm);
		}

		/// <summary>
		/// Public. Copies Name, Number and TimeStamp from each API item into a SequenceInfoItem
		/// keyed by Number. A null or empty list gives an empty dictionary with a warning.
		/// </summary>
		public SequenceInfoItemDict GenerateInfoDict(IList<ISequenceInformation> infoList)
		{
			var templateDict = new SequenceInfoItemDict();
			if (infoList != null && infoList.Count > 0)
			{
				foreach (var item in infoList)
				{
					// Sequence numbers are used as keys. If two items share a number, Add throws,
					// and the whole call fails.
					templateDict.Add(item.Number, new SequenceInfoItem(item.Name, item.Number, item.TimeStamp));
				}
			}
			else
			{
				Log.LogWarning("GenerateInfoDict: empty list passed.");
			}

			return templateDict;
		}

		/// <summary>
		/// Keeps only the second value of each pair and drops the time axis.
		/// </summary>
		private List<float> GeneratePreviewAmplitudeList(List<Tuple<float, float>> tupleList)
		{
			// A null input returns a new empty list rather than throwing. The ! on the loop below
			// has no runtime effect; it only silences the compiler.
			if (tupleList == null)
			{
				return new List<float>();
			}

			var resultList = new List<float>(tupleList.Count);
			foreach (var tuple in tupleList!)
			{
				resultList.Add(tuple.Item2);
			}
			return resultList;
		}

		private List<PreviewValue> GeneratePreviewList(List<Tuple<float, float>> tupleList)
		{
			// Same null handling as the amplitude variant. This overload is chosen whenever the
			// source holds two-float tuples.
			if (tupleList == null)
			{
				return new List<PreviewValue>();
			}

			var resultList = new List<PreviewValue>(tupleList.Count);
			foreach (var tuple in tupleList!)
			{
				resultList.Add(new PreviewValue(tuple.Item1, tuple.Item2));
			}
			return resultList;
		}

		/// <summary>
		/// Converts reference tuples into value tuples pair by pair, keeping their order.
		/// </summary>
		private List<(float, float)> GenerateInvalidPreviewList(List<Tuple<float, float>> tupleList)
		{
			if (tupleList == null)
			{
				return new List<(float, float)>();
			}

			var resultList = new List<(float, float)>(tupleList.Count);
			foreach (var tuple in tupleList!)
			{
				resultList.Add((tuple.Item1, tuple.Item2));
			}
			return resultList;
		}

		/// <summary>
		/// Used by CalculateEnvelope. Item1, Item2 and Item3 go to the EnvelopeValue constructor in
		/// that order.
		/// </summary>
		private List<EnvelopeValue> GeneratePreviewList(List<Tuple<float, float, float>> tupleList)
		{
			if (tupleList == null)
			{
				return new List<EnvelopeValue>();
			}

			var resultList = new List<EnvelopeValue>(tupleList.Count);
			foreach (var tuple in tupleList!)
			{
				resultList.Add(new EnvelopeValue(tuple.Item1, tuple.Item2, tuple.Item3));
			}
			return resultList;
		}

		/// <summary>
		/// Returns null, not an empty list, for null or empty input.
		/// </summary>
		public List<Tuple<float, float>>? GenerateTupleList(FunctionPointList pointList)
		{
			if (pointList == null || pointList.Count == 0)
			{
				return null;
			}

			var resultList = new List<Tuple<float, float>>(pointList.Count);
			foreach (var point in pointList)
			{
				// XValue becomes Item1 and YValue becomes Item2, the same order
				// GenerateFunctionPointList reads back, so a round trip keeps each point.
				resultList.Add(new Tuple<float, float>(point.XValue, point.YValue));
			}
			return resultList;
		}

		/// <summary>
		/// Returns a new empty list for null or empty input, so the result is never null.
		/// </summary>
		public FunctionPointList GenerateFunctionPointList(IList<Tuple<float, float>> tupleList)
		{
			if (tupleList == null || tupleList.Count == 0)
			{
				return new FunctionPointList();
			}

			var resultList = new FunctionPointList();

			foreach (var tuple in tupleList)
			{
				// Item1 becomes the X value and Item2 the Y value, preserving the device order.
				resultList.Add(new FunctionPoint(tuple.Item1, tuple.Item2));
			}
			return resultList;
		}

		/// <summary>
		/// An unknown device quantity is logged and becomes Unknown, while the getter still reports
		/// success.
		/// </summary>
		private Core.Models.FuncGen.FuncGenModel.AapPhysicalQuantityInputType ConvertAapInputType(FunctionGeneratorPhysicalQuantity devInputType)
		{
			var apiInputType = Core.Models.FuncGen.FuncGenModel.AapPhysicalQuantityInputType.Unknown;

			switch (devInputType)
			{
				case FunctionGeneratorPhysicalQuantity.Power:
					apiInputType = Core.Models.FuncGen.FuncGenModel.AapPhysicalQuantityInputType.Power;
					break;
				case FunctionGeneratorPhysicalQuantity.Voltage:
					apiInputType = Core.Models.FuncGen.FuncGenModel.AapPhysicalQuantityInputType.Voltage;
					break;
				case FunctionGeneratorPhysicalQuantity.Current:
					apiInputType = Core.Models.FuncGen.FuncGenModel.AapPhysicalQuantityInputType.Current;
					break;
				default:
					Log.LogError($"FuncGenValueBrokerDev.ConvertAapInputType invalid dev input type: {devInputType}");
					break;
			}
			return apiInputType;
		}

		/// <summary>
		/// An unknown web quantity, including Unknown, is logged and sent as Voltage.
		/// </summary>
		private FunctionGeneratorPhysicalQuantity ConvertAapInputType(Core.Models.FuncGen.FuncGenModel.AapPhysicalQuantityInputType apiPhysicalQuantityInputType)
		{
			// Voltage is the initial value, so the Voltage case and the default branch both return
			// it; only the default branch logs.
			var apiInputType = FunctionGeneratorPhysicalQuantity.Voltage;

			switch (apiPhysicalQuantityInputType)
			{
				case Core.Models.FuncGen.FuncGenModel.AapPhysicalQuantityInputType.Power:
					apiInputType = FunctionGeneratorPhysicalQuantity.Power;
					break;
				case Core.Models.FuncGen.FuncGenModel.AapPhysicalQuantityInputType.Voltage:
					apiInputType = FunctionGeneratorPhysicalQuantity.Voltage;
					break;
				case Core.Models.FuncGen.FuncGenModel.AapPhysicalQuantityInputType.Current:
					apiInputType = FunctionGeneratorPhysicalQuantity.Current;
					break;
				default:
					Log.LogError($"FuncGenValueBrokerDev.ConvertAapInputType invalid api input type: {apiPhysicalQuantityInputType}");
					break;
			}
			return apiInputType;
		}

		/// <summary>
		/// The device constructor takes mode before end behaviour, while the web constructor below
		/// takes end behaviour before mode. Keep each argument order matched to its constructor.
		/// </summary>
		protected Api.System.FrequencySweepParameters ConvertSweepParametersToNet(Core.Models.FuncGen.FrequencySweepParameters webParams)
		{
			// The enum fields are converted by plain casts, which keep the numeric value. Each web
			// enum member must share its underlying number with the matching device member, or
			// values land on the wrong member.
			var netParams = new Api.System.FrequencySweepParameters(webParams.StartValue, webParams.EndValue, (FunctionGeneratorSweepMode)webParams.SweepMode,
				webParams.SweepTime, webParams.DwellTimePerPoint,
				webParams.BlockTime,
				(FrequencySweepEndBehavior)webParams.SweepEndBehaviour);
			return netParams;
		}

		/// <summary>
		/// A null netParams throws here; the getters catch that and return (false, null).
		/// </summary>
		protected Core.Models.FuncGen.FrequencySweepParameters ConvertSweepParametersToWeb(Api.System.FrequencySweepParameters netParams)
		{
			// The same numeric-cast rule applies on the way back. A device value with no matching
			// web member still casts without error and arrives as an unnamed enum value.
			var webParams = new Core.Models.FuncGen.FrequencySweepParameters(netParams.StartValue, netParams.EndValue,
				(Core.Enums.FrequencySweepEndBehaviorEnum)netParams.SweepEndBehavior, (Core.Enums.FunctionGeneratorSweepModeEnum)netParams.SweepMode, netParams.SweepTime, netParams.DwellTimePerPoint, netParams.BlockTime);
			return webParams;
		}

		/// <summary>
		/// The argument order matches the frequency variant: start, end, mode, sweep time, dwell,
		/// block time, end behaviour.
		/// </summary>
		protected Api.System.PeakSweepParameters ConvertSweepParametersToNet(Core.Models.FuncGen.PeakSweepParameters webParams)
		{
			// PeakSweepEndBehavior is a separate type from the frequency end behaviour, so each
			// overload casts to its own enum.
			var netParams = new Api.System.PeakSweepParameters(webParams.StartValue, webParams.EndValue, (FunctionGeneratorSweepMode)webParams.SweepMode,
				webParams.SweepTime, webParams.DwellTimePerPoint,
				webParams.BlockTime,
				(PeakSweepEndBehavior)webParams.SweepEndBehaviour);
			return netParams;
		}

		/// <summary>
		/// The web constructor order is start, end, end behaviour, mode, sweep time, dwell, block
		/// time.
		/// </summary>
		protected Core.Models.FuncGen.PeakSweepParameters ConvertSweepParametersToWeb(Api.System.PeakSweepParameters netParams)
		{
			// A null netParams throws at the first property read, as in the frequency variant, and
			// GetPeakSweepParameters turns that into (false, null).
			var webParams = new Core.Models.FuncGen.PeakSweepParameters(netParams.StartValue, netParams.EndValue,
				(Core.Enums.PeakSweepEndBehaviorEnum)netParams.SweepEndBehavior, (Core.Enums.FunctionGeneratorSweepModeEnum)netParams.SweepMode, netParams.SweepTime, netParams.DwellTimePerPoint, netParams.BlockTime);
			return webParams;
		}
	}
}

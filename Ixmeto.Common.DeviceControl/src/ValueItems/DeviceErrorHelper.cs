/*
 * Turns device communication results into short error texts. The singleton Instance is built once
 * by the nested class's static constructor. ErrorMessage takes a CommResultT and an optional value
 * string that some texts embed, such as the parameter or value that failed. The Exception overload
 * unwraps a ValueItemException to its Result and returns an empty string for every other
 * exception.
 */
using Ixmeto.Common.DeviceAccess.Communication;
using System;

namespace Ixmeto.Common.DeviceControl.ValueItems
{
    public class DeviceErrorHelper : IDeviceErrorHelper
    {
        #region singleton creator

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceErrorHelper"/> class.
        /// </summary>
        private DeviceErrorHelper() { }

        /// <summary>
        /// Gets the one and only instance of <see cref="DeviceErrorHelper"/> singleton .
        /// </summary>
        /// <value>
        /// The device error helper instance.
        /// </value>
        public static DeviceErrorHelper Instance
        {
            // The first read of this property triggers SingletonCreator's static constructor,
            // which the runtime runs once, so every caller gets the same object.
            get { return (SingletonCreator.HelperInstance); }
        }

        /// <summary>
        /// Nested class for DeviceErrorHelper singleton creator.
        /// </summary>
        private static class SingletonCreator
        {
            internal static readonly DeviceErrorHelper HelperInstance;

            static SingletonCreator()
            {
                // Runs on first access to HelperInstance; the private constructor keeps other code
                // from creating more instances.
                HelperInstance = new DeviceErrorHelper();
            }
        }

        #endregion // singleton creator

        /// <summary>
        /// Gets the text for communication error from <see cref="CommResultT"/>.
        /// </summary>
        /// <param name="error">The communication error.</param>
        /// <param name="value">The value that caused the error as string.</param>
        /// <returns>An error text.</returns>
        public string ErrorMessage(CommResultT error, string value = "")
        {

            // Starts empty, though every branch of the switch below, default included, assigns it.
            string errorText = string.Empty;
            // Codes that embed value place it differently: EValueTooHigh with value "120" gives
            // "Value 120 too high.", while EFlashWrite and the other fixed texts ignore value
            // entirely.
            switch (error)
            {
                case CommResultT.EObjectNotExist:
                    // With the default empty value, interpolation leaves a double space, giving
                    // "Object not exist  error.".
                    errorText = $"Object not exist {value} error.";
                    break;
                case CommResultT.ECheckSum:
                    errorText = $"Check summ {value} error.";
                    break;
                case CommResultT.EUnknowId:
                    errorText = $"Unknowd Id {value}.";
                    break;
                case CommResultT.EWrongSize:
                    errorText = $"Wrong Size {value}.";
                    break;
                case CommResultT.EUnsupportedId:
                    errorText = $"Unsupported Id {value}.";
                    break;
                case CommResultT.EFlashWrite:
                    errorText = "Error flash write.";
                    break;
                case CommResultT.EInvalidAddr:
                    errorText = $"Invalid Addr {value}";
                    break;
                case CommResultT.EFlashNotReady:
                    errorText = "Flash not ready.";
                    break;
                case CommResultT.EFlashNotEmpty:
                    errorText = "Flash not empty.";
                    break;
                case CommResultT.EAccessDenied:
                    errorText = "Access denied.";
                    break;
                case CommResultT.ESetupNotStopped:
                    errorText = $"Device {value} not stopped.";
                    break;
                case CommResultT.ESetupUpdate:
                    errorText = "Error mod. update.";
                    break;
                case CommResultT.EInvalidData:
                    errorText = "Invalid data.";
                    break;
                case CommResultT.EEepromNotReady:
                    errorText = "Eeprom not ready.";
                    break;
                case CommResultT.EUndefined:
                    errorText = "Result undefined.";
                    break;
                case CommResultT.EUnsupportedAccess:
                    errorText = "Unsupported access.";
                    break;
                case CommResultT.EWriteOnlyPar:
                    // With the default empty value this yields "Write only parameter: " with a
                    // trailing space.
                    errorText = "Write only parameter: " + value;
                    break;
                case CommResultT.EReadOnlyPar:
                    errorText = "Read only parameter: " + value;
                    break;
                case CommResultT.EParNotExist:
                    errorText = "Parameter " + value + " not exist.";
                    break;
                case CommResultT.EGeneralParProblem:
                    errorText = "General par problem.";
                    break;
                case CommResultT.EGeneralIntProblem:
                    errorText = "General int problem.";
                    break;
                case CommResultT.ESubIdxNotExist:
                    errorText = "Subindex " + value + " not exist.";
                    break;
                case CommResultT.ERangeExceeded:
                    errorText = "Range exceeded.";
                    break;
                case CommResultT.EValueTooHigh:
                    errorText = "Value " + value + " too high.";
                    break;
                case CommResultT.EValueTooLow:
                    errorText = "Value " + value + " too low.";
                    break;
                case CommResultT.EProgramRunning:
                    errorText = "Program running.";
                    break;
                case CommResultT.EIbcNotReady:
                    errorText = "Ibc not ready.";
                    break;
                case CommResultT.ECommError:
                    errorText = "General error.";
                    break;
                // Both serial result codes share one text, so callers cannot tell them apart from
                // the message alone.
                case CommResultT.ESerialError:
                case CommResultT.ESerialError2:
                    errorText = "Serial connection problem.";
                    break;
                case CommResultT.EActiveInterfaceRequired:
                    errorText = "Active interface required.";
                    break;
                    // Any code without a case, ENoError included, falls back to the enum member
                    // name through interpolation, e.g. "ENoError"; a value with no named member
                    // prints as its number.
                    default:
                    errorText = $"{error}";
                    break;
            }

            return errorText;
        }

        /// <summary>
        /// Gets the text for communication error from <see cref="Exception"/>.
        /// </summary>
        /// <param name="ex">The Exception.</param>
        /// <param name="value">The value that caused the error as string.</param>
        /// <returns>An error text.</returns>
        public string ErrorMessage(Exception ex, string value = "")
        {
            // Only ValueItemException carries a CommResultT; any other exception, or a null ex,
            // returns an empty string instead of a message.
            if (!(ex is ValueItemException ve))
                return (string.Empty);

            // Passes value through unchanged, so this path produces the same text as calling the
            // CommResultT overload directly.
            return ErrorMessage(ve.Result, value);
        }

    }
}

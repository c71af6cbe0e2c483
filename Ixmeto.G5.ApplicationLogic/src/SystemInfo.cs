/*
 * Builds text summaries of a system. The short form is a single line with the device count. The
 * detailed form starts with that line, then appends, on new lines, each device's info, its
 * controller board info and the info of each of its converter boards. Cancellation is checked
 * before each device, between the device and controller board entries, and before each converter
 * board. Text gathered before a cancellation is still returned.
 */
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Ixmeto.Common.DeviceControl;
using Ixmeto.Common.DeviceControl.CommonSystem;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;
using Ixmeto.G5.ApplicationLogic.Base.System;

namespace Ixmeto.G5.ApplicationLogic
{
    public sealed class SystemInfo : ISystemInfo
    {
        public string GetInformationString(ICommonSystem system)
        {
            // The hard cast requires the passed system to implement ISystem; any other type throws
            // InvalidCastException.
            IList<IDevice> devices = ((ISystem)system).GetDevices();
            return GetSystemInfoString((uint)devices.Count);
        }

        
        public string GetDetailedInformationString(ICommonSystem system, CancellationToken cancellationToken)
        {
            StringBuilder infoBuilder = new StringBuilder();

            IList<IDevice> devices = ((ISystem)system).GetDevices();
            string systemInfoString = GetSystemInfoString((uint)devices.Count);
            infoBuilder.Append(systemInfoString);

            foreach (IDevice device in devices)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }

                string deviceInfoString = new DeviceInfo().GetInformationString(device);
                infoBuilder.AppendLine();
                infoBuilder.Append(deviceInfoString);

                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }

                string controllerBoardInfoString = new ControllerBoardInfo().GetInformationString(device.GetControllerBoard());
                infoBuilder.AppendLine();
                infoBuilder.Append(controllerBoardInfoString);

                foreach (IConverterBoard converterBoard in device.GetConverterBoards())
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        // This break leaves only the converter board loop. The outer loop then
                        // goes to the next device, where cancellation is checked again and ends
                        // the loop.
                        break;
                    }

                    string converterBoardInfoString = new ConverterBoardInfo().GetInformationString(converterBoard);
                    infoBuilder.AppendLine();
                    infoBuilder.Append(converterBoardInfoString);
                }
            }

            return infoBuilder.ToString();
        }

        private string GetSystemInfoString(uint numberOfDevices)
        {
            StringBuilder systemInfoBuilder = new StringBuilder();
            systemInfoBuilder.Append("System: ");
            // Example: with 3 devices the result is "System: Number of devices: 3".
            systemInfoBuilder.Append($"Number of devices: {numberOfDevices}");

            return systemInfoBuilder.ToString();
        }
    }
}

/*
 * Specialises the board incident history for the controller board's ControllerBoardIncidentHistory
 * group, reading the timestamp and each incident's details as unsigned 64-bit values.
 */
using System;
using Ixmeto.Common.ObjectDirectory;

using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard
{
    public sealed class ControllerBoardIncidentHistory : Board.IncidentHistory
    {
        public ControllerBoardIncidentHistory(IValueItemHelper valueItemHelper,
                                              ITopConIo topConIo,
                                              IBoard board) :
            base(valueItemHelper, topConIo, board)
        {
            InitObjectItems();
        }

        public override bool InitObjectItems()
        {
            return InitObjectItems(EFunctionsGroups.ControllerBoardIncidentHistory);
        }

        protected override ulong GetTimeStamp(byte callerId)
        {
            ulong timeStamp = 0;
            // Reads the TimeStampObjectItem supplied by the base as an unsigned 64-bit value;
            // returns 0 if ReadValue does not assign it.
            ReadValue(TimeStampObjectItem, ref timeStamp, callerId);
            return timeStamp;
        }

        protected override byte[] GetIncidentDetailsData(IDeviceObjectItem deviceObjectItem, byte callerId)
        {
            ulong incidentDetails = 0;
            ReadValue(deviceObjectItem, ref incidentDetails, callerId);
            // The 64-bit details value becomes 8 bytes in machine byte order; on a little-endian
            // machine, 0x0102 gives 02 01 followed by six zero bytes.
            return BitConverter.GetBytes(incidentDetails);
        }
    }
}

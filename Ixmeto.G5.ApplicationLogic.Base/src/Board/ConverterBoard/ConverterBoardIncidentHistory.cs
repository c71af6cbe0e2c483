/*
 * Binds a converter board's incident history to the DiagnosisHistory function group and decodes
 * its 8-byte records. The time stamp is turned into an unsigned 64-bit number, and a detail block
 * is passed on only when exactly 8 bytes came back.
 */
using System;

using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    /// <summary>
    /// Represents the incident history of a converter board.
    /// </summary>
    public sealed class ConverterBoardIncidentHistory : IncidentHistory
    {
        #region Construction and Destruction

        /// <summary>
        /// Hands the whole board to the base and then maps this board's diagnosis-history items.
        /// </summary>
        public ConverterBoardIncidentHistory(IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board)
            : base(valueItemHelper, topConIo, board)
        {
            InitObjectItems();
        }

        #endregion Construction and Destruction

        #region Inherited Methods

        public override bool InitObjectItems()
        {
            return InitObjectItems(EFunctionsGroups.DiagnosisHistory);
        }

        /// <summary>
        /// Yields 0 when the read gives null or any length other than 8, or when the conversion
        /// throws; those exceptions are logged and not rethrown.
        /// </summary>
        protected override ulong GetTimeStamp(byte callerId)
        {
            #region Initializations

            ulong timeStamp = 0;

            #endregion Initializations

            byte[] data = ReadData(TimeStampObjectItem, 8, callerId);

            try
            {
                if (data != null && data.Length == 8)
                {
                    // BitConverter uses host byte order, so on a little-endian host the bytes 01
                    // 00 00 00 00 00 00 00 give 1.
                    timeStamp = BitConverter.ToUInt64(data, 0);
                }
            }
            catch (ArgumentOutOfRangeException ex)
            {
                Logger.LogError(ex);
            }
            catch (ArgumentException ex)
            {
                Logger.LogError(ex);
            }

            return timeStamp;
        }

        protected override byte[] GetIncidentDetailsData(IDeviceObjectItem deviceObjectItem, byte callerId)
        {
            byte[] data = ReadData(deviceObjectItem, 8, callerId);

            // A 7-byte or empty reply returns null rather than a short array, so callers see
            // either null or exactly 8 bytes.
            if (data == null || data.Length != 8)
            {
                return null;
            }

            return data;
        }

        #endregion Inherited Methods
    }
}

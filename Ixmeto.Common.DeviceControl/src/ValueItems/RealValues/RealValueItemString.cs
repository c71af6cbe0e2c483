#region usings

using Ch.Ixmeto.Common.Syncronisation;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.DeviceControl.Boards;
using System;
using System.Text;
using System.Threading;

#endregion

namespace Ixmeto.Common.DeviceControl.ValueItems.RealValues
{
    /// <summary>
    ///     Class to handle io-items, which will be updated automatically or manually.
    /// </summary>
    public class RealValueItemString : RealValueItemBase, IUpdateValueString
    {

        #region Members


        private const ushort TalkParameterGetStringResponseHeaderSize = 4;
        private const ushort TalkParameterSetStringRequestHeaderSize = 2;

        private readonly ushort _maxTalkStringSize;

        private string _valueString;

        #endregion

        #region Construction

        /// <summary>
        ///     Initializes a new instance of the <see cref="RealValueItemString" /> class.
        /// </summary>
        /// <param name="requestData">
        ///     The request data.
        /// </param>
        /// <param name="subBoardName">
        ///     Name of the sub board.
        /// </param>
        /// <param name="commChannelProxy">
        ///     The comm channel proxy.
        /// </param>
        /// <param name="subBoardController">
        ///     The sub board controller.
        /// </param>
        /// <param name="ioValueUpdater">
        ///     The io value updater.
        /// </param>
        /// <param name="realValueItemUpdater">
        ///     The real value item updater.
        /// </param>
        public RealValueItemString(IRequestData requestData, string subBoardName, CommChannelProxy commChannelProxy,
            SubBoardController subBoardController, IoValueUpdaterBase ioValueUpdater, RealValueItemUpdaterBase realValueItemUpdater)
            : base(requestData, subBoardName, commChannelProxy, subBoardController, ioValueUpdater, realValueItemUpdater)
        {
            // Same sizing rule as block transfers: frame size minus the larger header, e.g. 64 - 4
            // = 60.
            _maxTalkStringSize =
                (ushort)(commChannelProxy.CommChannel.TalkFrameSize - Math.Max(TalkParameterGetStringResponseHeaderSize, TalkParameterSetStringRequestHeaderSize));
            _maxTalkStringSize = _maxTalkStringSize % 2 == 0 ? _maxTalkStringSize : (ushort)(_maxTalkStringSize - 1);
            _valueString = string.Empty;
        }

        #endregion

        /// <inheritdoc />
        /// <summary>
        ///     Updates this item by using the own current value.
        /// </summary>
        /// <returns>
        ///     result of command or call.
        /// </returns>
        public override CommResultT Update()
        {
            try
            {
                using (new WriteGuard(LockObject))
                {
                    bool writeResultLocked;

                    if (AlwaysUpdateFlag || SubBoardController == null)
                    {
                        //update is always done
                        writeResultLocked = true;
                    }
                    else
                    {
                        //update is only done when the element is alive
                        writeResultLocked = SubBoardController.IsBoardAllowed(SubBoardName) && SubBoardController.IsBoardConnected(SubBoardName);
                    }

                    if (writeResultLocked)
                    {
                        var lastResult = Result;
                        var writeResult = unchecked((CommResultT)(-10000));
                        var writeInTheSameRun = false;

                        // update value if there is a new one to write
                        if (NewValueToWrite)
                        {
                            // The write result is kept separately so it can override a later read
                            // result.
                            Result = writeResult = CommChannel.MonSetParamString(RequestData, _valueString);
                            if (writeResult == CommResultT.Ok)
                            {
                                writeInTheSameRun = true;
                            }
                            NewValueToWrite = false;
                        }

                        // record current value in case it doesn't change
                        var oldValueString = new StringBuilder(_valueString).ToString();

                        // get current value from device (immediately after Write when selected)
                        if (!writeInTheSameRun || ReadAfterWrite)
                        {
                            // The read replaces _valueString directly through ref; at most
                            // _maxTalkStringSize characters are requested.
                            Result = CommChannel.MonGetParamString(RequestData, _maxTalkStringSize, ref _valueString);
                        }

                        // in case the read fails, report the failed write instead
                        if (writeResult != unchecked((CommResultT)(-10000)))
                        {
                            // A write-only parameter rejects the read-back; a successful write
                            // then counts as Ok and no change event is fired.
                            if (writeResult == CommResultT.Ok && Result == CommResultT.FAccessModeWriteOnly)
                            {
                                Result = CommResultT.Ok;
                                ReportItemError();
                                return Result;
                            }

                            Result = writeResult;
                        }

                        // Fires on a changed text, on any successful write, or when the result
                        // code changed.
                        if (oldValueString != _valueString || writeInTheSameRun || lastResult != Result)
                        {
                            FireOnRealValueItemChangedAsync();
                        }
                    }
                    else
                    {
                        Result = CommResultT.ConnectionLost;
                    }
                }
            }
            catch (SynchronizationLockException e)
            {
                Logger.LogWarning($"Iostring:update 0x{Index:X4}|0x{SubIndex:X2}: {e}");
                if (CommChannel == null)
                {
                    Logger.LogError($"Iostring: Invalid Commchannel!!");
                }
            }

            ReportItemError();
            return Result;
        }

        #region Properties

        /// <summary>
        ///     Gets or sets the value of this item.
        /// </summary>
        /// <value>
        ///     The value.
        /// </value>
        public string Value
        {
            get
            {
                try
                {
                    using (new ReadGuard(LockObject))
                    {
                        return _valueString;
                    }
                }
                catch (SynchronizationLockException e)
                {
                    Logger.LogWarning($"IoVI:St:get 0x{Index:X4}|0x{SubIndex:X2}: {e}");
                    return _valueString;
                }
            }
            set
            {
                try
                {
                    using (new WriteGuard(LockObject))
                    {
                        _valueString = value;
                        NewValueToWrite = true;
                    }
                }
                catch (SynchronizationLockException e)
                {
                    Logger.LogWarning($"IoVI:St:set 0x{Index:X4}|0x{SubIndex:X2}: {e}");
                }
            }
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendFormat("{4}--Value(0x{0:H}/0x{1:H})--{4}  Value: {2}{4}  Result: {3}{4}------------------{4}",
                Index.ToString("X"), SubIndex.ToString("X"), Value, Result, Environment.NewLine);
            return sb.ToString();
        }
        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Ixmeto.Common;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.Scope;
using Ixmeto.G5.Common;
using Ixmeto.G5.Control.Models.Scope;
using Ixmeto.G5.DeviceControl;
using System.Threading;
using Ixmeto.Common.Logging;
using Ixmeto.G5.Api.Boards.Internals;
using Ixmeto.G5.Api.Internals;
using Ixmeto.Common.DeviceControl.Models;
using Ixmeto.Common.DeviceControl.Models.Scope;
using Ixmeto.Common.DeviceControl.Models.Scope.Configuration;
using Ixmeto.Common.DeviceControl.Models.Scope.Data;
using ScopeModel = Ixmeto.G5.ApplicationLogic.Scope.ScopeModel;

namespace Ixmeto.G5.Api.Boards
{
    /// <summary>
    ///     Represents the G5 Api Scope.
    ///     Use this class to instantiate a new scope and use its methods to write into, read from and handle the device's scope.
    /// </summary>
    public sealed class Scope : ApiBase
    {
        /// <summary>
        ///     The model of the Scope (see G5 Software)
        /// </summary>
        private ScopeModel _g5ScopeModel;

        /// <summary>
        ///     The date format used by the scope.
        /// </summary>
        private const string DateFormat = "dd.MM.yyyy HH:mm:ss.ffffff";

        /// <summary>
        ///     Load a scope configuration from an saved file.
        ///     If there is no <see cref="ScopeChannelDatas"/> present in the provided configuration file, you should not try to upload <see cref="ScopeChannelDatas"/> for this configuration.
        ///     When trying to upload you will get an <see cref="G5ApiResult.InternalError"/> since there is no <see cref="ScopeChannelDatas"/> present in the configuration.
        /// </summary>
        /// <param name="pathToConfigurationFile">The path to the configuration file to load.</param>
        /// <exception cref="G5ApiException">
        ///     Thrown when there is an internal error processing the request.
        /// </exception>
        /// <exception cref="G5ApiException">
        ///     Thrown when there is no device available to handle the request.
        /// </exception>
        public void LoadConfiguration(string pathToConfigurationFile)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                LoadConfigurationInternal(pathToConfigurationFile);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        ///     Save a scope configuration (without <see cref="ScopeChannelDatas"/>) to a file.
        /// </summary>
        /// <param name="pathToConfigurationFile">The path to the configuration file.</param>
        /// <exception cref="G5ApiException">
        ///     Thrown when there is an internal error processing the request.
        /// </exception>
        /// <exception cref="G5ApiException">
        ///     Thrown when there is no device available to handle the request.
        /// </exception>
        public void SaveConfiguration(string pathToConfigurationFile)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                SaveConfigurationInternal(pathToConfigurationFile,false);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        ///     Save a scope configuration (with <see cref="ScopeChannelDatas"/>) to a file.
        /// </summary>
        /// <param name="pathToConfigurationFile">The path to the configuration file.</param>
        /// <exception cref="G5ApiException">
        ///     Thrown when there is an internal error processing the request.
        /// </exception>
        /// <exception cref="G5ApiException">
        ///     Thrown when there is no device available to handle the request.
        /// </exception>
        public void SaveConfigurationAndData(string pathToConfigurationFile)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                SaveConfigurationInternal(pathToConfigurationFile, true);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }


        /// <summary>
        ///     Uploads all data present on the device for the current loaded scope configuration.
        ///     A scope configuration has to be loaded before settings <see cref="LoadConfiguration"/>.
        /// </summary>
        /// <exception cref="G5ApiException">
        ///     Thrown when there is no scope configuration loaded.
        /// </exception>
        /// <exception cref="G5ApiException">
        ///     Thrown when there is an internal error processing the request.
        /// </exception>
        /// <exception cref="G5ApiException">
        ///     Thrown when there is no device available to handle the request.
        /// </exception>
        public void UploadDataToLoadedConfiguration()
        {
            ThrowExceptionIfNotInitialized();

            if (ScopeConfigurationFile == null)
            {
                // Checked before the try block so this exception is not passed through
                // LogAndWrapException; the caller gets it with InternalError exactly as raised
                // here.
                throw new G5ApiException("No scope configuration has been loaded.", G5ApiResult.InternalError);
            }

            try
            {
                var scopeState = GetScopeState();

                // Data cannot be read back while the recorder is armed or waiting on a trigger, so
                // the download is refused in those two states. Any other state lets the upload go
                // ahead.
                if (scopeState == ScopeState.Recording || scopeState == ScopeState.WaitForTrigger)
                {
                    throw new G5ApiException($"The ScopeState {scopeState} prohibits the data download.", G5ApiResult.InternalError);
                }

                UploadDataToLoadedConfigurationInternal();
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        ///     Starts the scope.
        ///     A scope configuration has to be loaded before settings <see cref="LoadConfiguration"/>.
        ///     Make sure there is not already a scope running on the G5 device.
        /// </summary>
        /// <exception cref="G5ApiException">
        ///     Thrown when there is no scope configuration loaded.
        /// </exception>
        /// <exception cref="G5ApiException">
        ///     Thrown when there is an internal error processing the request.
        /// </exception>
        /// <exception cref="G5ApiException">
        ///     Thrown when there is no device available to handle the request.
        /// </exception>
        public void StartScope()
        {
            ThrowExceptionIfNotInitialized();

            if (ScopeConfigurationFile == null)
            {
                throw new G5ApiException("No scope configuration has been loaded.", G5ApiResult.InternalError);
            }

            try
            {
                StartScopeInternal();
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        ///     Stops the scope.
        ///     A scope configuration has to be loaded before settings <see cref="LoadConfiguration"/>.
        /// </summary>
        /// <exception cref="G5ApiException">
        ///     Thrown when there is an internal error processing the request.
        /// </exception>
        /// <exception cref="G5ApiException">
        ///     Thrown when there is no device available to handle the request.
        /// </exception>
        public void StopScope()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                StopScopeInternal();
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        ///     Gets the scope state.
        /// </summary>
        /// <exception cref="G5ApiException">
        ///     Thrown when there is an internal error processing the request.
        /// </exception>
        /// <exception cref="G5ApiException">
        ///     Thrown when there is no device available to handle the request.
        /// </exception>
        public ScopeState GetScopeState()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                return GetScopeStateInternal();
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        private ISystem System { get; }
        private ITopConIo TopConIo { get; }
        private IBoard Board { get; }
        private Ixmeto.Common.DeviceControl.Models.Boards.IBoard DeviceControlBoard { get; set; }
        private ScopeConfigurationfile ScopeConfigurationFile { get; set; }

        internal Scope(IBoard board, ILogging logger, ISystem system, ITopConIo topConIo) : base(logger)
        {
            Board = board;
            System = system;
            // Only topConIo is checked here; a null board shows up only later, in SetConnection.
            TopConIo = topConIo ?? throw new ArgumentNullException(nameof(topConIo));
        }

        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            Initialized = connected;
            if (Initialized)
            {
                // The board model and all parameter objects are rebuilt on every connect, matching
                // the current device type. The loaded setup is kept across reconnects.
                var scopeBoardFactory = new ScopeBoardFactory();
                DeviceControlBoard = scopeBoardFactory.GenerateBoard(Board.G5DeviceType);
                var scopeInformation = new ParameterScopeInformation(TopConIo, DeviceControlBoard.ScopeRelatedData);
                var scopeCommand = new ParameterScopeCommand(TopConIo, DeviceControlBoard.ScopeRelatedData);
                var scopeChannelSettings = new ParameterScopeChannelSettings(TopConIo, DeviceControlBoard.ScopeRelatedData);
                var scopeGeneralSettings = new ParameterScopeGeneralSettings(TopConIo, DeviceControlBoard.ScopeRelatedData);
                var scopeTriggerSettings = new ParameterScopeTriggerSettings(TopConIo, DeviceControlBoard.ScopeRelatedData);

                _g5ScopeModel = new ScopeModel(Logger, System, scopeInformation, scopeCommand, scopeChannelSettings, scopeGeneralSettings, scopeTriggerSettings);
            }
            else
            {
                // On disconnect the model is disposed and cleared. Calls that reach it after this
                // would hit a null model, which is why the public methods check initialization
                // first.
                _g5ScopeModel?.Dispose();
                _g5ScopeModel = null;
            }
        }

        internal void SetBoard()
        {
            // Valid only while connected, because _g5ScopeModel exists only after
            // SetConnection(true).
            _g5ScopeModel.SetBoard(Board);
        }

        private void UploadDataToLoadedConfigurationInternal()
        {
            var sampleTime = 0d;
            // The time step between two samples, in milliseconds, taken from the loaded setup. For
            // example, a resolution of 50 with unit US gives 0.05 ms per sample.
            var timeResolutionScopeMs = TimeValue.ConvertToMilliseconds(ScopeConfigurationFile.ScopeSettings.TimeResolution, ScopeConfigurationFile.ScopeSettings.TimeResolutionUnit);
            // The capacity comes from the existing ScopeChannelDatas, so a setup loaded without
            // channel data can fail here; the list built below replaces that collection.
            var scopeChannelDatas = new List<ScopeChannelData>(ScopeConfigurationFile.ScopeChannelDatas.Count());

            foreach (var scopeChannel in ScopeConfigurationFile.ScopeChannels)
            {
                // Channel ids in the setup start at 0, but the model is asked for channel numbers
                // that start at 1. Id 0 is uploaded as channel 1.
                var channelNumber = (ushort) (scopeChannel.Id + 1);
                var scaleFactor = _g5ScopeModel.GetScaleFactor(scopeChannel.ScopeVariableId);
                var uploadedValues = _g5ScopeModel.UploadData(CancellationToken.None, channelNumber, scaleFactor).Item1;
                var scopeChannelData = new ScopeChannelData()
                {
                    Id = scopeChannel.Id,
                    Values = new Dictionary<double, double>(uploadedValues.Count)
                };

                foreach (var timeValue in uploadedValues)
                {
                     // The key is the sample's offset in milliseconds from the first sample. With
                     // a step of 0.05 ms the keys are 0, 0.05, 0.1 and so on. Keys are sums of
                     // doubles, so they can drift slightly from exact multiples.
                     scopeChannelData.Values.Add(sampleTime, timeValue);
                     sampleTime += timeResolutionScopeMs;
                }

                scopeChannelDatas.Add(scopeChannelData);
                // Each channel's time axis restarts at zero, so all channels share the same
                // offsets, which are relative to TimeStampOfFirstSample.
                sampleTime = 0;
            }

            // This replaces the channel data held in memory for the loaded setup.
            // SaveConfigurationAndData writes it out; SaveConfiguration leaves it out.
            ScopeConfigurationFile.ScopeChannelDatas = scopeChannelDatas;
            // A single device timestamp marks the first sample of every channel. It is stored as
            // text in DateFormat, with microsecond digits.
            var timeStampOfFirstSample = TimeStampConverter.ConvertToTimeStamp(_g5ScopeModel.GetSampleTimeStamp());
            ScopeConfigurationFile.ScopeSettings.TimeStampOfFirstSample = timeStampOfFirstSample.ToString(DateFormat);
        }

        private void LoadConfigurationInternal(string pathToConfigurationFile)
        {
            // Each time unit maps to the board's default resolution expressed in that unit. The
            // file's constructor receives these values alongside the path.
            var timeUnits = new Dictionary<TimeUnitType, double>();
            var scopeDefaultTimeResolution = DeviceControlBoard.ScopeRelatedData.ScopeDefaultTimeResolution;

            timeUnits[TimeUnitType.Second] = TimeValue.ConvertFromMilliseconds(scopeDefaultTimeResolution, TimeUnitType.Second);
            timeUnits[TimeUnitType.Millisecond] = TimeValue.ConvertFromMilliseconds(scopeDefaultTimeResolution, TimeUnitType.Millisecond);
            timeUnits[TimeUnitType.Microsecond] = TimeValue.ConvertFromMilliseconds(scopeDefaultTimeResolution, TimeUnitType.Microsecond);

            // The loaded setup is replaced before the device is configured. If ConfigureScope then
            // fails, the new file stays loaded even though the exception is thrown.
            ScopeConfigurationFile = new ScopeConfigurationfile(DeviceControlBoard, pathToConfigurationFile, timeUnits);

            var configureSuccess = _g5ScopeModel.ConfigureScope(ScopeConfigurationFile.ScopeChannels.ToList(), ScopeConfigurationFile.ScopeSettings);
            if (!configureSuccess.Item1)
            {
                // A failed configuration is reported with the model's message. Item1 is the
                // success flag and Item2 the text.
                throw new G5ApiException(configureSuccess.Item2);
            }
        }

        private void SaveConfigurationInternal(string pathToConfigurationFile,bool withData)
        {
            // Changing Path redirects all later saves of this setup to the new file. Calling this
            // before any LoadConfiguration fails, because ScopeConfigurationFile is still null.
            ScopeConfigurationFile.Path = pathToConfigurationFile;
            ScopeConfigurationFile.Save(withData);
        }

        private void StartScopeInternal()
        {
            // Recording is stopped first, so starting also ends any recording already under way
            // before a new one begins.
            _g5ScopeModel.StopRecording();
            _g5ScopeModel.StartRecording();
            // The local clock time marks when recording started; it is not a device time.
            ScopeConfigurationFile.Date = DateTime.Now;
        }

        private void StopScopeInternal()
        {
            _g5ScopeModel.StopRecording();
        }

        private ScopeState GetScopeStateInternal()
        {
            // This casts the model's state value directly to the API enum, so both must use the
            // same numbering.
            return (ScopeState)_g5ScopeModel.GetScopeState();
        }
    }
}

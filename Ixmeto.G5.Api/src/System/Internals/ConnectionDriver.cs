using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl.CommonSystem;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.UserLevels;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;

namespace Ixmeto.G5.Api.System.Internals
{
    internal sealed class ConnectionDriver
    {
        private static readonly object SyncRoot = new object();
        private static readonly AutoResetEvent SystemChangedSignalEvent = new AutoResetEvent(false);
        private const string AdvanceUserKey = "kilowatt";
        private const int SystemInitializationTimeout = 60000;
        private readonly ILogging _logger;
        internal event G5ConnectionChangedDelegate ConnectionChanged;
        private readonly UserLevelSelectionDto _defaultApiUserLevelSelection =
            new UserLevelSelectionDto
            {
                DeletePwdOnClose = true,
                Key = AdvanceUserKey,
                Limit = 0,
                UserLevelType = UserLevelType.Advanced
            };

        internal ConnectionDriver(ILogging logger, ITopConIo topConIo, ISystem system, byte callerId)
        {
            CallerId = callerId;
            TopConIo = topConIo;
            System = system;
            UserLevelsManager = new UserLevelsManager(System);
            _logger = logger;
            System.OnSystemChanged += System_OnSystemChanged;
        }

        private ITopConIo TopConIo { get; }
        private ISystem System { get; set; }
        private byte CallerId { get; set; }

        internal IUserLevelsManager UserLevelsManager { get; }

        internal UserLevelType GetUserLevelType()
        {
            return UserLevelsManager.CurrentUserLevelConfiguration.UserLevelType;
        }

        internal void SetUserLevel(UserLevelType userLevel, string passWord)
        {
            var userLevelSelection = new UserLevelSelectionDto();
            userLevelSelection.DeletePwdOnClose = false;
            userLevelSelection.Key = userLevel == UserLevelType.Advanced ? AdvanceUserKey : passWord;
            userLevelSelection.UserLevelType = userLevel;

            try
            {
                string errorString;
                if (!UserLevelsManager.Validate(ref userLevelSelection, out errorString))
                {
                    throw new G5ApiException(errorString, G5ApiResult.InternalError);
                }
            }
            catch (InvalidEnumArgumentException ieaex)
            {
                throw new G5ApiException("Unknown user level.", ieaex, G5ApiResult.InternalError);
            }
            catch (ArgumentException aex)
            {
                throw new G5ApiException("Password is wrong.", aex, G5ApiResult.InternalError);
            }

            if (!UserLevelsManager.SaveUserLevels(userLevelSelection))
            {
                throw new G5ApiException("Password is valid but some internal error occured.", G5ApiResult.InternalError);
            }
        }

        private void System_OnSystemChanged(ICommonSystem system)
        {
            lock (SyncRoot)
            {
                if (System != null)
                {
                    System.OnSystemChanged -= System_OnSystemChanged;
                }

                System = system as ISystem;
                if (System != null)
                {
                    System.OnSystemChanged += System_OnSystemChanged;
                    var isConnected = System.IsConnected;
                    if (isConnected)
                    {
                        UserLevelsManager.SaveUserLevels(_defaultApiUserLevelSelection);
                    }
                    ConnectionChanged?.Invoke(isConnected);
                }
                else
                {
                    ConnectionChanged?.Invoke(false);
                }

                SystemChangedSignalEvent.Set();
            }
        }

        /// <summary>
        /// Serial connection to the device.
        /// </summary>
        /// <param name="comPortNumber">The number of the com port</param>
        /// <param name="baudRate">The baud rate for the com port</param>
        /// <param name="readTimeout">Read timeout in ms</param>
        internal bool Connect(int comPortNumber, int baudRate, int readTimeout)
        {
            var serialPortConnectionData = new SerialPortConnectionData(comPortNumber)
            {
                BaudRate = baudRate,
                ReadTimeout = readTimeout,
                EnableWatchdog = false
            };
            return Connect(serialPortConnectionData);
        }

        /// <summary>
        /// Serial connection to the device.
        /// </summary>
        /// <param name="comPortNumber">The number of the com port</param>
        /// <param name="baudRate">The baud rate for the com port</param>
        internal bool Connect(int comPortNumber, int baudRate)
        {
            var serialPortConnectionData = new SerialPortConnectionData(comPortNumber)
            {
                BaudRate = baudRate,
                EnableWatchdog = false
            };
            return Connect(serialPortConnectionData);
        }

        private bool Connect(SerialPortConnectionData serialPortConnectionData)
        {
            var serialTalkCommunication = new SerialTalkCommunication();
            var rs232TalkConfig = new Rs232TalkConfig
            {
                BaudRate = serialPortConnectionData.BaudRate,
                ComPortNr = serialPortConnectionData.ComPortNumber,
                AnswerTimeout = serialPortConnectionData.ReadTimeout,
                AbortOnError = true
            };
            serialTalkCommunication.SetConnectionConfig(rs232TalkConfig);
            if (TopConIo.Connect(serialTalkCommunication, true, true))
            {
                if (SystemChangedSignalEvent.WaitOne(SystemInitializationTimeout))
                {
                    return System.IsConnected;
                }
                Disconnect();
            }
            return false;
        }

        /// <summary>
        /// Ethernet connection to the device.
        /// </summary>
        /// <param name="targetIpAddress">IP address of the device.</param>
        /// <param name="targetPortNumber">The port on the device to connect.</param>
        /// <param name="hostIpAddress">The IP address to connect from.</param>
        /// <param name="hostPortNumber">The port on the host to connect from.</param>
        /// <param name="answerTimeout">Answer timeout in ms</param>
        /// <param name="enableWatchdog">Enable/Disable Watchdog</param>
        internal bool Connect(string targetIpAddress, ushort targetPortNumber, string hostIpAddress, ushort hostPortNumber, int answerTimeout, bool enableWatchdog)
        {
            var ethernetConnectionData = new EthernetConnectionData(targetIpAddress, targetPortNumber, hostIpAddress, hostPortNumber)
            {
                AnswerTimeout = answerTimeout,
                EnableWatchdog = enableWatchdog
            };
            return Connect(ethernetConnectionData);
        }

        /// <summary>
        /// Ethernet connection to the device.
        /// </summary>
        /// <param name="targetIpAddress">IP address of the device.</param>
        /// <param name="targetPortNumber">The port on the device to connect.</param>
        /// <param name="hostIpAddress">The IP address to connect from.</param>
        /// <param name="hostPortNumber">The port on the host to connect from.</param>
        /// <param name="answerTimeout">Answer timeout in ms</param>
        internal bool Connect(string targetIpAddress, ushort targetPortNumber, string hostIpAddress, ushort hostPortNumber, int answerTimeout)
        {
            var ethernetConnectionData = new EthernetConnectionData(targetIpAddress, targetPortNumber, hostIpAddress, hostPortNumber)
            {
                AnswerTimeout = answerTimeout,
                EnableWatchdog = false
            };
            return Connect(ethernetConnectionData);
        }

        /// <summary>
        /// Ethernet connection to the device.
        /// </summary>
        /// <param name="targetIpAddress">IP address of the device.</param>
        /// <param name="targetPortNumber">The port on the device to connect.</param>
        /// <param name="hostIpAddress">The IP address to connect from.</param>
        /// <param name="hostPortNumber">The port on the host to connect from.</param>
        internal bool Connect(string targetIpAddress, ushort targetPortNumber, string hostIpAddress, ushort hostPortNumber)
        {
            var ethernetConnectionData = new EthernetConnectionData(targetIpAddress, targetPortNumber, hostIpAddress, hostPortNumber)
            {
                EnableWatchdog = false
            };
            return Connect(ethernetConnectionData);
        }

        /// <summary>
        /// Ethernet connection to the device.
        /// </summary>
        /// <param name="targetIpAddress">IP address of the device.</param>
        /// <param name="targetPortNumber">The port on the device to connect.</param>
        /// <param name="answerTimeout">Answer timeout in ms</param>
        internal bool Connect(string targetIpAddress, ushort targetPortNumber, int answerTimeout)
        {
            var ethernetConnectionData = new EthernetConnectionData(targetIpAddress, targetPortNumber, string.Empty, 0)
            {
                AnswerTimeout = answerTimeout,
                EnableWatchdog = false
            };
            return Connect(ethernetConnectionData);
        }

        /// <summary>
        /// Ethernet connection to the device.
        /// </summary>
        /// <param name="targetIpAddress">IP address of the device.</param>
        /// <param name="targetPortNumber">The port on the device to connect.</param>
        internal bool Connect(string targetIpAddress, ushort targetPortNumber)
        {
            var ethernetConnectionData = new EthernetConnectionData(targetIpAddress, targetPortNumber, string.Empty, 0)
            {
                EnableWatchdog = false
            };
            return Connect(ethernetConnectionData);
        }

        private bool Connect(EthernetConnectionData ethernetConnectionData)
        {
            var ethernetCommunication = new EthernetCommunication();
            var ethConfig = new EthConfig
            {
                HostIpAddressString = ethernetConnectionData.HostIpAddress,
                HostPortNr = ethernetConnectionData.HostPortNumber,
                TargetIpAddressString = ethernetConnectionData.TargetIpAddress,
                TargetPortNr = ethernetConnectionData.TargetPortNumber,
                AnswerTimeout = ethernetConnectionData.AnswerTimeout,
                AbortOnError = true
            };
            if (!ethernetCommunication.SetConnectionConfig(ethConfig))
            {
                _logger?.LogError("ConnectionDriver.Connect: could not set connection config");
            }
            if (TopConIo.Connect(ethernetCommunication, true, true))
            {
                if (SystemChangedSignalEvent.WaitOne(SystemInitializationTimeout))
                {
                    return System.IsConnected;
                }
                _logger?.LogError("ConnectionDriver.Connect: did not receive the SystemChangedSignalEvent. Disconnect is performed");
                Disconnect();
            }
            else
            {
                _logger?.LogError("ConnectionDriver.Connect: connect failed");
            }
            return false;
        }

        /// <summary>
        /// Trys to disconnect the device in synchron mode
        /// </summary>
        internal bool Disconnect()
        {
            if (IsConnected)
            {
                TopConIo.Disconnect();
                if (SystemChangedSignalEvent.WaitOne(SystemInitializationTimeout))
                {
                    return true;
                }

                _logger?.LogError("ConnectionDriver.Disconnect: did not receive the SystemChangeSignalEvent");
                return false;
            }
            return true;
        }
            
        internal bool IsConnected => System?.IsConnected ?? false;
    }
}

/*
 * Reads and writes a device's Ethernet configuration through the system's IEthernetSettings,
 * passing CallerId to most calls. EthernetSettings is filled only when EthernetParametersAvailable
 * is read while TopConIo is connected, so that getter must return true before a read or a write.
 * Until then EthernetSettings is null, and each access throws into the surrounding catch. A read
 * assembles static settings, the DHCP flag, the MAC address and the values currently in use. A
 * write applies the static values and the DHCP mode, then saves them through converter board
 * commands.
 */
using System;
using Ch.Ixmeto.Common.Extensions;
using Ixmeto.Common.DeviceAccess.ConnectionMedium;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;

namespace Ixmeto.G5.ApplicationLogic
{
    public class ReadWriteEthernetSettings : IReadWriteEthernetSettings
    {
        private ILogging Logger = TopControl5ApplicationLogicLogging.Instance.AssemblyLogger;

        public ReadWriteEthernetSettings(byte callerId, ISystem system, ITopConIo topConIo)
        {
            this.System = system;
            TopConIo = topConIo;
            CallerId = callerId;
        }

        private ISystem System { get; }

        private IEthernetSettings EthernetSettings { get; set; }

        private ITopConIo TopConIo { get; }


        public byte CallerId { get; set; }

        public bool EthernetParametersAvailable
        {
            // The getter has a side effect: when connected, it caches System.EthernetSettings for
            // later reads and writes. A false result leaves any earlier cached value in place.
            get
            {
                bool isConnected = TopConIo.IsConnected;
                if (isConnected)
                {
                    EthernetSettings = System.EthernetSettings;
                }

                return isConnected;
            }
        }

        public DeviceEthernetSettingsData ReadDeviceEthernetSettingsData()
        {
            DeviceEthernetSettingsData deviceEthernetSettingsData = null;
            try
            {
                // The DHCP client identifier is always sent as 0, and the DHCP state is encoded as
                // 1 for enabled and 0 for disabled.
                ushort zeroDhcpClientIdentifier = 0;
                // An exception in the static address, mask, gateway or DHCP calls, or in the data
                // constructor, skips all remaining steps. The method then logs the error and
                // returns null.
                uint staticIpAddress = EthernetStringHelper.IpAddressToUInt32(EthernetSettings.GetStaticIpAddress(CallerId));
                uint subnetMask = EthernetStringHelper.IpAddressToUInt32(EthernetSettings.GetStaticSubnetMask(CallerId));
                uint gateway = EthernetStringHelper.IpAddressToUInt32(EthernetSettings.GetStaticGateway(CallerId));
                uint enableDhcp = 0;
                if (EthernetSettings.IsDhcpEnabled(CallerId))
                {
                    enableDhcp = 1;
                }
                string macAdress = GetMacAddress();
                deviceEthernetSettingsData = new DeviceEthernetSettingsData(enableDhcp, zeroDhcpClientIdentifier, staticIpAddress, subnetMask, gateway, macAdress);
                deviceEthernetSettingsData.DeviceEthernetSettingsReadOnlyData.ActualUsedIpAddress = GetIpAddressString();
                deviceEthernetSettingsData.DeviceEthernetSettingsReadOnlyData.ActualUsedSubnetMask = GetSubnetMask();
                deviceEthernetSettingsData.DeviceEthernetSettingsReadOnlyData.ActualUsedStandardGatewayAddress = GetGateway();

                // The device port 1 is used (the one with which the connection is established, the second port must not be explicitly documented in the "Device ethernet settings" chapter of the manual)
                ushort physicalPortNumber = 1;
                deviceEthernetSettingsData.DeviceEthernetSettingsReadOnlyData.MediaStatus = GetMediaState(physicalPortNumber);
                deviceEthernetSettingsData.DeviceEthernetSettingsReadOnlyData.ActualSpeed = GetConnectionSpeed(physicalPortNumber);
                deviceEthernetSettingsData.DeviceEthernetSettingsReadOnlyData.ActualDuplexMode = GetDuplexMode(physicalPortNumber);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex.Message ?? "");
            }

            // A null result means the read failed before the data object was complete.
            return deviceEthernetSettingsData;
        }

        private string GetIpAddressString()
        {
            try
            {
                return EthernetSettings.GetIpAddress(CallerId).ToString();
            }
            catch
            {
                return "0.0.0.0";
            }
        }

        private string GetSubnetMask()
        {
            try
            {
                return EthernetSettings.GetSubnetMask(CallerId).ToString();
            }
            catch
            {
                return "0.0.0.0";
            }
        }

        private string GetGateway()
        {
            try
            {
                return EthernetSettings.GetGateway(CallerId).ToString();
            }
            catch
            {
                return "0.0.0.0";
            }
        }

        private string GetMediaState(ushort physicalPortNumber)
        {
            try
            {
                MediaState mediaState = EthernetSettings.GetMediaState(physicalPortNumber, CallerId);

                return mediaState.ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        private DeviceEthernetSpeedType GetConnectionSpeed(ushort physicalPortNumber)
        {
            try
            {
                ConnectionSpeed connectionSpeed = EthernetSettings.GetConnectionSpeed(physicalPortNumber, CallerId);

                switch (connectionSpeed)
                {
                    case ConnectionSpeed.None:
                        return DeviceEthernetSpeedType.DeviceEthernetSpeedNone;
                    case ConnectionSpeed.Mbps10:
                        return DeviceEthernetSpeedType.DeviceEthernetSpeed10MBit;
                    case ConnectionSpeed.Mbps100:
                        return DeviceEthernetSpeedType.DeviceEthernetSpeed100MBit;
                    // Any speed other than None, 10 or 100 Mbps, and any exception, yield the
                    // enum's zero value.
                    default:
                        {
                            return default(DeviceEthernetSpeedType);
                        }
                }
            }
            catch
            {
                return default(DeviceEthernetSpeedType);
            }
        }

        private string GetDuplexMode(ushort physicalPortNumber)
        {
            try
            {
                DuplexMode duplexMode = EthernetSettings.GetDuplexMode(physicalPortNumber, CallerId);

                return duplexMode.ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        private string GetMacAddress()
        {
            try
            {
                var ethernetMacAddress = EthernetSettings.GetMacAddress(CallerId);
                // The MAC address is formatted with '-' as its separator; a null MAC address or an
                // exception gives an empty string.
                return ethernetMacAddress?.ToString('-') ?? string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        public void WriteDeviceEthernetSettingsData(DeviceEthernetSettingsData data, out bool success)
        {
            try
            {
                // Success starts as true, so data with DataChanged false reports success without
                // touching the device.
                success = true;
                if (data.DataChanged)
                {
                    // A value that fails to parse throws into the catch and sets success to false.
                    // The setters are applied one after another, so settings written before the
                    // failure stay written; for example, a bad subnet mask leaves the new IP
                    // address already set.
                    var ipAddress = EthernetStringHelper.ParseToIpAddress(data.IpAddress);
                    EthernetSettings.SetStaticIpAddress(ipAddress, CallerId);
                    var subnetMask = EthernetStringHelper.ParseToIpAddress(data.SubnetMask);
                    EthernetSettings.SetStaticSubnetMask(subnetMask, 0);
                    var standardGatewayAddress = EthernetStringHelper.ParseToIpAddress(data.StandardGatewayAddress);
                    EthernetSettings.SetStaticGateway(standardGatewayAddress, 0);

                    //  when dhcp is activ the other settings are not decisive
                    if (data.DhcpActiv)
                    {
                        EthernetSettings.EnableDhcp(CallerId);
                    }
                    else
                    {
                        EthernetSettings.DisableDhcp(CallerId);
                    }

                    //  for all settings made the ConverterBoardCommand SaveSettings is carried out
                    var converterBoardCommands = this.System.SystemCommands ?? (this.System.GetConnectedDevice()?.GetConnectedBoard() as IConverterBoard)?.ConverterBoardCommands;
                    if (converterBoardCommands == null)
                    {
                        return;
                    }
                    // Reached only when every setter above returned without throwing, because any
                    // exception jumps to the catch first.
                    converterBoardCommands.SaveSettings((byte)0);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex.Message ?? "");
                success = false;
            }
        }
    }
}

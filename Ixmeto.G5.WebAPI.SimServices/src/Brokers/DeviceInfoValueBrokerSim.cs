/*
 * Simulates device information with fixed strings. The serial number and controller firmware
 * version are returned only while the connection manager reports a connection; otherwise the
 * result is "n/a" with a failed flag. The full component listing is built fresh on each call and
 * always reported as successful, and storing settings succeeds without doing any work here.
 */
using Ixmeto.G5.WebAPI.Core.BrokerBase;
using Ixmeto.G5.WebAPI.Core.Helper;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Models;

namespace Ixmeto.G5.WebAPI.SimServices.Brokers
{
    public class DeviceInfoValueBrokerSim : DeviceInfoBrokerBase
    {
        /// <summary>
        /// The base receives a null value propagator. The cast gives that null argument a type for
        /// overload resolution. The constructor then replaces Model with an empty DeviceInfoModel.
        /// </summary>
        public DeviceInfoValueBrokerSim(
            ITargetConnectionManager connectionMgr,
            IHmiModuleNetworkManager hmiModuleNetworkManager,
            ITopConDeviceNetworkManager topConDevNetworkManager,
            IOperatingSystemInfo osInfo,
            IWebApiSettings settings) : base((IValuePropagator)null, connectionMgr, hmiModuleNetworkManager, topConDevNetworkManager, osInfo, settings)
        {
            Model = new DeviceInfoModel();
        }

        public override (bool, string) GetTopConSerialNumber()
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                return (true, "9988GV005");
            }
            return (false, "n/a");
        }

        public override (bool, string) GetTopConCtrFwVersion()
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                return (true, "S0.7.1");
            }
            return (false, "n/a");
        }

        /// <summary>
        /// Reports success without storing anything, so a save request from a caller always appears
        /// to work.
        /// </summary>
        public override bool StoreDeviceSettings()
        {
            return true;
        }

        /// <summary>
        /// Builds a new model on every call, separate from Model, holding three components in a
        /// fixed order: system, licensing, then unit. Connection state is not checked here, so the
        /// result is (true, info) even while disconnected.
        /// </summary>
        public override (bool, DeviceInfoModel) DoGetTopConDeviceInfo()
        {
            var info = new DeviceInfoModel();

            var systemComponent = new ComponentInfo();
            systemComponent.Title = "System";
            systemComponent.Infos.Add("Umax", "500 V");
            systemComponent.Infos.Add("Imax", "36 A");
            systemComponent.Infos.Add("Pmax", "18 kW");
            systemComponent.Infos.Add("SN", "20190813_R2540_010087");
            systemComponent.Infos.Add("IpV6 Address", "fe80::c0ed:babe:b1gb:oob5");
            info.ComponentsInfo.Add(systemComponent);

            var licensingComponent = new ComponentInfo();
            licensingComponent.Title = "Licensing";
            licensingComponent.Infos.Add("ISR", "yes");
            licensingComponent.Infos.Add("CAN", "no");
            licensingComponent.Infos.Add("Profinet", "no");
            licensingComponent.Infos.Add("FuncGen", "yes");
            licensingComponent.Infos.Add("SAS", "yes");
            licensingComponent.Infos.Add("Q+", "yes");
            licensingComponent.Infos.Add("BatSim", "no");
            licensingComponent.Infos.Add("BatControl", "yes");
            licensingComponent.Infos.Add("SuperCap", "no");
            info.ComponentsInfo.Add(licensingComponent);

            var unitComponent = new ComponentInfo();
            unitComponent.Title = "Unit";
            unitComponent.Infos.Add("Type", "T5.RSS");
            unitComponent.Infos.Add("SN", "20190813_R2540_010087");
            unitComponent.Infos.Add("Controller", "V00.00.01");
            unitComponent.Infos.Add("Btldr", "V00.01.08-02");
            unitComponent.Infos.Add("FPGA", "V01.01.05");
            info.ComponentsInfo.Add(unitComponent);

            return (true, info);    
        }
    }
}

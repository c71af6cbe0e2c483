using Ixmeto.G5.WebAPI.Core.BrokerBase;
using Ixmeto.G5.WebAPI.Core.Helper;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Models;

namespace Ixmeto.G5.WebAPI.SimServices.Brokers
{
    /// <summary>
    /// Simulated device-info broker that returns fixed identification data. Serial number and
    /// firmware report success only while connected, with "n/a" otherwise.
    /// </summary>
    public class DeviceInfoValueBrokerSim : DeviceInfoBrokerBase
    {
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
        /// Nothing is stored, yet success is always reported, so callers see a successful save.
        /// </summary>
        public override bool StoreDeviceSettings()
        {
            return true;
        }

        /// <summary>
        /// This method reports success whether or not a device is connected, unlike the serial
        /// number and firmware getters. A fresh model is built on every call.
        /// </summary>
        public override (bool, DeviceInfoModel) DoGetTopConDeviceInfo()
        {
            var info = new DeviceInfoModel();

            var comp1 = new ComponentInfo();
            comp1.Title = "System";
            // Dictionary.Add throws on a duplicate key, so each key must be unique within its
            // component.
            comp1.Infos.Add("Umax", "500 V");
            comp1.Infos.Add("Imax", "36 A");
            comp1.Infos.Add("Pmax", "18 kW");
            comp1.Infos.Add("SN", "20190813_R2540_010087");
            comp1.Infos.Add("IpV6 Address", "fe80::c0ed:babe:b1gb:oob5");
            info.ComponentsInfo.Add(comp1);

            var comp2 = new ComponentInfo();
            comp2.Title = "Licensing";
            comp2.Infos.Add("ISR", "yes");
            comp2.Infos.Add("CAN", "no");
            comp2.Infos.Add("Profinet", "no");
            comp2.Infos.Add("FuncGen", "yes");
            comp2.Infos.Add("SAS", "yes");
            comp2.Infos.Add("Q+", "yes");
            comp2.Infos.Add("BatSim", "no");
            comp2.Infos.Add("BatControl", "yes");
            comp2.Infos.Add("SuperCap", "no");
            info.ComponentsInfo.Add(comp2);

            var comp3 = new ComponentInfo();
            comp3.Title = "Unit";
            comp3.Infos.Add("Type", "T5.RSS");
            comp3.Infos.Add("SN", "20190813_R2540_010087");
            comp3.Infos.Add("Controller", "V00.00.01");
            comp3.Infos.Add("Btldr", "V00.01.08-02");
            comp3.Infos.Add("FPGA", "V01.01.05");
            info.ComponentsInfo.Add(comp3);

            return (true, info);    
        }
    }
}

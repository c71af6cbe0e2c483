/*
 * Provides the G5System entry point and device lookup for the API. Instance creates a system on
 * first access and returns that same object afterwards. CreateSystem builds a fresh one over a
 * SystemMediator obtained from the application logic factory. Each system forwards connection
 * changes from the mediator's connection driver to SetConnection. The device getters forward to
 * the mediator, logging and wrapping any exception.
 */
using System;
using System.Collections.Generic;
using Ixmeto.G5.Api.Boards;
using Ixmeto.G5.Api.Devices;
using Ixmeto.G5.Api.System.Internals;
using Ixmeto.G5.ApplicationLogic;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.Api.System
{
    public sealed class G5System : G5SystemBase<Device, ControllerBoard, ConverterBoard>
    {
        /// <summary>
        /// Backing field for Instance. Because Instance is declared new, it hides the base class
        /// property for callers that go through G5System.
        /// </summary>
        private static G5System _g5SystemForSingletonReplacement;

        public new static G5System Instance
        {
            get
            {
                if (_g5SystemForSingletonReplacement != null)
                {
                    return _g5SystemForSingletonReplacement;
                }

                _g5SystemForSingletonReplacement = CreateSystem();

                return _g5SystemForSingletonReplacement;
            }
        }

        private G5System(SystemMediator systemMediator)
            : base(systemMediator)
        {
            // Subscribed in the constructor, so every instance, including those from CreateSystem,
            // follows connection changes; the handler reuses the current CallerId.
            systemMediator.ConnectionDriver.ConnectionChanged += ConnectionChangedHandler;
        }

        private void ConnectionChangedHandler(bool connected)
        {
            SetConnection(connected, CallerId);
        }

        public static G5System CreateSystem()
        {
            return new G5System(new SystemMediator(new LogicSystemFactory().GetLogicG5System(ApplicationType.G5NetApi)));
        }

        public override List<Device> GetDeviceList()
        {
            try
            {
                // If SystemMediator is null, the null-conditional returns null instead of
                // throwing.
                return SystemMediator?.GetDevices();
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        public override Device GetDevice(ushort deviceId)
        {
            try
            {
                return SystemMediator?.GetDevice(deviceId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        public override Device GetConnectedDevice()
        {
            try
            {
                return SystemMediator?.GetConnectedDevice();
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }
    }
}

/*
 * Keeps one CommChannelProxy per DeviceIoSink and lets callers replace the communication channel
 * held inside a registered proxy. A proxy must be added with AddCommChannelProxy first; both
 * SetDeviceCommunication overloads do nothing for an unknown key. The overload taking a callback
 * moves the after-login handler from the outgoing channel to the new one, casting both to
 * ITalkCommunication.
 */
using Ixmeto.Common.DeviceAccess.Communication;
using System.Collections.Generic;

namespace Ixmeto.G5.DeviceControl.ValueItems
{
    internal class DeviceCommChannelPerTarget
    {
        #region Constructors
        public DeviceCommChannelPerTarget()
        {
            Dict = new Dictionary<DeviceIoSink, CommChannelProxy>();
        }
        #endregion

        #region privates
        private Dictionary<DeviceIoSink, CommChannelProxy> Dict { get; }
        #endregion

        #region Methods
        public void AddCommChannelProxy(DeviceIoSink key, CommChannelProxy commChannelProxy)
        {
            // Dictionary.Add throws on a duplicate key, so each sink can be registered only once.
            Dict.Add(key, commChannelProxy);
        }

        public void SetDeviceCommunication(DeviceIoSink key, IDeviceCommunication commChannel,  AfterLoginDelegate afterLoginCallback)
        {
            var channelProxy = GetCommChannelProxy(key);
            if (channelProxy != null)
            {
                if (channelProxy.CommChannel != null)
                {
                    // The handler is removed from the outgoing channel only when that channel
                    // reports HasAfterLoginCallback, and only then is it subscribed on the new
                    // channel.
                    if(((ITalkCommunication) channelProxy.CommChannel).HasAfterLoginCallback)
                        ((ITalkCommunication)channelProxy.CommChannel).OnAfterLoginEvent -= afterLoginCallback;
                }
                ((ITalkCommunication)commChannel).OnAfterLoginEvent += afterLoginCallback;
                channelProxy.CommChannel = commChannel;
            }
        }

        public void SetDeviceCommunication(DeviceIoSink key, IDeviceCommunication commChannel)
        {
            var channelProxy = GetCommChannelProxy(key);
            if (channelProxy != null)
            {
                // Swaps the channel without touching any after-login subscription on the old or
                // new channel.
                channelProxy.CommChannel = commChannel;
            }
        }

        public CommChannelProxy GetCommChannelProxy(DeviceIoSink key)
        {
            // Returns null for an unregistered key, which both SetDeviceCommunication overloads
            // use to skip unknown sinks.
            if (!Dict.ContainsKey(key)) 
                return null;
            return Dict[key];
        }
        #endregion
    }
}

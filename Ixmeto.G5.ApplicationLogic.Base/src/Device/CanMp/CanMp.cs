/*
 * Exposes CanMpBase as an ICanMp without adding behavior.
 */
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.ValueItems;


namespace Ixmeto.G5.ApplicationLogic.Base.Device.CanMp
{
    public class CanMp : CanMpBase, ICanMp
    {
        /// <summary>
        /// Forwards all three dependencies unchanged to the base constructor.
        /// </summary>
        public CanMp(IValueItemHelper valueItemHelper
            , ITopConIo topConIo
            , IDevice device)
            : base(valueItemHelper, topConIo, device)
        {
        }
    }
}

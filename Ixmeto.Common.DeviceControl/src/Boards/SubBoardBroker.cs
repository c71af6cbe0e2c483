using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.Common.DeviceControl.Boards
{
    /// <summary>
    /// Represents a single sub board with its value item and its allowed and connected state
    /// </summary>

    public class SubBoardBroker
    {
        /// <summary>
        /// A new broker starts allowed and not connected until its state is computed.
        /// </summary>
        public SubBoardBroker(string name, ValueItem valueItem)
        {
            Name = name;
            ValueItem = valueItem;
            Allowed = true;
        }
        public string Name { get; private set; }
        public ValueItem ValueItem { get; set; }
        public bool Allowed { get; set; }
        public bool Connected { get; set; }

        public void Update()
        {
            // A broker without a value item does nothing on update.
            ValueItem?.Update();
        }
    }
}

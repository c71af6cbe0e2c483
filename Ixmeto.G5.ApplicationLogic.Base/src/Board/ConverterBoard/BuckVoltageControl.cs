/*
 * Specializes BuckControl for the converter's CV voltage mode functions group. The base class does
 * the lookups and value access, and this class only chooses the group.
 */
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    public sealed class BuckVoltageControl : BuckControl
    {
        public BuckVoltageControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
                                  ITopConIo topConIo, IBoard board)
            : base(valueItemFactory, valueItemHelper, topConIo, board)
        {
            InitObjectItems();
        }

        public override bool InitObjectItems()
        {
            // This group decides which device objects the inherited lookups resolve.
            return InitObjectItems(EFunctionsGroups.eFunctionsGroupConverterCVVoltageMode);
        }
    }
}

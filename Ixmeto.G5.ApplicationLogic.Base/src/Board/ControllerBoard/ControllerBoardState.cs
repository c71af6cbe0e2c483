/*
 * Adapts the generic board state to the controller board. The state is fixed at PowerUp, no state
 * value item is offered, and incident reads that fail with a ValueItemException yield an empty
 * list. Object items come from the ControllerBoardState group and are loaded once by the
 * constructor.
 */
using System.Collections.Generic;
using Ixmeto.Common.DeviceControl.Incidents;
using Ixmeto.Common.DeviceControl.ValueItems;

using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System.Threading;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard
{
    public sealed class ControllerBoardState : State
    {
        public ControllerBoardState(ValueItemFactoryBase valueItemFactory,
                                    IValueItemHelper valueItemHelper,
                                    ITopConIo topConIo,
                                    IBoard board) :
            base(valueItemFactory, valueItemHelper, topConIo, board)
        {
            InitObjectItems();
        }

        /// <summary>
        /// Always reports PowerUp without reading the device.
        /// </summary>
        public override G5State GetState(byte callerId)
        {
            return G5State.PowerUp;
        }

        public override IList<IIncident> GetIncidents(CancellationToken cancellationToken, byte callerId)
        {
            // This empty list is returned when the base read throws ValueItemException; other
            // exceptions still propagate.
            var acs = new List<IIncident>();
            try
            {
                return base.GetIncidents(cancellationToken, callerId);
            }
            catch (ValueItemException)
            {
            }
            return acs;
        }

        public override ValueItem GetStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // Returns null for every update frequency and caller, so callers must handle a missing
            // value item.
            return null;
        }

        public override bool InitObjectItems()
        {
            const EFunctionsGroups functionsGroup = EFunctionsGroups.ControllerBoardState;
            return InitObjectItems(functionsGroup);
        }
    }
}

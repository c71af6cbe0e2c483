/*
 * Keeps one shared list of sub board brokers behind a singleton and tracks, for each broker,
 * whether the current filter allows it and whether its last value item read succeeded. Instance
 * builds the controller from the first list it gets. SetNewBehaviour applies a filter,
 * UpdateStatus refreshes only allowed brokers, and UpdateSubBoardBrokerList swaps the list
 * contents while keeping the filter. Every name lookup matches by substring and acts on the first
 * broker found.
 */
using System.Collections.Generic;

namespace Ixmeto.Common.DeviceControl.Boards
{
    /// <summary>
    /// Keeps all sub boards and provides some functionality to reduce the displayed number of boards e.g. per filter
    /// </summary>
    public class SubBoardController
    {
        //Singleton
        static SubBoardController _inst;
        private readonly List<SubBoardBroker> _subBoardBrokerList;
        private Behaviour _behaviourType;
        private Dictionary<string, int> _allowedItems;

        public List<SubBoardBroker> SubBoardBrokerList => _subBoardBrokerList;

        private SubBoardController(List<SubBoardBroker> subBoardBrokerList)
        {
            _subBoardBrokerList = subBoardBrokerList;
            foreach (var broker in _subBoardBrokerList)
            {
                // A missing value item counts as not connected.
                broker.Connected = broker.ValueItem?.Result == Ixmeto.Common.DeviceAccess.Communication.CommResultT.COMM_SUCCESS;
            }
            _behaviourType = Behaviour.Dynamic;

        }

        /// <summary>
        /// Only the first call uses its argument; later calls return the existing instance and
        /// ignore the list passed in.
        /// </summary>
        public static SubBoardController Instance(List<SubBoardBroker> subBoardBrokerList)
        {
            if (_inst == null)
            {
                _inst = new SubBoardController(subBoardBrokerList);
            }
            return _inst;
        }

        /// <summary>
        /// Every broker is first disallowed, then each key re-enables the first broker whose name
        /// contains it. The dictionary's int values are not read here.
        /// </summary>
        public void SetNewBehaviour(Behaviour behaviour, Dictionary<string, int> allowedItems)
        {
            _behaviourType = behaviour;
            _allowedItems = allowedItems;
            foreach (var broker in _subBoardBrokerList)
            {
                broker.Allowed = false;
            }
            foreach (var item in allowedItems)
            {
                ActualizeAllowed(item.Key, true);
            }
        }

        public bool IsBoardAllowed(string boardName)
        {
            foreach (var broker in _subBoardBrokerList)
            {
                if (broker.Name.Contains(boardName))
                {
                    return broker.Allowed;
                }
            }
            // A name that matches no broker counts as allowed, whereas IsBoardConnected reports
            // such a name as not connected.
            return true;
        }
        public bool IsBoardConnected(string boardName)
        {
            foreach (var broker in _subBoardBrokerList)
            {
                if (broker.Name.Contains(boardName))
                {
                    return broker.Connected;
                }
            }
            return false;
        }

        private void ActualizeAllowed(string boardName, bool allowed)
        {
            foreach (var broker in _subBoardBrokerList)
            {
                // Substring match: a key of "IO" also matches a broker named "IO2", and only the
                // first match changes.
                if (broker.Name.Contains(boardName))
                {
                    broker.Allowed = allowed;
                    return;
                }
            }
        }

        public void UpdateStatus()
        {
            foreach (var broker in _subBoardBrokerList)
            {
                // Disallowed brokers are not read and keep their last Connected value.
                if (broker.Allowed)
                {
                    broker.Update();
                    broker.Connected = broker.ValueItem?.Result == Ixmeto.Common.DeviceAccess.Communication.CommResultT.COMM_SUCCESS;
                }
            }
        }

        public void UpdateSubBoardBrokerList(List<SubBoardBroker> newSubBoardBrokerList)
        {
            // The list is refilled in place, so references taken from SubBoardBrokerList stay
            // valid.
            _subBoardBrokerList.Clear();
            if (newSubBoardBrokerList?.Count > 0)
            {
                foreach (var broker in newSubBoardBrokerList)
                {
                    _subBoardBrokerList.Add(broker);
                }
            }
            // Reapplies the stored filter so the new brokers get Allowed values; Connected keeps
            // whatever the new brokers carry.
            if (_allowedItems?.Count > 0)
            {
                SetNewBehaviour(_behaviourType,_allowedItems);
            }
        }

        [System.Serializable]
        public enum Behaviour
        {
            Static,
            Dynamic,
        }

    }
}

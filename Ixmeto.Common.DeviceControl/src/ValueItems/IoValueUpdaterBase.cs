/*
 * Keeps, for each update frequency that has a list (0.5 Hz and 1 Hz here), a dictionary of items
 * keyed by their index/subindex key, and drives their periodic refresh. Items enter and leave
 * these lists through RegisterItemForFrequency and UnregisterItemForFrequency, which stop the
 * affected timers, change the dictionaries under RegisterLock and then restart the timers. On each
 * timer event, UpdateInterval takes that frequency's timer lock, calls Update on each eligible
 * item, puts items the controller rejects on a skip list, and rearms the timer with the rest of
 * the period. Timers, stop requests, the skip list and the wait times come from the base class
 * RealValueUpdater.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Ch.Ixmeto.Common.Annotations;
using Ch.Ixmeto.Common.Syncronisation;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl.ValueItems.RealValues;
using Ixmeto.Common.Logging;

namespace Ixmeto.Common.DeviceControl.ValueItems
{
    /// <summary>
    /// Class for Automatic update of Items, witch are in use
    /// </summary>
    public class IoValueUpdaterBase : RealValueUpdater, IValueUpdater
    {
        /// <summary>
        /// Maps each frequency to its item dictionary. Only the rates added in the constructor have
        /// an entry.
        /// </summary>
        private readonly UpdateItemBaseListDictionary _updateItemList;
        private ReaderWriterLockSlim RegisterLock { get; } = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        public IoValueUpdaterBase()
        {
            // Two frequencies get an item dictionary here.
            _updateItemList = new UpdateItemBaseListDictionary
            {
                {IoItemUpdateFrequencyT.E0_5Hz, new IoValueItemBaseDictionary()},
                {IoItemUpdateFrequencyT.E1Hz, new IoValueItemBaseDictionary()},
            };
        }

        private readonly ILogging _logger = CommonDeviceControlAssemblyLogging.Instance.AssemblyLogger;

        #region update item list maintenance

        public void RegisterRealValueForFrequency(IRealValueItemBase valueItemBase, IoItemUpdateFrequencyT oldRate, IoItemUpdateFrequencyT newRate)
        {
            // A null argument, or an item of another type, raises NullReferenceException.
            IoValueItemBase item = (valueItemBase as IoValueItemBase) ?? throw new NullReferenceException();
            RegisterItemForFrequency(item, oldRate, newRate);
        }

        internal void RegisterItemForFrequency(IoValueItemBase item, IoItemUpdateFrequencyT oldRate, IoItemUpdateFrequencyT newRate)
        {

            using (new WriteGuard(RegisterLock, LongestWaitTime))
            {
                // Captured before any timer is stopped, because the restart below depends on the
                // state from before this change.
                bool wasEnabled = IsAutoUpdateEnabled;

                // Nothing happens when the rate does not change or when neither rate has a list.
                if (oldRate == newRate ||
                    ((HasAutoUpdateList(oldRate) == false) && (HasAutoUpdateList(newRate) == false)))
                {
                    //nothing to do, item is already in list
                    return;
                }

                // Allow Access to the updateItemList
                if (HasAutoUpdateList(oldRate))
                {
                    // The affected timers are stopped before the dictionaries change, because
                    // UpdateInterval enumerates them and a Dictionary changed during enumeration
                    // throws.
                    Stop(oldRate);
                }

                if (HasAutoUpdateList(newRate))
                {
                    Stop(newRate);
                }

                // There are three cases. If both rates have lists, the item moves between them. If
                // only the new rate has one, the item is added. If only the old rate has one, the
                // item is removed.
                if (HasAutoUpdateList(oldRate) && HasAutoUpdateList(newRate))
                {
                    _updateItemList[oldRate].Remove(item.IndexSubIndexKey);
                    // An item already listed with the same index and subindex is replaced.
                    _updateItemList[newRate][item.IndexSubIndexKey] = item;
                }
                else if (HasAutoUpdateList(oldRate) == false)
                {
                    _updateItemList[newRate][item.IndexSubIndexKey] = item;
                }
                else //(HasAutoUpdateList(newRate) == false)
                {
                    _updateItemList[oldRate].Remove(item.IndexSubIndexKey);
                }

                // restart autoupdate if it wos enabled before
                if (wasEnabled)
                {
                    // Timers are restarted only if auto update was enabled before the change.
                    if (HasAutoUpdateList(oldRate))
                    {
                        Start(oldRate, false);
                    }

                    if (HasAutoUpdateList(newRate))
                    {
                        Start(newRate, false);
                    }
                }
            } //automatic unregister lock
        }


        public void UnregisterRealValueForFrequency(IRealValueItemBase valueItemBase)
        {
            // Null and non-IoValueItemBase arguments both raise NullReferenceException.
            if (valueItemBase == null) { throw new NullReferenceException(); }
            IoValueItemBase item = valueItemBase as IoValueItemBase;
            if (item == null) { throw new NullReferenceException(); }

            UnregisterItemForFrequency(item);
        }


        internal void UnregisterItemForFrequency([NotNull] IoValueItemBase item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            using (new WriteGuard(RegisterLock, LongestWaitTime))
            {
                // The item's current rate selects the list. An item whose rate has no list is left
                // alone.
                IoItemUpdateFrequencyT rate = item.UpdateRate;

                if (HasAutoUpdateList(rate) == false)
                {
                    //nothing to do, item is not in an auto update list
                    return;
                }

                // Allow Access to the updateItemList
                if (HasAutoUpdateList(rate))
                {
                    Stop(rate);
                }

                if (HasAutoUpdateList(rate))
                {
                    _updateItemList[rate].Remove(item.IndexSubIndexKey);
                }
                else if (HasAutoUpdateList(rate))
                {
                    _updateItemList[rate].Remove(item.IndexSubIndexKey);
                }

                // restart autoupdate if it wos enabled before
                if (HasAutoUpdateList(rate))
                {
                    // The timer for the rate is restarted with true, without the wasEnabled check
                    // used when registering.
                    Start(rate, true);
                }
            } //automatic unregister lock
        }
        #endregion //update item list maintenance

        #region Timer Event-Handler UpdateRoutine10Hz
        /// <summary>
        /// UpdateRoutine for the given update frequency, updates all items and reports the overall time needs for the loop.
        /// </summary>
        protected override void UpdateInterval(IoItemUpdateFrequencyT updateFreq)
        {
            try
            {
                // A disabled updater throws into the catch below, which logs the error and rearms
                // the timer unless a stop was requested.
                if (AutoUpdateDisabled)
                {
                    throw new CommunicationException($"Timer event elapsed for {updateFreq}. But the AutoUpdate was disabled!");
                }

                using(new WriteGuard(TimerLockList[updateFreq], TimerWaitTimeMs[updateFreq]))
                {
                    // The timer is halted for the duration of the pass and rearmed at the end with
                    // the remaining time.
                    UpdateTimerList[updateFreq].Stop();

                    DateTime now = DateTime.Now;
                    IoValueItemBaseDictionary itemList = _updateItemList[updateFreq];

                    if (itemList.Count > 0)
                    {
                        _logger.LogInfo($"Timer {updateFreq} +  : Update  {itemList.Count} items");

                        foreach (var item in itemList)
                        {
                            // A stop request ends the pass before the next item.
                            if (IsStopRequested(updateFreq))
                            {
                                _logger.LogInfo($"Timer {updateFreq} : Stop requested... abort updating");
                                // Stop was requested, skip repetitions
                                break;
                            }
                            
                            if (true == item.Value.UpdateAllowed)
                            {
                                // The key is cast to ulong for the skip list. Items on that list
                                // are logged and not updated.
                                if (false == SkippedListContains((ulong) item.Value.IndexSubIndexKey))
                                {
                                    // Update the value of the item
                                    item.Value.Update();

                                    // A timeout ends the pass for every remaining item.
                                    if (item.Value.Result == CommResultT.CResultTimeoutErr)
                                    {
                                        _logger.LogInfo($"Timer {updateFreq} detected connection loss with item 0x{item.Value.Index:X}/0x{item.Value.SubIndex:X}. abort loop.");
                                        break;
                                    }

                                    // An item rejected with the access-denied keyword result goes
                                    // on the skip list, so later passes no longer query it.
                                    if ((int)item.Value.Result == Ed_IdCommResults.CSubResultAccessDeniedKeyword)
                                    {
                                        // Unknown Keyword - item not known by controller - do not try again:
                                        SkippedListAdd((ulong) item.Value.IndexSubIndexKey);
                                        _logger.LogWarning($"Item 0x{item.Value.Index:X}/0x{item.Value.SubIndex:X} does not exist - add to skipped list");
                                    }
                                }
                                else
                                {
                                    // this item should not be updated:
                                    _logger.LogInfo($"Item 0x{item.Value.Index:X}/0x{item.Value.SubIndex:X} is skipped");
                                }
                            }
                        }
                    }

                    var diffTime = DateTime.Now - now;
                    var ms = (int)diffTime.TotalMilliseconds;
                    if (ms > TimerWaitTimeMs[updateFreq])
                    {
                        _logger.LogError($"{updateFreq} Hz List with  {updateFreq}  is overloaded (update cycle takes more time than the periode time) :  {ms}");
                    }

                    // The next interval is the period minus the pass time, at least 1 ms. With a
                    // 1000 ms period, a 300 ms pass gives 700; a 1200 ms pass is logged as
                    // overloaded and gives 1.
                    var sleep = TimerWaitTimeMs[updateFreq] - ms;
                    if (sleep < 1)
                    {
                        sleep = 1;
                    }

                    if (StopRequestList[updateFreq] == false)
                    {
                        UpdateTimerList[updateFreq].Interval = sleep;
                        Start(updateFreq, true);
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception abandons the pass. Unless a stop was requested, the timer restarts
                // with the full period.
                _logger.LogError($"Exception caught in UpdaterRoutine{updateFreq}: did not process the update. ExceptionMessage={e.Message}");

                if (StopRequestList[updateFreq] == false)
                {
                    UpdateTimerList[updateFreq].Interval = TimerWaitTimeMs[updateFreq];
                    Start(updateFreq, true);
                }
            }
        }
        #endregion //Timer Event-Handler

        #region cleaup release
        /// <summary>
        /// Clear the lists so the items can be collected. 
        /// </summary>
        public override void CleanUp()
        {
            // Empties each item dictionary but keeps the frequency entries, so items can still be
            // registered afterwards.
            base.CleanUp();

            foreach (var item in _updateItemList.Values)
            {
                item.Clear();
            }
        }

        public override void Release()
        {
            base.Release();

            foreach (var item in _updateItemList.Values)
            {
                item.Clear();
            }

            // Unlike CleanUp, this also removes the frequency entries themselves.
            _updateItemList.Clear();
        }
        #endregion //cleanup release
    }

    public class LockWaitTimeDictionary : Dictionary<IoItemUpdateFrequencyT, int>
    {
    }
}

/*
 * Keeps one dictionary of real value items per update frequency, keyed by each item's request key,
 * and runs timed update passes over them. Only E0_5Hz and E1Hz lists are created, so items at
 * other rates are never auto-updated here. Registration and unregistration take a recursive lock,
 * stop the affected frequency timers, move the item between dictionaries and restart the timers.
 * UpdateInterval handles one frequency's cycle: it stops that timer, updates each allowed item,
 * and reschedules the timer unless a stop was requested.
 */
#region usings

using Ch.Ixmeto.Common.Annotations;
using Ch.Ixmeto.Common.Syncronisation;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl.ValueItems.Helper;
using Ixmeto.Common.Logging;
using System;
using System.Collections.Generic;
using System.Threading;

#endregion

namespace Ixmeto.Common.DeviceControl.ValueItems.RealValues
{
    /// <summary>
    ///     Class to update value items from io-modules that will be updated automatically if required.
    /// </summary>
    public class RealValueItemUpdaterBase : RealValueUpdater, IValueUpdater
    {
        /// <summary>
        /// Frequency to (request key to item); one key maps to one item, so registering an item
        /// with the same key replaces the earlier entry.
        /// </summary>
        private readonly UpdateRealValueItemListDictionary _updateItemList;
        private readonly ILogging _logger = CommonDeviceControlAssemblyLogging.Instance.AssemblyLogger;


        /// <summary>
        /// SupportsRecursion lets the same thread take this write lock again without deadlocking.
        /// </summary>
        private ReaderWriterLockSlim RegisterLock { get; } = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        #region construction


        /// <summary>
        ///     Initializes a new instance of the <see cref="RealValueItemUpdaterBase" /> class.
        /// </summary>
        public RealValueItemUpdaterBase()
        {
            // Only these two frequencies get lists; any other rate has no entry here.
            _updateItemList = new UpdateRealValueItemListDictionary
            {
                {IoItemUpdateFrequencyT.E0_5Hz, new RealValueItemDictionary()},
                {IoItemUpdateFrequencyT.E1Hz, new RealValueItemDictionary()}
            };
        }

        /// <summary>
        /// Register/Update value item by update frequency. Must be placed in the correct list of update frequencies.
        /// </summary>
        /// <param name="valueItemBase">Value item to register</param>
        /// <param name="oldRate">Old update frequency</param>
        /// <param name="newRate">New update frequency</param>
        /// <exception cref="NullReferenceException"></exception>
        public void RegisterRealValueForFrequency(IRealValueItemBase valueItemBase, IoItemUpdateFrequencyT oldRate,
          IoItemUpdateFrequencyT newRate)
        {
            // A null argument or an implementation not derived from RealValueItemBase both end in
            // NullReferenceException.
            var item = valueItemBase as RealValueItemBase;
            if (item == null)
            {
                throw new NullReferenceException();
            }

            RegisterItemForFrequency(item, oldRate, newRate);
        }

        internal void RegisterItemForFrequency(RealValueItemBase item, IoItemUpdateFrequencyT oldRate,
            IoItemUpdateFrequencyT newRate)
        {
            using (new WriteGuard(RegisterLock, LongestWaitTime))
            {
                // Read before any Stop call, so the restart decision below follows the state on
                // entry.
                var isAutoUpdateEnabled = IsAutoUpdateEnabled;
                // same frequency 
                if (oldRate == newRate || (!HasAutoUpdateList(oldRate) && !HasAutoUpdateList(newRate)))
                {
                    // no change necessary
                    return;
                }

                // stop routine on all lists
                if (HasAutoUpdateList(oldRate))
                {
                    // Both affected timers are stopped before the dictionaries change, so neither
                    // update loop is running its pass while its dictionary is edited.
                    Stop(oldRate);
                }

                if (HasAutoUpdateList(newRate))
                {
                    Stop(newRate);
                }

                // Both rates have lists: a move, for example from E1Hz to E0_5Hz. Only one has a
                // list: an add when moving from a rate without a list, such as the EManual rate
                // the base constructor registers from, or a remove when moving to one.
                if (HasAutoUpdateList(oldRate) && HasAutoUpdateList(newRate))
                {
                    // remove from old list
                    _updateItemList[oldRate].Remove(item.Key);

                    // add to new list
                    _updateItemList[newRate][item.Key] = item;
                }
                else
                {
                    if (!HasAutoUpdateList(oldRate))
                    {
                        // add to new list
                        _updateItemList[newRate][item.Key] = item;
                    }
                    else
                    {
                        // remove from old list
                        _updateItemList[oldRate].Remove(item.Key);
                    }
                }

                // Timers are restarted only if auto update was enabled on entry; otherwise they
                // stay stopped after the change.
                if (isAutoUpdateEnabled)
                {
                    if (HasAutoUpdateList(oldRate))
                    {
                        Start(oldRate, false);
                    }
                    if (HasAutoUpdateList(newRate))
                    {
                        Start(newRate, false);
                    }
                }
            }
        }

        /// <summary>
        /// Unregisters the value item from its update frequency list.
        /// </summary>
        /// <param name="valueItemBase">Value item to unregister</param>
        /// <exception cref="NullReferenceException"></exception>
        public void UnregisterRealValueForFrequency(IRealValueItemBase valueItemBase)
        {
            // A null argument or an item not derived from RealValueItemBase throws
            // NullReferenceException before the ArgumentNullException check below is reached.
            var item = valueItemBase as RealValueItemBase;
            if (item == null)
            {
                throw new NullReferenceException();
            }
            UnregisterItemForFrequency(item);
        }

        internal void UnregisterItemForFrequency([NotNull] RealValueItemBase item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            using (new WriteGuard(RegisterLock, LongestWaitTime))
            {
                // Reads the item's current rate, which takes the item's own read lock; the item is
                // removed from the list for that rate.
                var oldRate = item.UpdateRate;
                bool isOldListAutoUpdateEnabled = HasAutoUpdateList(oldRate);

                // Rates without a list hold no items, so there is nothing to remove.
                if (!HasAutoUpdateList(oldRate))
                {
                    // no removal necessary
                    return;
                }

                if (isOldListAutoUpdateEnabled)
                {
                    Stop(oldRate);
                }

                if (HasAutoUpdateList(oldRate))
                {
                    // remove from old list
                    _updateItemList[oldRate].Remove(item.Key);
                }

                if (HasAutoUpdateList(oldRate))
                {
                    // Restarts the timer for this rate without checking IsAutoUpdateEnabled,
                    // unlike registration.
                    Start(oldRate, true);
                }
            }
        }
        #endregion

        /// <summary>
        ///     Updates all items registered for the given update frequency and restarts the timer.
        /// </summary>
        /// <param name="updateFreq">The update frequency.</param>
        protected override void UpdateInterval(IoItemUpdateFrequencyT updateFreq)
        {
            try
            {
                // Returns before the restart block, so no further cycle for this frequency is
                // scheduled from this call.
                if (AutoUpdateDisabled)
                {
                    return;
                }

                // The timer is stopped under its own lock for the whole pass, so it cannot fire
                // again while items are still being updated.
                using (new WriteGuard(TimerLockList[updateFreq], TimerWaitTimeMs[updateFreq]))
                {
                    UpdateTimerList[updateFreq].Stop();

                    var startUpdateDateTime = DateTime.Now;

                    var updateList = _updateItemList[updateFreq];
                    // The count is kept so the restart below can tell an empty pass from a
                    // non-empty one.
                    var count = updateList.Count;
                    if (count > 0)
                    {
                        _logger.LogInfo($"Timer {updateFreq} +  : Update  {updateList.Count} items");
                        foreach (var item in updateList)
                        {
                            // A stop request ends the pass early; the remaining items wait for the
                            // next cycle.
                            if (IsStopRequested(updateFreq))
                            {
                                _logger.LogInfo($"Timer {updateFreq} : Stop requested... abort updating");
                                break;
                            }

                            if (item.Value.UpdateAllowed)
                            {
                                // Items that reported ExObjectDoesNotExist earlier are not queried
                                // again.
                                if (SkippedListContains(item.Value.Key))
                                {
                                    _logger.LogInfo(
                                        $"Item 0x{item.Value.RequestData.Index:X}/0x{item.Value.RequestData.SubIndex:X} is skipped");
                                    continue;
                                }

                                // Update sets the item's Result, which the checks below read.
                                item.Value.Update();
                                // An optic connection loss ends the pass, because later items
                                // would likely fail the same way.
                                if (item.Value.Result == CommResultT.ConnectionLostOptic)
                                {
                                    _logger.LogInfo($"Timer {updateFreq} detected connection loss with item 0x{item.Value.RequestData.Index:X}/0x{item.Value.RequestData.SubIndex:X}. abort loop.");
                                    break;
                                }
                                if (item.Value.Result == CommResultT.expDeviceMappingChanged)
                                {
                                    _logger.LogWarning(
                                        $"Inconsistent device mapping detected during automatic value item update loop ({updateFreq}). Device: {item.Value.RequestData.TargetId.DeviceId}|Board: {item.Value.RequestData.TargetId.SubBoardId} - Item: 0x{item.Value.RequestData.Index:X}|0x{item.Value.RequestData.SubIndex:X}. Error: {item.Value.Result}.");
                                    // Listeners are told about the changed device mapping, and the
                                    // pass ends here.
                                    InvokeRealValueItemUpdateErrorEventAsync(item.Value.RequestData, item.Value.Result);
                                    break;
                                }
                                if (item.Value.Result == CommResultT.ExObjectDoesNotExist)
                                {
                                    // Later cycles skip this key instead of repeating a request
                                    // that cannot succeed.
                                    SkippedListAdd(item.Value.Key);
                                    _logger.LogWarning(
                                        $"Item 0x{item.Value.RequestData.Index:X}/0x{item.Value.RequestData.SubIndex:X} does not exist - add to skipped list");
                                }
                            }
                        }
                    }
                    // Restart Timer
                    {
                        var cycleTimeMs = TimerWaitTimeMs[updateFreq];
                        // The next interval is derived from the pass's start time and the cycle
                        // time, so the time spent updating counts toward the period.
                        var intervalTimeLeft = CalculateIntervalTimeLeft(startUpdateDateTime, cycleTimeMs, 10);
                        // The timer is restarted only when no stop was requested during the pass.
                        if (!StopRequestList[updateFreq])
                        {
                            if (count > 0)
                            {
                                // start timer with the remaining interval time
                                UpdateTimerList[updateFreq].Interval = intervalTimeLeft;
                            }
                            else
                            {
                                // start timer with the full cycle time
                                UpdateTimerList[updateFreq].Interval = TimerWaitTimeMs[updateFreq];
                            }
                            // Restarts the timer with the interval set just above.
                            Start(updateFreq, true);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception aborts the pass, but the timer is rescheduled below with the full
                // cycle time, so a single failure does not end periodic updating.
                _logger.LogError(
                    $"Exception caught in UpdaterRoutine{updateFreq}: did not process the update. ExceptionMessage={e.Message}");
                if (!StopRequestList[updateFreq])
                {
                    UpdateTimerList[updateFreq].Interval = TimerWaitTimeMs[updateFreq];
                    Start(updateFreq, true);
                }
            }
        }

        /// <summary>
        /// Cleans up this instance.
        /// </summary>
        public override void CleanUp()
        {
            // The frequency keys stay in place, so later registrations still find their lists.
            base.CleanUp();
            foreach (var updateItemList in _updateItemList.Values)
            {
                updateItemList.Clear();
            }
        }

        /// <summary>
        /// Releases IDisposable objects of this instance.
        /// </summary>
        public override void Release()
        {
            base.Release();
            foreach (var updateItemList in _updateItemList.Values)
            {
                updateItemList.Clear();
            }
            // Unlike CleanUp, this also removes the frequency entries themselves.
            _updateItemList.Clear();
        }
    }
}

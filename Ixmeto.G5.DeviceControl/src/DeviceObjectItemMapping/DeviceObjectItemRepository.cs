/*
 * A process-wide registry maps each device type to its object-item configuration and answers
 * lookups against it. Init must run first: it stores the builder's logger and registers every
 * configuration the builder supplies. The lookups find items by function group and object, by
 * index and subindex, or by CAN MP signal id or name. There are also list queries by group and for
 * CAN MP items. Every public method runs under one static lock, so Init and all lookups are
 * serialized with each other. An unknown device type is logged as an error and gives null or an
 * empty list.
 */
namespace Ixmeto.G5.DeviceControl.DeviceObjectItemMapping
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using Ch.Ixmeto.Common.Syncronisation;
    using Ixmeto.Common;
    using Ixmeto.Common.Logging;
    using Ixmeto.Common.ObjectDirectory;

    public class DeviceObjectItemRepository
    {
        /// <summary>
        /// The nested static class builds the single instance the first time Instance is read,
        /// through the runtime's type initialization.
        /// </summary>
        private static class SingletonCreator
        {
            // ReSharper disable once InconsistentNaming
            internal static readonly DeviceObjectItemRepository PrivateInstance = new DeviceObjectItemRepository();
        }

        public static DeviceObjectItemRepository Instance => SingletonCreator.PrivateInstance;

        /// <summary>
        /// Recursion is allowed, so a thread already holding the lock can enter it again. Every
        /// method here takes it in write mode, which means reads also exclude each other.
        /// </summary>
        private static readonly ReaderWriterLockSlim _lock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        private DeviceObjectItemRepository()
        {
            this.DeviceFunctionsDict = new Dictionary<G5DeviceType, IDeviceObjectItemsConfiguration>();
        }

        private Dictionary<G5DeviceType, IDeviceObjectItemsConfiguration> DeviceFunctionsDict { get; }
        /// <summary>
        /// Null until Init runs, which is why every log call uses the null-conditional operator.
        /// </summary>
        private ILogging Logger { get; set; }
        /// <summary>
        /// Always returns true. Calling it again adds configurations or replaces them; it never
        /// clears the types already registered.
        /// </summary>
        public bool Init(IDeviceObjectItemsBuilder deviceObjectItemsBuilder)
        {
            using (new WriteGuard(_lock))
            {
                this.Logger = deviceObjectItemsBuilder.Logger;
                foreach (IDeviceObjectItemsConfiguration deviceObjectItemsConfiguration in deviceObjectItemsBuilder.Configurations)
                {
                    // Indexer assignment means a later configuration for the same device type
                    // overwrites the earlier one instead of throwing.
                    this.DeviceFunctionsDict[deviceObjectItemsConfiguration.DeviceType] = deviceObjectItemsConfiguration;
                }

                return true;
            }
        }

        public IDeviceObjectItem GetDeviceObjectItem(G5DeviceType deviceType, EFunctionsGroups functionsGroups, EFunctionObject functionObject)
        {
            // Even this read-only lookup takes the write lock, so it waits for any running Init or
            // other lookup.
            using (new WriteGuard(_lock))
            {
                if (!this.DeviceFunctionsDict.ContainsKey(deviceType))
                {
                    var msg = $"No objects are registered for {deviceType}.";
                    this.Logger?.LogError(msg);
                    return null;
                }

                // The configuration's answer is passed through as is, so this can also return null
                // when no template matches or the item was never resolved.
                return this.DeviceFunctionsDict[deviceType]
                    .GetDeviceObjectItem(functionsGroups, functionObject);
            }
        }

        /// <summary>
        /// Scans every function group in enum order and returns the first item whose group index
        /// and object index both match. When several items share the address, the one in the
        /// earliest group wins.
        /// </summary>
        public IDeviceObjectItem GetDeviceObjectItem(G5DeviceType deviceType, ushort objectGroupIndex, byte objectIndex)
        {
            using (new WriteGuard(_lock))
            {
                if (this.DeviceFunctionsDict.ContainsKey(deviceType))
                {
                    IDeviceObjectItemsConfiguration deviceObjectItems = this.DeviceFunctionsDict[deviceType];
                    // A group known under several names is scanned once (Distinct), here and below.
                    foreach (EFunctionsGroups functionsGroup in System.Enum.GetValues(typeof(EFunctionsGroups)).Cast<EFunctionsGroups>().Distinct())
                    {
                        foreach (IDeviceObjectItem deviceObjectItem in deviceObjectItems.GetDeviceObjectItemList(functionsGroup))
                        {
                            // The null check skips templates whose item was never resolved, for
                            // example when the board was missing from the directory.
                            if (deviceObjectItem != null && deviceObjectItem.ObjectGroupIndex == objectGroupIndex && deviceObjectItem.ObjectIndex == objectIndex)
                            {
                                return deviceObjectItem;
                            }
                        }
                    }
                }
                else
                {
                    var msg = $"No objects are registered for {deviceType}.";
                    this.Logger?.LogError(msg);
                }

                return null;
            }
        }

        /// <summary>
        /// Finds the first item whose CAN MP transmit or receive signal id equals the given id.
        /// Items without CAN MP data are skipped.
        /// </summary>
        public IDeviceObjectItem GetDeviceObjectItem(G5DeviceType deviceType, uint canMpSignalId)
        {
            using (new WriteGuard(_lock))
            {
                if (this.DeviceFunctionsDict.ContainsKey(deviceType))
                {
                    IDeviceObjectItemsConfiguration deviceObjectItems = this.DeviceFunctionsDict[deviceType];
                    foreach (EFunctionsGroups functionsGroup in System.Enum.GetValues(typeof(EFunctionsGroups)).Cast<EFunctionsGroups>().Distinct())
                    {
                        foreach (IDeviceObjectItem deviceObjectItem in deviceObjectItems.GetDeviceObjectItemList(functionsGroup))
                        {
                            if (deviceObjectItem != null && deviceObjectItem.DeviceObjectCanMp != null)
                            {
                                // Transmit is checked before receive. An item matching on either
                                // side is returned at the first group in enum order that holds it.
                                if (deviceObjectItem.DeviceObjectCanMp.TransmitSignalId.HasValue && deviceObjectItem.DeviceObjectCanMp.TransmitSignalId == canMpSignalId)
                                {
                                    return deviceObjectItem;
                                }

                                if (deviceObjectItem.DeviceObjectCanMp.ReceiveSignalId.HasValue && deviceObjectItem.DeviceObjectCanMp.ReceiveSignalId == canMpSignalId)
                                {
                                    return deviceObjectItem;
                                }
                            }
                        }
                    }
                }
                else
                {
                    var msg = $"No objects are registered for {deviceType}.";
                    this.Logger?.LogError(msg);
                }

                return null;
            }
        }

        /// <summary>
        /// Uses the same scan as the id lookup, but matches on either signal name with an
        /// invariant-culture comparison. That comparison is culture-aware, not ordinal.
        /// </summary>
        public IDeviceObjectItem GetDeviceObjectItem(G5DeviceType deviceType, string canMpSignalName)
        {
            using (new WriteGuard(_lock))
            {
                if (this.DeviceFunctionsDict.ContainsKey(deviceType))
                {
                    IDeviceObjectItemsConfiguration deviceObjectItems = this.DeviceFunctionsDict[deviceType];
                    foreach (EFunctionsGroups functionsGroup in System.Enum.GetValues(typeof(EFunctionsGroups)).Cast<EFunctionsGroups>().Distinct())
                    {
                        foreach (IDeviceObjectItem deviceObjectItem in deviceObjectItems.GetDeviceObjectItemList(functionsGroup))
                        {
                            if (deviceObjectItem != null && deviceObjectItem.DeviceObjectCanMp != null)
                            {
                                // string.Compare treats two nulls as equal, so a null
                                // canMpSignalName matches the first CAN MP item with a null
                                // transmit or receive name.
                                if (string.Compare(deviceObjectItem.DeviceObjectCanMp.TransmitSignalName, canMpSignalName, System.StringComparison.InvariantCulture) == 0 ||
                                    string.Compare(deviceObjectItem.DeviceObjectCanMp.ReceiveSignalName, canMpSignalName, StringComparison.InvariantCulture) == 0)
                                {
                                    return deviceObjectItem;
                                }
                            }
                        }
                    }
                }
                else
                {
                    var msg = $"No objects are registered for {deviceType}.";
                    this.Logger?.LogError(msg);
                }

                return null;
            }
        }

        /// <summary>
        /// Returns a fresh empty list when the type is unknown. Otherwise it returns the
        /// configuration's list, which may hold null entries for unresolved items.
        /// </summary>
        public IList<IDeviceObjectItem> GetDeviceObjectItemList(G5DeviceType deviceType, EFunctionsGroups functionsGroups)
        {
            using (new WriteGuard(_lock))
            {
                IList<IDeviceObjectItem> deviceObjectItems = new List<IDeviceObjectItem>();
                if (this.DeviceFunctionsDict.ContainsKey(deviceType))
                {
                    deviceObjectItems = this.DeviceFunctionsDict[deviceType]
                        .GetDeviceObjectItemList(functionsGroups);
                }
                else
                {
                    var msg = $"No objects are registered for {deviceType}.";
                    this.Logger?.LogError(msg);
                }

                return deviceObjectItems;
            }
        }

        /// <summary>
        /// Collects every item with CAN MP data that has a transmit id, a receive id, or both. The
        /// items stay in enum group order, then in template order within each group.
        /// </summary>
        public IList<IDeviceObjectItem> GetCanMpDeviceObjectItemList(G5DeviceType deviceType)
        {
            List<IDeviceObjectItem> deviceObjectItems = new List<IDeviceObjectItem>();
            using (new WriteGuard(_lock))
            {
                if (this.DeviceFunctionsDict.ContainsKey(deviceType))
                {
                    IDeviceObjectItemsConfiguration foundDeviceObjectItems = this.DeviceFunctionsDict[deviceType];
                    foreach (EFunctionsGroups functionsGroups in System.Enum.GetValues(typeof(EFunctionsGroups)).Cast<EFunctionsGroups>().Distinct())
                    {
                        foreach (IDeviceObjectItem deviceObjectItem in foundDeviceObjectItems.GetDeviceObjectItemList(functionsGroups))
                        {
                            if (deviceObjectItem != null && deviceObjectItem.DeviceObjectCanMp != null)
                            {
                                if (deviceObjectItem.DeviceObjectCanMp.TransmitSignalId != null || deviceObjectItem.DeviceObjectCanMp.ReceiveSignalId != null)
                                {
                                    deviceObjectItems.Add(deviceObjectItem);
                                }
                            }
                        }
                    }
                }
                else
                {
                    var msg = $"No objects are registered for {deviceType}.";
                    this.Logger?.LogError(msg);
                }

                return deviceObjectItems;
            }
        }
    }
}

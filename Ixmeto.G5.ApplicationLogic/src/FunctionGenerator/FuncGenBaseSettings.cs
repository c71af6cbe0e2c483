/*
 * Provides the base for function generator settings objects. It holds the device interfaces taken
 * from ISystem, a reader-writer lock, and a registration with a value item update discriminator
 * under a unique subscriber name. Derived classes write device values through
 * SetAndUpdateValueItem and end setters with PropertySetterFinish. They record setting changes
 * through NotifySettingsChangedAndSetValueWhenPropertyChanged, which raises SettingsChanging and
 * SettingsChanged under the write lock. Value items are obtained and registered with
 * InitAndSubscribeValueItem, then subscribed or unsubscribed as a group. Dispose releases the
 * discriminator subscriber that the constructor registered.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using Ch.Ixmeto.Common.Extensions;
using Ch.Ixmeto.Common.Syncronisation;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base.System;

namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator
{
    /// <summary>
    /// Base Class for function generator settings
    /// </summary>
    public abstract class FuncGenBaseSettings : IFuncGenSettings, IDisposable
    {
        #region Private field

        /// <summary>
        /// Backing field for IsOfflineMode, written through the property so that the switch to
        /// offline can set RefreshAllProperties.
        /// </summary>
        private bool _isOfflineMode;
        protected const float Delta = 0.000001f;
        /// <summary>
        /// While true, SetAndUpdateValueItem skips every device write.
        /// </summary>
        protected bool ValueItemUpdateInProgress;
        /// <summary>
        /// Lock timeout passed to WriteGuard in
        /// NotifySettingsChangedAndSetValueWhenPropertyChanged.
        /// </summary>
        protected const int TimeOutTimeInMs = 5000;

        #endregion Private field

        /// <inheritdoc/>
        public abstract void InitializeSystem();

        #region Private properties

        protected ILogging Logger { get; }

        protected IFunctionGeneratorBlockConfigurationMonitoring FunctionGeneratorBlockConfigurationMonitoring { get; private set; }

        protected IFunctionGeneratorBlockConfiguration FunctionGeneratorBlockConfiguration { get; private set; }

        protected IFunctionGeneratorSequenceControlMonitoring FunctionGeneratorSequenceControlMonitoring { get; private set; }

        protected IFunctionGeneratorSequenceControl FunctionGeneratorSequenceControl { get; private set; }

        protected IFunctionGeneratorManagement FunctionGeneratorManagement { get; private set; }

        protected IoItemUpdateFrequencyT FuncGenIoItemUpdateFrequencyT { get; private set; }

        public ISystemConstraints SystemConstraints { get; private set; }

        public ISystem System { get; private set; }

        /// <summary>
        /// This is either the lock passed to the constructor or a new lock that supports recursion.
        /// </summary>
        protected ReaderWriterLockSlim ReaderWriterLockSlim { get; private set; }

        protected byte CallerId { get; set; }

        #endregion Private properties

        #region ISettingsChanged

        /// <inheritdoc/>
        public event SettingsChangedEventHandler SettingsChanged;
        /// <inheritdoc/>
        public event SettingsChangingEventHandler SettingsChanging;

        #endregion ISettingsChanged

        #region IPropertySetterFinished

        /// <inheritdoc/>
        public event PropertySetterFinishedEventHandler PropertySetterFinished;

        #endregion IPropertySetterFinished

        #region ISystemInitializationProgressChanged

        /// <inheritdoc/>
        public event SystemInitializationProgressChangedHandler SystemInitializationProgressChanged;

        #endregion ISystemInitializationProgressChanged

        #region Constructors

        /// <summary>
        /// Constructor FunctionBlockSettings
        /// </summary>
        protected FuncGenBaseSettings(string subscriberName, ISystem system, ISystemConstraints systemConstraints, IoItemUpdateFrequencyT updateFrequency, ReaderWriterLockSlim lockObject, ILogging logger, IValueItemUpdateDiscriminatorBase valueItemUpdateDiscriminator)
        {
            CallerId = 13;
            // A null lock argument gets a new lock with recursion support, so code on the same
            // thread can enter it again, for example from a SettingsChanged handler.
            ReaderWriterLockSlim = lockObject ?? new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
            Logger = logger ?? throw new ArgumentNullException(nameof(logger));
            System = system ?? throw new ArgumentNullException(nameof(system));
            SystemConstraints = systemConstraints ?? throw new ArgumentNullException(nameof(systemConstraints));

            // The discriminator must be set before the next two lines, which ask it for a unique
            // name and register that name as a subscriber. Dispose releases that subscriber later.
            ValueItemUpdateDiscriminator = valueItemUpdateDiscriminator ?? throw new ArgumentNullException(nameof(valueItemUpdateDiscriminator)); ;
            SubscriberName = ValueItemUpdateDiscriminator.GetUniqueSubscriptionIdentifier(subscriberName);
            ValueItemUpdateDiscriminator.AddSubscriber(SubscriberName);

            FuncGenIoItemUpdateFrequencyT = updateFrequency;
            // The boolean result is ignored here, so construction succeeds even when ISystem
            // exposes none of the interfaces; the interface properties are then null.
            InitializeFunctionGeneratorInterface();
        }

        /// <summary>
        /// Initializes the function generator block configuration monitoring and function generator block configuration.
        /// </summary>
        /// <returns>Returns true if the block configuration could be initialized; otherwise false</returns>
        protected bool InitializeFunctionGeneratorInterface()
        {
            FunctionGeneratorBlockConfigurationMonitoring = System?.FunctionGeneratorBlockConfigurationMonitoring;
            FunctionGeneratorBlockConfiguration = System?.FunctionGeneratorBlockConfiguration;
            FunctionGeneratorSequenceControlMonitoring = System?.FunctionGeneratorSequenceControlMonitoring;
            FunctionGeneratorSequenceControl = System?.FunctionGeneratorSequenceControl;
            FunctionGeneratorManagement = System?.FunctionGeneratorManagement;

            // Returns true only when all five interfaces were found. Because the method is
            // protected, derived classes can call it again.
            return (FunctionGeneratorBlockConfigurationMonitoring != null && FunctionGeneratorBlockConfiguration != null &&
                FunctionGeneratorSequenceControlMonitoring != null && FunctionGeneratorSequenceControl != null &&
                FunctionGeneratorManagement != null);
        }

        #endregion Constructors

        #region Protected Methods

        /// <summary>
        /// Only forwards to SetAndUpdateValueItem. Both paths use UpdateWithoutChangeNotification,
        /// so the two methods behave the same.
        /// </summary>
        protected void SetAndUpdateValueItemWithoutChangeNotification(ValueItem valueItem, object newValue, ValueItem.ValueItemChangedHandler valueItemChangedHandler, float factor = 1.0f)
        {
            SetAndUpdateValueItem(valueItem, newValue, valueItemChangedHandler, factor);
        }

        protected void SetAndUpdateValueItem(ValueItem valueItem, object newValue, ValueItem.ValueItemChangedHandler valueItemChangedHandler = null, float factor = 1.0f)
        {
            // Nothing is written and no exception is thrown when the item is null or the device is
            // not connected.
            if (valueItem!= null && this.IsConnected)
            {
                // Writes happen only for matching pairs: bool or ushort to a 16-bit item, and uint
                // or float to a 32-bit item. Any other pair writes nothing, yet the Result check
                // below still runs on the item's last result.
                if (valueItem is ValueItem16Bit valueItem16Bit)
                {
                    if (newValue is bool booleanValue)
                    {
                        if (!ValueItemUpdateInProgress)
                        {
                            // The item's Guid is stored before the write and stays set until
                            // PropertySetterFinish clears it.
                            IgnoreUpdateOnceValueItemGuid = valueItem.Guid;
                            valueItem16Bit.BooleanValue = booleanValue;
                            valueItem16Bit.UpdateWithoutChangeNotification(valueItemChangedHandler);
                        }
                    }
                    if (newValue is ushort ushortValue)
                    {
                        if (!ValueItemUpdateInProgress)
                        {
                            IgnoreUpdateOnceValueItemGuid = valueItem.Guid;
                            valueItem16Bit.UnsignedValue = ushortValue;
                            valueItem16Bit.UpdateWithoutChangeNotification(valueItemChangedHandler);
                        }
                    }
                }

                if (valueItem is ValueItem32Bit valueItem32Bit)
                {
                    if (newValue is uint uintValue)
                    {
                        if (!ValueItemUpdateInProgress)
                        {
                            IgnoreUpdateOnceValueItemGuid = valueItem.Guid;
                            valueItem32Bit.UnsignedValue = uintValue;
                            valueItem32Bit.UpdateWithoutChangeNotification(valueItemChangedHandler);
                        }
                    }
                    if (newValue is float floatValue)
                    {
                        if (!ValueItemUpdateInProgress)
                        {
                            IgnoreUpdateOnceValueItemGuid = valueItem.Guid;
                            // The factor converts by division: 5.0 with factor 1000 writes 0.005.
                            // A factor of 0 would give infinity, or NaN for a value of 0.
                            valueItem32Bit.FloatValue = floatValue / factor;
                            valueItem32Bit.UpdateWithoutChangeNotification(valueItemChangedHandler);
                        }
                    }
                }

                // Any result other than Succeeded becomes a ValueItemException, so a failed write
                // reaches the caller as an exception.
                if (valueItem.Result != Ixmeto.Common.DeviceAccess.Communication.CommResultT.Succeeded)
                {
                    throw new ValueItemException(Resources.Resources.StringResources.CannotWriteValueToDevice, valueItem.Result);
                }
            }
        }

        /// <summary>
        /// Raises PropertySetterFinished first and only then clears the stored Guid, so handlers
        /// still see the Guid of the last item written.
        /// </summary>
        protected void PropertySetterFinish(string nameOfProperty)
        {
            PropertySetterFinished?.Invoke(nameOfProperty);
            IgnoreUpdateOnceValueItemGuid = string.Empty;
        }

        protected void SystemInitializationProgressChange(bool systemInitializationInProgress)
        {
            SystemInitializationProgressChanged?.Invoke(systemInitializationInProgress);
        }

        #endregion Protected Methods

        #region public properties

        public Version SettingsVersion { get; set; }

        public bool IsOfflineMode
        {
            get => _isOfflineMode;
            set
            {
                // Only the change from online to offline requests a full refresh. Switching back,
                // or setting the same value again, leaves RefreshAllProperties unchanged.
                if ((_isOfflineMode == false) & (value == true))
                {
                    RefreshAllProperties = true;
                }
                _isOfflineMode = value;
            }
        }

        protected bool RefreshAllProperties { get; set; }

        /// <summary>
        /// Reads through System on each call. System is set only in the constructor, which rejects
        /// null.
        /// </summary>
        public bool IsConnected => System.IsConnected;

        #endregion

        #region Notify settings changed

        /// <summary>
        /// Compares the values under the write lock. It then raises SettingsChanging, stores
        /// newValue into the caller's field through oldValue and raises SettingsChanged, all while
        /// holding the lock. It returns whether the value differed, even when forceNotification
        /// raised the events anyway. Example: old 1.0f and new 1.0f return false and raise no
        /// events unless forced.
        /// </summary>
        protected bool NotifySettingsChangedAndSetValueWhenPropertyChanged<T>(ref T oldValue, ref T newValue,
            [CallerMemberName] string nameOfProperty = null, bool forceNotification = false)
        {
            using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
            {
                bool settingChanged;

                // A null on either side counts as a change, even when both are null.
                if (oldValue != null && newValue != null)
                {
                    if (newValue is float)
                    {
                        // Floats and doubles compare with AlmostEquals and their type's epsilon.
                        // Other types use Equals, so reference types without an override compare
                        // by identity.
                        settingChanged = !((float)(object)oldValue).AlmostEquals((float)(object)newValue, float.Epsilon);
                    }
                    else if (newValue is double)
                    {
                        settingChanged = !((double)(object)oldValue).AlmostEquals((double)(object)newValue, double.Epsilon);
                    }
                    else
                    {
                        settingChanged = !oldValue.Equals(newValue);
                    }
                }
                else
                {
                    settingChanged = true;
                }

                if (settingChanged | forceNotification)
                {
                    SettingsChanging?.Invoke(this, nameOfProperty);
                    // The assignment sits between the two events, so the caller's field still
                    // holds the old value while SettingsChanging handlers run.
                    oldValue = newValue;
                    SettingsChanged?.Invoke(this, nameOfProperty);
                }

                return (settingChanged);
            }
        }

        /// <summary>
        /// Raises only SettingsChanged, without SettingsChanging and without comparing or storing a
        /// value.
        /// </summary>
        protected void InvokeSettingsChangedForProperty(string nameOfProperty)
        {
            SettingsChanged?.Invoke(this, nameOfProperty);
        }

        protected string IgnoreUpdateOnceValueItemGuid = String.Empty;
        #endregion Notify settings changed

        /// <summary>
        /// Code that loads the settings to the device
        /// </summary>
        /// <param name="settingsToLoad">settings to load</param>
        public virtual void LoadSettings(IFuncGenSettings settingsToLoad)
        {
            // Goes through the IsOfflineMode setter, so loading offline settings into an online
            // object sets RefreshAllProperties.
            IsOfflineMode = settingsToLoad.IsOfflineMode;
        }

        /// <summary>
        /// Handler for ValueItemArranger
        /// </summary>
        /// <typeparam name="T">The <see cref="ValueItem"/>-type the provider creates, 
        /// has to be assignable from <see cref="ValueItem"/>.</typeparam>
        /// <param name="valueItem"></param>
        /// <param name="updateFrequency"></param>
        /// <param name="callerId"></param>
        /// <param name="providerDelegate"></param>
        protected void InitAndSubscribeValueItem<T>(ref T valueItem, IoItemUpdateFrequencyT updateFrequency, byte callerId, ValueItemArranger.ValueItemProviderDelegate providerDelegate) where T : ValueItem
        {
            // On failure the ref argument is left as it was and nothing is subscribed. On success
            // the item is cast to T, which throws InvalidCastException if the arranger returned
            // another type.
            var valueItemArrangerResult = ValueItemArranger.GetItem(providerDelegate, updateFrequency, callerId);
            if (valueItemArrangerResult.Success == true)
            {
                valueItem = (T)valueItemArrangerResult.ValueItem;
                SubscribeValueItem(valueItemArrangerResult.ValueItem);
            }
        }

        #region Value item changed discriminator

        protected string SubscriberName { get; }
        private IValueItemUpdateDiscriminatorBase ValueItemUpdateDiscriminator { get; }

        /// <summary>
        /// These wrappers all pass SubscriberName, so each settings object acts only on its own
        /// subscription in the discriminator.
        /// </summary>
        protected void InitSubscriber() { ValueItemUpdateDiscriminator.InitSubscriber(SubscriberName); }

        protected void SubscribeValueItem(ValueItem valueItem)
        {
            // Null items are skipped silently.
            if (valueItem != null) { ValueItemUpdateDiscriminator.AddValueItem(SubscriberName, valueItem); }
        }

        protected void SubscribeValueItems() { ValueItemUpdateDiscriminator.SubscribeValueItems(SubscriberName); }
        protected void UnsubscribeValueItems() { ValueItemUpdateDiscriminator.UnsubscribeValueItems(SubscriberName); }
        private void ReleaseSubscriber() { ValueItemUpdateDiscriminator.ReleaseSubscriber(SubscriberName); }

        #endregion

        #region IDisposable

        private bool _disposed;

        /// <inheritdoc/>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The subscriber is released only on the explicit Dispose path; from the finalizer the
        /// object is just marked disposed. The flag turns repeated calls into no-ops.
        /// </summary>
        protected virtual void Dispose(bool calledFromDispose)
        {
            if (!_disposed)
            {
                if (calledFromDispose)
                {
                    ReleaseSubscriber();
                }
                _disposed = true;
            }
        }

        ~FuncGenBaseSettings()
        {
            Dispose(false);
        }

        #endregion IDisposable
    }
}

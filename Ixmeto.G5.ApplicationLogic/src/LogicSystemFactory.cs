/*
 * Builds a new logic system object graph on every call and caches nothing, so two calls yield
 * independent systems with their own I/O, value items and licensing manager. The whole
 * construction runs inside a using block that holds a WriteGuard on the factory's lock.
 */
using System.Threading;
using Ch.Ixmeto.Common.Syncronisation;
using Ixmeto.Common.DeviceControl;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.DeviceControl.ValueItems.RealValues;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.LicenseOptionsManager;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic
{
    public class LogicSystemFactory : ILogicSystemFactory
    {
        private readonly ReaderWriterLockSlim _lock = new ReaderWriterLockSlim();

        public LogicSystemFactory()
		{
			// Replaces the lock created by the field initializer with one that allows recursion,
			// so a thread that already holds the lock can enter it again instead of getting a
			// LockRecursionException.
			_lock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
		}


        public ILogicSystem GetLogicG5System(ApplicationType applicationType)
        {
            using (new WriteGuard(_lock))
            {
                var logging = TopControl5DeviceControlLogging.Instance.AssemblyLogger;
                ICallerIdFactory callerIdFactory = new CallerIdFactoryBase();
                var ioValueUpdater = new IoValueUpdaterBase();
                var realValueItemUpdater = new RealValueItemUpdaterBase();
                // Dependencies are created before their users. The same value item factory and
                // helper instances are shared by TopCon5Io and TopCon5System, and the finished
                // system is then passed to the licensing manager.
                var _realValueItemFactory = new RealValueItemFactoryBase(ioValueUpdater, realValueItemUpdater);
                var _valueItemFactory = new ValueItemFactoryBase(_realValueItemFactory);
                IValueItemHelper _valueItemHelper = new ValueItemHelperBase(_valueItemFactory);
                var _topConIo = new TopCon5Io(_valueItemHelper, _valueItemFactory, _realValueItemFactory, callerIdFactory, logging);
                var _system = new Base.System.TopCon5System(_valueItemFactory, _valueItemHelper, _topConIo, applicationType);
                var _licensingOptionsManager = new LicensingOptionsManagerBase(_system);
                var _valueItemUpdateDiscriminator = new ValueItemUpdateDiscriminatorBase();
                var logicG5System = new LogicG5System(_system, _topConIo, _licensingOptionsManager, _valueItemHelper, _valueItemUpdateDiscriminator);


                return logicG5System;
            }
        }
    }
}

/*
 * Bundles the system, its I/O access, the licensing manager, the value item helper and the update
 * discriminator into one ILogicSystem. The constructor rejects a null argument with
 * ArgumentNullException, checking in parameter order, so the first null parameter is the one
 * named. All properties are get-only, so the bundled set cannot change after construction.
 */
using System;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.LicenseOptionsManager;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic
{
    public class LogicG5System: ILogicSystem
    {
        public LogicG5System(ISystem system, ITopConIo topConIo, ILicensingOptionsManager licensingOptionsManager, IValueItemHelper valueItemHelper, Ixmeto.Common.DeviceControl.ValueItems.ValueItemUpdateDiscriminatorBase valueItemUpdateDiscriminator)
        {
            if (system == null)
            {
                throw new ArgumentNullException(nameof(system));
            }

            if (topConIo == null)
            {
                throw new ArgumentNullException(nameof(topConIo));
            }

            if (licensingOptionsManager == null)
            {
                throw new ArgumentNullException(nameof(licensingOptionsManager));
            }

            if (valueItemHelper == null)
            {
                throw new ArgumentNullException(nameof(valueItemHelper));
            }

            if (valueItemUpdateDiscriminator == null)
            {
                throw new ArgumentNullException(nameof(valueItemUpdateDiscriminator));
            }

            System = system;
            TopConIo = topConIo;
            LicensingOptionsManager = licensingOptionsManager;
            ValueItemHelper = valueItemHelper;
            ValueItemUpdateDiscriminator = valueItemUpdateDiscriminator;
        }

        public ISystem System { get; }

        public ITopConIo TopConIo { get; }

        public ILicensingOptionsManager LicensingOptionsManager { get; }

        public IValueItemHelper ValueItemHelper { get; }

        /// <summary>
        /// The constructor takes the concrete discriminator base class, but this property exposes
        /// it only through its interface type.
        /// </summary>
        public Ixmeto.Common.DeviceControl.ValueItems.IValueItemUpdateDiscriminatorBase ValueItemUpdateDiscriminator { get; }
    }
}

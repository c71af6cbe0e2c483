using Ch.Ixmeto.Common.Annotations;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.LicenseOptionsManager;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.ValueItems;
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic
{
    /// <summary>
    /// This is the single access point to the application logic
    /// It contains all necessary objects to control the G5 device
    /// </summary>
    public interface ILogicSystem
    {
        /// <see cref="ISystem"/>
        [NotNull]
        ISystem System { get; }

        /// <see cref="ITopConIo"/>
        [NotNull]
        ITopConIo TopConIo { get; }

        /// <see cref="ILicensingOptionsManager"/>
        [NotNull]
        ILicensingOptionsManager LicensingOptionsManager { get; }

        /// <see cref="IValueItemHelper"/>
        [NotNull]
        IValueItemHelper ValueItemHelper { get; }

        /// <see cref="IValueItemUpdateDiscriminatorBase"/>
        [NotNull]
        IValueItemUpdateDiscriminatorBase ValueItemUpdateDiscriminator { get;}
    }
}

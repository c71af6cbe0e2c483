namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator
{
    using LicenseOptionsManager;
    using System;
    using global::Ixmeto.G5.ApplicationLogic.Base;
    using global::Ixmeto.G5.ApplicationLogic.Base.System;
    using global::Ixmeto.G5.DeviceControl;
    using global::Ixmeto.Common.DeviceControl.CommonSystem;
    using global::Ixmeto.Common.DeviceControl.ValueItems;
    using global::Ixmeto.Common.Logging;
    using SystemConstraints = Base.System.SystemConstraints;
    using SystemConstraintsConfiguration = Base.System.SystemConstraintsConfiguration;

    /// <summary>
    /// This class builds the settings for function generator G5 devices.
    /// </summary>
    public class FuncGenSequenceSettingsBuilder : IFuncGenSequenceSettingsBuilder
    {
        private readonly Base.System.ISystem _system;

        private readonly ILicensingOptionsManager _licensingOptionsManager;

        private readonly ITopConIoManager _topConIoManager;

        private readonly ILogging _logger;

        private readonly ValueItemUpdateDiscriminatorBase _valueItemUpdateDiscriminator;

        /// <summary>
        /// Initializes a new instance of the <see cref="FuncGenSequenceSettingsBuilder"/> class.
        /// </summary>
        /// <param name="systemWrapper">Wraps the system object.</param>
        /// <param name="topConIoManagerWrapper">Wraps the topcon I/O manager.</param>
        /// <param name="loggingWrapper">Wraps the logger.</param>
        /// <param name="licensingOptionsManager">Defines the settings availability.</param>
        /// <param name="valueItemUpdateDiscriminator">Defines which process data value needs to be updated.</param>
        public FuncGenSequenceSettingsBuilder(
            ICommonSystemWrapper systemWrapper,
            TopConIoManagerWrapper topConIoManagerWrapper,
            ILoggingWrapper loggingWrapper,
            ILicensingOptionsManager licensingOptionsManager,
            ValueItemUpdateDiscriminatorBase valueItemUpdateDiscriminator)
        {
            _ = topConIoManagerWrapper ?? throw new ArgumentNullException(nameof(topConIoManagerWrapper));
            // A wrapper whose instance is null is rejected here too, so the builder never holds a
            // null I/O manager even when the wrapper itself is present.
            _topConIoManager = topConIoManagerWrapper.TopConIoManagerInstance ?? throw new ArgumentNullException(nameof(topConIoManagerWrapper), $"Argument topConIoManagerWrapper has a property TopConIoManagerInstance which is null");
            
            _ = systemWrapper ?? throw new ArgumentNullException(nameof(systemWrapper));
            // The cast assumes CommonSystem implements the G5 system interface; any other non-null
            // type throws InvalidCastException here instead of ArgumentNullException.
            _system = (Base.System.ISystem)(systemWrapper.CommonSystem) ?? throw new ArgumentNullException(nameof(systemWrapper), $"Argument systemWrapper has a property CommonSystem which is null");

            _licensingOptionsManager = licensingOptionsManager ?? throw new ArgumentNullException(nameof(licensingOptionsManager));

            _ = loggingWrapper ?? throw new ArgumentNullException(nameof(loggingWrapper));
            // Like the other wrappers, both the wrapper and its Logger must be non-null, so later
            // logging needs no null checks.
            _logger = loggingWrapper.Logger ?? throw new ArgumentNullException(nameof(loggingWrapper), $"Argument loggingWrapper has a property Logger which is null");

            _valueItemUpdateDiscriminator = valueItemUpdateDiscriminator ?? throw new ArgumentNullException(nameof(valueItemUpdateDiscriminator));
        }

        /// <inheritdoc cref="IFuncGenSequenceSettingsBuilder.Build"/>
        public IFuncGenSequenceSettings Build()
        {
            // Block settings are built first because the sequence settings below take them as an
            // argument. They use offline constraints, a slow update rate and doLimitValuesToConstraints
            // false, so values set are not limited to the constraints.
            FuncGenBlockSettings functionGeneratorBlockSettings = new(
                this._licensingOptionsManager,
                this._system,
                new SystemConstraints(
                    new SystemWrapper(_system),
                    SystemConstraintsConfiguration.GetPseudoOfflineConstraints()),
                updateFrequency: IoItemUpdateFrequencyT.E0_5Hz,
                null,
                doLimitValuesToConstraints: false,
                _logger,
                _valueItemUpdateDiscriminator);

            // Gets its own SystemConstraints instance from the same offline configuration rather
            // than sharing the block's, so the block and the sequence each hold a separate
            // constraints object. Update rate and discriminator match the block settings.
            FuncGenSequenceSettings builder = new(
                this._licensingOptionsManager,
                this._system,
                new SystemConstraints(
                    new SystemWrapper(_system),
                    SystemConstraintsConfiguration.GetPseudoOfflineConstraints()),
                functionGeneratorBlockSettings,
                updateFrequency: IoItemUpdateFrequencyT.E0_5Hz,
                null,
                _logger,
                _valueItemUpdateDiscriminator);

            // A new settings object is returned on every call; nothing is cached between builds.
            return builder;
        }
    }
}

using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;

using EFunctionsGroup = Ixmeto.G5.DeviceControl.DeviceObjectItemMapping.EFunctionsGroups;
using EFunctionObject = Ixmeto.G5.DeviceControl.DeviceObjectItemMapping.EFunctionObject;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
//////////////////////////////////////////////////////////////////////////
// class ReferenceValuesMultiplexer 
//////////////////////////////////////////////////////////////////////////
//
/// <summary>
///    ReferenceValuesMultiplexer data monitoring class.
/// </summary>
public sealed class ReferenceValuesMultiplexer : DataMonitoring, IReferenceValuesMultiplexer, IReferenceValuesMultiplexerMonitoring
{
    #region Private fields

    IDeviceObjectItem _voltageMinSourceObjectItem;
    IDeviceObjectItem _voltageSetSourceObjectItem;
    IDeviceObjectItem _voltageMaxSourceObjectItem;
    IDeviceObjectItem _currentMinSourceObjectItem;
    IDeviceObjectItem _currentSetSourceObjectItem;
    IDeviceObjectItem _currentMaxSourceObjectItem;
    IDeviceObjectItem _powerMinSourceObjectItem;
    IDeviceObjectItem _powerSetSourceObjectItem;
    IDeviceObjectItem _powerMaxSourceObjectItem;
    IDeviceObjectItem _internalResistanceSetSourceObjectItem;
    IDeviceObjectItem _internalConductanceSetSourceObjectItem;
    IDeviceObjectItem _loadResistanceSetSourceObjectItem;
    IDeviceObjectItem _controllerModeSourceObjectItem;
    IDeviceObjectItem _equipmentUnderTestControlModeSourceObjectItem;

    IDeviceObjectItem _voltageReferenceModulationSourceObjectItem;
    IDeviceObjectItem _currentReferenceModulationSourceObjectItem;
    IDeviceObjectItem _powerReferenceModulationSourceObjectItem;
    IDeviceObjectItem _loadResistanceReferenceModulationSourceObjectItem;

    IDeviceObjectItem _analogMultiplexerModeObjectItem;
    IDeviceObjectItem _digitalMultiplexerModeObjectItem;

    #endregion

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="valueItemFactory">Value item factory.</param>
    /// <param name="valueItemHelper">Value item helper.</param>
    /// <param name="topConIo">Communication drive.</param>
    /// <param name="deviceType">Device type.</param>
    /// <param name="deviceId">Device id.</param>
    /// <param name="boardId">Board id.</param>
    ReferenceValuesMultiplexer(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper
        , ITopConIo topConIo, G5DeviceType deviceType, UInt16 deviceId, UInt16 boardId)

    : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
    {
        // NOTE: NO THROW -NO T4010 WARNING

        InitObjectItems();
    }


    /// <summary>
    ///  Constructor.
    /// </summary>
    /// <param name="valueItemFactory">Value item factory.</param>
    /// <param name="valueItemHelper">Value item helper.</param>
    /// <param name="topConIo">Communication drive.</param>
    /// <param name="system">System.</param>
    public ReferenceValuesMultiplexer(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system)

    : this(valueItemFactory, valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
    {
    }


    #region Methods

    /// <summary>
    ///    Getter of voltage minimum source multiplexer value.
    /// </summary>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ReferenceValueOrigin GetVoltageMinimumSource(Byte callerId)
    {
        // NOTE: NO THROW -NO T4010 WARNING

        UInt16 sourceRaw = 0;

        // sourceRaw must be assigned before it can be passed by ref; it starts at 0 and is then
        // filled by ReadValue.
        ReadValue(_voltageMinSourceObjectItem, ref sourceRaw, callerId);

        // InternalMux is handed to ParseEnum as the default origin for the raw value read from the
        // device.
        return EnumParser.ParseEnum(sourceRaw, ReferenceValueOrigin.InternalMux);
    }


    /// <summary>
    /// Setter of voltage minimum source multiplexer value.
    /// </summary>
    /// <param name="source">Voltage minimum source.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    /// <returns>True if write operation was successful.</returns>
    /// <exception cref="ArgumentException"> It is thrown when the input is an invalid enumeration value.</exception>
    public Boolean SetVoltageMinimumSource(ReferenceValueOrigin source, Byte callerId)
    {
        // Enum.IsDefined rejects any value that is not a declared member, such as an integer cast
        // into ReferenceValueOrigin, so nothing outside the enumeration reaches the device.
        if (!Enum.IsDefined(typeof(ReferenceValueOrigin), source))
        {
            throw new ArgumentException("Invalid enumeration source.", "source");
        }

        // The enumeration value is sent as its UInt16 number, so every ReferenceValueOrigin member
        // must fit in 16 bits to be written unchanged.
        WriteValue(_voltageMinSourceObjectItem, (UInt16)source, callerId);

        // True is returned whenever the check above passes; the outcome of WriteValue does not
        // change it.
        return true;
    }


    /// <summary>
    ///    Getter of voltage source multiplexer value.
    /// </summary>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ReferenceValueOrigin GetVoltageSource(Byte callerId)
    {
        // NOTE: NO THROW -NO T4010 WARNING

        UInt16 sourceRaw = 0;

        // sourceRaw starts at 0 because a ref argument must be definitely assigned before the
        // call.
        ReadValue(_voltageSetSourceObjectItem, ref sourceRaw, callerId);

        // InternalMux is the default given to ParseEnum for this reading, as for every other
        // origin getter.
        return EnumParser.ParseEnum(sourceRaw, ReferenceValueOrigin.InternalMux);
    }


    /// <summary>
    /// Setter of voltage source multiplexer value.
    /// </summary>
    /// <param name="source">Voltage source.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    /// <returns>True if write operation was successful.</returns>
    /// <exception cref="ArgumentException"> It is thrown when the input is an invalid enumeration value.</exception>
    public Boolean SetVoltageSource(ReferenceValueOrigin source, Byte callerId)
    {
        // Only declared ReferenceValueOrigin members pass; anything else throws before any write
        // is attempted.
        if (!Enum.IsDefined(typeof(ReferenceValueOrigin), source))
        {
            throw new ArgumentException("Invalid enumeration source.", "source");
        }

        // The origin is written as its UInt16 number to the voltage set-value source object item.
        WriteValue(_voltageSetSourceObjectItem, (UInt16)source, callerId);

        return true;
    }


    /// <summary>
    ///    Getter of voltage maximum source multiplexer value.
    /// </summary>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ReferenceValueOrigin GetVoltageMaximumSource(Byte callerId)
    {
        // NOTE: NO THROW -NO T4010 WARNING

        UInt16 sourceRaw = 0;

        // Read into a zero-initialised raw value before it is converted.
        ReadValue(_voltageMaxSourceObjectItem, ref sourceRaw, callerId);

        // InternalMux is passed as the default origin.
        return EnumParser.ParseEnum(sourceRaw, ReferenceValueOrigin.InternalMux);
    }


    /// <summary>
    /// Setter of voltage maximum source multiplexer value.
    /// </summary>
    /// <param name="source">Voltage maximum source.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    /// <returns>True if write operation was successful.</returns>
    /// <exception cref="ArgumentException"> It is thrown when the input is an invalid enumeration value.</exception>
    public Boolean SetVoltageMaximumSource(ReferenceValueOrigin source, Byte callerId)
    {
        // Same guard as the other setters: undeclared enumeration values throw instead of being
        // written.
        if (!Enum.IsDefined(typeof(ReferenceValueOrigin), source))
        {
            throw new ArgumentException("Invalid enumeration source.", "source");
        }

        // Written as UInt16 to the voltage maximum source object item.
        WriteValue(_voltageMaxSourceObjectItem, (UInt16)source, callerId);

        return true;
    }


    /// <summary>
    ///    Getter of current minimum source multiplexer value.
    /// </summary>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ReferenceValueOrigin GetCurrentMinimumSource(Byte callerId)
    {
        // NOTE: NO THROW -NO T4010 WARNING

        UInt16 sourceRaw = 0;

        // The raw value starts at 0 so it can be passed by ref.
        ReadValue(_currentMinSourceObjectItem, ref sourceRaw, callerId);

        // InternalMux is passed as the default origin.
        return EnumParser.ParseEnum(sourceRaw, ReferenceValueOrigin.InternalMux);
    }


    /// <summary>
    /// Setter of current minimum source multiplexer value.
    /// </summary>
    /// <param name="source">Current minimum source.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    /// <returns>True if write operation was successful.</returns>
    /// <exception cref="ArgumentException"> It is thrown when the input is an invalid enumeration value.</exception>
    public Boolean SetCurrentMinimumSource(ReferenceValueOrigin source, Byte callerId)
    {
        // Undeclared values are rejected here so the device only receives declared origins.
        if (!Enum.IsDefined(typeof(ReferenceValueOrigin), source))
        {
            throw new ArgumentException("Invalid enumeration source.", "source");
        }

        // Written as UInt16 to the current minimum source object item.
        WriteValue(_currentMinSourceObjectItem, (UInt16)source, callerId);

        return true;
    }


    /// <summary>
    ///    Getter of current source multiplexer value.
    /// </summary>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ReferenceValueOrigin GetCurrentSource(Byte callerId)
    {
        // NOTE: NO THROW -NO T4010 WARNING

        UInt16 sourceRaw = 0;

        // The raw value starts at 0 so it can be passed by ref.
        ReadValue(_currentSetSourceObjectItem, ref sourceRaw, callerId);

        // InternalMux is passed as the default origin.
        return EnumParser.ParseEnum(sourceRaw, ReferenceValueOrigin.InternalMux);
    }


    /// <summary>
    /// Setter of current source multiplexer value.
    /// </summary>
    /// <param name="source">Current source.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    /// <returns>True if write operation was successful.</returns>
    /// <exception cref="ArgumentException"> It is thrown when the input is an invalid enumeration value.</exception>
    public Boolean SetCurrentSource(ReferenceValueOrigin source, Byte callerId)
    {
        // Undeclared values throw before any write.
        if (!Enum.IsDefined(typeof(ReferenceValueOrigin), source))
        {
            throw new ArgumentException("Invalid enumeration source.", "source");
        }

        // Written as UInt16 to the current set-value source object item.
        WriteValue(_currentSetSourceObjectItem, (UInt16)source, callerId);

        return true;
    }


    /// <summary>
    ///    Getter of current maximum source multiplexer value.
    /// </summary>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ReferenceValueOrigin GetCurrentMaximumSource(Byte callerId)
    {
        // NOTE: NO THROW -NO T4010 WARNING

        UInt16 sourceRaw = 0;

        // The raw value starts at 0 so it can be passed by ref.
        ReadValue(_currentMaxSourceObjectItem, ref sourceRaw, callerId);

        // InternalMux is passed as the default origin.
        return EnumParser.ParseEnum(sourceRaw, ReferenceValueOrigin.InternalMux);
    }


    /// <summary>
    /// Setter of current maximum source multiplexer value.
    /// </summary>
    /// <param name="source">Current maximum source.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    /// <returns>True if write operation was successful.</returns>        
    /// <exception cref="ArgumentException"> It is thrown when the input is an invalid enumeration value.</exception>
    public Boolean SetCurrentMaximumSource(ReferenceValueOrigin source, Byte callerId)
    {
        // Undeclared values throw before any write.
        if (!Enum.IsDefined(typeof(ReferenceValueOrigin), source))
        {
            throw new ArgumentException("Invalid enumeration source.", "source");
        }

        // Written as UInt16 to the current maximum source object item.
        WriteValue(_currentMaxSourceObjectItem, (UInt16)source, callerId);

        return true;
    }


    /// <summary>
    ///    Getter of power minimum source multiplexer value.
    /// </summary>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ReferenceValueOrigin GetPowerMinimumSource(Byte callerId)
    {
        // NOTE: NO THROW -NO T4010 WARNING

        UInt16 sourceRaw = 0;

        // The raw value starts at 0 so it can be passed by ref.
        ReadValue(_powerMinSourceObjectItem, ref sourceRaw, callerId);

        // InternalMux is passed as the default origin.
        return EnumParser.ParseEnum(sourceRaw, ReferenceValueOrigin.InternalMux);
    }


    /// <summary>
    /// Setter of power minimum source multiplexer value.
    /// </summary>
    /// <param name="source">Power minimum source.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    /// <returns>True if write operation was successful.</returns>
    /// <exception cref="ArgumentException"> It is thrown when the input is an invalid enumeration value.</exception>
    public Boolean SetPowerMinimumSource(ReferenceValueOrigin source, Byte callerId)
    {
        // Undeclared values throw before any write.
        if (!Enum.IsDefined(typeof(ReferenceValueOrigin), source))
        {
            throw new ArgumentException("Invalid enumeration source.", "source");
        }

        // Written as UInt16 to the power minimum source object item.
        WriteValue(_powerMinSourceObjectItem, (UInt16)source, callerId);

        return true;
    }


    /// <summary>
    ///    Getter of power source multiplexer value.
    /// </summary>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ReferenceValueOrigin GetPowerSource(Byte callerId)
    {
        // NOTE: NO THROW -NO T4010 WARNING

        UInt16 sourceRaw = 0;

        // The raw value starts at 0 so it can be passed by ref.
        ReadValue(_powerSetSourceObjectItem, ref sourceRaw, callerId);

        // InternalMux is passed as the default origin.
        return EnumParser.ParseEnum(sourceRaw, ReferenceValueOrigin.InternalMux);
    }


    /// <summary>
    /// Setter of power source multiplexer value.
    /// </summary>
    /// <param name="source">Power source.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    /// <returns>True if write operation was successful.</returns>
    /// <exception cref="ArgumentException"> It is thrown when the input is an invalid enumeration value.</exception>
    public Boolean SetPowerSource(ReferenceValueOrigin source, Byte callerId)
    {
        // Undeclared values throw before any write.
        if (!Enum.IsDefined(typeof(ReferenceValueOrigin), source))
        {
            throw new ArgumentException("Invalid enumeration source.", "source");
        }

        // Written as UInt16 to the power set-value source object item.
        WriteValue(_powerSetSourceObjectItem, (UInt16)source, callerId);

        return true;
    }


    /// <summary>
    ///    Getter of power maximum source multiplexer value.
    /// </summary>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ReferenceValueOrigin GetPowerMaximumSource(Byte callerId)
    {
        // NOTE: NO THROW -NO T4010 WARNING

        UInt16 sourceRaw = 0;

        // The raw value starts at 0 so it can be passed by ref.
        ReadValue(_powerMaxSourceObjectItem, ref sourceRaw, callerId);

        // InternalMux is passed as the default origin.
        return EnumParser.ParseEnum(sourceRaw, ReferenceValueOrigin.InternalMux);
    }


    /// <summary>
    /// Setter of power maximum source multiplexer value.
    /// </summary>
    /// <param name="source">Power maximum source.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    /// <returns>True if write operation was successful.</returns>
    /// <exception cref="ArgumentException"> It is thrown when the input is an invalid enumeration value.</exception>
    public Boolean SetPowerMaximumSource(ReferenceValueOrigin source, Byte callerId)
    {
        // Undeclared values throw before any write.
        if (!Enum.IsDefined(typeof(ReferenceValueOrigin), source))
        {
            throw new ArgumentException("Invalid enumeration source.", "source");
        }

        // Written as UInt16 to the power maximum source object item.
        WriteValue(_powerMaxSourceObjectItem, (UInt16)source, callerId);

        return true;
    }


    /// <summary>
    ///    Getter of internal resistance source multiplexer value.
    /// </summary>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ReferenceValueOrigin GetInternalResistanceSource(Byte callerId)
    {
        // NOTE: NO THROW -NO T4010 WARNING

        UInt16 sourceRaw = 0;

        // The raw value starts at 0 so it can be passed by ref.
        ReadValue(_internalResistanceSetSourceObjectItem, ref sourceRaw, callerId);

        // InternalMux is passed as the default origin.
        return EnumParser.ParseEnum(sourceRaw, ReferenceValueOrigin.InternalMux);
    }


    /// <summary>
    /// Setter of internal resistance source multiplexer value.
    /// </summary>
    /// <param name="source">Internal resistance source.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    /// <returns>True if write operation was successful.</returns>
    /// <exception cref="ArgumentException"> It is thrown when the input is an invalid enumeration value.</exception>
    public Boolean SetInternalResistanceSource(ReferenceValueOrigin source, Byte callerId)
    {
        // Undeclared values throw before any write.
        if (!Enum.IsDefined(typeof(ReferenceValueOrigin), source))
        {
            throw new ArgumentException("Invalid enumeration source.", "source");
        }

        // Written as UInt16 to the internal resistance source object item.
        WriteValue(_internalResistanceSetSourceObjectItem, (UInt16)source, callerId);

        return true;
    }


    /// <summary>
    ///    Getter of internal conductance source multiplexer value.
    /// </summary>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ReferenceValueOrigin GetInternalConductanceSource(Byte callerId)
    {
        // NOTE: NO THROW -NO T4010 WARNING

        UInt16 sourceRaw = 0;

        // The raw value starts at 0 so it can be passed by ref.
        ReadValue(_internalConductanceSetSourceObjectItem, ref sourceRaw, callerId);

        // InternalMux is passed as the default origin.
        return EnumParser.ParseEnum(sourceRaw, ReferenceValueOrigin.InternalMux);
    }


    /// <summary>
    /// Setter of internal conductance source multiplexer value.
    /// </summary>
    /// <param name="source">Internal conductance source.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    /// <returns>True if write operation was successful.</returns>
    /// <exception cref="ArgumentException"> It is thrown when the input is an invalid enumeration value.</exception>
    public Boolean SetInternalConductanceSource(ReferenceValueOrigin source, Byte callerId)
    {
        // Undeclared values throw before any write.
        if (!Enum.IsDefined(typeof(ReferenceValueOrigin), source))
        {
            throw new ArgumentException("Invalid enumeration source.", "source");
        }

        // Written as UInt16 to the internal conductance source object item.
        WriteValue(_internalConductanceSetSourceObjectItem, (UInt16)source, callerId);

        return true;
    }


    /// <summary>
    ///    Getter of load resistance source multiplexer value.
    /// </summary>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ReferenceValueOrigin GetLoadResistanceSource(Byte callerId)
    {
        // NOTE: NO THROW -NO T4010 WARNING

        UInt16 sourceRaw = 0;

        // The raw value starts at 0 so it can be passed by ref.
        ReadValue(_loadResistanceSetSourceObjectItem, ref sourceRaw, callerId);

        // InternalMux is passed as the default origin.
        return EnumParser.ParseEnum(sourceRaw, ReferenceValueOrigin.InternalMux);
    }


    /// <summary>
    /// Setter of load resistance source multiplexer value.
    /// </summary>
    /// <param name="source">Power load resistance source.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    /// <returns>True if write operation was successful.</returns>
    /// <exception cref="ArgumentException"> It is thrown when the input is an invalid enumeration value.</exception>
    public Boolean SetLoadResistanceSource(ReferenceValueOrigin source, Byte callerId)
    {
        // Undeclared values throw before any write.
        if (!Enum.IsDefined(typeof(ReferenceValueOrigin), source))
        {
            throw new ArgumentException("Invalid enumeration source.", "source");
        }

        // Written as UInt16 to the load resistance source object item.
        WriteValue(_loadResistanceSetSourceObjectItem, (UInt16)source, callerId);

        return true;
    }


    /// <summary>
    ///    Getter of controller mode source multiplexer value.
    /// </summary>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ReferenceValueOrigin GetControllerModeSource(Byte callerId)
    {
        // NOTE: NO THROW -NO T4010 WARNING

        UInt16 sourceRaw = 0;

        // The raw value starts at 0 so it can be passed by ref.
        ReadValue(_controllerModeSourceObjectItem, ref sourceRaw, callerId);

        // InternalMux is passed as the default origin.
        return EnumParser.ParseEnum(sourceRaw, ReferenceValueOrigin.InternalMux);
    }


    /// <summary>
    /// Setter of controller mode source multiplexer value.
    /// </summary>
    /// <param name="source">Controller mode source.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    /// <returns>True if write operation was successful.</returns>
    /// <exception cref="ArgumentException"> It is thrown when the input is an invalid enumeration value.</exception>
    public Boolean SetControllerModeSource(ReferenceValueOrigin source, Byte callerId)
    {
        // Undeclared values throw before any write.
        if (!Enum.IsDefined(typeof(ReferenceValueOrigin), source))
        {
            throw new ArgumentException("Invalid enumeration source.", "source");
        }

        // Written as UInt16 to the controller mode source object item.
        WriteValue(_controllerModeSourceObjectItem, (UInt16)source, callerId);

        return true;
    }


    /// <summary>
    ///    Getter of equipment under test control mode source multiplexer value.
    /// </summary>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ReferenceValueOrigin GetEquipmentUnderTestControlModeSource(Byte callerId)
    {
        // NOTE: NO THROW -NO T4010 WARNING

        UInt16 sourceRaw = 0;

        // The raw value starts at 0 so it can be passed by ref.
        ReadValue(_equipmentUnderTestControlModeSourceObjectItem, ref sourceRaw, callerId);

        // InternalMux is passed as the default origin.
        return EnumParser.ParseEnum(sourceRaw, ReferenceValueOrigin.InternalMux);
    }


    /// <summary>
    /// Setter of equipment under test control mode source multiplexer value.
    /// </summary>
    /// <param name="source">Equipment under test control mode source.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    /// <returns>True if write operation was successful.</returns>
    /// <exception cref="ArgumentException"> It is thrown when the input is an invalid enumeration value.</exception>
    public Boolean SetEquipmentUnderTestControlModeSource(ReferenceValueOrigin source, Byte callerId)
    {
        // Undeclared values throw before any write.
        if (!Enum.IsDefined(typeof(ReferenceValueOrigin), source))
        {
            throw new ArgumentException("Invalid enumeration source.", "source");
        }

        // Written as UInt16 to the equipment under test control mode source object item.
        WriteValue(_equipmentUnderTestControlModeSourceObjectItem, (UInt16)source, callerId);

        return true;
    }


    /// <summary>
    ///    Gets an indication if voltage reference modulation is enabled.
    /// </summary>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    /// <remarks>
    ///     If voltage reference modulation is enabled it is only possible to set or get the 
    ///     multiplexer equipment under test control mode and controller mode through analog 
    ///     inputs and outputs.
    /// </remarks>
    public Boolean IsVoltageReferenceModulationEnabled(Byte callerId)
    {
        // Only AnalogInterface counts as enabled; None and every other modulation source give
        // false.
        return (GetReferenceModulationSource(_voltageReferenceModulationSourceObjectItem, callerId) == ReferenceValueModulationSource.AnalogInterface);
    }

    /// <summary>
    ///    Gets an indication if current reference modulation is enabled.
    /// </summary>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    /// <remarks>
    ///     If current reference modulation is enabled it is only possible to set or get the 
    ///     multiplexer equipment under test control mode and controller mode.
    /// </remarks>
    public Boolean IsCurrentReferenceModulationEnabled(Byte callerId)
    {
        // NOTE: NO THROW -NO T4010 WARNING

        return (GetReferenceModulationSource(_currentReferenceModulationSourceObjectItem, callerId) == ReferenceValueModulationSource.AnalogInterface);
    }

    /// <summary>
    ///    Gets an indication if power reference modulation is enabled.
    /// </summary>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    /// <remarks>
    ///     If power reference modulation is enabled it is only possible to set or get the 
    ///     multiplexer equipment under test control mode and controller mode through analog 
    ///     inputs and outputs.
    /// </remarks>
    public Boolean IsPowerReferenceModulationEnabled(Byte callerId)
    {
        // NOTE: NO THROW -NO T4010 WARNING

        return (GetReferenceModulationSource(_powerReferenceModulationSourceObjectItem, callerId) == ReferenceValueModulationSource.AnalogInterface);
    }

    /// <summary>
    ///    Gets an indication if load resistance reference modulation is enabled.
    /// </summary>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    /// <remarks>
    ///     If load resistance reference modulation is enabled it is only possible to set or get the 
    ///     multiplexer equipment under test control mode and controller mode through analog 
    ///     inputs and outputs.
    /// </remarks>
    public Boolean IsLoadResistanceReferenceModulationEnabled(Byte callerId)
    {
        // Only AnalogInterface counts as enabled, matching the voltage, current and power checks.
        return (GetReferenceModulationSource(_loadResistanceReferenceModulationSourceObjectItem, callerId) == ReferenceValueModulationSource.AnalogInterface);
    }

    /// <summary>
    /// Getter of analog reference values multiplexer mode.
    /// </summary>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ReferenceValueMultiplexerMode GetAnalogReferenceValueMultiplexerMode(Byte callerId)
    {
        // NOTE: NO THROW -NO T4010 WARNING

        UInt16 valueRaw = 0;

        // The raw value starts at 0 so it can be passed by ref.
        ReadValue(_analogMultiplexerModeObjectItem, ref valueRaw, callerId);

        // Manual is passed to ParseEnum as the default multiplexer mode.
        return EnumParser.ParseEnum(valueRaw, ReferenceValueMultiplexerMode.Manual);
    }

    /// <summary>
    /// Setter of analog reference values multiplexer mode.
    /// </summary>
    /// <param name="mode">New value.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    /// <returns>True if write operation was successful.</returns>
    /// <exception cref="ArgumentException"> It is thrown when the input is an invalid enumeration value.</exception>
    public Boolean SetAnalogReferenceValueMultiplexerMode(ReferenceValueMultiplexerMode mode, Byte callerId)
    {
        // The multiplexer mode has its own enumeration, so it is checked against
        // ReferenceValueMultiplexerMode rather than the origin type.
        if (!Enum.IsDefined(typeof(ReferenceValueMultiplexerMode), mode))
        {
            throw new ArgumentException("Invalid enumeration source.", "mode");
        }

        // Written as its UInt16 number to the analog multiplexer mode object item.
        WriteValue(_analogMultiplexerModeObjectItem, (UInt16)mode, callerId);

        return true;
    }

    /// <summary>
    /// Getter of digital reference values multiplexer mode.
    /// </summary>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ReferenceValueMultiplexerMode GetDigitalReferenceValueMultiplexerMode(Byte callerId)
    {
        // NOTE: NO THROW -NO T4010 WARNING

        UInt16 valueRaw = 0;

        // The raw value starts at 0 so it can be passed by ref.
        ReadValue(_digitalMultiplexerModeObjectItem, ref valueRaw, callerId);

        // Manual is passed as the default multiplexer mode, as for the analog mode.
        return EnumParser.ParseEnum(valueRaw, ReferenceValueMultiplexerMode.Manual);
    }

    /// <summary>
    /// Setter of digital reference values multiplexer mode.
    /// </summary>
    /// <param name="mode">New value.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    /// <returns>True if write operation was successful.</returns>
    /// <exception cref="ArgumentException"> It is thrown when the input is an invalid enumeration value.</exception>
    public Boolean SetDigitalReferenceValueMultiplexerMode(ReferenceValueMultiplexerMode mode, Byte callerId)
    {
        // Undeclared multiplexer modes throw before any write.
        if (!Enum.IsDefined(typeof(ReferenceValueMultiplexerMode), mode))
        {
            throw new ArgumentException("Invalid enumeration source.", "mode");
        }

        // Written as its UInt16 number to the digital multiplexer mode object item.
        WriteValue(_digitalMultiplexerModeObjectItem, (UInt16)mode, callerId);

        return true;
    }


    /// <summary>
    ///    Getter of voltage minimum source multiplexer value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ValueItem GetVoltageMinSourceValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId)
    {
        // Each value item getter hands its own object item and the caller's update frequency to
        // GetValueItem; if InitObjectItems failed, the field is null at this point.
        return GetValueItem(_voltageMinSourceObjectItem, updateFrequency, callerId);
    }


    /// <summary>
    ///    Getter of voltage source multiplexer value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ValueItem GetVoltageSetSourceValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId)
    {
        // Same pattern as the other value item getters, for the voltage set-value source.
        return GetValueItem(_voltageSetSourceObjectItem, updateFrequency, callerId);
    }


    /// <summary>
    ///    Getter of voltage maximum source multiplexer value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ValueItem GetVoltageMaxSourceValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId)
    {
        return GetValueItem(_voltageMaxSourceObjectItem, updateFrequency, callerId);
    }


    /// <summary>
    ///    Getter of current minimum source multiplexer value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ValueItem GetCurrentMinSourceValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId)
    {
        return GetValueItem(_currentMinSourceObjectItem, updateFrequency, callerId);
    }


    /// <summary>
    ///    Getter of current source multiplexer value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ValueItem GetCurrentSetSourceValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId)
    {
        return GetValueItem(_currentSetSourceObjectItem, updateFrequency, callerId);
    }


    /// <summary>
    ///    Getter of current maximum source multiplexer value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ValueItem GetCurrentMaxSourceValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId)
    {
        return GetValueItem(_currentMaxSourceObjectItem, updateFrequency, callerId);
    }


    /// <summary>
    ///    Getter of power minimum source multiplexer value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ValueItem GetPowerMinSourceValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId)
    {
        return GetValueItem(_powerMinSourceObjectItem, updateFrequency, callerId);
    }


    /// <summary>
    ///    Getter of power source multiplexer value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ValueItem GetPowerSetSourceValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId)
    {
        return GetValueItem(_powerSetSourceObjectItem, updateFrequency, callerId);
    }


    /// <summary>
    ///    Getter of power maximum source multiplexer value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ValueItem GetPowerMaxSourceValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId)
    {
        return GetValueItem(_powerMaxSourceObjectItem, updateFrequency, callerId);
    }


    /// <summary>
    ///    Getter of internal resistance source multiplexer value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ValueItem GetInternalResistanceSetSourceValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId)
    {
        return GetValueItem(_internalResistanceSetSourceObjectItem, updateFrequency, callerId);
    }


    /// <summary>
    ///    Getter of internal conductance source multiplexer value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ValueItem GetInternalConductanceSetSourceValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId)
    {
        return GetValueItem(_internalConductanceSetSourceObjectItem, updateFrequency, callerId);
    }


    /// <summary>
    ///    Getter of load resistance source multiplexer value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ValueItem GetLoadResistanceSetSourceValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId)
    {
        return GetValueItem(_loadResistanceSetSourceObjectItem, updateFrequency, callerId);
    }


    /// <summary>
    ///    Getter of controller mode source multiplexer value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ValueItem GetControllerModeSourceValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId)
    {
        return GetValueItem(_controllerModeSourceObjectItem, updateFrequency, callerId);
    }


    /// <summary>
    ///    Getter of equipment under test control mode source multiplexer value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ValueItem GetEquipmentUnderTestControlModeSourceValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId)
    {
        return GetValueItem(_equipmentUnderTestControlModeSourceObjectItem, updateFrequency, callerId);
    }

    /// <summary>
    /// Getter of multiplexer channel modulation usage of voltage reference value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ValueItem GetVoltageReferenceModulationSourceValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId = 0)
    {
        // Unlike most getters here, callerId defaults to 0 on the four modulation value item
        // getters.
        return GetValueItem(_voltageReferenceModulationSourceObjectItem, updateFrequency, callerId);
    }

    /// <summary>
    /// Getter of multiplexer channel modulation usage of current reference  value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ValueItem GetCurrentReferenceModulationSourceValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId = 0)
    {
        return GetValueItem(_currentReferenceModulationSourceObjectItem, updateFrequency, callerId);
    }

    /// <summary>
    /// Getter of multiplexer channel modulation usage of power reference value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ValueItem GetPowerReferenceModulationSourceValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId = 0)
    {
        return GetValueItem(_powerReferenceModulationSourceObjectItem, updateFrequency, callerId);
    }

    /// <summary>
    /// Getter of multiplexer channel modulation usage of load resistance reference value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ValueItem GetLoadResistanceReferenceModulationSourceValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId = 0)
    {
        return GetValueItem(_loadResistanceReferenceModulationSourceObjectItem, updateFrequency, callerId);
    }

    /// <summary>
    /// Getter of analog references values multiplexer mode value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ValueItem GetAnalogReferenceValueMultiplexerModeValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId)
    {
        // Exposes the analog multiplexer mode object item for monitoring.
        return GetValueItem(_analogMultiplexerModeObjectItem, updateFrequency, callerId);
    }

    /// <summary>
    /// Getter of digital references values multiplexer mode value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency.</param>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    public ValueItem GetDigitalReferenceValueMultiplexerModeValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId)
    {
        // Exposes the digital multiplexer mode object item for monitoring.
        return GetValueItem(_digitalMultiplexerModeObjectItem, updateFrequency, callerId);
    }


    /// <summary>
    ///     Converts a raw value into a reference value source.
    /// </summary>
    /// <param name="referenceValueSourceRawValue">Encapsulated source.</param>
    /// <returns>Reference value origin.</returns>
    public static ReferenceValueOrigin ConvertReferenceValueSource(UInt16 referenceValueSourceRawValue)
    {
        // Static, so it converts raw values already read elsewhere, such as from a value item;
        // InternalMux is passed as the default origin, as in the instance getters.
        return EnumParser.ToEnum(referenceValueSourceRawValue, ReferenceValueOrigin.InternalMux);
    }


    /// <summary>
    ///    Checks if reference modulation is enabled.
    /// </summary>
    /// <returns>True when reference modulation is enabled.</returns>
    public static Boolean IsReferenceModulationEnabled(UInt16 referenceModulationSourceValue)
    {
        // Static counterpart of the instance modulation checks: only AnalogInterface gives true.
        return (EnumParser.ToEnum<ReferenceValueModulationSource>(referenceModulationSourceValue) == ReferenceValueModulationSource.AnalogInterface);
    }
    #endregion

    #region Overridden methods

    /// <summary>
    ///     Get object items.
    ///     Method has to be overwritten by his specialization
    /// </summary>
    /// <returns>True if operation was successful.</returns>
    public override Boolean InitObjectItems()
    {
        // NOTE: NO THROW -NO T4010 WARNING

        const EFunctionsGroup functionGroup = EFunctionsGroup.PARALLEL;
        // All object items are looked up in the PARALLEL function group for this device type.
        DeviceObjectItemRepository objectItemRepository = DeviceObjectItemRepository.Instance;
        // Records a caught failure so that the cleanup below runs only once, after either catch
        // branch.
        Exception exception = null;

        try
        {
            // Clearing first means no item from an earlier initialisation survives alongside the
            // new lookups.
            ResetObjectItems();

            // If any lookup throws, the items already assigned above it are cleared again below,
            // so a failed run never leaves a partial set.
            _voltageMinSourceObjectItem = objectItemRepository.GetDeviceObjectItem(this.DeviceType, functionGroup, EFunctionObject.REFERENCE_VOLTAGE_MINIMUM_SOURCE);
            _voltageSetSourceObjectItem = objectItemRepository.GetDeviceObjectItem(this.DeviceType, functionGroup, EFunctionObject.REFERENCE_VOLTAGE_SOURCE);
            _voltageMaxSourceObjectItem = objectItemRepository.GetDeviceObjectItem(this.DeviceType, functionGroup, EFunctionObject.REFERENCE_VOLTAGE_MAXIMUM_SOURCE);
            _currentMinSourceObjectItem = objectItemRepository.GetDeviceObjectItem(this.DeviceType, functionGroup, EFunctionObject.REFERENCE_CURRENT_MINIMUM_SOURCE);
            _currentSetSourceObjectItem = objectItemRepository.GetDeviceObjectItem(this.DeviceType, functionGroup, EFunctionObject.REFERENCE_CURRENT_SOURCE);
            _currentMaxSourceObjectItem = objectItemRepository.GetDeviceObjectItem(this.DeviceType, functionGroup, EFunctionObject.REFERENCE_CURRENT_MAXIMUM_SOURCE);
            _powerMinSourceObjectItem = objectItemRepository.GetDeviceObjectItem(this.DeviceType, functionGroup, EFunctionObject.REFERENCE_POWER_MINIMUM_SOURCE);
            _powerSetSourceObjectItem = objectItemRepository.GetDeviceObjectItem(this.DeviceType, functionGroup, EFunctionObject.REFERENCE_POWER_SOURCE);
            _powerMaxSourceObjectItem = objectItemRepository.GetDeviceObjectItem(this.DeviceType, functionGroup, EFunctionObject.REFERENCE_POWER_MAXIMUM_SOURCE);
            _internalResistanceSetSourceObjectItem = objectItemRepository.GetDeviceObjectItem(this.DeviceType, functionGroup, EFunctionObject.INTERNAL_RESISTANCE_SOURCE);
            _internalConductanceSetSourceObjectItem = objectItemRepository.GetDeviceObjectItem(this.DeviceType, functionGroup, EFunctionObject.INTERNAL_CONDUCTANCE_SOURCE);
            _loadResistanceSetSourceObjectItem = objectItemRepository.GetDeviceObjectItem(this.DeviceType, functionGroup, EFunctionObject.LOAD_RESISTANCE_SOURCE);
            _controllerModeSourceObjectItem = objectItemRepository.GetDeviceObjectItem(this.DeviceType, functionGroup, EFunctionObject.ControllerModeSource);
            _equipmentUnderTestControlModeSourceObjectItem = objectItemRepository.GetDeviceObjectItem(this.DeviceType, functionGroup, EFunctionObject.EquipmentUnderTestControlModeSource);
            _analogMultiplexerModeObjectItem = objectItemRepository.GetDeviceObjectItem(this.DeviceType, functionGroup, EFunctionObject.MULTIPLEXER_ANALOG_MODE);
            _digitalMultiplexerModeObjectItem = objectItemRepository.GetDeviceObjectItem(this.DeviceType, functionGroup, EFunctionObject.MULTIPLEXER_DIGITAL_MODE);
            _voltageReferenceModulationSourceObjectItem = objectItemRepository.GetDeviceObjectItem(this.DeviceType, functionGroup, EFunctionObject.MULTIPLEXER_VOLTAGE_REFERENCE_MODULATION);
            _currentReferenceModulationSourceObjectItem = objectItemRepository.GetDeviceObjectItem(this.DeviceType, functionGroup, EFunctionObject.MULTIPLEXER_CURRENT_REFERENCE_MODULATION);
            _powerReferenceModulationSourceObjectItem = objectItemRepository.GetDeviceObjectItem(this.DeviceType, functionGroup, EFunctionObject.MULTIPLEXER_POWER_REFERENCE_MODULATION);
            _loadResistanceReferenceModulationSourceObjectItem = objectItemRepository.GetDeviceObjectItem(this.DeviceType, functionGroup, EFunctionObject.MULTIPLEXER_LOAD_RESISTANCE_REFERENCE_MODULATION);
        }
        catch (ArgumentException aex)
        {
            // Only ArgumentException and ValueItemException are caught; any other exception
            // propagates to the caller, including the constructor.
            exception = aex;
        }
        catch (ValueItemException vex)
        {
            exception = vex;
        }

        if (exception != null)
        {
            // After a failure every field is null again and false is returned instead of throwing.
            ResetObjectItems();
            return false;
        }

        // True only when all twenty lookups completed without one of the two caught exceptions.
        return true;
    }


    /// <summary>
    ///    Clears object items.
    /// </summary>
    public override void ResetObjectItems()
    {
        // Sets all twenty object items to null; it is called both at the start of InitObjectItems
        // and after a failed lookup.
        _voltageMinSourceObjectItem = null;
        _voltageSetSourceObjectItem = null;
        _voltageMaxSourceObjectItem = null;
        _currentMinSourceObjectItem = null;
        _currentSetSourceObjectItem = null;
        _currentMaxSourceObjectItem = null;
        _powerMinSourceObjectItem = null;
        _powerSetSourceObjectItem = null;
        _powerMaxSourceObjectItem = null;
        _internalResistanceSetSourceObjectItem = null;
        _internalConductanceSetSourceObjectItem = null;
        _loadResistanceSetSourceObjectItem = null;
        _controllerModeSourceObjectItem = null;
        _equipmentUnderTestControlModeSourceObjectItem = null;
        _analogMultiplexerModeObjectItem = null;
        _digitalMultiplexerModeObjectItem = null;
        _voltageReferenceModulationSourceObjectItem = null;
        _currentReferenceModulationSourceObjectItem = null;
        _powerReferenceModulationSourceObjectItem = null;
        _loadResistanceReferenceModulationSourceObjectItem = null;
    }
    #endregion

    /// <summary>
    /// Gets a reference modulation source enumeration value.
    /// </summary>
    /// <param name="callerId">Object Identification Key of the caller (optional, def.= 0)</param>
    /// <param name="objectItem">Device object item.</param>
    /// <returns>Reference modulation source enumeration value.</returns>
    ReferenceValueModulationSource GetReferenceModulationSource(IDeviceObjectItem objectItem, Byte callerId)
    {
        // NOTE: NO THROW -NO T4010 WARNING

        UInt16 sourceRaw = 0;
        // Shared by the four modulation checks; the raw value starts at 0 so it can be passed by
        // ref.
        ReadValue(objectItem, ref sourceRaw, callerId);
        // None, not InternalMux, is the default here, because the modulation source uses a
        // separate enumeration from the reference origin.
        return EnumParser.ParseEnum(sourceRaw, ReferenceValueModulationSource.None);
    }
}

} // END NAMESPACE Ixmeto.G5.ApplicationLogic.Base.System

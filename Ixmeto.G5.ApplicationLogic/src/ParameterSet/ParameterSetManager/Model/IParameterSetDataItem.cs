using Ixmeto.G5.ApplicationLogic.Base.Device;
using System;

namespace Ixmeto.G5.ApplicationLogic.ParameterSet.ParameterSetManager.Model;

/// <summary>
/// Signature that informs about a parameter set item being selected for auto load.
/// </summary>
public delegate void ParameterSetAutoLoadSelectedDelegate(IParameterSetDataItem parameterSetDataItem);

/// <summary>
/// Interface used by device parameter set full list's data item <see cref="ParameterSetDataItem"/>
/// </summary>
public interface IParameterSetDataItem : IParameterSetInformation
{
    /// <summary>
    /// Raised when this item is selected for auto load. Handlers get the item itself, so other
    /// items in the list can be updated to match.
    /// </summary>
    event ParameterSetAutoLoadSelectedDelegate? OnParameterSetAutoLoadSelectedEvent;

    /// <summary>
    /// Check if the parameter set from the list is currently loaded or not.
    /// Note: Please ensure that only one item is loaded.
    /// </summary>
    bool CurrentlyLoaded { get; set; }

    /// <summary>
    /// Date based on parameter set structure version, equivalent to when the configuration was last save
    /// In .NET the "ticks" is a long containing the number of 100-nanoseconds from a start time (January 1st, 0001)
    /// On construction call new DateTime(ticks);
    /// Use <see cref="DateTime.Ticks"/> to convert struct field to long. 
    /// </summary>
    DateTime LastEditedParameterSetDate { get; set; }

    /// <summary>
    /// Check if the parameter set is enabled for auto load or not.
    /// </summary>
    bool IsAutoLoadEnabled { get; set; }

    /// <summary>
    /// Get the value to set auto load for parameter set.
    /// </summary>
    bool AutoLoad { get; set; }
}

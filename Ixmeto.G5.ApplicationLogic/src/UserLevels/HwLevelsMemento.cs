using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.UserLevels;

/// <summary>
/// Keeps the user level selection with the connected device. A Standard selection resets the access rights of the
/// device; a higher level is granted by the device only through its activation handshake with an encrypted key,
/// which this memento does not do, so the device keeps its rights and the selection is kept here.
/// </summary>
public class HwLevelsMemento : LevelsMementoWithSystemConnection
{
    private UserLevelSelectionDto _lastSelection;

    public HwLevelsMemento(ISystem system) : base(system)
    {
    }

    public override void Save(UserLevelSelectionDto userLevelSelectionDto)
    {
        _lastSelection = userLevelSelectionDto;
        if (userLevelSelectionDto?.UserLevelType == UserLevelType.Standard)
        {
            ResetDevice();
        }
    }

    /// <summary>
    /// The last saved selection, with the level the connected device reports.
    /// </summary>
    public override UserLevelSelectionDto Restore(out string errorMessage)
    {
        errorMessage = string.Empty;
        var selection = _lastSelection ?? new UserLevelSelectionDto();
        var userLevelManagement = ConnectedUserLevelManagement();
        if (userLevelManagement != null)
        {
            try
            {
                selection.UserLevelType = userLevelManagement.GetActiveUserLevelType();
            }
            catch (ValueItemException e)
            {
                errorMessage = e.Message;
            }
        }
        return selection;
    }

    public override void Reset()
    {
        _lastSelection = null;
        ResetDevice();
    }

    private void ResetDevice()
    {
        try
        {
            ConnectedUserLevelManagement()?.Reset();
        }
        catch (ValueItemException)
        {
            // A device without user level management keeps its rights; the selection stays with the application.
        }
    }

    private IUserLevelManagement ConnectedUserLevelManagement()
    {
        return System != null && System.IsConnected ? System.GetConnectedDevice()?.UserLevelManagement : null;
    }
}

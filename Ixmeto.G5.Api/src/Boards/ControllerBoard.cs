/*
 * Gives a controller board its information and state views on top of the shared Board base.
 * Connecting runs the base step that copies the firmware versions from the worker. Until that step
 * has filled them, GetInformation returns null; after that it builds one
 * ControllerBoardInformation and hands out the same instance on every call. Disconnecting marks
 * this object and the cached information object as not initialized.
 */
using Ixmeto.G5.Api.Boards.Internals;
using Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard;
using Ixmeto.G5.Common;
using Ixmeto.Common.Logging;
using System;

namespace Ixmeto.G5.Api.Boards
{
  /// <summary>
  /// Describes the common methods for the <see cref="FactoryControllerBoard"/>
  /// </summary>
  public class ControllerBoard : Board
  {
    /// <summary>
    /// Controller board information
    /// </summary>
    private ControllerBoardInformation _controllerBoardInformation;

    /// <summary>
    /// Get the controller board information.
    /// </summary>
    /// <returns>The controller board information.</returns>
    public ControllerBoardInformation GetInformation()
    {
      // Board.SetConnection fills this field only when called with true, as the constructor does.
      if (_firmwareVersions is null)
      {
        return null;
      }

      try
      {
        if (_controllerBoardInformation is null)
        {
          _controllerBoardInformation = new ControllerBoardInformation(_firmwareVersions, Logger, CallerId);
        }

        return _controllerBoardInformation;
      }
      catch (Exception exp)
      {
        throw LogAndWrapException(exp);
      }
    }

    /// <summary>
    /// Gets the controller board state
    /// </summary>
    /// <returns>Controller board state.</returns>
    public BoardState GetState()
    {
      try
      {
        return BoardState;
      }
      catch (Exception exp)
      {
        throw LogAndWrapException(exp);
      }
    }

    internal ControllerBoard(BoardWorker boardWorker, ILogging logger, byte callerId) : base(boardWorker, logger)
    {
      SetConnection(true, callerId);
    }

    protected internal override void SetConnection(bool connected, byte callerId)
    {
      CallerId = callerId;
      Initialized = connected;
      // CallerId is assigned before this call because Board.SetConnection hands the CallerId
      // property, not the parameter, to an existing BoardState.
      base.SetConnection(connected, callerId);
      if (!connected)
      {
        _controllerBoardInformation?.SetConnection(false, CallerId);
      }
    }

    virtual internal void Release()
    {
      Initialized = false;
      // Unlike SetConnection(false), this leaves the cached information object in its current
      // state.
      base.SetConnection(false, CallerId);
    }
  }
}

/*
 * Builds the converter board's information and state views on the shared Board base. The
 * constructor connects at once, which lets the base copy the worker's firmware versions.
 * GetInformation returns null while none are stored; otherwise it creates one
 * ConverterBoardInformation on the first call and returns that instance from then on. A disconnect
 * is passed on to the cached information object.
 */
using Ixmeto.G5.Api.Boards.Internals;
using Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;
using Ixmeto.G5.Common;
using Ixmeto.Common.Logging;
using System;

namespace Ixmeto.G5.Api.Boards
{
  /// <summary> 
  /// Describes the common methods for the <see cref="FactoryConverterBoard"/>
  /// </summary>
  public class ConverterBoard : Board
  {
    private ConverterBoardInformation _converterBoardInformation;

    /// <summary>
    /// Get the converter board information.
    /// </summary>
    /// <returns>The converter board information.</returns>
    public ConverterBoardInformation GetInformation()
    {
      // Stays null until Board.SetConnection(true) has run and the worker's board supplied
      // firmware versions.
      if (_firmwareVersions is null)
      {
        return null;
      }

      try
      {
        if (_converterBoardInformation is null)
        {
          _converterBoardInformation = new ConverterBoardInformation(_firmwareVersions, Logger, CallerId);
        }

        return _converterBoardInformation;
      }
      catch (Exception exp)
      {
        throw LogAndWrapException(exp);
      }
    }

    /// <summary>
    /// Gets the converter board state
    /// </summary>
    /// <returns>Converter board state.</returns>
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

    internal ConverterBoard(BoardWorker boardWorker, ILogging logger, byte callerId) : base(boardWorker, logger)
    {
      SetConnection(true, callerId);
    }

    protected internal override void SetConnection(bool connected, byte callerId)
    {
      CallerId = callerId;
      Initialized = connected;
      // The caller id is set first because the base forwards the CallerId property to the state
      // object.
      base.SetConnection(connected, callerId);
      if (!connected)
      {
        _converterBoardInformation?.SetConnection(false, CallerId);
      }
    }

    virtual internal void Release()
    {
      Initialized = false;
      // Only this object and the base are marked disconnected; the cached information keeps its
      // flag.
      base.SetConnection(false, CallerId);
    }
  }
}

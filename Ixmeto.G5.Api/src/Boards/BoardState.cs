using Ixmeto.G5.Api.Boards.Internals;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.Common;
using Ixmeto.Common.Logging;
using System;
using System.Collections.Generic;

namespace Ixmeto.G5.Api.Boards
{
  /// <summary>
  /// Describes the common methods of <see cref="ControllerBoard"/> and 
  /// <see cref="ConverterBoard"/> to retrieve the board state.
  /// </summary>
  public class BoardState : ApiBase
  {
    private BoardWorker Worker { get; set; }
    
    /// <summary>
    /// Gets the states of the board.
    /// </summary>
    /// <returns>State of the board.</returns>
    public G5State GetState()
    {
      try
      {
        // No initialization check; calls go to the worker even while disconnected.
        return Worker.GetState();
      }
      catch (Exception exp)
      {
        throw LogAndWrapException(exp);
      }
    }

    /// <summary> 
    /// Checks if the board has errors.
    /// </summary>
    /// <returns>
    /// The boolean value <c>true</c> if there are errors
    /// in the error history else <c>false</c>.
    /// </returns>
    public bool HasErrors()
    {
      try
      {
        return Worker.HasErrors();
      }
      catch (Exception exp)
      {
        throw LogAndWrapException(exp);
      }
    }

    /// <summary> 
    /// Checks if the board has warnings.
    /// </summary>
    /// <returns>
    /// The boolean value <c>true</c> if there are warnings
    /// in the warning history else <c>false</c>.
    /// </returns>
    public bool HasWarnings()
    {
      try
      {
        return Worker.HasWarnings();
      }
      catch (Exception exp)
      {
        throw LogAndWrapException(exp);
      }
    }

    /// <summary>
    /// Returns the error histories.
    /// </summary>
    /// <returns>
    /// The G5 errors of a specific device in a list of Error or NULL, if empty.
    /// </returns>
    public IList<Incident> GetIncidents()
    {
      try
      {
        // Null may be returned when there are no incidents.
        return Worker.GetIncidents();
      }
      catch (Exception exp)
      {
        throw LogAndWrapException(exp);
      }
    }

    internal BoardState(BoardWorker worker, ILogging logger) : base(logger)
    {
      Worker = worker;
    }

    protected internal override void SetConnection(bool connected, byte callerId)
    {
      CallerId = callerId;
      Initialized = connected;
    }
  }
}

using Ixmeto.G5.Api.Boards.Internals;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.Common.Logging;

namespace Ixmeto.G5.Api.Boards
{
  /// <summary>
  /// Describes the common methods of <see cref="ControllerBoard"/> and 
  /// <see cref="ConverterBoard"/>.
  /// </summary>
  public abstract class Board : ApiBase
  {
    /// <summary>
    /// Board reference object
    /// </summary>
    private readonly BoardWorker _worker;

    /// <summary>
    /// firmware versions
    /// </summary>
    protected IFirmwareVersions _firmwareVersions;

    private BoardState _boardState;

    /// <summary>The unique device id of device which this board is attached to.</summary>
    public ushort DeviceId
    {
      get { return _worker.GetDeviceId(); }
    }

    /// <summary>The board id as known within the device.</summary>
    public ushort BoardId
    {
      get { return _worker.GetBoardId(); }
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="boardWorker">board object</param>
    /// <param name="logger">Logger</param>
    internal Board(BoardWorker boardWorker, ILogging logger)
        : base(logger)
    {
      _worker = boardWorker;
    }

    protected internal override void SetConnection(bool connected, byte callerId)
    {
      if (connected)
      {
        // The firmware versions are taken only on connect and are not cleared on disconnect.
        _firmwareVersions = _worker.Board.FirmwareVersions;
      }

      // No-op until BoardState has been read once, because it is created lazily.
      _boardState?.SetConnection(connected, CallerId);
    }

    protected BoardState BoardState
    {
      get
      {
        // Created on first access; later connection changes reach it through SetConnection above.
        return _boardState ?? (_boardState = new BoardState(_worker, Logger));
      }
    }

    internal BoardWorker Worker
    {
      get { return _worker; }
    }
  }
}

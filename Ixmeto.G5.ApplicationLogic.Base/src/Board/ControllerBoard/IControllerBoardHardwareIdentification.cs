namespace Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard
{
    /// <summary>
    /// The hardware identification of the controller board.
    /// </summary>
    public interface IControllerBoardHardwareIdentification : IHardwareIdentification
    {
    }
}

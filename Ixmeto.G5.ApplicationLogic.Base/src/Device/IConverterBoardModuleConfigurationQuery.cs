/*
 * The read-only side of the module configuration: the module counts as ushort and whether the
 * matrix midpoint connection is enabled.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public interface IConverterBoardModuleConfigurationQuery
    {
        ushort GetNumberOfParallelModules(byte callerId = 0);
        ushort GetNumberOfSerialModules(byte callerId = 0);
        bool IsMatrixMidpointConnectionEnabled(byte callerId = 0);
    }
}

/*
 * Extends the query interface with setters for the parallel and serial module counts, given as
 * ushort. It also adds calls to enable or disable the matrix midpoint connection, and each call
 * returns a bool.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public interface IConverterBoardModuleConfiguration : IConverterBoardModuleConfigurationQuery
    {
        bool SetNumberOfParallelModules(ushort nModules, byte callerId = 0);
        bool SetNumberOfSerialModules(ushort nModules, byte callerId = 0);
        bool EnableMatrixMidpointConnection(byte callerId = 0);
        bool DisableMatrixMidpointConnection(byte callerId = 0);
    }
}

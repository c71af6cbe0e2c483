/*
 * Lists integrator commands with explicit values 0, 1 and 2, for use inside this assembly only.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    internal enum EnergyIntegratorOperation
    {
        NoAction = 0,
        AssignShadowRegister = 1,
        Reset = 2
    }
}

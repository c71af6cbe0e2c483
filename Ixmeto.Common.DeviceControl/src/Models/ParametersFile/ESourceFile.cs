/*
 * Names a source file kind: gridfile, parameterfile, varfile or None.
 */
namespace Ixmeto.Common.DeviceControl.Models.ParametersFile
{
    [System.Serializable()]
    public enum ESourceFile
    {
        Gridfile,
        Parameterfile,
        Varfile,
        None
    }
}

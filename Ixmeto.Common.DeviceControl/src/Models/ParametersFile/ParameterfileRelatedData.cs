/*
 * Holds the default factory and public parameter file names and a file filter, all starting as
 * empty strings rather than null.
 */
namespace Ixmeto.Common.DeviceControl.Models.ParametersFile
{
  public class ParameterfileRelatedData
  {
    public ParameterfileRelatedData()
    {
      DefaultFactoryParamFileName = string.Empty;
      DefaultPublicParamFileName = string.Empty;
      ParameterFileFilter = string.Empty;
    }

    public string DefaultFactoryParamFileName { get; set; }
    public string DefaultPublicParamFileName { get; set; } 
    public string ParameterFileFilter { get; set; } 
  }
}

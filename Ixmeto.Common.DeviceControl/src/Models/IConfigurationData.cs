namespace Ixmeto.Common.DeviceControl.Models
{
    /// <summary>
    /// Marks the scope configuration classes that CloneHelper.DeepClone copies.
    /// </summary>
    public interface IConfigurationData
    {
    }
}

/*
 * A plain property bag describing one device variable: name, group, type name, address, bit
 * number, note and physical reference.
 */
namespace Ixmeto.Common.DeviceControl.Models.Parameters
{
  public class VariableContentDto
  {
    public string Name { get; set; }
    public string Group { get; set; }
    public string Type { get; set; }
    public uint Address { get; set; }
    public string BitNo { get; set; }
    public string Note { get; set; }
    public string PhysRef { get; set; }
  }
}

using System;

namespace Ixmeto.Common.DeviceControl.Models.Dto
{
    /// <summary>
    /// The header lines of a variable file: date, name and firmware version.
    /// </summary>
    public class VariableHeaderDto : IHeader
    {
        public DateTime Date { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
    }
}

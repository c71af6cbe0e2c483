/*
 * Holds the header data of a parameter file; a new header is stamped with the current local time,
 * format version "1", and empty name, version and header text.
 */
using System;

namespace Ixmeto.Common.DeviceControl.Models.ParametersFile
{
  public class ParameterHeader
  { 
    public const string CurrentFormatVersion = "1"; 

    public ParameterHeader()
    {
      Date = DateTime.Now;
      FormatVersion = CurrentFormatVersion;
      Name = "";
      Version = "";
      Header = ""; 
    }

    public DateTime Date { get; set; }
    public string Header { get; set; }
    public string Version { get; set; }
    public string Name { get; set; }
    public string FormatVersion { get; set; }
  }
}

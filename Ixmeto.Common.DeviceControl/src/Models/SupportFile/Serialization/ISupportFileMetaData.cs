/*
 * Holds a single settable timestamp for support file data.
 */
using System;
using System.Xml.Serialization;

namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Serialization
{
    public interface ISupportFileMetaData
    {
        DateTime TimeStamp { get; set; }
    }
}

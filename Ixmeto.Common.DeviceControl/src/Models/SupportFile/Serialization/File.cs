using System.Xml.Serialization;

namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Serialization
{
    /// <summary>
    /// Support element containing information of a file in the support export with the file reference (url)
    /// </summary>
    public class File : XmlNodeBase
    {
        /// <summary>
        /// Path relative to the root of the export package, such as the logs folder name plus a log
        /// file name.
        /// </summary>
        [XmlAttribute(AttributeName = "Url")]
        public string Url { get; set; }

        public File(XmlNodeBase parent) : base(parent)
        {
        }

        protected File()
        {
        }
    }
}

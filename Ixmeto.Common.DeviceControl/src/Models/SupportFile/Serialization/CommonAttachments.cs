/*
 * Lists the log files attached to a support export, serialized as LogFiles with one LogFile
 * element per entry, and empties that list when the node tree is reset.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Serialization
{
    /// <summary>
    /// Support element with information about the attached files in support export
    /// </summary>
    public class CommonAttachments : ClearableXmlNodeBase
    {
        /// <summary>
        /// Each File carries only its Url attribute, so the XML holds references to the files, not
        /// their contents.
        /// </summary>
        [XmlArray("LogFiles")]
        [XmlArrayItem(typeof(File), ElementName = "LogFile")]
        public List<File> LogFiles { get; set; } = new List<File>();

        public CommonAttachments(XmlNodeBase parent) : base(parent)
        {
        }

        protected CommonAttachments()
        {
        }

        public override void ClearContent()
        {
            LogFiles.Clear();
        }

        /// <summary>
        /// The new File gets this node as parent, so it is registered in ChildNodes as well as
        /// added to LogFiles.
        /// </summary>
        public void AddLogFile(string url)
        {
            LogFiles.Add(new File(this) { Url = url });
        }
    }
}

/*
 * Joins the metadata, host, connection and incident interfaces into one facade with a reset
 * method.
 */
namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Serialization
{
    public interface ISupportFileXmlFacade : ISupportFileMetaData, IHostInformationData, IConnection, IIncidentData
    {
        void ResetAllData();
    }
}

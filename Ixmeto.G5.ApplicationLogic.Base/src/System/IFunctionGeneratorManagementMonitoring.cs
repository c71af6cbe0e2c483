using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// Monitoring counterpart of IFunctionGeneratorManagement. Each method returns a ValueItem that
    /// is refreshed at the requested update frequency instead of giving a single read. The store,
    /// delete and load items are boolean command flags, not results. The first and next sequence
    /// header items let callers walk the stored sequences one header at a time, in the same
    /// chain-like way the management interface describes. Every method takes an optional callerId
    /// that defaults to 0.
    /// </summary>
    public interface IFunctionGeneratorManagementMonitoring
    {
        /// <summary>
        /// Get Sequence Number  << FUNUM [INTEGER] >>
        /// </summary>
        ValueItem GetSequenceNumberValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Sequence Name  << FUNAM [STRING] >>
        /// </summary>
        ValueItem GetSequenceNameValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Sequence Time Stamp  << FUTIS [INTEGER] >>
        /// </summary>
        ValueItem GetSequenceTimeStampValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Store Sequence  << FUSTO [BOOLEAN] >>
        /// </summary>
        ValueItem GetStoreSequenceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Sequence Number for Auto Load  << FUALO [INTEGER] >>
        /// </summary>
        ValueItem GetAutoLoadSequenceNumberValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Delete Sequence << FUDEL [BOOLEAN] >>
        /// </summary>
        ValueItem GetDeleteSequenceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Load Sequence << FULOA [BOOLEAN] >>
        /// </summary>
        ValueItem GetLoadSequenceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get First Sequence Header in Memory  << FUFSHP [INTEGER] >>
        /// </summary>
        ValueItem GetFirstSequenceHeaderValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Next Sequence Header from Memory  << FUNNHP [INTEGER] >>
        /// </summary>
        ValueItem GetNextSequenceHeaderValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Number of Sequences in Memory  << FUCMS [INTEGER] >>
        /// </summary>
        ValueItem GetNumberOfSequencesValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Sequence Version  << FUVER [INTEGER] >>
        /// </summary>
        ValueItem GetSequenceVersionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}

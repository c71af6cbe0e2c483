namespace Ixmeto.G5.WebAPI.Core.Interfaces
{
    /// <summary>
    /// needs to be implemented in service layer
    /// </summary>
    public interface ITopConDataExchange
    {
        // 2 bytes long int
        /// <summary>
        /// Reads int16 value. Returns bool false in case of failed read.
        /// </summary>
        /// <param name="deviceId">of requested topcon object</param>
        /// <param name="boardId">of requested topcon object</param>
        /// <param name="objectGroupIndex">of requested topcon object</param>
        /// <param name="objectIndex">of requested topcon object</param>
        /// <returns>(bool, short)</returns>
        (bool, short) ReadInt16Value(ushort deviceId, ushort boardId,
            uint objectGroupIndex, uint objectIndex);
        /// <summary>
        /// Writes int value. Returns bool false in case of failed write.
        /// </summary>
        /// <param name="deviceId">of requested topcon object</param>
        /// <param name="boardId">of requested topcon object</param>
        /// <param name="objectGroupIndex">of requested topcon object</param>
        /// <param name="objectIndex">of requested topcon object</param>
        /// <param name="value">of requested topcon object</param>
        /// <returns>true if OK, false otherwise</returns>
        bool WriteInt16Value(ushort deviceId, ushort boardId,
            uint objectGroupIndex, uint objectIndex, short value);


        // 2 bytes long unsigned int
        /// <summary>
        /// Reads uint16 value. Returns bool false in case of failed read.
        /// </summary>
        /// <param name="deviceId">of requested topcon object</param>
        /// <param name="boardId">of requested topcon object</param>
        /// <param name="objectGroupIndex">of requested topcon object</param>
        /// <param name="objectIndex">of requested topcon object</param>
        /// <returns>(bool, ushort)</returns>
        (bool, ushort) ReadUInt16Value(ushort deviceId, ushort boardId,
            uint objectGroupIndex, uint objectIndex);
        /// <summary>
        /// Writes unint16 value. Returns bool false in case of failed write.
        /// </summary>
        /// <param name="deviceId">of requested topcon object</param>
        /// <param name="boardId">of requested topcon object</param>
        /// <param name="objectGroupIndex">of requested topcon object</param>
        /// <param name="objectIndex">of requested topcon object</param>
        /// <param name="value">of requested topcon object</param>
        /// <returns>true if OK, false otherwise</returns>
        bool WriteUInt16Value(ushort deviceId, ushort boardId,
            uint objectGroupIndex, uint objectIndex, ushort value);


        //4 bytes long unsigned int
        /// <summary>
        /// Reads uint32 value. Returns bool false in case of failed read.
        /// </summary>
        /// <param name="deviceId">of requested topcon object</param>
        /// <param name="boardId">of requested topcon object</param>
        /// <param name="objectGroupIndex">of requested topcon object</param>
        /// <param name="objectIndex">of requested topcon object</param>
        /// <returns>(bool, uint)</returns>
        (bool, uint) ReadUInt32Value(ushort deviceId, ushort boardId,
            uint objectGroupIndex, uint objectIndex);
        /// <summary>
        /// Writes unint32 value. Returns bool false in case of failed write.
        /// </summary>
        /// <param name="deviceId">of requested topcon object</param>
        /// <param name="boardId">of requested topcon object</param>
        /// <param name="objectGroupIndex">of requested topcon object</param>
        /// <param name="objectIndex">of requested topcon object</param>
        /// <param name="value">of requested topcon object</param>
        /// <returns>true if OK, false otherwise</returns>
        bool WriteUInt32Value(ushort deviceId, ushort boardId,
            uint objectGroupIndex, uint objectIndex, uint value);

        // 4 bytes long int
        /// <summary>
        /// Reads int32 value. Returns bool false in case of failed read.
        /// </summary>
        /// <param name="deviceId">of requested topcon object</param>
        /// <param name="boardId">of requested topcon object</param>
        /// <param name="objectGroupIndex">of requested topcon object</param>
        /// <param name="objectIndex">of requested topcon object</param>
        /// <returns>(bool, int)</returns>
        (bool, int) ReadInt32Value(ushort deviceId, ushort boardId,
            uint objectGroupIndex, uint objectIndex);
        /// <summary>
        /// Writes int32 value. Returns bool false in case of failed write.
        /// </summary>
        /// <param name="deviceId">of requested topcon object</param>
        /// <param name="boardId">of requested topcon object</param>
        /// <param name="objectGroupIndex">of requested topcon object</param>
        /// <param name="objectIndex">of requested topcon object</param>
        /// <param name="value">of requested topcon object</param>
        /// <returns>true if OK, false otherwise</returns>
        bool WriteInt32Value(ushort deviceId, ushort boardId,
            uint objectGroupIndex, uint objectIndex, int value);

        // 4 bytes long floating point => system specific floating point precision!
        /// <summary>
        /// Reads float value. Returns bool false in case of failed read.
        /// </summary>
        /// <param name="deviceId">of requested topcon object</param>
        /// <param name="boardId">of requested topcon object</param>
        /// <param name="objectGroupIndex">of requested topcon object</param>
        /// <param name="objectIndex">of requested topcon object</param>
        /// <returns>(bool, float)</returns>
        (bool, float) ReadSingleValue(ushort deviceId, ushort boardId,
            uint objectGroupIndex, uint objectIndex);
        /// <summary>
        /// Writes single(float) value. Returns bool false in case of failed write.
        /// </summary>
        /// <param name="deviceId">of requested topcon object</param>
        /// <param name="boardId">of requested topcon object</param>
        /// <param name="objectGroupIndex">of requested topcon object</param>
        /// <param name="objectIndex">of requested topcon object</param>
        /// <param name="value">of requested topcon object</param>
        /// <returns>true if OK, false otherwise</returns>
        bool WriteSingleValue(ushort deviceId, ushort boardId,
            uint objectGroupIndex, uint objectIndex, float value);
    }
}

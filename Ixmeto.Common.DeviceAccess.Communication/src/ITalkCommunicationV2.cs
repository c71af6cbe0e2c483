namespace Ixmeto.Common.DeviceAccess.Communication
{
    /// <summary>
    /// Interface for Talk Communication V2.
    /// </summary>
    public interface ITalkCommunicationV2
    {
        /// <summary>
        /// Executes the mon login execute command.
        /// </summary>
        /// <param name="password">The PWD.</param>
        /// <param name="data">The login data.</param>
        /// <returns></returns>
        CommResultT MonActLogin(string password, out TalkLoginData data);

        /// <summary>
        /// Gets the parameter 16 bit.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="subindex">The subindex.</param>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        CommResultT MonGetParam16Bit(ushort index, byte subindex, out Value16Bit data);

        /// <summary>
        /// Sets the parameter 16 bit.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="subindex">The subindex.</param>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        CommResultT MonSetParam16Bit(ushort index, byte subindex, Value16Bit data);

        /// <summary>
        /// Gets the parameter 32 bit.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="subindex">The subindex.</param>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        CommResultT MonGetParam32Bit(ushort index, byte subindex, out Value32Bit data);

        /// <summary>
        /// Sets the parameter 32 bit.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="subindex">The subindex.</param>
        /// <param name="data">The data.</param>
        /// <param name="answerTimeout">The answer timeout.</param>
        /// <returns></returns>
        CommResultT MonSetParam32Bit(ushort index, byte subindex, Value32Bit data, int answerTimeout = 0);

        /// <summary>
        /// Gets the parameter block.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="subindex">The subindex.</param>
        /// <param name="block">The block.</param>
        /// <param name="blocksize">The blocksize.</param>
        /// <param name="answerTimeout">The answer timeout.</param>
        /// <returns></returns>
        CommResultT MonGetParamBlock(ushort index, byte subindex, out byte[] block, byte blocksize, int answerTimeout = 0);

        /// <summary>
        /// Sets the parameter block.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="subindex">The subindex.</param>
        /// <param name="block">The block.</param>
        /// <param name="blocksize">The blocksize.</param>
        /// <param name="answerTimeout">The answer timeout.</param>
        /// <returns></returns>
        CommResultT MonSetParamBlock(ushort index, byte subindex, byte[] block, byte blocksize, int answerTimeout = 0);

        /// <summary>
        /// Gets the parameter string.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="subindex">The subindex.</param>
        /// <param name="maxChar">The maximum char.</param>
        /// <param name="strValue">The string value.</param>
        /// <returns></returns>
        CommResultT MonGetParamString(ushort index, byte subindex, byte maxChar, ref string strValue);

        /// <summary>
        /// Sets the parameter string.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="subindex">The subindex.</param>
        /// <param name="strValue">The string value.</param>
        /// <returns></returns>
        CommResultT MonSetParamString(ushort index, byte subindex, string strValue);

        /// <summary>
        /// Gets the memory 16 bit.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        CommResultT MonGetMem16Bit(uint address, out Value16Bit data);

        /// <summary>
        /// Sets the memory 16 bit.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        CommResultT MonSetMem16Bit(uint address, Value16Bit data);

        /// <summary>
        /// Gets the memory 32 bit.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        CommResultT MonGetMem32Bit(uint address, out Value32Bit data);

        /// <summary>
        /// Sets the memory 32 bit.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="data">The data.</param>
        /// <param name="answerTimeout">The answer timeout.</param>
        /// <returns></returns>
        CommResultT MonSetMem32Bit(uint address, Value32Bit data, int answerTimeout = 0);
    }
}

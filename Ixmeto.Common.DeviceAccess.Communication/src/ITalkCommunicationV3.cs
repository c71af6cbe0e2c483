using Ixmeto.Common.DeviceAccess.ExtendedProtocol;

namespace Ixmeto.Common.DeviceAccess.Communication
{
    /// <summary>
    /// Interface for Talk Communication V3.
    /// </summary>
    public interface ITalkCommunicationV3
    {
        /// <summary>
        /// Executes the mon login execute command.
        /// </summary>
        /// <param name="targetId">The device of the request.</param>
        /// <param name="password">The PWD.</param>
        /// <param name="data">The login data.</param>
        /// <returns></returns>
        CommResultT MonActLogin(ITargetId targetId, string password, out TalkLoginData data);

        /// <summary>
        /// Gets the parameter 16 bit.
        /// </summary>
        /// <param name="requestData">The request data.</param>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        CommResultT MonGetParam16Bit(IRequestData requestData, out Value16Bit data);

        /// <summary>
        /// Sets the parameter 16 bit.
        /// </summary>
        /// <param name="requestData">The request data.</param>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        CommResultT MonSetParam16Bit(IRequestData requestData, Value16Bit data);

        /// <summary>
        /// Gets the parameter 32 bit.
        /// </summary>
        /// <param name="requestData">The request data.</param>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        CommResultT MonGetParam32Bit(IRequestData requestData, out Value32Bit data);

        /// <summary>
        /// Sets the parameter 32 bit.
        /// </summary>
        /// <param name="requestData">The request data.</param>
        /// <param name="data">The data.</param>
        /// <param name="answerTimeout">The answer timeout.</param>
        /// <returns></returns>
        CommResultT MonSetParam32Bit(IRequestData requestData, Value32Bit data, int answerTimeout = 0);

        /// <summary>
        /// Gets the parameter block.
        /// </summary>
        /// <param name="requestData">The request data.</param>
        /// <param name="block">The block.</param>
        /// <param name="blocksize">The blocksize.</param>
        /// <param name="answerTimeout">The answer timeout.</param>
        /// <returns></returns>
        CommResultT MonGetParamBlock(IRequestData requestData, out byte[] block, ushort blocksize, int answerTimeout = 0);

        /// <summary>
        /// Sets the parameter block.
        /// </summary>
        /// <param name="requestData">The request data.</param>
        /// <param name="block">The block.</param>
        /// <param name="blocksize">The blocksize.</param>
        /// <param name="answerTimeout">The answer timeout.</param>
        /// <returns></returns>
        CommResultT MonSetParamBlock(IRequestData requestData, byte[] block, ushort blocksize, int answerTimeout = 0);

        /// <summary>
        /// Gets the parameter string.
        /// </summary>
        /// <param name="requestData">The request data.</param>
        /// <param name="maxChar">The maximum char.</param>
        /// <param name="strValue">The string value.</param>
        /// <returns></returns>
        CommResultT MonGetParamString(IRequestData requestData, ushort maxChar, ref string strValue);

        /// <summary>
        /// Sets the parameter string.
        /// </summary>
        /// <param name="requestData">The request data.</param>
        /// <param name="strValue">The string value.</param>
        /// <returns></returns>
        CommResultT MonSetParamString(IRequestData requestData, string strValue);

        /// <summary>
        /// Gets the memory 16 bit.
        /// </summary>
        /// <param name="requestData">The request data.</param>
        /// <param name="address">The address.</param>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        CommResultT MonGetMem16Bit(IRequestData requestData, uint address, out Value16Bit data);

        /// <summary>
        /// Sets the memory 16 bit.
        /// </summary>
        /// <param name="requestData">The request data.</param>
        /// <param name="address">The address.</param>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        CommResultT MonSetMem16Bit(IRequestData requestData, uint address, Value16Bit data);

        /// <summary>
        /// Gets the memory 32 bit.
        /// </summary>
        /// <param name="requestData">The request data.</param>
        /// <param name="address">The address.</param>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        CommResultT MonGetMem32Bit(IRequestData requestData, uint address, out Value32Bit data);

        /// <summary>
        /// Sets the memory 32 bit.
        /// </summary>
        /// <param name="requestData">The request data.</param>
        /// <param name="address">The address.</param>
        /// <param name="data">The data.</param>
        /// <param name="answerTimeout">The answer timeout.</param>
        /// <returns></returns>  
        CommResultT MonSetMem32Bit(IRequestData requestData, uint address, Value32Bit data, int answerTimeout = 0);
    }
}

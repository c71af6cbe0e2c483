namespace Ixmeto.Common.DeviceAccess.Communication
{
    /// <summary>
    /// Interface for Talk Communication.
    /// </summary>
    public interface ITalkCommunication
    {
        /// <summary>
        /// Executes the mon login execute command.
        /// </summary>
        /// <param name="pwd">The PWD.</param>
        /// <returns></returns>
        CommResultT MonActLogin(string pwd);

        /// <summary>
        /// Executes the mon login execute command.
        /// </summary>
        /// <param name="talkVersion">The TalkVersion.</param>
        /// <param name="pwd">The PWD.</param>
        /// <returns></returns>
        CommResultT MonActLogin(byte talkVersion, string pwd);

        /// <summary>
        /// The TALK communication can have an user function to excecute when the device has logged in
        /// </summary>
        bool HasAfterLoginCallback { get; }

        /// <summary>
        /// <br>Data type: 8 bit unsigned</br>
        /// The protokol version used on this device
        /// </summary>
        byte TalkVersion { get; }

        /// <summary>
        /// <br>Data type: 16 bit unsigned</br>
        /// The size of the communication frame
        /// </summary>
        ushort TalkFrameSize { get; }

        /// <summary>
        /// Gets the login dat of the last succesful login.
        /// </summary>
        /// <param name="loginData">The login data.</param>
        /// <returns></returns>
        CommResultT GetLoginData(out TalkLoginData loginData);

        /// <summary>
        /// Event if a after login function is configured on the TALK communication
        /// </summary>
        event AfterLoginDelegate OnAfterLoginEvent;
    }
}

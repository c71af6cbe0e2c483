namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// Group of a control interface; Invalid is -1 so that it cannot clash with any real group,
    /// which start at 1.
    /// </summary>
    public enum ActiveInterfaceGroupId
    {
        /// <summary>
        /// Invalid value for initialization purpose.
        /// </summary>
        Invalid = -1,

        /// <summary>
        /// Analog digital interface.
        /// </summary>
        AnalogDigitalIo = 1,

        /// <summary>
        /// Application interface.
        /// </summary>
        Application = 2,

        /// <summary>
        /// Api interface.
        /// </summary>
        Api = 3,

        /// <summary>
        /// HMI / RCU interface.
        /// </summary>
        Hmi_Rcu = 4,

        /// <summary>
        /// CanMp interface.
        /// </summary>
        CanMp = 5,

        /// <summary>
        /// EtherCAT interface.
        /// </summary>
        EtherCat = 6,

        /// <summary>
        /// Scpi interface.
        /// </summary>
        Scpi = 7,

        /// <summary>
        /// HIL interface.
        /// </summary>
        Hil = 8,
    }
}

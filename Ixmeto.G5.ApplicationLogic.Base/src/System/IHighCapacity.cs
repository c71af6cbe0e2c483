namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// This interface provides methods to configure and supervise the functionality of the high capacity mode.
    /// </summary>
    /// <remarks>
    /// None of this method shall appear in the swagger file, because they are not supported yet.
    /// </remarks>
    public interface IHighCapacity
    {
        /// <summary>
        ///  This method attempts to enable the high capacity mode and returns
        ///  true if it succeeded to do so.
        ///  Mapping: Control MIO_CONTROL.CAPACITY_CONTROL.ENABLE_HIGH_CAPACITY = 1 
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns></returns>
        bool EnableHighCapacity(byte callerId = 0);

        /// <summary>
        ///  This method attempts to disable the high capacity mode and returns
        /// true if the operation succeeded. Attempts to enable the high capacity while
        /// the high capacity mode is active are handled as an error. HighCapacityMode
        ///  Mapping: Control MIO_CONTROL.CAPACITY_CONTROL.ENABLE_HIGH_CAPACITY = 0
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns></returns>
        bool DisableHighCapacity(byte callerId = 0);

        /// <summary>
        /// This method return true when the high capacity has been enabled by the user. This is independant of the activation threshold  StartupControl
        /// Mapping: Control MIO_CONTROL.CAPACITY_CONTROL.ENABLE_HIGH_CAPACITY(0,1)
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns></returns>
        bool IsHighCapacityEnabled(byte callerId = 0);

        /// <summary>
        /// This method returns the voltage level at which the high capacity
        /// mode becomes active.  
        /// Mapping: Control MIO_CONTROL.CAPACITY_CONTROL.HIGH_CAPACITY_VOLTAGE
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns>voltage level</returns>
        /// \ingroup IPxMotionSystem
        ///  \ingroup CAN
        /// \ingroup CAPACITYCONTROL
        float GetHighCapacityVoltageThreshold(byte callerId = 0);

        /// <summary>
        /// This method sets the voltage level at which the high capacity mode
        /// shall become active.   
        /// Mapping: Control MIO_CONTROL.CAPACITY_CONTROL.HIGH_CAPACITY_VOLTAGE 
        /// </summary>
        /// <param name="threshold">threshold level in V</param>
        /// <param name="callerId"></param>
        /// <returns>true if the value has been accepted</returns>
        /// \ingroup IPxMotionSystem
        /// \ingroup CAN
        /// \ingroup CAPACITYCONTROL
        bool SetHighCapacityVoltageThreshold(float threshold, byte callerId = 0);

        /// <summary>
        /// This method reads the capacity or power of the low current output
        /// matching the high capacity flange.  
        /// Mapping: Control MIO_CONTROL.CAPACITY_CONTROL.PORT_A_CAPACITY
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns>Low Capacity module power in Watt</returns>
        /// \ingroup IPxMotionSystem
        /// \ingroup CAN
        /// \ingroup CAPACITYCONTROL
        float GetLowCapacityModuleCapacity(byte callerId = 0);

        /// <summary>
        /// This method writes the capacity of the low capacity flange into the
        /// control variable.  
        /// Mapping: Control MIO_CONTROL.CAPACITY_CONTROL.PORT_A_CAPACITY
        /// </summary>
        /// <param name="capacity">capacity in Watt</param>
        /// <param name="callerId"></param>
        /// <returns>true if the value was accepted.</returns>
        /// \ingroup IPxMotionSystem
        /// \ingroup CAN
        /// \ingroup CAPACITYCONTROL
        bool SetLowCapacityModuleCapacity(float capacity, byte callerId = 0);

        /// <summary>
        /// This method reads the capacity or power of the high current output
        /// matching the high capacity flange.  
        /// Mapping: Control MIO_CONTROL.CAPACITY_CONTROL.PORT_B_CAPACITY
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns>High Capacity module power in Watt</returns>
        /// \ingroup IPxMotionSystem
        /// \ingroup CAN
        /// \ingroup CAPACITYCONTROL
        float GetHighCapacityModuleCapacity(byte callerId = 0);

        /// <summary>
        /// This method writes the capacity of the high capacity flange into the
        /// control variable.  
        /// Mapping: Control MIO_CONTROL.CAPACITY_CONTROL.PORT_B_CAPACITY
        /// </summary>
        /// <param name="capacity">High Capacity module power in Watt</param>
        /// <param name="callerId"></param>
        /// <returns>true if the value was accepted.</returns>
        /// \ingroup IPxMotionSystem
        /// \ingroup CAN
        /// \ingroup CAPACITYCONTROL
        bool SetHighCapacityModuleCapacity(float capacity, byte callerId = 0);

        /// <summary>
        /// The method returns the actual capacity (power) of the unit.  
        /// Mapping: Control MIO_CONTROL.CAPACITY_CONTROL.ACTIVE_CAPACITY 
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns>The actual capacity in Watt</returns>
        /// \ingroup IPxMotionSystem
        /// \ingroup CAN
        /// \ingroup CAPACITYCONTROL
        float GetActualCapacity(byte callerId = 0);

        /// <summary> 
        /// This method returns the actual high capacity control state if it 
        /// can be read from the device. 
        /// Mapping: Control MIO_CONTROL.CAPACITY_CONTROL.state 
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns>Capacity state</returns>
        HighCapacityState GetHighCapacityState(byte callerId = 0);

        /// <summary>
        /// This method reads the time limit for switching between capacity
        /// modes.  
        /// Mapping: Control MIO_CONTROL.CAPACITY_CONTROL.CAPACITY_MODE_SWITCH_TIMEOUT 
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns>time limit in seconds</returns>
        /// \ingroup IPxMotionSystem
        /// \ingroup CAN
        /// \ingroup CAPACITYCONTROL
        ushort GetCapacityModeSwitchTimeOutValueItem(byte callerId = 0);

        /// <summary>
        /// This method sets the time limit for switching between capacity
        /// modes.  
        /// Mapping: Control MIO_CONTROL.CAPACITY_CONTROL.CAPACITY_MODE_SWITCH_TIMEOUT 
        /// </summary>
        /// <param name="timeout">in seconds</param>
        /// <param name="callerId"></param>
        /// <returns>true on success</returns>
        /// \ingroup IPxMotionSystem
        /// \ingroup CAN
        /// \ingroup CAPACITYCONTROL
        bool SetCapacityModeSwitchTimeOutValueItem(ushort timeout, byte callerId = 0);

        /// <summary>
        /// This method returns the set of high capacity relays. 
        /// Return value in 10us
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns></returns>
        /// \ingroup IPxMotionSystem
        /// \ingroup CAN 
        /// \ingroup CAPACITYCONTROL
        ushort GetHighCapacityRelayDelay(byte callerId = 0);

        /// <summary>
        /// This method sets the time delay for the high capacity relays
        /// here only pre defined values are allowed.
        /// Default value to be used if nothign else is selected: 50us  
        /// </summary>
        /// <param name="delay">in 10us steps between 0..8</param>
        /// <param name="callerId"></param>
        /// <returns>true if delay got accepted</returns>
        bool SetHighCapacityRelayDelay(ushort delay, byte callerId = 0);

        /// <summary>
        /// This method reads the parameter that controls the time the output
        /// current must be above the high capacity current threshold before the high
        /// capacity mode is activated.   
        /// Mapping: Control MIO_CONTROL.CAPACITY_CONTROL.HIGH_CAPACITY_CURR_THRESHOLD_TIME
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns>time in 10ms?!</returns>
        /// \ingroup IPxMotionSystem
        /// \ingroup CAN
        /// \ingroup CAPACITYCONTROL
        ushort GetHighCapacityTimeThreshold(byte callerId = 0);

        /// <summary>
        /// This method sets the parameter that controls the time the output
        /// current must be above the high capacity current threshold before the high
        /// capacity mode is activated.   
        /// only increments of 0.5 s are allowed
        /// Mapping: Control MIO_CONTROL.CAPACITY_CONTROL.HIGH_CAPACITY_CURR_THRESHOLD_TIME
        /// </summary>
        /// <param name="threshold">in seconds</param>
        /// <param name="callerId"></param>
        /// <returns></returns>
        /// \ingroup IPxMotionSystem
        /// \ingroup CAN
        /// \ingroup CAPACITYCONTROL
        bool SetHighCapacityTimeThreshold(ushort threshold, byte callerId = 0);
    }
}

/*
 * Simulates battery charge and energy counters in memory: each read returns the current counter
 * and then adds a random non-negative amount, so successive reads rise like a charging device. The
 * success flag of reads and resets comes from the injected connection manager's connection state,
 * which the base class exposes as ConnectionManager. Counters start at the defaults below and drop
 * to zero only on a reset made while connected.
 */
using Ixmeto.G5.WebAPI.Core.BrokerBase;
using Ixmeto.G5.WebAPI.Core.Helper;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using System;

namespace Ixmeto.G5.WebAPI.SimServices.Brokers;

public class BatteryControlValueBrokerSim : BatteryControlValueBrokerBase
{
    public const double ChargeCounterDefaultValue = 20222222222;

    public const double EnergyCounterDefaultValue = 3333333333;

    public double ChargeCounterValueSim = ChargeCounterDefaultValue;
    public double EnergyCounterValueSim = EnergyCounterDefaultValue;

    private Random _randomValue;

    public BatteryControlValueBrokerSim(
        IBatteryControlValuePropagator valPropagator,
        ITargetConnectionManager connectionMgr, IWebApiSettings settings
    ) : base(valPropagator, connectionMgr, settings)
    {
        _randomValue = new Random();
    }

    /// <summary>
    /// The value returned is the one before the increment, and the counter advances even when
    /// disconnected; only the flag reports false then.
    /// </summary>
    public override (bool, double) GetChargeCounter()
    {
        var val = ChargeCounterValueSim;
        ChargeCounterValueSim += _randomValue.Next(); //random value to mimic the serial port readings while charge 
        var success = ConnectionManager.IsConnectedToTopConDevice();
        return (success, val);
    }


    public override (bool, double) GetEnergyCounter()
    {
        var val = EnergyCounterValueSim;
        EnergyCounterValueSim += _randomValue.Next(); //random value to mimic the serial port readings while charge 
        var success = ConnectionManager.IsConnectedToTopConDevice();
        return (success, val);
    }

    public override bool ResetEnergyAndChargeCounter()
    {
        if (ConnectionManager.IsConnectedToTopConDevice())
        {
            EnergyCounterValueSim = 0;
            ChargeCounterValueSim = 0;
            return true;
        }
        return false;
    }
}

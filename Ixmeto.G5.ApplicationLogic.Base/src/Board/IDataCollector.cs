/*
 * Controls a data collector: version and status queries, start and stop, and a float time
 * resolution that can be read and set.
 */
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    public interface IDataCollector
    {

        Version GetVersion(byte callerId = 0);


        DataCollectorStatus GetStatus(byte callerId = 0);


        bool Start(byte callerId = 0);


        bool Stop(byte callerId = 0);


        float GetTimeResolution(byte callerId = 0);


        bool SetTimeResolution(float timeResolution, byte callerId = 0);

    }
}

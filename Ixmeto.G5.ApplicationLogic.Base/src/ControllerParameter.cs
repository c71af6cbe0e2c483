using System;


// Do not add any other using statements! This way removing unused using statements should cause compiler errors.

namespace Ixmeto.G5.ApplicationLogic.Base
{
    /// <summary>
    /// Control parameter gains of a PID controller.
    /// </summary>
    [Serializable]
    public enum ControllerParameter
    {
        /// <summary>Integral time constant.</summary>
        Tn,

        /// <summary>Proportional gain.</summary>
        Kp,

        /// <summary>Integral gain.</summary>
        Ki,

        /// <summary>Damping frequency.</summary>
        DamFrq,

        /// <summary>Real part of the frequency.</summary>
        RealFreq,

        /// <summary>Imaginary part of the frequency.</summary>
        ImagFreq,
    }
}

using System.Collections.Generic;
using System.Threading;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Read access to the stored parameter sets; GetParameterSets can be cancelled because it reads
    /// every set.
    /// </summary>
    public interface IParameterSetDirectory
    {
        /*
         * Get the total number of available parameter sets
         */
        ushort GetNumberOfParameterSets(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Get the maximum number of parameter sets that the system supports
         */
        ushort GetMaximumNumberOfParameterSets(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Get all object parameters of the specified parameter set Id
         */
        IParameterSetInformation GetParameterSet(ushort setId,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Get all object parameters of all available parameter sets
         */
        IList<IParameterSetInformation> GetParameterSets(CancellationToken cancellationToken,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
    }
}

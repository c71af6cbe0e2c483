using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.Api.System.Internals;
using Ixmeto.G5.Api.System.Internals.ParameterSet;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using System;
using System.Collections.Generic;

namespace Ixmeto.G5.Api.System
{
    /// <summary>
    /// Provides access to the parameter set configuration.
    /// </summary>
    public sealed class ParameterSetConfiguration : ApiBase
    {
        /// <summary>
        /// Gets the number of available parameter sets.
        /// </summary>
        /// <returns>The number of available parameter sets.</returns>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public ushort GetNumberOfParameterSets()
        {
            // This class has no ThrowExceptionIfNotInitialized calls, so after a disconnect the
            // null worker surfaces as a wrapped null reference exception.
            try
            {
                return ParameterSetWorker.GetNumberOfParameterSets(CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Gets a list including available parameter set informations.
        /// </summary>
        /// <returns>A list including available parameter set informations.</returns>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public IList<ParameterSetInformation> GetParameterSetInformationList()
        {
            // The list is created before the call, so a missing worker or a null result yields an
            // empty list rather than null.
            var psiList = new List<ParameterSetInformation>();
            try
            {
                // The null-conditional operator makes a disconnected instance return an empty list
                // instead of throwing, unlike the other methods of this class.
                var internalPsiList = ParameterSetWorker?.GetParameterSetInformationList(CallerId);
                if (internalPsiList != null)
                {
                    foreach (var psi in internalPsiList)
                    {
                        // Each internal entry is copied into a public ParameterSetInformation so
                        // internal types do not leave the API.
                        psiList.Add(new ParameterSetInformation(psi));
                    }
                }

                return psiList;
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Gets the parameter set information for the desired set id.
        /// </summary>
        /// <param name="setId">The parameter set id for which the information shall be returned.</param>
        /// <returns>The parameter set information</returns>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public ParameterSetInformation GetParameterSetInformation(ushort setId)
        {
            try
            {
                // With no worker, or no set for the id, this returns null instead of throwing.
                var internalPsi = ParameterSetWorker?.GetParameterSetInformation(setId, CallerId);
                return internalPsi != null ? new ParameterSetInformation(internalPsi) : null;
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Returns the id of the loaded parameter set.
        /// </summary>
        /// <returns>The id of the loaded parameter set.</returns>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public ushort GetLoadedParameterSetId()
        {
            try
            {
                // No null-conditional operator is used here, so a disconnected instance throws and
                // the exception is wrapped.
                return ParameterSetWorker.GetLoadedParameterSetId(CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Returns the id of the parameter set to be loaded at device start.
        /// </summary>
        /// <returns>The auto load parameter set.</returns>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public ushort GetAutoLoadParameterSetId()
        {
            try
            {
                return ParameterSetWorker.GetAutoLoadParameterSetId(CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Defines a parameter set to be loaded at device start.
        /// </summary>
        /// <param name="setId">The parameter set id to be loaded at device start.</param>
        /// <returns>true for success; otherwise false.</returns>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public bool EnableAutoLoad(ushort setId)
        {
            try
            {
                // The set id is not range checked against GetNumberOfParameterSets; the worker
                // decides what an unknown id does.
                return ParameterSetWorker.EnableAutoLoad(setId, CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Switches off the autoload feature of the parameter set.
        /// </summary>
        /// <returns>true for success; otherwise false.</returns>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public bool DisableAutoLoad()
        {
            try
            {
                // Unlike the other worker calls, this one takes no caller id.
                return ParameterSetWorker.DisableAutoLoad();
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Loads a parameter set out of the memory of the controller.
        /// </summary>
        /// <param name="setId">The parameter set id to be loaded.</param>
        /// <returns>true for success; otherwise false.</returns>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public bool LoadParameterSet(ushort setId)
        {
            try
            {
                // A false result is returned to the caller rather than raised as an exception.
                return ParameterSetWorker.LoadParameterSet(setId, CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Stores a parameter set in the memory of the controller.
        /// </summary>
        /// <param name="setId">The parameter set id to be stored.</param>
        /// <returns>true for success; otherwise false.</returns>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public bool StoreParameterSet(ushort setId)
        {
            try
            {
                // Storing writes to the controller memory under the given id; the return value
                // reports success.
                return ParameterSetWorker.StoreParameterSet(setId, CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// This is null after a disconnect, which is why two getters above use the null-conditional
        /// operator.
        /// </summary>
        ParameterSetWorker ParameterSetWorker { get; set; }
                
        #region Construct/Destruct.

        ParameterSetConfiguration()
        {
        }
        /// <summary>
        /// Initializes an api instance for parameter set configuration of a specified controller.
        /// </summary>
        /// <param name="system">The system for which an api instance shall be created.</param>
        /// <param name="logger">The logger instance to be used for this api instance.</param>
        /// <param name="callerId">The value of the caller id to be used with this api instance.</param>
        internal ParameterSetConfiguration(ApplicationLogic.Base.System.ISystem system, Ixmeto.Common.Logging.ILogging logger, byte callerId) : base(logger)
        {
            // The worker must exist before SetConnection, since a disconnect calls its
            // SetConnection.
            ParameterSetWorker = new ParameterSetWorker(system, logger, callerId);
            SetConnection(true, callerId);
        }

        /// <summary>
        /// Sets the state of the connection.
        /// </summary>
        /// <param name="connected">true for connection established; otherwise disconnected.</param>
        /// <param name="callerId">The value of the caller id.</param>
        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            // Assignment as a condition: Initialized becomes connected, and connecting returns
            // without touching the worker.
            if (Initialized = connected)
            {
                return;
            }
            // disconnect from hardware
            ParameterSetWorker.SetConnection(false, 0);
            // Cleared after the worker is disconnected; later calls either return empty results or
            // throw wrapped null reference exceptions.
            ParameterSetWorker = null;
        }

        #endregion

    }
}

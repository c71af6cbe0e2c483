using System;
using System.Collections.Generic;
using System.Text;
using Ixmeto.Common.Logging;
using Ixmeto.G5.Api.Devices.Internals;
using Ixmeto.G5.Api.Internals;

namespace Ixmeto.G5.Api.Devices
{
    /// <summary>
    ///     Provides information for an converter board topology.
    /// </summary>
    public class ConverterBoardTopology : ApiBase
    {
        /// <summary>
        /// Get the number of matrix columns (configured parallel modules)
        /// </summary>
        /// <remarks>
        /// If the number of columns of the matrix differs from number of rows, it is assumed that they are connected in parallel.
        /// </remarks>
        /// <returns>The number of parallel modules.</returns>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="UnknownG5Exception"><inheritdoc cref="UnknownG5Exception" /></exception>
        public ushort GetNumberOfParallelBoards()
        {
            // Calls before SetConnection(true) fail here, outside the try, so this exception is
            // not wrapped.
            ThrowExceptionIfNotInitialized();
            try
            {
                // UseQuery is true for this read-only type and false for the configuration
                // subtype, choosing a live query or the stored values.
                return Worker.GetNumberOfParallelConverterBoards(UseQuery);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Get the number of matrix rows (configured serial modules)
        /// </summary>
        /// <remarks>
        /// If the number of rows of the matrix differs from number of columns, it is assumed that they are connected in series.
        /// </remarks>
        /// <returns>The number of serial modules.</returns>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="UnknownG5Exception"><inheritdoc cref="UnknownG5Exception" /></exception>
        public ushort GetNumberOfSerialBoards()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Worker.GetNumberOfSerialConverterBoards(UseQuery);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Get the setting of the midpoint connection for series DcDc Modules
        /// </summary>
        /// <returns><c>true</c> if midpoint connection is enabled, <c>false</c> otherwise.</returns>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="UnknownG5Exception"><inheritdoc cref="UnknownG5Exception" /></exception>
        public bool IsMatrixMidpointConnectionEnabled()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Worker.ConverterBoardsIsMatrixMidpointConnectionEnabled(UseQuery);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private ConverterBoardTopology()
        { }

        internal ConverterBoardTopology(DeviceWorker worker, ILogging logger)
            : base(logger)
        {
            Worker = worker;
            UseQuery = true;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the topology information should be acquired by a function call (true) or a materialized version (false).
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance use query; otherwise, <c>false</c>.
        /// </value>
        protected bool UseQuery { get; set; }

        internal DeviceWorker Worker { get; }

        /// <summary>
        ///     Sets the connection.
        /// </summary>
        /// <param name="connected">if set to <c>true</c> [connected].</param>
        /// <param name="callerId">The caller identifier.</param>
        protected internal override void SetConnection(bool connected, byte callerId)
        {
            // Unlike the other wrappers, CallerId is not updated here.
            Initialized = connected;
        }

        internal void Release()
        { Initialized = false; }
    }

    /// <summary>
    ///     Provides configuration for an converter board topology.
    /// </summary>
    /// <seealso cref="Ixmeto.G5.Api.Devices.ConverterBoardTopology" />
    public class ConverterBoardTopologyConfiguration : ConverterBoardTopology
    {
        /// <summary>
        /// Set the converter board topology (configured serial and/or parallel modules)
        /// </summary>
        /// <param name="numberOfParallelBoards">The number of parallel boards that should be configured.</param>
        /// <param name="numberOfSerialBoards">The number of serial boards that should be configured.</param>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="UnknownG5Exception">
        /// This exception appears if the request is not allowed due to the control unit's internal state.
        /// </exception>
        public void SetTopology(ushort numberOfParallelBoards, ushort numberOfSerialBoards)
        {
            // The parameters are validated against the number of detected boards before anything
            // is sent to the device.
            ThrowExceptionIfNotInitialized();
            try
            {
                ValidateTopologyParams(numberOfParallelBoards, numberOfSerialBoards);
                Worker.SetDcDcModulesTopology(numberOfParallelBoards, numberOfSerialBoards);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Set the converter board topology (configured serial and/or parallel modules) and set the midpoint connection flag.
        /// </summary>
        /// <param name="numberOfParallelBoards">The number of parallel boards that should be configured.</param>
        /// <param name="numberOfSerialBoards">The number of serial boards that should be configured.</param>
        /// <param name="enableMatrixMidpointConnection">
        /// Specify whether to use the midpoint connection.
        /// <para>If the flag is active, DcDc modules that are connected in a series are considered to be connected by the midpoints.</para>
        /// </param>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="UnknownG5Exception">
        /// This exception appears if the request is not allowed due to the control unit's internal state.
        /// </exception>
        public void SetTopology(ushort numberOfParallelBoards, ushort numberOfSerialBoards, bool enableMatrixMidpointConnection)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                ValidateTopologyParams(numberOfParallelBoards, numberOfSerialBoards);
                Worker.SetDcDcModulesTopology(numberOfParallelBoards, numberOfSerialBoards, enableMatrixMidpointConnection);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        internal ConverterBoardTopologyConfiguration(DeviceWorker worker, ILogging logger)
            : base(worker, logger)
        {
            UseQuery = false;
        }

        /// <summary>
        ///     Sets the connection.
        /// </summary>
        /// <param name="connected">if set to <c>true</c> [connected].</param>
        /// <param name="callerId">The caller identifier.</param>
        protected internal override void SetConnection(bool connected, byte callerId)
        {
            Initialized = connected;
        }

        /// <summary>
        /// Lists every factor pair of n with both sides above 1. Example for n = 12: (6,2), (4,3),
        /// (3,4), (2,6); i = 1 is skipped because its column would equal n.
        /// </summary>
        private List<(uint columns, uint rows)> GetMatrixDimensionList(int n)
        {
            var matrixDimensionList = new List<(uint, uint)>();

            // For a prime n or for n below 4 the list is empty, so only the one-row or one-column
            // layouts are valid.
            for (uint i = 1; i < n; ++i)
            {
                if (n % i == 0)
                {
                    var column = n / i;
                    if (column == n) continue;
                    matrixDimensionList.Add(((uint)column, i));
                }
            }

            return matrixDimensionList;
        }

        private void ValidateTopologyParams(ushort numberOfParallelBoards, ushort numberOfSerialBoards)
        {
            // The product of the two counts must equal the number of detected boards.
            var noDbs = Worker.GetNumberOfDetectedConverterBoards();
            var message = new StringBuilder();
            bool valid = true;

            // One parallel board means every detected board is in series; example: 4 boards allow
            // only 1 x 4.
            if (numberOfParallelBoards == 1)
            {
                if (numberOfSerialBoards != noDbs)
                {
                    message.Append($"When numberOfParallelBoards is 1 the value of numberOfSerialBoards must be {noDbs} and not {numberOfSerialBoards}");
                    valid = false;
                }
            }
            else if (numberOfSerialBoards == 1)
            {
                if (numberOfParallelBoards != noDbs)
                {
                    message.Append($"When numberOfSerialBoards is 1 the value of numberOfParallelBoards must be {noDbs} and not {numberOfParallelBoards}");
                    valid = false;
                }
            }
            else
            {
                bool matrixPossible = false;
                var dimList = GetMatrixDimensionList(noDbs);
                foreach ((uint x, uint y) in dimList)
                {
                    // A tuple is (columns, rows); parallel boards must match rows and serial
                    // boards columns. Example: with 6 boards, 2 parallel and 3 serial match the
                    // pair (3,2).
                    if(y == numberOfParallelBoards && x == numberOfSerialBoards)
                    {
                        matrixPossible = true;
                        break;
                    }
                }

                if(!matrixPossible)
                {
                    message.Append($"With numberOfParallelBoards = {numberOfParallelBoards} and numberOfSerialBoards = {numberOfSerialBoards}, a matrix cannot be formed.");
                    valid = false;
                }
            }

            // Every invalid layout raises InvalidArgument, which the callers' catch then logs and
            // wraps.
            if (!valid)
                throw new G5ApiException(message.ToString(), G5ApiResult.InvalidArgument);
        }
    }
}

using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;
using System.Runtime.CompilerServices;

namespace Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Interfaces
{
    /// <summary>
    /// Blocks, like actions, are walked with first and next calls, and the remaining members apply
    /// to the block currently selected.
    /// </summary>
    public interface IBatControlBlockConfig
    {
        short GetFirstBlock(byte callerId = 0);

        short GetNextBlock(byte callerId = 0);

		/// <summary>
		///     to create a new block
		/// </summary>
		/// <param name="callerId"></param>
		void CreateNewBlockEntry(byte callerId = 0);

		/// <summary>
		///     to enable a block
		/// </summary>
		/// <param name="callerId"></param>
		void EnableBlock(byte callerId = 0);

		/// <summary>
		///     to disable a block
		/// </summary>
		/// <param name="callerId"></param>
		void DisableBlock(byte callerId = 0);

		/// <summary>
		///     to check if the block is enabled or disabled
		/// </summary>
		/// <param name="callerId"></param>
		bool IsBlockEnabled(byte callerId = 0);

		void SetBlockFunction(BlockFunction function, byte callerId = 0);

        BlockFunction GetBlockFunction(byte callerId = 0);

        /// <summary>
        /// The walk ends when NoArgumentIDAvailable, minus one, is returned.
        /// </summary>
        BlockFunctionArgumentIDRead GetBlockFirstArgumentId(byte callerId = 0);

        BlockFunctionArgumentIDRead GetBlockNextArgumentId(byte callerId = 0);

        void SetBlockNewArgumentId(BlockFunctionArgumentID argumentId, byte callerId = 0);

        void SetBlockArgumentValue(float argumentValue, byte callerId = 0);

        float GetBlockArgumentValue(byte callerId = 0);

        /// <summary>
        /// The delay is given in milliseconds as a ushort, so at most 65535 ms.
        /// </summary>
        void SetBlockPhaseEndDelay(ushort endDelayMilliSec, byte callerId = 0);

        ushort GetBlockPhaseEndDelay(byte callerId = 0);
    }
}

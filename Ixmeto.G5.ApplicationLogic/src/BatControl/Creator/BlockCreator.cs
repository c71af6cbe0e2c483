/*
 * Builds battery sequence blocks through chained calls: each method changes one pending block kept
 * in a field and returns the creator, so settings, argument values, actions and or-stop criteria
 * can be added in one expression. Argument values go through the block's own
 * AddBlockArgumentValue, while actions and criteria are appended to the block's lists in call
 * order. CreateBlock hands out the pending block and begins a new one.
 */
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;
using Ixmeto.G5.ApplicationLogic.BatControl.Exceptions;
using Ixmeto.G5.ApplicationLogic.BatControl.Interfaces;
using System.Collections.Generic;

namespace Ixmeto.G5.ApplicationLogic.BatControl.Creator
{
    /// <summary>
    /// Creates a Battery sequenze block
    /// </summary>
    public class BlockCreator : IBlockCreator
    {
        private IBlock _block = new Block();

        public IBlockCreator SetEnableBlock(bool enable)
        {
            _block.Enabled = enable;
            return this;
        }

        public IBlockCreator SetBlockFunction(BlockFunction blockFunction)
        {
            _block.Function = blockFunction;
            return this;
        }

        public IBlockCreator AddArgumentValue(BlockFunctionArgumentID argumentID, double value)
        {
            _block.AddBlockArgumentValue(argumentID, value);
            return this;
        }

        public IBlockCreator AddArgumentValues(Dictionary<BlockFunctionArgumentID, double> argumentValueDictionary)
        {
            _block.AddBlockArgumentValue(argumentValueDictionary);
            return this;
        }

        /// <summary>
        /// Set ripple paramter to block
        /// </summary>
        /// <param name="amplitudeA">ripple amplitude in A</param>
        /// <param name="frequencyHz">ripple frequency in Hz</param>
        /// <param name="apply">if false ripple is disabled</param>
        /// <returns>IBlockCreator</returns>
        /// <exception cref="BatControlConfigException"></exception>
        public IBlockCreator AddRipple(double amplitudeA, double frequencyHz, bool apply)
        {
            // Both values must be strictly positive; zero, negative numbers and NaN fail the > 0.0
            // test and throw. The amplitude is stored before the frequency is checked, so
            // AddRipple(2.0, 0.0, true) leaves RippleAmplitudeA at 2.0 on the pending block,
            // throws, and does not change ApplyRipple.
            if (amplitudeA > 0.0)
            {
                _block.AddBlockArgumentValue(BlockFunctionArgumentID.RippleAmplitudeA, amplitudeA);
            }
            else
            {
                throw new BatControlConfigException($"Method AddRipple() Parameter value {nameof(amplitudeA)} must be greater than 0.0. Passed value: '{amplitudeA}'");
            }

            if (frequencyHz > 0.0)
            {
                _block.AddBlockArgumentValue(BlockFunctionArgumentID.RippleFrequencyHz, frequencyHz);
            }
            else
            {
                throw new BatControlConfigException($"Method AddRipple() Parameter value {nameof(frequencyHz)} must be greater than 0.0. Passed value: '{frequencyHz}'");
            }

            // ApplyRipple is set only after both values have passed, so a call that throws leaves
            // the flag as it was.
            _block.ApplyRipple = apply;
            return this;
        }

        /// <summary>
        /// Only changes the flag; amplitude and frequency added earlier stay on the block
        /// unchanged.
        /// </summary>
        public IBlockCreator SetApplyRipple(bool apply)
        {
            _block.ApplyRipple = apply;
            return this;
        }

        public IBlockCreator AddBlockAction(IAction action)
        {
            _block.BlockActions.Add(action);
            return this;
        }

        /// <summary>
        /// Adds through AddBlockAction one item at a time, so the actions keep their list order.
        /// </summary>
        public IBlockCreator AddBlockActions(List<IAction> actions)
        {
            foreach (var action in actions)
            {
                AddBlockAction(action);
            }
            return this;
        }

        public IBlockCreator AddOrStopCriterion(IOrStopCriterion orStopCriterion)
        {
            _block.OrStopCriteria.Add(orStopCriterion);
            return this;
        }

        public IBlockCreator AddOrStopCriteria(List<IOrStopCriterion> orStopCriteria)
        {
            foreach (var orStopCriterion in orStopCriteria)
            {
                AddOrStopCriterion(orStopCriterion);
            }
            return this;
        }

        /// <summary>
        /// Creates an Block instance with values of current BlockCreator
        /// </summary>
        /// <returns>Block</returns>
        public IBlock CreateBlock()
        {
            // The returned block is the instance built so far; the field gets a new Block so that
            // further calls on this creator cannot alter it.
            var returnBlock = _block;  //copy
            _block = new Block();      //reset instance
            return returnBlock;
        }
    }
}

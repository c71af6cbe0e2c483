/*
 * Holds a progress value and a flash operation state; the constructor sets both, and public
 * setters can change either one later.
 */
using System;

namespace Ixmeto.G5.ApplicationLogic
{
    public class FlashOperationProgress : IFlashOperationProgress
    {
        public FlashOperationProgress(double progress, FlashOperationState state)
        {
            Progress = progress;
            State = state;
        }

        public double Progress { get; set; }

        public FlashOperationState State { get; set; }
    }
}

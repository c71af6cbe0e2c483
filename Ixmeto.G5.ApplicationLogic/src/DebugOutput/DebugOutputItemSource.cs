/*
 * Reads up to a fixed number of debug output lines from the connected board, which must be a
 * controller board, and joins them into one StringBuilder. The system core is taken from the
 * wrapper once in the constructor, and each call queries it for the board that is connected at
 * that time.
 */
using Ixmeto.Common.DeviceControl.CommonSystem;
using Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard;
using Ixmeto.G5.ApplicationLogic.Base.System;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace Ixmeto.G5.ApplicationLogic.DebugOutput
{
    public class DebugOutputItemSource : IDebugOutputItemSource
	{
        /// <summary>
        /// Line cap passed to GetDebugOutput on each read.
        /// </summary>
        private const uint MaxLineForReadout = 2000;
        private readonly ISystem _system;

        /// <summary> Initializes a new instance of the <see cref="DebugOutputItemSource" /> class. </summary>
        /// <param name="systemWrapper">Reference to the system core</param>
        public DebugOutputItemSource(ICommonSystemWrapper systemWrapper)
		{
			if (systemWrapper == null)
			{
				throw new ArgumentNullException(nameof(systemWrapper));
			}

			// The cast binds before ??, so a null CommonSystem throws ArgumentException, while a
			// non-null value that is not an ISystem throws InvalidCastException.
			_system = (ISystem)systemWrapper.CommonSystem ?? throw new ArgumentException($"Property {nameof(systemWrapper.CommonSystem)} may not be null", nameof(systemWrapper));
		}

        /// <inheritdoc />
        public StringBuilder GetDebugOutputLogFromConnectedBoard(CancellationToken cancellationToken)
        {
            StringBuilder stringBuilder = new StringBuilder();

            IList<string> debugOutput;

            // Any other board type, or a null board, throws NotSupportedException whose message is
            // the text controllerBoard, taken from nameof on the pattern variable.
            if (_system.GetConnectedBoard() is IControllerBoard controllerBoard)
            {
                 debugOutput = controllerBoard.DebugOutput.GetDebugOutput(MaxLineForReadout, cancellationToken);
            }
            else
            {
                throw new NotSupportedException(nameof(controllerBoard));
            }

            // Append adds no separator, so line breaks in the result come only from the strings
            // GetDebugOutput returns; an empty list gives an empty builder.
            foreach (var line in debugOutput)
            {
                stringBuilder.Append(line);
            }

            return stringBuilder;
        }
    }
}

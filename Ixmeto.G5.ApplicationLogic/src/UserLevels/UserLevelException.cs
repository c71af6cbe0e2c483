/*
 * Exception type for user-level errors, with the three usual constructors: none, a message, or a
 * message plus an inner exception.
 */
using System;

namespace Ixmeto.G5.ApplicationLogic.UserLevels
{
    public class UserLevelException : Exception
    {
        public UserLevelException()
        {
        }

        public UserLevelException(string message) : base(message)
        {
        }

        public UserLevelException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}

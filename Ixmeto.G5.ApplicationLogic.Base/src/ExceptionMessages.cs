using System.Reflection;
using System.Linq;

using Ixmeto.Common.Logging;

using Ixmeto.Common.Utilities.Tools;

// Do not add any other using statements! This way removing unused using statements should cause compiler errors.

namespace Ixmeto.G5.ApplicationLogic.Base
{
    partial class ExceptionMessages
    {
        /// <summary>
        /// Shared static logger that MessageExceptionLogHierarchy reads from.
        /// </summary>
        public static Log Log = Log.Instance;

         /// <summary>Retrieves the logging address based on a hierarchical name like 'UpsApplicationLogic'.'Message'.First.Second.Third
         /// with 'Message' being the level in this ixmeto information log flow system.</summary>
         /// <remarks>
         /// This method has been implemented with reflections in order to guarantee the requested path right in the moment of the function call.
         /// No recompilation in the future should be required even if the exception class changes. This is the reason why other possible implementations
         /// which return a static object during compile time are not applicable here.
         /// </remarks>
         /// <param name="undefinedEndElement">Provide a non existing end element which will be removed by this function.</param>
         /// <returns>The logging hierarchy object pointing at 'UpsApplicationLogic'.'Message'.ExceptionClassName.</returns>
        public static LogHierarchy MessageExceptionLogHierarchy(string undefinedEndElement)
        {
            var log = Log.Instance;

            #region Extract the necessary names using reflections

            var exceptionClass = typeof(ExceptionMessages);

            // Takes the first implemented interface; its name after the first dot becomes the
            // group name.
            var exceptionInterface = exceptionClass.GetInterfaces().FirstOrDefault();

            #endregion

            // System (optional, default = UpsApplicationLogic)
            LogHierarchy hierarchy = log.RootHierarchy.Add(exceptionClass?.Namespace?.BeforeFirstInstanceOf(@".")).AddMessage().PushGroupAddition(exceptionInterface?.Name?.AfterFirstInstanceOf(@".")).Add(undefinedEndElement);
            // Drops the last node so the caller can supply its own group; for this to work the
            // hierarchy must end with the placeholder element.
            hierarchy = hierarchy.RemoveItemAt(hierarchy.GetCountLogNodes() - 1);  // Remove the common but undefined group to take the caller group instead

            return hierarchy;
        }
    }
}

using System;
using System.Diagnostics;
using System.Text;

namespace Ch.Ixmeto.Common
{
    public static class StackTraceHelper
    {
        /// <summary>
        /// Lists the frames of the stack trace whose methods belong to the Ixmeto code, one
        /// "Type.Method" per line, innermost first.
        /// </summary>
        public static string GetCallStackForIxmetoFunctions(StackTrace stackTrace)
        {
            var sb = new StringBuilder();
            foreach (StackFrame frame in stackTrace.GetFrames() ?? Array.Empty<StackFrame>())
            {
                var type = frame.GetMethod()?.DeclaringType;
                var ns = type?.Namespace ?? string.Empty;
                if (ns.StartsWith("Ixmeto", StringComparison.Ordinal) || ns.StartsWith("Ch.Ixmeto", StringComparison.Ordinal))
                {
                    sb.AppendLine($"{type.FullName}.{frame.GetMethod().Name}");
                }
            }

            return sb.ToString();
        }
    }
}

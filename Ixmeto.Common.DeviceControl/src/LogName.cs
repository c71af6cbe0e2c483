namespace Ixmeto.Common.DeviceControl
{
    /// <summary>
    /// Defines loggers for this namespace
    /// </summary>
    public class LogName
    {
        // intention is to keep this source file unique at repository. copy when required to other repositories. 
        // when required: change logger name for: a repository, a solution, a project, a namespace, a class
        public const string LoggerName = "Ixmeto.Common.DeviceControl";
    }
}

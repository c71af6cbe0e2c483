/*
 * Fans log entries out to a list of loggers and supplies line-based loggers that write to the
 * console or append to a file. LogMgr forwards every call unchanged and leaves each target to
 * filter by its own level. LineLogger does the filtering and formatting, and its subclasses only
 * decide where a finished line goes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Extensions.Logging;

namespace Ixmeto.Common.Logging.Core
{
    /// <summary>
    /// A logger that hands every entry on to the loggers added to it.
    /// </summary>
    public class LogMgr : ILogger, IEnumerable<ILogger>
    {
        private readonly List<ILogger> loggers = new List<ILogger>();

        public void Add(ILogger logger) => loggers.Add(logger);

        public IEnumerator<ILogger> GetEnumerator() => loggers.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public IDisposable BeginScope<TState>(TState state) where TState : notnull => null;

        /// <summary>
        /// True when at least one added logger would take the level; false when none has been
        /// added.
        /// </summary>
        public bool IsEnabled(LogLevel logLevel) => loggers.Any(l => l.IsEnabled(logLevel));

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
        {
            // Entries go to every logger regardless of level, and each one filters for itself.
            foreach (ILogger logger in loggers)
            {
                logger.Log(logLevel, eventId, state, exception, formatter);
            }
        }
    }

    /// <summary>
    /// A named logger that writes each entry at or above its level as one line.
    /// </summary>
    public abstract class LineLogger : ILogger
    {
        protected string Name { get; }
        public LogLevel Level { get; set; }

        protected LineLogger(string name, LogLevel level)
        {
            Name = name;
            Level = level;
        }

        public IDisposable BeginScope<TState>(TState state) where TState : notnull => null;

        /// <summary>
        /// None is never written. Otherwise a level passes when it is at or above Level: for
        /// example, Level Warning lets Error through and drops Information.
        /// </summary>
        public bool IsEnabled(LogLevel logLevel) => logLevel != LogLevel.None && logLevel >= Level;

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
        {
            if (IsEnabled(logLevel))
            {
                // Without a formatter, the state's own text is the message.
                string message = formatter != null ? formatter(state, exception) : state?.ToString();
                // The timestamp is UTC with milliseconds; an exception is appended after the
                // message in its full text form.
                WriteLine($"{DateTime.UtcNow:yyyy-MM-dd HH:mm:ss.fff} [{logLevel}] {Name}: {message}{(exception != null ? " " + exception : string.Empty)}");
            }
        }

        protected abstract void WriteLine(string line);
    }

    public class ConsoleLogger : LineLogger
    {
        public ConsoleLogger(string name, LogLevel level) : base(name, level)
        {
        }

        protected override void WriteLine(string line) => Console.WriteLine(line);
    }

    /// <summary>
    /// Appends to &lt;folder&gt;/&lt;module name&gt;.log.
    /// </summary>
    public class FileLogger : LineLogger
    {
        private readonly object fileLock = new object();
        public string FilePath { get; }

        public FileLogger(string moduleName, LogLevel level, string folder) : base(moduleName, level)
        {
            // For example, folder "logs" and module "Scope" give logs/Scope.log.
            FilePath = Path.Combine(folder, moduleName + ".log");
        }

        protected override void WriteLine(string line)
        {
            // The lock serializes writes from threads that use this instance; the folder is
            // created on each write in case it is missing.
            lock (fileLock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.AppendAllText(FilePath, line + Environment.NewLine);
            }
        }
    }
}

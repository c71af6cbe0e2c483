/*
 * Unit tests for shared helpers: enum parsing, platform detection, periodic tasks, cloning of a
 * limited linear function, double comparison, range strings, the logging configuration file and
 * observer notification. The two periodic task tests use the nested CountingTask, whose
 * thread-safe counter lets the test thread watch the work done while the task runs. The nested
 * types at the end exist only to give the tests a byte-backed enum, a concrete subject, and
 * observers that change the subject during notification.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Ch.Ixmeto.Common.DesignPatterns.Observer;
using Ixmeto.Common.DeepCloneable;
using Ixmeto.Common.Functions;
using Ixmeto.Common.Logging;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Task;
using Ixmeto.Common.Utilities;
using Ixmeto.Common.Utilities.Generics;
using Xunit;

namespace Ixmeto.G5.Tests
{
    public class CommonTests
    {
        [Fact]
        public void EnumParserGivesMemberOrFallback()
        {
            // 3 is a member value, so the fallback Const is not used and ReadWrite comes back.
            Assert.Equal(AccessType.ReadWrite, EnumParser.ParseEnum((ushort)3, AccessType.Const));
            // Read is both the fallback and the expected result, so 7 leads to Read whether or not
            // it is a member.
            Assert.Equal(AccessType.Read, EnumParser.ParseEnum(7u, AccessType.Read));
            Assert.Equal(AccessType.Const, 9.ToEnum<AccessType>());

            // TryParseEnum accepts a ushort source; 6 is the value of DayOfWeek.Saturday.
            Assert.True(EnumParser.TryParseEnum((ushort)6, out DayOfWeek day));
            Assert.Equal(DayOfWeek.Saturday, day);
            // -1 is no DayOfWeek value, so the parse fails.
            Assert.False(EnumParser.TryParseEnum(-1, out DayOfWeek _));
            // 300 is above 255, the largest byte, and TestByteEnum defines only 0 and 1, so the
            // parse must fail.
            Assert.False(EnumParser.TryParseEnum(300, out TestByteEnum _));
        }

        [Fact]
        public void EnvironmentHelperTellsThisPlatform()
        {
            // Rebuilds the expected environment from the runtime. Windows is checked first, and
            // any platform other than Windows or Linux gives Unknown. Linux counts as LinuxArm
            // only on an Arm or Arm64 process where the HmiModuleUpdateTool file exists, so an x64
            // Linux host is plain Linux.
            var expected = RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? EnvironmentHelper.RunningEnv.Windows
                : !RuntimeInformation.IsOSPlatform(OSPlatform.Linux) ? EnvironmentHelper.RunningEnv.Unknown
                : RuntimeInformation.ProcessArchitecture is Architecture.Arm or Architecture.Arm64 && File.Exists(EnvironmentHelper.HmiModuleUpdateTool) ? EnvironmentHelper.RunningEnv.LinuxArm
                : EnvironmentHelper.RunningEnv.Linux;
            // WEBSITE_SITE_NAME is set by Azure App Service; when present it overrides the
            // platform result, so it is checked after the platform choice.
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("WEBSITE_SITE_NAME")))
            {
                expected = EnvironmentHelper.RunningEnv.azure;
            }

            Assert.Equal(expected, EnvironmentHelper.GetRunningEnvironment());
        }

        [Fact]
        public void PeriodicTaskRunsUntilStopped()
        {
            // A 5 ms interval lets three DoWork calls arrive quickly; the 5000 ms limits below
            // only bound a slow test host.
            var counter = new CountingTask { UpdateIntervallMs = 5 };
            IPeriodicTask task = counter;

            Assert.True(task.Start());
            // SpinUntil returns false if three calls have not been counted within 5000 ms.
            Assert.True(SpinWait.SpinUntil(() => counter.Calls >= 3, 5000));
            Assert.True(task.IsTaskActive());

            Assert.True(task.Stop());
            Assert.False(task.IsTaskActive());
            // The count taken right after Stop must not move during the 50 ms pause, about ten
            // intervals, so no DoWork call may run once Stop has returned true.
            int calls = counter.Calls;
            Thread.Sleep(50);
            Assert.Equal(calls, counter.Calls);

            // A stopped task can be started again.
            Assert.True(task.Start());
            // Waiting for a count above the one frozen at stop shows the restarted task calls
            // DoWork again.
            Assert.True(SpinWait.SpinUntil(() => counter.Calls > calls, 5000));
            task.Stop();
        }

        [Fact]
        public void PeriodicTaskIsActiveRightAfterStartAndStopsThen()
        {
            var counter = new CountingTask { UpdateIntervallMs = 5 };

            // Twenty quick rounds check that IsTaskActive is true as soon as Start returns,
            // without waiting for a first DoWork call, and false as soon as Stop returns.
            for (var i = 0; i < 20; i++)
            {
                counter.Start();
                Assert.True(counter.IsTaskActive());
                counter.Stop();
                Assert.False(counter.IsTaskActive());
            }
        }

        [Fact]
        public void LimitedLinearCloneKeepsItsBounds()
        {
            // Bounds are set after construction, so the clone must copy them as well as the
            // constructor values.
            var limited = new LinearLimited(2, 0);
            limited.SetMinMax(-1, 1);

            var clone = (IFunction)new ObjectPool().GetClone(limited);

            // Expecting 1 for an input of 5 means the clone keeps the upper bound of 1 set on the
            // original.
            Assert.Equal(1, clone.CalculateY(5));
        }

        [Fact]
        public void DoubleEqualIgnoresRoundingDifferences()
        {
            // In binary doubles, 0.1 + 0.2 is 0.30000000000000004, so plain == would fail while
            // DoubleEqual accepts it.
            Assert.True(Ch.Ixmeto.Common.Utilities.StringHelper.DoubleEqual(0.1 + 0.2, 0.3));
            // A difference of 0.0001 is far larger than rounding error and must count as unequal.
            Assert.False(Ch.Ixmeto.Common.Utilities.StringHelper.DoubleEqual(0.3001, 0.3));
        }

        [Fact]
        public void RangeStringChecksValuesAndBounds()
        {
            // A range string lists ranges and single values separated by semicolons: 3 lies in
            // 1..5, 10 matches the single value, and 7 matches neither.
            Assert.True(RangeString.ValidateValue("3", "1..5;10", DataType.Int32));
            Assert.True(RangeString.ValidateValue("10", "1..5;10", DataType.Int32));
            Assert.False(RangeString.ValidateValue("7", "1..5;10", DataType.Int32));
            // A bound that does not parse as an Int32 makes the whole range invalid.
            Assert.False(RangeString.ValidateRange("1..x", DataType.Int32));
            // The minimum lower bound is found across all ranges whatever their order: 0 comes
            // from 0..1, not 2 from the first range. The maximum upper bound is likewise 5.
            Assert.Equal("0", RangeString.GetLowerBoundMinimum("2..5;0..1", DataType.UInt8));
            Assert.Equal("5", RangeString.GetUpperBoundMaximum("2..5;0..1", DataType.UInt8));
        }

        [Fact]
        public void LogConfigSetsUpConsoleAndRollingFile()
        {
            string configFile = LoggingSettings.LoggingConfigurationFile;
            Assert.True(File.Exists(configFile));

            // A fresh repository named by a new GUID keeps this configuration out of the default
            // log4net repository and apart from other runs.
            var repository = log4net.LogManager.CreateRepository(Guid.NewGuid().ToString());
            log4net.Config.XmlConfigurator.Configure(repository, new FileInfo(configFile));

            Assert.True(repository.Configured);
            var appenders = repository.GetAppenders();
            Assert.Contains(appenders, a => a is log4net.Appender.ConsoleAppender);
            // Exactly one rolling file appender is expected, and its path must end with
            // logs/tc5webapi.log joined with this platform's separator.
            var file = Assert.Single(appenders.OfType<log4net.Appender.RollingFileAppender>());
            Assert.EndsWith(Path.Combine("logs", "tc5webapi.log"), file.File);
            // Exists returns null when the file defines no logger of that name.
            Assert.NotNull(repository.Exists("GeneralInformation"));
            // Shutdown closes the appenders, releasing the rolling log file.
            repository.Shutdown();
        }

        [Fact]
        public void ObserverDetachingItselfLeavesTheOthersNotified()
        {
            var subject = new TestSubject();
            var first = new DetachingObserver(subject);
            var second = new DetachingObserver(subject);
            // Both observers detach themselves during the single notification below.
            subject.AttachObserver(first);
            subject.AttachObserver(second);

            subject.NotifyObservers(new NotificationEvent(subject, null, null));

            // Each observer is called exactly once: removing the first from the list while
            // notifying must neither skip the second nor call anyone twice.
            Assert.Equal(1, first.Calls);
            Assert.Equal(1, second.Calls);
        }

        /// <summary>
        /// Defines only 0 and 1 on a byte, so a parse test has a value that is out of the
        /// underlying range.
        /// </summary>
        private enum TestByteEnum : byte
        {
            Zero,
            One
        }

        /// <summary>
        /// An empty subclass; all subject behaviour comes from ModelSubject.
        /// </summary>
        private sealed class TestSubject : ModelSubject
        {
        }

        /// <summary>Detaches itself on its first notification.</summary>
        private sealed class DetachingObserver : IObserver
        {
            private readonly ISubject _subject;

            public DetachingObserver(ISubject subject)
            {
                _subject = subject;
            }

            public int Calls { get; private set; }

            public void UpdateData(NotificationEvent notificationEvent)
            {
                Calls++;
                // Detaching inside UpdateData changes the subject's observer list while that list
                // is being notified.
                _subject.DetachObserver(this);
            }
        }

        /// <summary>
        /// Counts DoWork calls so tests can tell whether the periodic task is running.
        /// </summary>
        private sealed class CountingTask : PeriodicTaskBase
        {
            private int _calls;

            /// <summary>
            /// Volatile.Read gives the test thread the latest count written by the task's
            /// Interlocked increments.
            /// </summary>
            public int Calls => Volatile.Read(ref _calls);

            public override void DoWork(CancellationToken cancelToken)
            {
                // Interlocked makes the increment atomic, since it happens on the task's side
                // while the test thread reads Calls.
                Interlocked.Increment(ref _calls);
            }
        }
    }
}

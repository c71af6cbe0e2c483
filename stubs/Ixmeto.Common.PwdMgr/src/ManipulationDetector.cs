// Stand-in for the clock-manipulation detector of the maker's library Ixmeto.Common.PwdMgr (not part of this
// project). Only the members that Ixmeto.G5.Api and Ixmeto.G5.ApplicationLogic call. It keeps the latest time it
// has seen in its file and reports a manipulation when the clock is found set back before that time.
using System.Globalization;

namespace Ixmeto.Common.PwdMgr
{
    public class ManipulationDetector
    {
        /// <summary>A clock found this far behind the last seen time counts as set back.</summary>
        private static readonly TimeSpan Tolerance = TimeSpan.FromMinutes(1);
        private const string DefaultFileName = "ManipulationDetector.dat";
        private readonly string _filePath;
        private readonly object _lock = new();
        private DateTime _lastSeenUtc = DateTime.MinValue;
        private bool _manipulated;

        public ManipulationDetector(string folder, IPasswordManager passwordManager, string fileName = DefaultFileName)
        {
            if (string.IsNullOrEmpty(folder)) throw new ArgumentException(nameof(folder));
            PasswordManager = passwordManager ?? throw new ArgumentNullException(nameof(passwordManager));
            _filePath = Path.Combine(folder, string.IsNullOrEmpty(fileName) ? DefaultFileName : fileName);
        }

        public IPasswordManager PasswordManager { get; }

        /// <summary>Reads the last seen time from the file, checks the clock against it and stores the present time.</summary>
        public void Init()
        {
            lock (_lock)
            {
                if (File.Exists(_filePath) && DateTime.TryParse(File.ReadAllText(_filePath).Trim(), CultureInfo.InvariantCulture,
                        DateTimeStyles.RoundtripKind, out var stored))
                {
                    _lastSeenUtc = stored.ToUniversalTime();
                }
                Check();
            }
        }

        /// <summary>True once the clock has been found set back before the last seen time.</summary>
        public bool ClockManipulated()
        {
            lock (_lock)
            {
                return Check();
            }
        }

        /// <summary>Stores the present time as the last seen time, unless the clock is behind it.</summary>
        public void UpdateTime()
        {
            lock (_lock)
            {
                Check();
            }
        }

        private bool Check()
        {
            var now = DateTime.UtcNow;
            if (now + Tolerance < _lastSeenUtc)
            {
                _manipulated = true;
            }
            else if (!_manipulated && now > _lastSeenUtc)
            {
                _lastSeenUtc = now;
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_filePath))!);
                File.WriteAllText(_filePath, now.ToString("O", CultureInfo.InvariantCulture));
            }
            return _manipulated;
        }
    }
}

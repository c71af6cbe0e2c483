// Stand-in for the maker's password manager of Ixmeto.Common.PwdMgr (the library is not part of this project).
// Only the members that Ixmeto.G5.Api and Ixmeto.G5.ApplicationLogic call. The real library decrypts user-level
// keys; this stand-in decodes none and accepts no key: every key is refused.
namespace Ixmeto.Common.PwdMgr
{
    /// <summary>Flags a decoded key can carry.</summary>
    [Flags]
    public enum PwdFlags
    {
        None = 0,
        /// <summary>The key is temporary: the level selection is deleted when the program closes.</summary>
        Temp = 1,
    }

    /// <summary>Decodes user-level keys.</summary>
    public interface IPasswordManager
    {
        PwdItem Decrypt(string key);
    }

    /// <summary>A decoded key: its flags, its limit and its validity.</summary>
    public sealed class PwdItem
    {
        private readonly PwdFlags _flags;
        private readonly string _refusal;

        internal PwdItem(PwdFlags flags, long limit, string refusal)
        {
            _flags = flags;
            Limit = limit;
            _refusal = refusal;
        }

        public long Limit { get; }

        public bool ContainFlag(PwdFlags flag) => flag != PwdFlags.None && (_flags & flag) == flag;

        public bool Validate(out string errorMessage)
        {
            errorMessage = _refusal ?? string.Empty;
            return _refusal == null;
        }
    }

    /// <summary>The password manager of the G5 products. The stand-in refuses every key.</summary>
    public class G5PasswordManager : IPasswordManager
    {
        public PwdItem Decrypt(string key)
        {
            return new PwdItem(PwdFlags.None, 0, string.IsNullOrEmpty(key) ? "No key given." : "The key is not valid.");
        }
    }
}

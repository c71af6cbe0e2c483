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

    /// <summary>
    /// A decoded key: its flags, its limit and its validity. The stand-in decodes no key, so no item is ever made.
    /// </summary>
    public sealed class PwdItem
    {
        private PwdItem()
        {
        }

        public PwdFlags Flags { get; }

        public long Limit { get; }

        public bool ContainFlag(PwdFlags flag) => flag != PwdFlags.None && (Flags & flag) == flag;

        public bool Validate(out string errorMessage)
        {
            errorMessage = "The key is not valid.";
            return false;
        }
    }

    /// <summary>The password manager of the G5 products. The stand-in decodes no key: every key is refused.</summary>
    public class G5PasswordManager : IPasswordManager
    {
        /// <returns>The decoded key, or null when the key cannot be decoded (with this stand-in: always).</returns>
        public PwdItem Decrypt(string key)
        {
            return null;
        }
    }
}

/*
 * Serializable selection of one user level with its key, a flag that drops the password on close,
 * and a numeric limit; new instances start as Standard with an empty key and zero limit.
 */
using Ixmeto.G5.Common;
using System;

namespace Ixmeto.G5.ApplicationLogic.UserLevels
{
    [Serializable]
    public class UserLevelSelectionDto
    {
        public UserLevelType UserLevelType { get; set; }
        public string Key { get; set; }
        public bool DeletePwdOnClose { get; set; }
        public long Limit { get; set; }

        public UserLevelSelectionDto()
        {
            Init();
        }

        private void Init()
        {
            Key = string.Empty;
            DeletePwdOnClose = false;
            Limit = 0;
            UserLevelType = UserLevelType.Standard;
        }

        /// <summary>
        /// Shows only the level, so the key never appears in text output.
        /// </summary>
        public override string ToString()
        {
            return UserLevelType.ToString();
        }
    }
}

using System;

using Ixmeto.G5.Resources.Resources;

namespace Ixmeto.G5.ApplicationLogic.UserLevels
{
    /// <summary>
    /// The <see cref="ViewAccessItem"/> contains the information about a view access setting.
    /// </summary>
    [Serializable]
    public class ViewAccessItem : IViewAccessItem
    {
        /// <summary>
        /// Gets the <see cref="ViewAccessType"/> of the item.
        /// </summary>
        public ViewAccessType ViewAccess { get; }

        /// <summary>
        /// Gets the <see cref="ViewAccessType"/> caption of the item.
        /// </summary>
        public string CaptionViewAccess => ViewAccess.ToResourceString();

        /// <summary>
        /// Gets the <see cref="ViewAccessFirstLevelType"/> of the item.
        /// </summary>
        public ViewAccessFirstLevelType ViewAccessFirstLevel { get; }

        /// <summary>
        /// Gets the <see cref="ViewAccessFirstLevelType"/> caption of the item.
        /// </summary>
        public string CaptionViewAccessFirstLevel => ViewAccessFirstLevel.ToResourceString();

        /// <summary>
        /// Gets or sets a value indicating whether a license is required to use this <see cref="ViewAccessFirstLevelType" />.
        /// </summary>
        public bool NeedLicense { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ViewAccessItem"/> is selected.
        /// </summary>
        public bool Selected { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ViewAccessItem"/> is enabled.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewAccessItem"/> class
        /// </summary>
        /// <param name="viewAccess">The <see cref="ViewAccessType"/> of the item.</param>
        /// <param name="viewAccessFirstLevel">The <see cref="ViewAccessFirstLevelType"/> of the item.</param>
        public ViewAccessItem(ViewAccessType viewAccess, ViewAccessFirstLevelType viewAccessFirstLevel)
        {
            // Both view types are fixed at construction and only exposed through getters, so the
            // captions derived from them never change for an instance.
            ViewAccess = viewAccess;
            ViewAccessFirstLevel = viewAccessFirstLevel;
        }
    }
}

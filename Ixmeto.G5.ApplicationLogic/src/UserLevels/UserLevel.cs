/*
 * Builds, for one user level, the views that level may open, kept in two lists: a detailed list
 * with one item per view and a first-level list with one item per first-level group. The
 * constructor picks an init method by level, and each higher level first runs the init of the
 * level below, so Power includes Advanced, which includes Standard. Every item goes into both
 * lists, but AddToFirstLevelList keeps only the first item seen for each group. After the init
 * methods run, the first-level list is replaced by a copy sorted by group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.UserLevels
{
	[Serializable]
	public class UserLevel  : IUserLevel

	{
		/// <summary>
		/// Holds every item added, in the order added, including several items that share one
		/// first-level group.
		/// </summary>
		public IList<IViewAccessItem> DetailedAccessGuiLevelList { get; }
		/// <summary>
		/// Holds one representative item per first-level group; although get-only, it is reassigned
		/// at the end of the constructor, which C# allows there.
		/// </summary>
		public IList<IViewAccessItem> FirstLevelAccessGuiLevelList { get; }
		public UserLevelType Level { get; private set; }
		public string Caption { get; set; }


		public UserLevel(UserLevelType level)
		{
			Level = level;
			// Defaults to the enum name; it can be overwritten later, and ToString returns it
			// rather than Level.
			Caption = level.ToString();

			DetailedAccessGuiLevelList = new List<IViewAccessItem>();
		    FirstLevelAccessGuiLevelList = new List<IViewAccessItem>();

		    // These are separate ifs, not else-ifs, but only one can match a given level; any
		    // other level leaves both lists empty.
		    if (level == UserLevelType.Standard)
			{
				InitForStandard();
			    
			}

		    if (level == UserLevelType.Advanced)
		    {
		        InitForAdvanced();
		    }
            
			if (level == UserLevelType.Power)
			{
				InitForPowerUser();
			}

		    // Runs after all adds because the duplicate check relies on insertion order. It sorts
		    // by the group enum's value, not by insertion order, and ToList makes a new list
		    // object. For Standard, assuming the named groups are distinct values, the first-level
		    // list ends with 16 of the 21 detailed items.
		    FirstLevelAccessGuiLevelList = FirstLevelAccessGuiLevelList.OrderBy(x => x.ViewAccessFirstLevel).ToList();

		}


		private void InitForStandard()
		{
				// Each item gets NeedLicense false and Selected true. The variable vai is reused,
				// but each Add stores a new object.
				IViewAccessItem vai = new ViewAccessItem(ViewAccessType.ConnectionManager, ViewAccessFirstLevelType.ConnectionManager){NeedLicense = false, Selected = true};
				DetailedAccessGuiLevelList.Add(vai);
		        AddToFirstLevelList(vai);

				vai = new ViewAccessItem(ViewAccessType.CrashRecorder, ViewAccessFirstLevelType.CrashRecorder){NeedLicense = false, Selected = true};
				DetailedAccessGuiLevelList.Add(vai);
                AddToFirstLevelList(vai);

				vai = new ViewAccessItem(ViewAccessType.IncidentHistory, ViewAccessFirstLevelType.IncidentHistory){NeedLicense = false, Selected = true};
				DetailedAccessGuiLevelList.Add(vai);
                AddToFirstLevelList(vai);

				vai = new ViewAccessItem(ViewAccessType.Licensing, ViewAccessFirstLevelType.Licensing){NeedLicense = false, Selected = true};
				DetailedAccessGuiLevelList.Add(vai);
                AddToFirstLevelList(vai);

                vai = new ViewAccessItem(ViewAccessType.MultiDeviceConfig, ViewAccessFirstLevelType.MultiDevice){NeedLicense = false, Selected = true};
				DetailedAccessGuiLevelList.Add(vai);
                AddToFirstLevelList(vai);

                // MultiDeviceNetwork shares the MultiDevice group with the item just added, so it
                // appears only in the detailed list.
                vai = new ViewAccessItem(ViewAccessType.MultiDeviceNetwork, ViewAccessFirstLevelType.MultiDevice){NeedLicense = false, Selected = true};
				DetailedAccessGuiLevelList.Add(vai);
                AddToFirstLevelList(vai);

				vai = new ViewAccessItem(ViewAccessType.ParameterSetConfig, ViewAccessFirstLevelType.ParameterSetConfig){NeedLicense = false, Selected = true};
				DetailedAccessGuiLevelList.Add(vai);
                AddToFirstLevelList(vai);

				vai = new ViewAccessItem(ViewAccessType.ShowSettings, ViewAccessFirstLevelType.ShowSettings){NeedLicense = false, Selected = true};
				DetailedAccessGuiLevelList.Add(vai);
                AddToFirstLevelList(vai);

				vai = new ViewAccessItem(ViewAccessType.UserLevel, ViewAccessFirstLevelType.UserLevel){NeedLicense = false, Selected = true};
				DetailedAccessGuiLevelList.Add(vai);
                AddToFirstLevelList(vai);

				vai = new ViewAccessItem(ViewAccessType.G5Control, ViewAccessFirstLevelType.G5Control){NeedLicense = false, Selected = true};
				DetailedAccessGuiLevelList.Add(vai);
                AddToFirstLevelList(vai);

				vai = new ViewAccessItem(ViewAccessType.FunctionGenerator, ViewAccessFirstLevelType.FunctionGenerator){NeedLicense = false, Selected = true};
				DetailedAccessGuiLevelList.Add(vai);
                AddToFirstLevelList(vai);

				vai = new ViewAccessItem(ViewAccessType.IOConfig, ViewAccessFirstLevelType.IOConfig){NeedLicense = false, Selected = true};
				DetailedAccessGuiLevelList.Add(vai);
                AddToFirstLevelList(vai);

				vai = new ViewAccessItem(ViewAccessType.Config, ViewAccessFirstLevelType.Config){NeedLicense = false, Selected = true};
				DetailedAccessGuiLevelList.Add(vai);
                AddToFirstLevelList(vai);

				vai = new ViewAccessItem(ViewAccessType.LoadProtect, ViewAccessFirstLevelType.LoadProtect){NeedLicense = false, Selected = true};
				DetailedAccessGuiLevelList.Add(vai);
                AddToFirstLevelList(vai);

				vai = new ViewAccessItem(ViewAccessType.Status, ViewAccessFirstLevelType.Status){NeedLicense = false, Selected = true};
				DetailedAccessGuiLevelList.Add(vai);
                AddToFirstLevelList(vai);

				vai = new ViewAccessItem(ViewAccessType.ScopeMain, ViewAccessFirstLevelType.Scope){NeedLicense = false, Selected = true};
				DetailedAccessGuiLevelList.Add(vai);
                AddToFirstLevelList(vai);

				// About is the first Info item, so it stands for the Info group. DeviceInfo,
				// IncidentList, Manual and SupportFileExport below reach only the detailed list.
				vai = new ViewAccessItem(ViewAccessType.About, ViewAccessFirstLevelType.Info){NeedLicense = false, Selected = true};
				DetailedAccessGuiLevelList.Add(vai);
                AddToFirstLevelList(vai);

                vai = new ViewAccessItem(ViewAccessType.DeviceInfo, ViewAccessFirstLevelType.Info){NeedLicense = false, Selected = true};
				DetailedAccessGuiLevelList.Add(vai);
                AddToFirstLevelList(vai);

				vai = new ViewAccessItem(ViewAccessType.IncidentList, ViewAccessFirstLevelType.Info){NeedLicense = false, Selected = true};
				DetailedAccessGuiLevelList.Add(vai);
                AddToFirstLevelList(vai);

				vai = new ViewAccessItem(ViewAccessType.Manual, ViewAccessFirstLevelType.Info){NeedLicense = false, Selected = true};
				DetailedAccessGuiLevelList.Add(vai);
                AddToFirstLevelList(vai);

				vai = new ViewAccessItem(ViewAccessType.SupportFileExport, ViewAccessFirstLevelType.Info){NeedLicense = false, Selected = true};
				DetailedAccessGuiLevelList.Add(vai);
                AddToFirstLevelList(vai);
		    
		}

		private void InitForAdvanced()
		{
			// Standard items must be added first: the first item in a group becomes its
			// representative, so this order decides which view each first-level entry points to.
			InitForStandard();

			IViewAccessItem vai = new ViewAccessItem(ViewAccessType.DeviceIdentification, ViewAccessFirstLevelType.DeviceIdentification){NeedLicense = false, Selected = true};
			DetailedAccessGuiLevelList.Add(vai);
		    AddToFirstLevelList(vai);

			vai = new ViewAccessItem(ViewAccessType.FirmwareUpdate, ViewAccessFirstLevelType.FirmwareUpdate){NeedLicense = false, Selected = true};
			DetailedAccessGuiLevelList.Add(vai);
		    AddToFirstLevelList(vai);

			vai = new ViewAccessItem(ViewAccessType.RestoreFactorySettings, ViewAccessFirstLevelType.RestoreFactorySettings){NeedLicense = false, Selected = true};
			DetailedAccessGuiLevelList.Add(vai);
		    AddToFirstLevelList(vai);

            vai = new ViewAccessItem(ViewAccessType.BoardStatus, ViewAccessFirstLevelType.BoardStatus){NeedLicense = false, Selected = true};
            DetailedAccessGuiLevelList.Add(vai);
            AddToFirstLevelList(vai);
		    
            // ScopeMain from Standard already holds the Scope group, so ScopeDCDC is added only to
            // the detailed list. Advanced thus ends with 26 detailed items and 20 first-level
            // items.
            vai = new ViewAccessItem(ViewAccessType.ScopeDCDC, ViewAccessFirstLevelType.Scope){NeedLicense = false, Selected = true};
            DetailedAccessGuiLevelList.Add(vai);
            AddToFirstLevelList(vai);

        }

		private void InitForPowerUser()
		{
			// Calling Advanced, which calls Standard, makes Power a superset of both lower levels.
			InitForAdvanced();

			// FirmwareUpdate from Advanced already holds this group, so FirmwareUpdateSingleBoard
			// is added only to the detailed list.
			IViewAccessItem vai = new ViewAccessItem(ViewAccessType.FirmwareUpdateSingleBoard, ViewAccessFirstLevelType.FirmwareUpdate){NeedLicense = false, Selected = true};
			DetailedAccessGuiLevelList.Add(vai);
		    AddToFirstLevelList(vai);

		    // FlashAccess is the first Expert item, so it represents Expert. The seven Expert
		    // items after it appear only in the detailed list, giving Power 35 detailed items and
		    // 21 first-level items.
		    vai = new ViewAccessItem(ViewAccessType.FlashAccess, ViewAccessFirstLevelType.Expert){NeedLicense = false, Selected = true};
		    DetailedAccessGuiLevelList.Add(vai);
		    AddToFirstLevelList(vai);

		    vai = new ViewAccessItem(ViewAccessType.AdjustCTR5_TC5, ViewAccessFirstLevelType.Expert){NeedLicense = false, Selected = true};
		    DetailedAccessGuiLevelList.Add(vai);
		    AddToFirstLevelList(vai);

		    vai = new ViewAccessItem(ViewAccessType.AdjustCTR5_TC5_DCDC, ViewAccessFirstLevelType.Expert){NeedLicense = false, Selected = true};
		    DetailedAccessGuiLevelList.Add(vai);
		    AddToFirstLevelList(vai);

		    vai = new ViewAccessItem(ViewAccessType.TestCTR_TC5_DCDC, ViewAccessFirstLevelType.Expert){NeedLicense = false, Selected = true};
		    DetailedAccessGuiLevelList.Add(vai);
		    AddToFirstLevelList(vai);

		    vai = new ViewAccessItem(ViewAccessType.Parameter, ViewAccessFirstLevelType.Expert){NeedLicense = false, Selected = true};
		    DetailedAccessGuiLevelList.Add(vai);
		    AddToFirstLevelList(vai);

            vai = new ViewAccessItem(ViewAccessType.ManualControlAnalog, ViewAccessFirstLevelType.Expert){NeedLicense = false, Selected = true};
            DetailedAccessGuiLevelList.Add(vai);
            AddToFirstLevelList(vai);

            vai = new ViewAccessItem(ViewAccessType.ManualControlDigitalIO1, ViewAccessFirstLevelType.Expert){NeedLicense = false, Selected = true};
            DetailedAccessGuiLevelList.Add(vai);
            AddToFirstLevelList(vai);

            vai = new ViewAccessItem(ViewAccessType.ManualControlDigitalIO2, ViewAccessFirstLevelType.Expert){NeedLicense = false, Selected = true};
            DetailedAccessGuiLevelList.Add(vai);
            AddToFirstLevelList(vai);

        }

        /// <summary>
        /// Scans the list linearly and compares only ViewAccessFirstLevel. When a group is already
        /// present, the new item is dropped from this list, while the caller has already added it
        /// to the detailed list.
        /// </summary>
        private void AddToFirstLevelList(IViewAccessItem viewAccessItem)
        {
            if (!FirstLevelAccessGuiLevelList.Any(x => x.ViewAccessFirstLevel == viewAccessItem.ViewAccessFirstLevel))
            {
                FirstLevelAccessGuiLevelList.Add(viewAccessItem);    
            }
            
        }

		/// <summary>
		/// Returns Caption, so display text can differ from Level if Caption was changed after
		/// construction.
		/// </summary>
		public override string ToString()
		{
			return Caption;
		}
	}
}

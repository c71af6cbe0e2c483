/******************************************************************************
   File        : AcGridFrequencyPresets.cs
   Summary     : Application Base Logic for AC grid Frequency presets.
 ******************************************************************************/

using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings
{
    /// <summary>
    /// Derives the frequency presets from the generic AC grid presets base. The only member it adds
    /// is the override that picks the function group, so the lookup and preset handling come from
    /// the base class.
    /// </summary>
    public class AcGridFrequencyPresets : AcGridPresets<AcGridFrequencyStandard>, IAcGridFrequencyPresets, IAcGridPresets<AcGridFrequencyStandard>
    {
        #region Constructor/Destructor

        public AcGridFrequencyPresets(IValueItemHelper valueItemHelper, G5.DeviceControl.ITopConIo topConIo)
                                      : base(valueItemHelper, topConIo)
        {
            // Binds the device object items as soon as the instance exists; the returned success
            // flag is not checked here.
            InitObjectItems();
        }
        
        #endregion Constructor/Destructor

        #region Methods

        public override bool InitObjectItems()
        {
            // Hands the presets function group to the base overload, which does the lookup and
            // returns its success flag unchanged.
            return base.InitObjectItems(G5.DeviceControl.DeviceObjectItemMapping.EFunctionsGroups.AcGridFrequencyPresents);
        }

        #endregion Methods
    }

}

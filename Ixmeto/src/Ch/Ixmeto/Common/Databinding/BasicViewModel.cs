/*
 * Base for view models: RefreshAllBindings passes an empty property name to OnPropertyChanged,
 * which binding clients treat as every property having changed.
 */
using System.ComponentModel;

namespace Ch.Ixmeto.Common.Databinding
{
    /// <summary>
    /// Base class for UserControl viewmodels.
    /// </summary>
    public class BasicViewModel : global::Ixmeto.Common.Databinding.BaseNotifyPropertyChanged
    {
        [Browsable(false)]
        public byte CallerId { get; set; }

        protected void RefreshAllBindings()
        {
            OnPropertyChanged("");
        }
    }
}

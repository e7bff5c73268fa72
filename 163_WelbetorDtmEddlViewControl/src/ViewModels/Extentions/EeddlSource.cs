/*
 * Base view model for a source's label, help text, value range, auto-range flag and unit. Refresh
 * raises change notifications so that bindings read these values again.
 */
using Welbetor.Dtm.EddlViewControl.Common;
namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
    public abstract class EeddlSource : ObservableObject
    {
        public string Label { set; get; }
        public string Help { set; get; }
        public double MinValue { set; get; }
        public double MaxValue { set; get; }
        public bool IsAutoRange { set; get; }
        public string Unit { set; get; }
        
        /// <summary>
        /// Help is not among the properties notified here, so a refresh does not update bindings to
        /// it.
        /// </summary>
        public virtual void Refresh()
        {
            RaisePropertyChanged("Label");
            RaisePropertyChanged("IsAutoRange");
            RaisePropertyChanged("MinValue");
            RaisePropertyChanged("MaxValue");
            RaisePropertyChanged("Unit");
        }
    }
}

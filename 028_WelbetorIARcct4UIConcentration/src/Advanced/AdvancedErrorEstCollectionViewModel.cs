using System.Collections.ObjectModel;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct4.UI.Concentration.Advanced.ViewModel;

namespace Welbetor.IA.Rcct4.UI.Concentration.Advanced
{
    /// <summary>
    /// The error estimation of one temperature (ID) of the advanced calculation: the estimate of
    /// every measured pair and the points of the fitted curve, shown in the output chart and report.
    /// </summary>
    public class AdvancedErrorEstCollectionViewModel : ViewModelBase
    {
        private int mID;
        private string mLabel;
        private ObservableCollection<AdvancedErrorEstViewModel> mAdvancedErrorEstViewModel = new ObservableCollection<AdvancedErrorEstViewModel>();
        private ObservableCollection<DataPointViewModel> mInputDataPointViewModel = new ObservableCollection<DataPointViewModel>();

        /// <summary>
        /// Gets or sets the ID of the temperature the estimates belong to.
        /// </summary>
        public int ID
        {
            get { return mID; }
            set { mID = value; OnPropertyChanged("ID"); }
        }

        /// <summary>
        /// Gets or sets the label: the temperature with its unit.
        /// </summary>
        public string Label
        {
            get { return mLabel; }
            set { mLabel = value; OnPropertyChanged("Label"); }
        }

        /// <summary>
        /// Gets the error estimates of the measured pairs.
        /// </summary>
        public ObservableCollection<AdvancedErrorEstViewModel> AdvancedErrorEstViewModel
        {
            get { return mAdvancedErrorEstViewModel; }
        }

        /// <summary>
        /// Gets the sampled points of the fitted curve.
        /// </summary>
        public ObservableCollection<DataPointViewModel> InputDataPointViewModel
        {
            get { return mInputDataPointViewModel; }
        }

        /// <summary>
        /// Replaces the error estimates by the given list (the list itself is taken, not copied).
        /// </summary>
        public void SetAdvancedErrorEstViewModel(ObservableCollection<AdvancedErrorEstViewModel> value)
        {
            mAdvancedErrorEstViewModel = value;
            OnPropertyChanged("AdvancedErrorEstViewModel");
        }

        /// <summary>
        /// Replaces the curve points by the given list (the list itself is taken, not copied).
        /// </summary>
        public void SetInputDataPointViewModel(ObservableCollection<DataPointViewModel> value)
        {
            mInputDataPointViewModel = value;
            OnPropertyChanged("InputDataPointViewModel");
        }
    }
}

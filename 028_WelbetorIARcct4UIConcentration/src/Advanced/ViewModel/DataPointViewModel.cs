using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct4.UI.Concentration.Advanced.ViewModel
{
    // to show the data points in Input data view - custom and advanced
    /// <summary>
    /// ViewModel to handle the input points in Input view and Report view
    /// </summary>
    public class DataPointViewModel : ViewModelBase
    {
        /// <summary>
        /// Gets or sets the MV Value
        /// </summary>
        public float MVvalue
        {
            get
            {
                // Returns the MV value of the point, paired with the CV value below.
                return mMVvalue;
            }
            set
            {
                mMVvalue = value;
                // The change notification lets bound input and report views refresh.
                OnPropertyChanged("MVvalue");
            }
        }

        /// <summary>
        /// Gets or sets the CV Value
        /// </summary>
        public float CVvalue
        {
            get
            {
                return mCVvalue;
            }
            set
            {
                mCVvalue = value;
                OnPropertyChanged("CVvalue");
            }
        }

        private float mMVvalue;
        private float mCVvalue;
    }
}

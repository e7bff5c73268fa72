/*
 * Holds one coefficient with its name, unit, ID and separate carrier and product values for
 * binding. Only the carrier and product setters raise change notification, so later edits to Name,
 * CoeffUnit or ID do not refresh a bound view.
 */
using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct4.UI.Concentration.Standard.ViewModel
{
    public class CoefficientsViewModel : ViewModelBase
    {
        public string Name { get; set; }
        public string CoeffUnit { get; set; }
        public int ID { get; set; }

        private string mCoefficientCarrier;
        public string CoefficientCarrier
        {
            get { return mCoefficientCarrier; }
            set
            {
                mCoefficientCarrier = value;
                OnPropertyChanged("CoefficientCarrier");
            }
        }

        private string mCoefficientProduct;
        public string CoefficientProduct
        {
            get { return mCoefficientProduct; }
            set
            {
                mCoefficientProduct = value;
                OnPropertyChanged("CoefficientProduct");
            }
        }
    }
}

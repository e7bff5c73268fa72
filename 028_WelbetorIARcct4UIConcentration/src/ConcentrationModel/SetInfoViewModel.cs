using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct4.UI.Concentration.ConcentrationModel
{
    /// <summary>
    /// A concentration set of the device (number and name) offered for the download.
    /// </summary>
    public class SetInfoViewModel : ViewModelBase
    {
        private int setNumber;
        private string setName;

        /// <summary>
        /// Gets or sets the set number.
        /// </summary>
        public int SetNumber
        {
            get { return setNumber; }
            set { setNumber = value; OnPropertyChanged("SetNumber"); }
        }

        /// <summary>
        /// Gets or sets the set name.
        /// </summary>
        public string SetName
        {
            get { return setName; }
            set { setName = value; OnPropertyChanged("SetName"); }
        }
    }
}

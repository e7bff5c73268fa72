using Welbetor.IA.Rcct.Common;
using System.Globalization;

namespace Welbetor.IA.Rcct4.UI.Concentration.Advanced
{
    /// <summary>
    /// Advanced Error Estimation View Model
    /// </summary>
    public class AdvancedErrorEstViewModel : ViewModelBase
    {
        #region Member Variables

        /// <summary>
        /// Measured Value
        /// </summary>
        private string mMV;
        /// <summary>
        /// Numeric copy of mMV, kept in step by the MV setter; mEVValue and mCVvalue follow EV and
        /// CV the same way.
        /// </summary>
        private float mMVValue;

        /// <summary>
        /// Estimation Value
        /// </summary>
        private string mEV;
        private float mEVValue;

        /// <summary>
        /// Calibrated value
        /// </summary>
        private string mCV;
        private float mCVvalue;

        /// <summary>
        /// Error Component htmlstring
        /// </summary>
        private string mDC;

        /// <summary>
        /// Error Contribution: Damping coefficient value
        /// </summary>
        private string mDCf;

        /// <summary>
        /// Error Contribution: Pressure compensation coefficient value 
        /// </summary>
        private string mDCp;

        /// <summary>
        /// Error Contribution: Temperature compensation coefficient value
        /// </summary>
        private string mDCt;

        /// <summary>
        /// Error Contribution: Temperature compensation coefficient value
        /// </summary>
        private string mDCi;

        /// <summary>
        /// Error Summary
        /// </summary>
        private string mErrorSummary;

        #endregion

        #region Properties

        /// <summary>
        /// Measured Value
        /// </summary>
        public string MV
        {
            get { return mMV; }
            set { mMV = value;
            // MV is announced before MVvalue changes, so listeners of MV still see the old number.
            this.OnPropertyChanged("MV");
                  float MVx;
                  // The text is parsed with the current culture and NumberStyles.Float, which
                  // allows no thousands separators. Under a German culture "1,5" gives 1.5; under
                  // en-US it fails. On failure, null included, MVvalue keeps its last number, 0 at
                  // first, and only MV is announced.
                  if (float.TryParse(mMV, NumberStyles.Float, CultureInfo.CurrentCulture, out MVx))
                  { 
                     MVvalue=MVx;
                  }
            }
        }

        /// <summary>
        /// Setting MVvalue directly leaves the MV text unchanged.
        /// </summary>
        public float MVvalue
        {
            get { return mMVValue; }
            set { mMVValue = value; this.OnPropertyChanged("MVvalue"); }
        }

        /// <summary>
        /// Estimation Value
        /// </summary>
        public string EV
        {
            get { return mEV; }
            set { mEV = value;
                 OnPropertyChanged("EV");
                 float EVx;
                 // Same rule as MV: text that does not parse leaves EVvalue at its previous
                 // number.
                 if (float.TryParse(mEV, NumberStyles.Float, CultureInfo.CurrentCulture, out EVx))
                 {
                     EVvalue = EVx;
                 }
            }
        }

        public float EVvalue
        {
            get { return mEVValue; }
            set { mEVValue = value; this.OnPropertyChanged("EVvalue"); }
        }
        /// <summary>
        /// Calibrated value
        /// </summary>
        public string CV
        {
            get { return mCV; }
            set { mCV = value;
                    OnPropertyChanged("CV");
                    float CVx;
                    // Same rule as MV: text that does not parse leaves CVvalue at its previous
                    // number.
                    if (float.TryParse(mCV, NumberStyles.Float, CultureInfo.CurrentCulture, out CVx))
                    {
                         CVvalue = CVx;
                    }
            }
        }
        public float CVvalue
        {
            get { return mCVvalue; }
            set { mCVvalue = value; this.OnPropertyChanged("CVvalue"); }
        }

        /// <summary>
        /// Error Component
        /// </summary>
        public string DC
        {
            get { return mDC; }
            set { mDC = value; OnPropertyChanged("DC"); }
        }

        /// <summary>
        /// Error Contribution: Damping coefficient value
        /// </summary>
        public string DCf
        {
            get { return mDCf; }
            set { mDCf = value; OnPropertyChanged("DCf"); }
        }

        /// <summary>
        /// Error Contribution: Pressure compensation coefficient value 
        /// </summary>
        public string DCp
        {
            get { return mDCp; }
            set { mDCp = value; OnPropertyChanged("DCp"); }
        }

        /// <summary>
        /// Error Contribution: Temperature compensation coefficient value
        /// </summary>
        public string DCt
        {
            get { return mDCt; }
            set { mDCt = value; OnPropertyChanged("DCt"); }
        }

        /// <summary>
        /// Error Contribution: Temperature compensation coefficient value
        /// </summary>
        public string DCi
        {
            get { return mDCi; }
            set { mDCi = value; OnPropertyChanged("DCi"); }
        }

        /// <summary>
        /// Error Summary
        /// </summary>
        public string ErrorSummary
        {
            get { return mErrorSummary; }
            set { mErrorSummary = value; OnPropertyChanged("ErrorSummary"); }
        }
        #endregion
    }
}

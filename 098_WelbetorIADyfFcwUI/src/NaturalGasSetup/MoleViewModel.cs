using System;
using System.ComponentModel;
using Welbetor.IA.Dyf.Fcw.UI.Common.Attributes;
using Welbetor.IA.Dyf.Fcw.UI.Common.Utility;
using Welbetor.IA.Dyf.Fcw.Resource.Properties;
using Welbetor.IA.Dyf.Fcw.Datatypes;

namespace Welbetor.IA.Dyf.Fcw.UI.NaturalGasSetup
{
    /// <summary>
    /// One grid row: a mole component with its allowed range, validated through IDataErrorInfo.
    /// </summary>
    public class MoleViewModel : ViewModelBase, IDataErrorInfo
    {
        private int componentNumber;
        private string componentName;
        private decimal molePercent;
        private decimal upperRange;
        private decimal lowerRange;
        private string error;
        private string errorMessage;
        /// <summary>
        /// Must be assigned before the binding engine asks for MolePercent errors, since
        /// PerformValidation calls it without a null check.
        /// </summary>
        public DataGridChanged OnDataGridChanged { get; set; }
        public MoleViewModel() { }
        public delegate void DataGridChanged(int componentNumber, bool isReadOnly);

        /// <summary>
        /// Gets or sets the mole component number Setting view of fluid setup.
        /// </summary>
        public int Number
        {
            set { componentNumber = value; }
            get { return componentNumber; }
        }

        /// <summary>
        /// Gets or sets the mole component mole percent Setting view of fluid setup.
        /// </summary>
        [Validate("MolePercent")]
        public decimal MolePercent
        {
            get { return this.molePercent; }
            set
            {
                // Skipping equal values avoids raising change notification, and the revalidation
                // it triggers, when nothing changed.
                if (this.molePercent != value)
                {
                    this.molePercent = value;
                    OnPropertyChanged("MolePercent");
                }

            }
        }

        /// <summary>
        ///Gets or sets the mole component name Setting view of fluid setup.
        /// </summary>
        public string ComponentName
        {
            set { componentName = value; }
            get { return componentName; }
        }

        /// <summary>
        /// Initializes a new instance of the MoleViewModel class.
        /// </summary>
        /// <param name="moleInfo">mole infor</param>     
        public MoleViewModel(MoleItemInfo moleInfo)
        {
            // Copies every field once; later changes to the MoleItemInfo are not seen by this row.
            if (moleInfo == null)
                throw new ArgumentNullException("moleInfo");
            componentNumber = moleInfo.ComponentNumber;
            componentName = moleInfo.ComponentName;
            molePercent = moleInfo.MolePercent;
            upperRange = moleInfo.UpperRange;
            lowerRange = moleInfo.LowerRange;
            errorMessage = moleInfo.ErrorMessage;
        }

        /// <summary>
        /// storage property is valid
        /// </summary>
        public bool IsValid
        {
            get { return DataErrorInfoValidationUtil.Validate(this).IsValid; }
        }

        /// <summary>
        ///  check specifies the name of a property to get the error message for or an empty string ("") for information about the entire object.
        /// </summary>
        public string Error
        {
            // Holds only the result of the most recent per-property check, not a whole-object
            // error.
            get { return error; }
        }

        /// <summary>
        /// check specifies the name of a property to get the error message for
        /// </summary>
        /// <param name="propertyName">the name of a property to get the error message for</param>
        /// <returns>error message</returns>
        public string this[string propertyName]
        {
            get { return PerformValidation(propertyName); }
        }

        /// <summary>
        /// check specifies the name of a property to get the error message for
        /// </summary>
        /// <param name="propertyName">the name of a property to get the error message for</param>
        /// <returns>error message</returns>
        private string PerformValidation(string propertyName)
        {
            error = null;
            switch (propertyName)
            {
                case "MolePercent":
                    // Bounds are inclusive: a value equal to lowerRange or upperRange passes.
                    if (this.MolePercent < this.lowerRange || this.MolePercent > this.upperRange)
                    {
                        error = this.errorMessage;
                        // Reports the row state to the owner on every check, true when out of
                        // range and false when back in range, so the owner can track which
                        // components are invalid.
                        this.OnDataGridChanged(this.componentNumber, true);
                    }
                    else
                    {
                        this.OnDataGridChanged(this.componentNumber, false);
                    }
                    break;
                default:
                    break;
            }
            return error;
        }
    }
}

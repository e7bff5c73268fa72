/*
 * Drives a natural gas setup screen that edits a list of mole percents for the characterization
 * method the backend names. BeginInitialize sends an AGA info request and stores the context.
 * EndInitialize reads the reply's y21 values and method name, builds one MoleViewModel per
 * configured item, and seeds each from y21. The moles are split over two grids: indices 0-10 and
 * 11-20. Editing a percent recomputes TotalMoles, and Standardize rescales the percents so that
 * they total 100. BeginSave copies the percents back into y21, checks the method's range limits
 * and the total, and sends them. BeginInitialize must run before EndInitialize and any save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Welbetor.IA.Dyf.Fcw.Datatypes;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.UI.Common.Attributes;
using Welbetor.IA.Dyf.Fcw.UI.Common.Utility;
using Welbetor.IA.Dyf.Fcw.Calculations.Commons;
using Welbetor.IA.Dyf.Fcw.Resource.Properties;

namespace Welbetor.IA.Dyf.Fcw.UI.NaturalGasSetup
{
    /// <summary>
    /// AGA8 Detail Characterization Method view model
    /// </summary>
    public class AGA8DetailCharacterizationMethodViewModel : ViewModelBase, INaturalGasContext, IDataErrorInfo
    {
        #region Fields
        private Action initNaturalGasContextCallback;
        private IFcwContext fcwContext;
        private ICommand standardize;
        private ICommand reset; 
        /// <summary>
        /// Sum of all mole percents, rounded. PerformValidation accepts only exactly 100.
        /// </summary>
        private decimal totalMoles;
        private string error;
        private MoleComponentViewModel moleComponent1ViewModel;
        private MoleComponentViewModel moleComponent2ViewModel;
        private List<MoleItemInfo> moleItemInfos;       
        private List<MoleViewModel> moles;  
        /// <summary>
        /// Backend values, indexed in step with moles. BeginSave overwrites them with the edited
        /// percents before sending, and ValidateValues reads fixed indices 10-13 from them.
        /// </summary>
        private List<double> y21;
        /// <summary>
        /// Selects both the configuration entry used to build the moles and the range limits
        /// applied in ValidateValues.
        /// </summary>
        private string methodName;
        private MoleComponentTypeInfoConfiguration moleComponentTypeConfig;        
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets Total Moles
        /// </summary>
        [ValidateAttribute("TotalMoles")]
        public decimal TotalMoles
        {
            get
            {
                return totalMoles;
            }

            set
            {
                totalMoles = value;
                this.OnPropertyChanged("TotalMoles");
            }
        }

        /// <summary>
        /// Gets Mole Component 1 ViewModel
        /// </summary>
        public MoleComponentViewModel MoleComponent1ViewModel
        {
            get
            {
                // The grid model is created on first read and reused, so Reset, Standardize
                // and OnDataGridChanged work on the bound instance. Grid 1 takes
                // moles 0-10. GetRange throws if fewer than 11 moles exist.
                if (moleComponent1ViewModel == null)
                {
                    moleComponent1ViewModel = new MoleComponentViewModel();
                }
                moleComponent1ViewModel.MoleComponent = new ObservableCollection<MoleViewModel>(this.moles.GetRange(0, 11));
                return moleComponent1ViewModel;
            }           
        }

        /// <summary>
        /// Gets Mole Component 2 ViewModel
        /// </summary>
        public MoleComponentViewModel MoleComponent2ViewModel
        {
            get
            {
                if (moleComponent2ViewModel == null)
                {
                    moleComponent2ViewModel = new MoleComponentViewModel();
                }
                // Grid 2 takes moles 11-20. GetRange throws if fewer than 21 moles exist.
                moleComponent2ViewModel.MoleComponent = new ObservableCollection<MoleViewModel>(this.moles.GetRange(11,10));
                return moleComponent2ViewModel;
            }
            
        }

        /// <summary>
        /// Gets Reset Command
        /// </summary>
        public ICommand Reset
        {
            get
            {
                if (this.reset == null)
                {
                    this.reset = new RelayCommand(_ =>
                    {
                        if (this.y21 != null && this.y21.Count() > 0)
                        {
                            this.y21.ForEach(y =>
                            {
                                y = 0d;
                            });
                        }
                        // Zeroes every mole percent and rebuilds both grid collections through the
                        // fields. Both grids must already have been read through their properties,
                        // or these fields are null.
                        this.moles.ForEach(z =>
                        {
                            z.MolePercent = Convert.ToDecimal(0);
                        });
                        //Redraw Molecule Component gridData
                        moleComponent1ViewModel.MoleComponent = new ObservableCollection<MoleViewModel>(this.moles.GetRange(0, 11));
                        moleComponent2ViewModel.MoleComponent = new ObservableCollection<MoleViewModel>(this.moles.GetRange(11, 10));
                    });
                }

                return this.reset;
            }
        }

        /// <summary>
        /// Gets Standardize Command
        /// </summary>
        public ICommand Standardize
        {
            get
            {
                if (this.standardize == null)
                {
                    this.standardize = new RelayCommand(_ =>
                    {
                        //check the total mole is not equal to zero.                       
                        if (Convert.ToDecimal(this.TotalMoles) != 0)
                        {
                            // Example: percents 1, 1 and 1 give TotalMoles 3, so each becomes 1 /
                            // 3 * 100 = 33.33333333 once rounded below.
                            decimal[] values = new decimal[this.moles.Count()];
                            for (int i = 0; i < this.moles.Count(); i++)
                            {
                                //Calcutate standardised value and store on temporary array                                
                                decimal calculatedValue = this.moles[i].MolePercent / this.TotalMoles * 100;

                                decimal resultDecimalValue;
                                // The quotient is printed and parsed again in the current culture.
                                // If parsing fails, 0 is stored for that mole.
                                if (!decimal.TryParse(calculatedValue.ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out resultDecimalValue))
                                {
                                    values[i] = Convert.ToDecimal(0);
                                }
                                else
                                {
                                    // The pattern rounds to at most eight decimal places and keeps
                                    // at least one integer digit.
                                    values[i] = Convert.ToDecimal(calculatedValue.ToString("####0.########", CultureInfo.CurrentCulture), CultureInfo.CurrentCulture);
                                }

                            }

                            //Assign temporary array value to mole components objects property
                            for (int i = 0; i < values.Count(); i++)
                            {
                                // Results are written only after all are computed. Each quotient
                                // divides by TotalMoles, which OnMoleComponentPropertyChanged
                                // recomputes whenever a mole raises a MolePercent change.
                                this.moles[i].MolePercent = values[i];
                            }

                            //Redraw Molecule Component gridData
                            moleComponent1ViewModel.MoleComponent = new ObservableCollection<MoleViewModel>(this.moles.GetRange(0, 11));
                            moleComponent2ViewModel.MoleComponent = new ObservableCollection<MoleViewModel>(this.moles.GetRange(11, 10));
                            // Rounds the current total to seven decimal places.
                            this.TotalMoles = Convert.ToDecimal(totalMoles.ToString("####0.#######", CultureInfo.CurrentCulture), CultureInfo.CurrentCulture);
                        }

                    });
                }

                return this.standardize;
            }
        }


        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AGA8DetailCharacterizationMethodViewModel"/> class.
        /// </summary>
      
        public AGA8DetailCharacterizationMethodViewModel()
        {
            this.InitializeMole();            
        }
        #endregion

        #region Public Methods
       
        /// <summary>
        /// Validate correctness of mole component count and Total Moles values
        /// </summary>
        /// <returns>true if validation is correct else false</returns>
        public bool IsValid
        {
            get
            {
                // Per-mole checks run first. The IDataErrorInfo validation of this view model runs
                // only if every mole passes.
                bool isValid = this.ValidateMoles();
                if (isValid)
                {
                    isValid = DataErrorInfoValidationUtil.Validate(this).IsValid;
                }

                return isValid;
            }
        }

        private bool ValidateMoles()
        {
            bool ret = true;
            // Reading this property refreshes the component collection of moleComponent1ViewModel.
            foreach (MoleViewModel mc in this.MoleComponent1ViewModel.MoleComponent)
            {
                if (mc != null)
                {
                    if (!mc.IsValid)
                    {
                        ret = false;
                        break;
                    }
                }
            }

            // Grid 2 is checked even after grid 1 fails; its result only adds further failures.
            foreach (MoleViewModel mc in this.MoleComponent2ViewModel.MoleComponent)
            {
                if (mc != null)
                {
                    if (!mc.IsValid)
                    {
                        if (!mc.IsValid)
                        {
                            ret = false;
                            break;
                        }
                    }
                }
            }

            return ret;
        }
        #endregion

        #region INaturalGasContext Implementation

        /// <summary>
        /// Start Async call to Initialize Natural Gas Setup Screen
        /// </summary>
        /// <param name="fcwContext">IFCW Context</param>
        /// <param name="callback">Method to be invoked upon completion of Fcw Ui Data Access proxy agent method call</param>
        /// <param name="asyncState">State of Asynchronous call</param>
        /// <returns></returns>
        public IAsyncResult BeginInitialize(IFcwContext fcwContext, AsyncCallback callback, object asyncState)
        {
            // The stored context is reused by EndInitialize, BeginSave, EndSave and the message
            // boxes in ValidateValues.
            this.fcwContext = fcwContext;
            var messages = new List<FcwRequestMessage>();
            messages.Add(new GetNaturalGasSetupAgaInfoRequestMessage());
            return this.fcwContext.UiDataAccessProxyAgent.BeginProcessMessage(messages, callback, asyncState);
        }

        /// <summary>
        /// Invoked by end-component when calls to ends
        /// </summary>
        /// <param name="asyncResult">Asynchronous Result</param>
        public void EndInitialize(IAsyncResult asyncResult)
        {
            IEnumerable<FcwResponseMessage> responses = null;
            // The reply is handed on as is. Any failure in EndProcessMessage propagates to the
            // caller here, unlike EndSave.
            responses = this.fcwContext.UiDataAccessProxyAgent.EndProcessMessage(asyncResult);           
            this.InitializeNaturalGasSetupAgaInfo(responses);           
        }
        
        /// <summary>
        /// Start Async call to Save Natural Gas Setup Screen data
        /// </summary>
        /// <param name="callback">Method to be invoked upon completion of Fcw Ui Data Access proxy agent method call</param>
        /// <param name="asyncState">State of Asynchronous call</param>
        /// <returns>Asynchronous result</returns>

        public IAsyncResult BeginSave(AsyncCallback callback, object asyncState)
        {
            // y21 must hold at least as many entries as there are moles. Its values are doubles
            // converted from the decimal percents.
            for (int i = 0; i < this.moles.Count(); i++)
            {
                y21[i] = Convert.ToDouble(this.moles[i].MolePercent);
            }

            // error holds the result of the last PerformValidation call, so a TotalMoles error
            // reported to the view also blocks the save.
            bool isValid = ValidateValues() && string.IsNullOrEmpty(this.error);
            if (isValid)
            {
                var messages = new List<FcwRequestMessage>();
                messages.Add(new SetNaturalGasSetupAgaInfoRequestMessage(this.y21, Convert.ToDouble(this.TotalMoles)));
                return this.fcwContext.UiDataAccessProxyAgent.BeginProcessMessage(messages, callback, asyncState);
            }
   
            // Reached when a range limit, a mole error or the total check fails. Any range message
            // has already been shown by ValidateValues.
            throw new InvalidOperationException("Validation Error");
        }

        /// <summary>
        /// Invoked by end-component when calls to ends
        /// </summary>
        /// <param name="asyncResult">Asynchronous Result</param>
        /// <returns>Result type</returns>
        public Result EndSave(IAsyncResult asyncResult)
        {            
            Result result = null;
            IEnumerable<FcwResponseMessage> responses = null;

            try
            {
                // An exception is turned into an error Result with its message instead of
                // propagating.
                responses = this.fcwContext.UiDataAccessProxyAgent.EndProcessMessage(asyncResult);
            }
            catch(Exception ex)
            {
                result = new Result { HasError = true, Message = ex.Message};
            }

            // Without an exception, a non-empty reply gives a plain Result. An empty or null reply
            // returns null.
            if (responses != null && responses.Count() > 0)
            {
                result = new Result();                
            }

            return result;
        }
        #endregion

        #region Private Methods       

        private bool ValidateValues()
        {
            bool ret = true;
            string errorMsg = string.Empty;
            // Two pair sums of y21 are checked against per-method limits. Example: 4.0 + 2.5 = 6.5
            // exceeds the 6.0 limit of the AGA8 method.
            double invalidValueForISO = this.y21[10] + this.y21[11];
            double invalidValueForNPentane = this.y21[12] + this.y21[13];
            // Only the first exceeded limit is shown. Method names other than these two skip the
            // range checks entirely.
            if (this.methodName == "AGA8 Detail Characterization Method")
            {
                if (invalidValueForISO > 6.0d)
                {
                    errorMsg = string.Format(CultureInfo.CurrentCulture, "{0} {1}{2}", Errors.IsoAndNButaneInvalidRangeAGAMessage47, invalidValueForISO.ToString("##0.#######", CultureInfo.CurrentCulture), Errors.Percent);
                    fcwContext.FcwUiFunction.ShowMessageBox(errorMsg, Resources.FCWizard, MessageBoxType.OKError, MessageBoxResult.OK);
                }

                else if (invalidValueForNPentane > 4.0d)
                {
                    errorMsg = string.Format(CultureInfo.CurrentCulture, "{0} {1}{2}", Errors.IsoAndNPentaneInvalidRangeAGAMessage48, invalidValueForNPentane.ToString("##0.#######", CultureInfo.CurrentCulture), Errors.Percent);
                    fcwContext.FcwUiFunction.ShowMessageBox(errorMsg, Resources.FCWizard, MessageBoxType.OKError, MessageBoxResult.OK);
                }
            }
            else if (this.methodName == "ISO12213 molar-composition analysis")
            {
                // Limits for this method are 1.5 for the first pair and 0.5 for the second.
                if (invalidValueForISO > 1.5d)
                {
                    errorMsg = string.Format(CultureInfo.CurrentCulture, "{0} {1}{2}", Errors.IsoAndNButaneInvalidRangeAGAMessage13, invalidValueForISO.ToString("##0.#######", CultureInfo.CurrentCulture), Errors.Percent);
                    fcwContext.FcwUiFunction.ShowMessageBox(errorMsg, Resources.FCWizard, MessageBoxType.OKError, MessageBoxResult.OK);
                }
                else if (invalidValueForNPentane > 0.5d)
                {
                    errorMsg = string.Format(CultureInfo.CurrentCulture, "{0} {1}{2}", Errors.IsoAndNPentaneInvalidRangeAGAMessage16, invalidValueForNPentane.ToString("##0.#######", CultureInfo.CurrentCulture), Errors.Percent);
                    fcwContext.FcwUiFunction.ShowMessageBox(errorMsg, Resources.FCWizard, MessageBoxType.OKError, MessageBoxResult.OK);
                }
            }
            // Mole errors are checked only if no range error was found. Any single mole with a
            // non-empty Error fails the whole check.
            if (string.IsNullOrEmpty(errorMsg))
            {
                foreach (MoleViewModel mvm in this.moles)
                {
                    if(!string.IsNullOrEmpty(mvm.Error))
                    {
                        ret = false;
                        break;                       
                    }
                }
            }
            else
            {
                ret = false;
            }

            return ret;
        }       

        private void OnDataGridChanged(int componentNumber, bool isReadOnly)
        {
            // Component numbers below 12 set the second grid's read-only state; all others set the
            // first grid's.
            if(componentNumber < 12)
            {
                //Make fields of other component grid are [Read only]s.
                this.moleComponent2ViewModel.IsReadOnly = isReadOnly;
            }
            else
            {
                this.moleComponent1ViewModel.IsReadOnly = isReadOnly;
            }
        }

        private void InitializeMole()
        {
            string mccData = Resources.MoleComponentTypeInfoConfiguration;
            // The item lists for every method come from a data contract resource string,
            // deserialized once at construction.
            this.moleComponentTypeConfig = (MoleComponentTypeInfoConfiguration)SerializationHelper.DeserializeDataContract<MoleComponentTypeInfoConfiguration>(mccData);
        }

        private void InitializeNaturalGasSetupAgaInfo(IEnumerable<FcwResponseMessage> responses)
        {
            if (responses != null && responses.Count() > 0)
            {
                // Only the first response is considered, and it must be a
                // GetNaturalGasSetupAgaInfoResponseMessage; otherwise nothing changes.
                GetNaturalGasSetupAgaInfoResponseMessage response = responses.FirstOrDefault() as GetNaturalGasSetupAgaInfoResponseMessage;
                if (response != null)
                {
                    this.y21 = response.Y21;
                    this.methodName = response.Gbl_Aga8DetailMethodName;

                    // With no method name, no moles are built. In that state, the grid properties
                    // and commands have no list to read.
                    if(string.IsNullOrEmpty( this.methodName))
                    {
                        return;
                    }
                    this.GetMoleComponentInformation();
                    if (this.initNaturalGasContextCallback != null)
                    {                       
                        this.initNaturalGasContextCallback.Invoke();
                    }
                }
            }
        }

       

        private void GetMoleComponentInformation()
        {
            // The configuration must contain an entry whose MethodName equals methodName. Without
            // one, FirstOrDefault yields null and reading MoleItemInfos throws.
            this.moleItemInfos =(List<MoleItemInfo>)this.moleComponentTypeConfig.MoleComponentTypeInfos.Where<MoleComponentTypeInfo>(x => x.MethodName == methodName).FirstOrDefault().MoleItemInfos;
            
            if (this.moleItemInfos != null)
            {
                //Assigning the values from config file to Mole view Models.
                int i = 0;
                this.moles = new List<MoleViewModel>();
                foreach (MoleItemInfo moleItemInfo in this.moleItemInfos)
                {
                    // Null items are skipped without advancing i, so y21 is read in order of the
                    // non-null items only.
                    if (moleItemInfo != null)
                    {
                        MoleViewModel mvm = new MoleViewModel(moleItemInfo);
                        mvm.MolePercent = Convert.ToDecimal(this.y21[i]);
                        i++;
                        // Both handlers are attached to each new mole: percent edits update the
                        // total, and grid changes toggle the other grid's read-only state.
                        mvm.PropertyChanged += OnMoleComponentPropertyChanged;
                        mvm.OnDataGridChanged += this.OnDataGridChanged;
                        this.moles.Add(mvm);
                    }
                }
                //Assigning the values from the backend the Total moles.

                this.TotalMoles = Convert.ToDecimal(this.moles.Sum(x => x.MolePercent).ToString("##0.#######", CultureInfo.CurrentCulture), CultureInfo.CurrentCulture);


                // These notifications make the bindings re-read the properties, which fills the grid
                // models from the new moles.
                this.OnPropertyChanged("MoleComponent1ViewModel");
                this.OnPropertyChanged("MoleComponent2ViewModel");
            }
        }

        private void OnMoleComponentPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.moles == null)
            {
                return;
            }

            if (e == null || string.IsNullOrEmpty(e.PropertyName))
            {
                return;
            }

            if ((sender is MoleViewModel) && e.PropertyName.Equals("MolePercent"))
            {
                // The total is recomputed from all moles and rounded to eight decimal places.
                // Example: 90.5 and 9.5 give 100.
                this.TotalMoles = Convert.ToDecimal(this.moles.Sum(x => x.MolePercent).ToString("##0.########", CultureInfo.CurrentCulture), CultureInfo.CurrentCulture);
            }
           
        }      
        #endregion

        #region IDataErrorInfo implementation
        public string Error
        {
            get
            {
                // Returns whatever the last indexer call stored, which is empty for properties
                // other than TotalMoles.
                return this.error;
            }            
        }

        public string this[string propertyName]
        {
            get
            {
                // Each call runs validation again and overwrites the stored error.
                return this.PerformValidation(propertyName);
            }
        }

        private string PerformValidation(string propertyName)
        {
            // The error is cleared first, so properties without rules report no error.
            this.error = string.Empty;

            switch (propertyName)
            {
                case "TotalMoles":

                    // A total above 100 or below 0 reports message 45 with the value. A total from
                    // 0 up to just below 100, such as 99.9, reports message 46. Exactly 100 leaves
                    // the error empty.
                    if (this.TotalMoles > 100 || this.TotalMoles < 0)
                    {
                        this.error = string.Format(CultureInfo.CurrentCulture, "{0} {1}", Errors.TotalMoleInvalidRangeAGAMessage45, this.TotalMoles.ToString(CultureInfo.CurrentCulture));                       
                    }
                    else if (this.TotalMoles >= 0 && this.TotalMoles < 100)
                    {                       
                        this.error = Errors.TotalMoleInvalidRangeAGAMessage46;
                    }
                    break;                
                default:
                    break;
            }

            return this.error;
        }
        #endregion
    }
}

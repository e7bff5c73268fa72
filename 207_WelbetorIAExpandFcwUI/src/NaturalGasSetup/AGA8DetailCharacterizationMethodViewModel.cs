/*
 * Backs a natural-gas composition screen. Initialized requests the stored AGA settings, and the
 * reply supplies a percentage array and a method name. The method name picks a component list from
 * the configuration loaded in the constructor, and one MoleViewModel is built per entry. The rows
 * are split into two grids of 11 and 10, and each MolePercent change notification recomputes
 * TotalMoles. Standardize rescales the percentages to sum to 100, Reset zeroes them, and Save
 * writes them back into the same array, range-checks it and sends it with the total. Initialized
 * must complete before the grids, commands or Save are used, since all of them rely on the loaded
 * list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Welbetor.IA.Fcw.Common.Utility;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.Resource.Properties;
using Welbetor.IA.Fcw.UI.Common.Attributes;
using Welbetor.IA.Fcw.UI.Common.Utility;

namespace Welbetor.IA.ExpandFcw.UI.NaturalGasSetup
{
    public class AGA8DetailCharacterizationMethodViewModel : ViewModelBase, INaturalGasContext, IDataErrorInfo
    {
        private Action<Result> initNaturalGasContextCallback;
        private IFcwContext fcwContext;
        private ICommand standardize;
        private ICommand reset;
        private decimal totalMoles;
        /// <summary>
        /// Rows in configuration order; position i always corresponds to entry i of y21.
        /// </summary>
        private List<MoleViewModel> moles;
        /// <summary>
        /// Raw percentage array from the settings reply; Save overwrites it in place before sending
        /// it back.
        /// </summary>
        private List<double> y21;
        private string methodName;
        private MoleComponentViewModel moleComponent1ViewModel;
        private MoleComponentViewModel moleComponent2ViewModel;
        private List<MoleItemInfo> moleItemInfos;
        private MoleComponentTypeInfoConfiguration moleComponentTypeConfig;

        /// <summary>
        /// CultureID is assigned first because the configuration file name is read from a
        /// culture-specific resource.
        /// </summary>
        public AGA8DetailCharacterizationMethodViewModel(int cultureID)
        {
            this.CultureID = cultureID;
            this.InitializeMole();
        }

        public int CultureID
        {
            get;
        }

        /// <summary>
        /// The setter raises change notification, so bindings re-query the IDataErrorInfo indexer
        /// and the 0-100 rule is checked again.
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
        /// Built on the first read and then reused, so Reset and Standardize (which need that first
        /// read) update the instance bound to the grid. Each read refills it with the first 11
        /// moles. GetRange throws if fewer than 21 moles were loaded.
        /// </summary>
        public MoleComponentViewModel MoleComponent1ViewModel
        {
            get
            {
                moleComponent1ViewModel = moleComponent1ViewModel ?? new MoleComponentViewModel();
                moleComponent1ViewModel.MoleComponent = new ObservableCollection<MoleViewModel>(moles.GetRange(0, 11));
                return moleComponent1ViewModel;
            }
        }

        /// <summary>
        /// Holds the remaining 10 rows, indices 11 to 20, using the same reuse pattern as the first
        /// grid.
        /// </summary>
        public MoleComponentViewModel MoleComponent2ViewModel
        {
            get
            {
                moleComponent2ViewModel = moleComponent2ViewModel ?? new MoleComponentViewModel();
                moleComponent2ViewModel.MoleComponent = new ObservableCollection<MoleViewModel>(moles.GetRange(11, 10));
                return moleComponent2ViewModel;
            }
        }

        public ICommand Reset
        {
            get
            {
                return reset ??
                   (reset = new RelayCommand((x) =>
                   {
                       if (y21 != null && y21.Any())
                       {
                           y21.ForEach(y => y = 0);
                       }

                       // Each assignment goes through the row's property, so the change handler
                       // recomputes TotalMoles as the rows are zeroed.
                       moles.ForEach(z => z.MolePercent = 0);

                       // Fresh collections replace the bound ones so the grids rebind to the
                       // updated rows.
                       moleComponent1ViewModel.MoleComponent =
                        new ObservableCollection<MoleViewModel>(moles.GetRange(0, 11));
                       moleComponent2ViewModel.MoleComponent =
                        new ObservableCollection<MoleViewModel>(moles.GetRange(11, 10));
                   }));
            }
        }

        public ICommand Standardize
        {
            get
            {
                return standardize ??
                   (standardize = new RelayCommand((x) =>
                   {
                       // A zero total would make the division below fail, so the command does
                       // nothing.
                       if (this.TotalMoles == 0)
                       {
                           return;
                       }

                       decimal[] standardizeCalcArray = new decimal[moles.Count()];
                       for (int i = 0; i < moles.Count(); i++)
                       {
                           // Each row becomes its share of the current total, e.g. rows 30, 15 and
                           // 5 with total 50 become 60, 30 and 10.
                           decimal tempValue = (moles[i].MolePercent / this.TotalMoles) * 100;
                           decimal outVal;
                           // When the current-culture text of the value cannot be parsed back,
                           // that row is set to 0.
                           if (!decimal.TryParse(tempValue.ToString(System.Globalization.CultureInfo.CurrentCulture),
                                NumberStyles.Float,
                               CultureInfo.CurrentCulture,
                               out outVal))
                           {
                               standardizeCalcArray[i] = 0;
                               continue;
                           }

                           // Rounds to at most 8 decimals through culture-formatted text, e.g.
                           // 33.3333333333 becomes 33.33333333.
                           standardizeCalcArray[i] = Convert.ToDecimal(tempValue.ToString("####0.########", CultureInfo.CurrentCulture), CultureInfo.CurrentCulture);
                       }

                       // All values are computed before any is written, because each write can
                       // change TotalMoles through the change handler while the divisor must stay
                       // the original total.
                       for (int i = 0; i < standardizeCalcArray.Count(); i++)
                       {
                           moles[i].MolePercent = standardizeCalcArray[i];
                       }

                       moleComponent1ViewModel.MoleComponent =
                         new ObservableCollection<MoleViewModel>(moles.GetRange(0, 11));
                       moleComponent2ViewModel.MoleComponent =
                        new ObservableCollection<MoleViewModel>(moles.GetRange(11, 10));
                       // Rounds the total to at most 7 decimals, e.g. three rows of 33.33333333
                       // sum to 99.99999999, which is stored as 100.
                       this.TotalMoles = Convert.ToDecimal(totalMoles.ToString("##0.#######",
                           CultureInfo.CurrentCulture), CultureInfo.CurrentCulture);
                   }));
            }
        }

        /// <summary>
        /// Row checks run first, and the utility's validation of this object runs only when every
        /// row passes.
        /// </summary>
        public bool IsValid
        {
            get
            {
                bool isValid = ValidateMoles();
                if (isValid)
                {
                    isValid = DataErrorInfoValidationUtil.Validate(this).IsValid;
                }

                return isValid;
            }
        }

        /// <summary>
        /// Reads through the grid getters, so the grid collections are rebuilt, and the scan of
        /// each grid stops at its first invalid row.
        /// </summary>
        private bool ValidateMoles()
        {
            bool isMoleValid = true;
            foreach (MoleViewModel item in this.MoleComponent1ViewModel.MoleComponent)
            {
                if (!item.IsValid)
                {
                    isMoleValid = false;
                    break;
                }
            }

            foreach (MoleViewModel item in this.MoleComponent2ViewModel.MoleComponent)
            {
                if (!item.IsValid && !item.IsValid)
                {
                    isMoleValid = false;
                    break;
                }
            }

            return isMoleValid;
        }

        /// <summary>
        /// The callback is kept for OnInitializedCompleted, which runs when the data-access proxy
        /// replies; the mole rows exist only after that reply.
        /// </summary>
        public void Initialized(IFcwContext fcwContext, Action<Result> initializedCompleted)
        {
            this.fcwContext = fcwContext;
            this.initNaturalGasContextCallback = initializedCompleted;
            List<FcwRequestMessage> request = new List<FcwRequestMessage>
            {
                 new GetNaturalGasSetupAgaInfoRequestMessage()
            };

            fcwContext.UiDataAccessProxyAgent.ProcessMessage(request, this.OnInitializedCompleted);
        }

        public void Save(Action<Result> callback)
        {
            // Copies each percentage back by position, so y21 must have at least as many entries
            // as there are rows.
            for (int i = 0; i < moles.Count(); i++)
            {
                this.y21[i] = Convert.ToDouble(moles[i].MolePercent);
            }

            // Error holds whatever the indexer computed last, so a pending TotalMoles message
            // blocks the save.
            if (this.ValidateValues() && string.IsNullOrEmpty(this.Error))
            {
                List<FcwRequestMessage> messages = new List<FcwRequestMessage>();
                messages.Add(new SetNaturalGasSetupAgaInfoRequestMessage(this.y21, Convert.ToDouble(this.TotalMoles)));
                fcwContext.UiDataAccessProxyAgent.ProcessMessage(
                    messages,
                    (List<FcwResponseMessage> responses) =>
                    {
                        // Only the save's own reply counts as success; anything else is a failure.
                        callback.Invoke(new Result { HasError = responses == null || responses.Count < 1 || !(responses[0] is SetNaturalGasSetupAgaInfoResponseMessage) });
                    });
                return;
            }

            // When validation fails, an error is reported without sending anything.
            callback.Invoke(new Result { HasError = true });
        }

        /// <summary>
        /// Applies method-specific limits to two pairs of array entries and shows a message box for
        /// the first limit exceeded. It then fails if any row carries its own error.
        /// </summary>
        private bool ValidateValues()
        {
            bool isValid = true;
            string strValidateMsg = string.Empty;
            // Sums array positions 10-11 and 12-13, e.g. 4 and 2.5 give 6.5, which exceeds the
            // first method's limit of 6.
            double isoC8PlusSum = y21[10] + y21[11];
            double isoNC9LSum = y21[12] + y21[13];
            // A method name matching neither case skips the range checks and goes straight to the
            // row errors.
            switch (this.methodName)
            {
                case "AGA8 Detail Characterization Method":
                    {
                        // Only the first exceeded limit is reported, because the second check sits
                        // in an else branch.
                        if (isoC8PlusSum > 6)
                        {
                            strValidateMsg = string.Format(CultureInfo.CurrentCulture, "{0} {1}{2}", ResourceUtil.GetResource(typeof(Errors), "IsoAndNButaneInvalidRangeAGAMessage47", CultureID) as string, isoC8PlusSum.ToString("##0.#######", CultureInfo.CurrentCulture), ResourceUtil.GetResource(typeof(Errors), "Percent", CultureID) as string);
                            this.fcwContext.FcwUiFunction.ShowFrameMessageBox(strValidateMsg, ResourceUtil.GetResource(typeof(Resources), "FCWizard", CultureID) as string, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
                        }
                        else if (isoNC9LSum > 4)
                        {
                            strValidateMsg = string.Format(CultureInfo.CurrentCulture, "{0} {1}{2}", ResourceUtil.GetResource(typeof(Errors), "IsoAndNPentaneInvalidRangeAGAMessage48", CultureID) as string, isoNC9LSum.ToString("##0.#######", CultureInfo.CurrentCulture), ResourceUtil.GetResource(typeof(Errors), "Percent", CultureID) as string);
                            this.fcwContext.FcwUiFunction.ShowFrameMessageBox(strValidateMsg, ResourceUtil.GetResource(typeof(Resources), "FCWizard", CultureID) as string, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
                        }

                        break;
                    }

                case "ISO12213 molar-composition analysis":
                    {
                        if (isoC8PlusSum > 1.5)
                        {
                            strValidateMsg = string.Format(CultureInfo.CurrentCulture, "{0} {1}{2}", ResourceUtil.GetResource(typeof(Errors), "IsoAndNButaneInvalidRangeAGAMessage13", CultureID) as string, isoC8PlusSum.ToString("##0.#######", CultureInfo.CurrentCulture), ResourceUtil.GetResource(typeof(Errors), "Percent", CultureID) as string);
                            this.fcwContext.FcwUiFunction.ShowFrameMessageBox(strValidateMsg, ResourceUtil.GetResource(typeof(Resources), "FCWizard", CultureID) as string, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
                        }
                        else if (isoNC9LSum > 0.5)
                        {
                            strValidateMsg = string.Format(CultureInfo.CurrentCulture, "{0} {1}{2}", ResourceUtil.GetResource(typeof(Errors), "IsoAndNPentaneInvalidRangeAGAMessage16", CultureID) as string, isoNC9LSum.ToString("##0.#######", CultureInfo.CurrentCulture), ResourceUtil.GetResource(typeof(Errors), "Percent", CultureID) as string);
                            this.fcwContext.FcwUiFunction.ShowFrameMessageBox(strValidateMsg, ResourceUtil.GetResource(typeof(Resources), "FCWizard", CultureID) as string, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
                        }

                        break;
                    }
            }

            // Row errors are inspected only when no range message was produced.
            if (string.IsNullOrEmpty(strValidateMsg))
            {
                foreach (var item in moles)
                {
                    if (!string.IsNullOrEmpty(item.Error))
                    {
                        isValid = false;
                        break;
                    }
                }
            }
            else
            {
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// Rows numbered below 12 toggle the second grid's read-only state and all others toggle
        /// the first, e.g. row 5 affects the second grid; both grid view models must already exist.
        /// </summary>
        private void OnDataGridChanged(int componentNumber, bool isReadOnly)
        {
            if (componentNumber < 12)
            {
                this.moleComponent2ViewModel.IsReadOnly = isReadOnly;
                return;
            }

            this.moleComponent1ViewModel.IsReadOnly = isReadOnly;
        }

        private void InitializeMole()
        {
            string configFileName = ResourceUtil.GetResource(typeof(Resources), "ExpandMoleComponentTypeInfoConfiguration", CultureID) as string;
            moleComponentTypeConfig = SerializationHelper.DeserializeDataContract<MoleComponentTypeInfoConfiguration>(configFileName);
        }

        /// <summary>
        /// An empty method name, or one with no entry in the configuration, is reported to the
        /// caller as an error.
        /// </summary>
        private void OnInitializedCompleted(List<FcwResponseMessage> responses)
        {
            // The value passed as HasError starts true, so a missing, empty or unexpected reply is
            // reported as an error.
            bool isSuccessful = true;
            if (responses != null && responses.Count > 0)
            {
                var response = responses.FirstOrDefault() as GetNaturalGasSetupAgaInfoResponseMessage;
                if (response != null)
                {
                    this.y21 = response.Y21;

                    this.methodName = response.Gbl_Aga8DetailMethodName;
                    if (!string.IsNullOrEmpty(methodName))
                    {
                        this.GetMoleComponentInformation();
                        // After building, HasError is true when the mole list is still null.
                        isSuccessful = this.moles == null;
                    }
                }
            }

            // The callback is optional; with none stored, the result is dropped.
            this.initNaturalGasContextCallback?.Invoke(new Result { HasError = isSuccessful });
        }

        private void GetMoleComponentInformation()
        {
            // Takes the first configuration entry whose method name matches exactly.
            MoleComponentTypeInfo moleComponentInfo = moleComponentTypeConfig.MoleComponentTypeInfos.FirstOrDefault(x => x.MethodName == methodName);
            if (moleComponentInfo != null)
            {
                this.moleItemInfos = moleComponentInfo.MoleItemInfos.ToList();
            }

            // When no entry has matched, moles stays null, which OnInitializedCompleted reports as
            // an error.
            if (moleItemInfos == null)
            {
                return;
            }

            int i = 0;
            moles = new List<MoleViewModel>();
            foreach (var item in this.moleItemInfos)
            {
                MoleViewModel mole = new MoleViewModel(item);
                i++;

                // After the increment, i - 1 is the row's own position, so each row takes the
                // array entry at the same index as its configuration entry.
                mole.MolePercent = Convert.ToDecimal(this.y21[i - 1]);

                mole.PropertyChanged += this.OnMoleComponentPropertyChanged;
                mole.OnDataGridChanged += this.OnDataGridChanged;
                this.moles.Add(mole);
            }

            // Raising both notifications makes bindings read the getters, which create the two
            // grid view models and slice the new list.
            this.OnPropertyChanged("MoleComponent1ViewModel");
            this.OnPropertyChanged("MoleComponent2ViewModel");
            // The initial total is the row sum rounded to at most 7 decimals.
            this.TotalMoles = Convert.ToDecimal(moles.Sum(x => x.MolePercent).ToString("##0.#######", CultureInfo.CurrentCulture), CultureInfo.CurrentCulture);
        }

        private void OnMoleComponentPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is MoleViewModel && e.PropertyName.Equals("MolePercent"))
            {
                // Every percentage edit recomputes the total from all rows, rounded to 8 decimals,
                // e.g. 50.123456789 + 49.5 gives 99.62345679.
                this.TotalMoles = Convert.ToDecimal(moles.Sum(x => x.MolePercent).ToString("##0.########", CultureInfo.CurrentCulture), CultureInfo.CurrentCulture);
            }
        }

        #region " Validation "
        public string Error
        {
            get;
            private set;
        }
        public string this[string propertyName]
        {
            get { return this.PerformValidation(propertyName); }
        }
        private string PerformValidation(string propertyName)
        {
            // Error is reset on each call, so it reflects only the property validated most
            // recently.
            this.Error = string.Empty;
            if (propertyName == "TotalMoles")
            {
                // Totals above 100 or below 0 get the range message with the value, and totals
                // from 0 up to but not including 100 get the other message, so only exactly 100
                // produces no error.
                if (this.TotalMoles > 100 || this.TotalMoles < 0)
                {
                    this.Error = string.Format(CultureInfo.CurrentCulture, "{0} {1}", ResourceUtil.GetResource(typeof(Errors), "TotalMoleInvalidRangeAGAMessage45", CultureID) as string, this.TotalMoles.ToString(CultureInfo.CurrentCulture));
                }
                else if (this.TotalMoles > -1 && this.TotalMoles < 100)
                {
                    this.Error = ResourceUtil.GetResource(typeof(Errors), "TotalMoleInvalidRangeAGAMessage46", CultureID) as string;
                }
            }

            return this.Error;
        }
        #endregion
    }
}

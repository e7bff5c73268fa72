/*
 * Edits density settings as text, Accuracy and Variance, plus a Unit chosen from the list that
 * UnitDetail.GetDensityUnits supplies. The DensitySettings getter writes the parsed text into its
 * cached CommonSettings on each read. Its setter loads a model's values back into text and selects
 * the list entry with the same unit key. Assigning Unit raises UnitChange with the old and new
 * unit keys, except when the DensitySettings setter makes the assignment and marks it through
 * mUpdatedFromModel. IsEventUnitChangedRegistered tells callers whether a handler with a given
 * method name is already attached.
 */
namespace Welbetor.RCCT.UI.Concentration_004204.Standard
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using Welbetor.RCCT.Common;
    using Welbetor.RCCT.UI.Concentration_004204.ConcentrationModel;
    
    /// <summary>
    /// Class for Density View Model
    /// </summary>
    public class DensityViewModel : ViewModelBase, System.ComponentModel.IDataErrorInfo
    {

        #region "Constants"
            /// <summary>
            /// These serve both as property-change names and as mFirstTimeLoad keys, so they must
            /// equal the property names.
            /// </summary>
            private const string ACCURACY = "Accuracy";
            private const string VARIANCE = "Variance";
            private const string UNIT = "Unit";
        #endregion
        #region "Fields"

        private System.Collections.Generic.List<UnitDetail> mDensityUnits;
        private CommonSettings mDensitySettings;
        private Dictionary<string, bool> mFirstTimeLoad;
        private string mAccuracy;
        private string mVariance;
        /// <summary>
        /// Set by the DensitySettings setter so the Unit assignment it makes does not raise
        /// UnitChange; the Unit setter clears it again.
        /// </summary>
        private bool mUpdatedFromModel;
        #endregion

        #region "Constructor"
        
        /// <summary>
        /// Initializes a new instance of the <see cref="DensityViewModel"/> class.
        /// </summary>
        public DensityViewModel()
        {
            // Defaults: Accuracy 0 is shown as "0.0" and Variance 0.000015 as "0.000015".
            Accuracy = Convert.ToSingle(0d).ToString("0.0");
            Variance = Convert.ToSingle(0.000015).ToString("0.##########");
            // Assigning Unit here goes through DensitySettings, which creates the CommonSettings
            // instance. UnitChange has no subscribers yet, so no handler runs.
            Unit = DensityUnits.Find(p => p.UnitKey == EnumUnit.kUnitKgCum);

            mFirstTimeLoad = new Dictionary<string, bool>();
            // One entry per validated field; ContainsDataError walks these keys and sets each to
            // false.
            mFirstTimeLoad.Add(ACCURACY, true);
            mFirstTimeLoad.Add(VARIANCE, true);
        }
        #endregion
        #region "Properties"

        /// <summary>
        /// Gets or sets Density Unit
        /// </summary>
        public List<UnitDetail> DensityUnits
        {
            get
            {
                // The unit list is loaded once, on first read; the setter replaces it without a
                // change notification.
                if (mDensityUnits == null)
                {
                    mDensityUnits = UnitDetail.GetDensityUnits();
                }

                return mDensityUnits;
            }
            set
            {
                mDensityUnits = value;
            }
        }

        /// <summary>
        /// Gets or sets the current Common settings
        /// </summary>
        public CommonSettings DensitySettings
        {
            get
            {
                if (mDensitySettings == null)
                {
                    mDensitySettings = new CommonSettings();
                }

                // Each read copies the current text into the cached settings, with float.NaN as
                // the second argument, so callers see the latest edits. Unit is stored on that
                // instance directly.
                mDensitySettings.Variance = ConversionUtility.ToFloatFromString(Variance, float.NaN);
                mDensitySettings.PerformanceSpecificationAccuracy = ConversionUtility.ToFloatFromString(Accuracy, float.NaN);
                return mDensitySettings;
            }

            set
            {
                mDensitySettings = value;
                // Must be set before Unit is assigned below, so the unit loaded from the model is
                // not reported through UnitChange.
                mUpdatedFromModel = true;
                // Fields are cleared first so a NaN in the model leaves them empty. Accuracy keeps
                // up to four decimals, e.g. 2.5f gives "2.5".
                Variance = string.Empty;
                if (!float.IsNaN(mDensitySettings.Variance))
                {
                    Variance = mDensitySettings.Variance.ToString("0.##########");
                }

                Accuracy = string.Empty;
                if (!float.IsNaN(mDensitySettings.PerformanceSpecificationAccuracy))
                {
                    Accuracy = mDensitySettings.PerformanceSpecificationAccuracy.ToString("0.####");
                }

                // The unit is matched by UnitKey so Unit ends up pointing at an element of
                // DensityUnits rather than the model's own object. The model's Unit must not be
                // null here, and if no entry matches, Unit is left unchanged.
                UnitDetail newDensityUnit = DensityUnits.Find(p => p.UnitKey == mDensitySettings.Unit.UnitKey);

                if (newDensityUnit != null)
                {
                    this.Unit = newDensityUnit;
                }
            }
        }

        /// <summary>
        /// Gets or sets the Unit
        /// </summary>
        public UnitDetail Unit
        {
            get
            {
                // Reading Unit goes through the DensitySettings getter, so it also re-parses
                // Accuracy and Variance into the cached settings.
                return DensitySettings.Unit;
            }

            set
            {
                EnumUnit oldUnit;
                // With no previous unit, the new key is used as the old one, so the event reports
                // old and new as equal.
                if (this.DensitySettings.Unit == null)
                {
                    oldUnit = value.UnitKey;
                }
                else
                {
                    oldUnit = this.DensitySettings.Unit.UnitKey;
                }

                DensitySettings.Unit = value;
                // UnitChange is raised only for assignments not flagged as coming from the model.
                // The flag is then cleared whether or not the event fired.
                if (!mUpdatedFromModel && UnitChange != null)
                {
                    UnitChange(this, new UnitChangeEventArgs(oldUnit, DensitySettings.Unit.UnitKey));
                }

                mUpdatedFromModel = false;
                OnPropertyChanged(UNIT);
            }
        }

        /// <summary>
        /// Gets or sets the Accuracy
        /// </summary>
        public string Accuracy
        {
            get
            {
                return mAccuracy;
            }

            set
            {
                mAccuracy = value;
                OnPropertyChanged(ACCURACY);
            }
        }

        /// <summary>
        /// Gets or sets the Variance
        /// </summary>
        public string Variance
        {
            get
            {
                return mVariance;
            }

            set
            {
                mVariance = value;
                OnPropertyChanged(VARIANCE);
            }
        }

        /// <summary>
        /// Gets a value indicating whether Data Error Exist
        /// </summary>
        public bool ContainsDataError
        {
            get
            {
                bool dataError = false;
                IDataErrorInfo thisDataError = this;
                // The keys are copied so the loop can write to the dictionary, and each flag is
                // cleared before the indexer is queried.
                List<string> propertyList = mFirstTimeLoad.Keys.ToList<string>();
                foreach (string prop in propertyList)
                {
                    mFirstTimeLoad[prop] = false;
                    if (!string.IsNullOrEmpty(thisDataError[prop]))
                    {
                        dataError = true;
                    }
                }

                // Both notifications are raised after the check so bound views re-query the field
                // errors.
                OnPropertyChanged(ACCURACY);
                OnPropertyChanged(VARIANCE);
                return dataError;
            }
        }

        /// <summary>
        /// Performs error messages validation
        /// </summary>
        /// <param name="propertyName">Property Name</param>
        /// <returns>String data Error</returns>
        private string PerformValidation(string propertyName)
        {
            string errorMessage = null;
            float accuracy;
            switch (propertyName)
            {
                case ACCURACY:
                    if (mFirstTimeLoad[ACCURACY])
                    {
                        mFirstTimeLoad[ACCURACY] = false;
                        break;
                    }

                    if (string.IsNullOrEmpty(Accuracy))
                    {
                        errorMessage = Welbetor.RCCT.UI.Concentration_004204.Properties.Resources.ValueRequired;
                    }
                    else
                    {
                        if (!float.TryParse(Accuracy, out accuracy))
                        {
                            errorMessage = Welbetor.RCCT.UI.Concentration_004204.Properties.Resources.ValueMustBeNumeric;
                        }
                    }

                    mFirstTimeLoad[ACCURACY] = false;
                    break;

                case VARIANCE:
                    if (mFirstTimeLoad[VARIANCE])
                    {
                        mFirstTimeLoad[VARIANCE] = false;
                        break;
                    }

                    if (string.IsNullOrEmpty(Variance))
                    {
                        errorMessage = Welbetor.RCCT.UI.Concentration_004204.Properties.Resources.ValueRequired;
                    }
                    else
                    {
                        if (!float.TryParse(Variance, out accuracy))
                        {
                            errorMessage = Welbetor.RCCT.UI.Concentration_004204.Properties.Resources.ValueMustBeNumeric;
                        }
                    }

                    mFirstTimeLoad[VARIANCE] = false;
                    break;
                default:
                    break;
            }

            return errorMessage;
        }
        #endregion

        #region "Data Error"

        /// <summary>
        /// Gets the error after validation
        /// </summary>
        string System.ComponentModel.IDataErrorInfo.Error
        {
            // No object-level error is reported.
            get { return null; }
        }

        /// <summary>
        /// Gets the error for the property
        /// </summary>
        /// <param name="columnName">Property Name</param>
        /// <returns>string value</returns>
        string System.ComponentModel.IDataErrorInfo.this[string columnName]
        {
            get
            {
                return null;
            }
        }
        #endregion
        #region "Unit change"
        /// <summary>
        /// Event for Density Unit Change
        /// </summary>
        public event EventHandler<UnitChangeEventArgs> UnitChange;

        /// <summary>
        /// check if the unit changed event has attached methods to it
        /// </summary>
        /// <param name="methodName">method name to find the existance of the commands</param>
        /// <returns>true or false</returns>
        public bool IsEventUnitChangedRegistered(string methodName)
        {
            // Handlers are compared by method name alone, ignoring case. A handler named
            // OnUnitChange matches "onunitchange", whichever object it belongs to.
            if (this.UnitChange != null)
            {
                Delegate[] delegates = this.UnitChange.GetInvocationList();
                if (delegates != null)
                {
                    if (delegates.Count(p => p.Method.Name.Equals(methodName, StringComparison.InvariantCultureIgnoreCase)) > 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        #endregion
    }
}

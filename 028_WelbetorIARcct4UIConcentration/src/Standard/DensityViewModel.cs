/*
 * Holds the density unit selection and the accuracy and variance texts for a density settings
 * panel, and maps them to a CommonSettings object. The DensitySettings setter loads model values
 * into the texts and the unit, and its getter writes the converted texts back on every read.
 * Changing Unit raises UnitChange with the old and new unit keys, except for the assignment made
 * while loading a model, which mUpdatedFromModel suppresses. Accuracy and Variance carry
 * first-load flags, which ContainsDataError clears before raising change notifications for both
 * fields.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using Welbetor.IA.Rcct.Common;
using System.Globalization;
using Welbetor.IA.Rcct4.UI.Concentration.ConcentrationModel;
#endregion
namespace Welbetor.IA.Rcct4.UI.Concentration.Standard
{
    public class DensityViewModel : ViewModelBase, IDataErrorInfo
    {
        private List<UnitDetail> mDensityUnits;
        private CommonSettings mDensitySettings;
        private Dictionary<string, bool> mFirstTimeLoad;
        private string mAccuracy;
        private string mVariance;
        private const string ACCURACY = "Accuracy";
        private const string VARIANCE = "Variance";
        private const string UNIT = "Unit";

        /// <summary>
        /// Set by the DensitySettings setter and cleared by each non-null Unit assignment, so the
        /// unit assigned during a model load does not raise UnitChange.
        /// </summary>
        private bool mUpdatedFromModel;

        public event EventHandler<UnitChangeEventArgs> UnitChange;

        public DensityViewModel()
        {
            // Selects the default unit, the entry whose key is EnumUnit.kUnitKgCum. If no entry
            // matches, Find returns null and the setter ignores it. No UnitChange handler can be
            // attached yet during construction.
            Unit = this.DensityUnits.Find(p => p.UnitKey == EnumUnit.kUnitKgCum);
            mFirstTimeLoad = new Dictionary<string, bool>();
            mFirstTimeLoad.Add(ACCURACY, true);
            mFirstTimeLoad.Add(VARIANCE, true);
        }
        /// <summary>
        /// Density units
        /// </summary>
        public List<UnitDetail> DensityUnits
        {
            get
            {
                // The unit list is fetched once and then cached.
                if (mDensityUnits == null)
                {
                    mDensityUnits = UnitDetail.GetDensityUnits();
                }
                return mDensityUnits;
            }
        }

        /// <summary>
        ///  Density settings
        /// </summary>
        public CommonSettings DensitySettings
        {
            get
            {
                if (mDensitySettings == null)
                {
                    mDensitySettings = new CommonSettings();
                }
                // Each read copies the current texts into the settings object. Single.NaN is
                // passed to the conversion, and NaN is what the setter below shows as an empty
                // field.
                mDensitySettings.Variance = this.Variance.ToFloatFromString(Single.NaN);
                mDensitySettings.PerformanceSpecificationAccuracy = this.Accuracy.ToFloatFromString(Single.NaN);
                return mDensitySettings;
            }

            set
            {
                if (value != null)
                {
                    mDensitySettings = value;
                    // Set before Unit is assigned below, so that assignment does not raise
                    // UnitChange. The texts are filled first because every DensitySettings read
                    // copies them back into the settings.
                    mUpdatedFromModel = true;
                    Variance = string.Empty;
                    if (!Single.IsNaN(this.mDensitySettings.Variance))
                    {
                        // Example: a variance of 0.000012 shows as '0.000012' (up to ten
                        // decimals), and an accuracy of 0.12345 shows as '0.1235' (up to four),
                        // using the current culture's separator.
                        Variance = this.mDensitySettings.Variance.ToString("0.##########", CultureInfo.CurrentCulture);
                    }

                    Accuracy = string.Empty;
                    if (!Single.IsNaN(this.mDensitySettings.PerformanceSpecificationAccuracy))
                    {
                        Accuracy = this.mDensitySettings.PerformanceSpecificationAccuracy.ToString("0.####", CultureInfo.CurrentCulture);
                    }

                    // The unit is matched by key against the cached list, so Unit holds an entry
                    // from DensityUnits. An unknown key skips the assignment, leaving the model's
                    // own unit object in the settings and raising no Unit notification.
                    UnitDetail unit = DensityUnits.Find(p => p.UnitKey == mDensitySettings.Unit.UnitKey);
                    if (unit != null)
                        Unit = unit;

                    
                }
            }

        }

        public UnitDetail Unit
        {
            set
            {
                // Null is ignored. The previous key is read before the new unit is stored; when no
                // unit was set before, the old and new keys in the event are equal. Each non-null
                // assignment ends by clearing mUpdatedFromModel, so only one assignment after a
                // model load is silent.
                if (value != null)
                {
                    EnumUnit oldUnitKey;
                    if (this.DensitySettings.Unit == null)
                    {
                        oldUnitKey = value.UnitKey;
                    }
                    else
                        oldUnitKey = this.DensitySettings.Unit.UnitKey;

                    this.DensitySettings.Unit = value;

                    if (!this.mUpdatedFromModel)
                    {
                        if (UnitChange != null)
                            UnitChange(this, new UnitChangeEventArgs(oldUnitKey, this.DensitySettings.Unit.UnitKey));
                    }

                    this.mUpdatedFromModel = false;

                    OnPropertyChanged(UNIT);
                }
            }
            get
            {
                return this.DensitySettings.Unit;
            }
        }

        public string Accuracy
        {
            set
            {
                mAccuracy = value;
                OnPropertyChanged(ACCURACY);
            }
            get
            {
                return mAccuracy;
            }
        }

        /// <summary>
        /// Density variance value
        /// </summary>
        public string Variance
        {
            set
            {
                mVariance = value;
                OnPropertyChanged(VARIANCE);
            }
            get
            {
                return mVariance;
            }
        }

        /// <summary>
        /// Clears both first-load flags, then asks the IDataErrorInfo indexer about each field. The
        /// result is true only if the indexer returns non-empty text for a field. The notifications
        /// that follow make bound controls re-query their errors.
        /// </summary>
        public bool ContainsDataError
        {
            get
            {
                bool returnVal = false;

                List<string> keys = this.mFirstTimeLoad.Keys.ToList<string>();

                IDataErrorInfo thisIDataErrorInfo = this as IDataErrorInfo;

                foreach (string key in keys)
                {
                    mFirstTimeLoad[key] = false;
                    if (!string.IsNullOrEmpty(thisIDataErrorInfo[key]))
                    {
                        returnVal = true;
                    }
                }
                OnPropertyChanged(ACCURACY);
                OnPropertyChanged(VARIANCE);

                return returnVal;
            }
        }

        /// <summary>
        /// Check whether specified method name already subscribed the UnitChanged event
        /// </summary>
        public bool IsEventUnitChangedRegistered(string methodName)
        {
            // Matches handlers by method name only, ignoring case and the declaring type, so any
            // subscribed method with that name counts.
            if (UnitChange != null)
            {
                Delegate[] invocationList = UnitChange.GetInvocationList();
                if (invocationList != null)
                {
                    if (invocationList.Count(p => p.Method.Name.Equals(methodName, StringComparison.InvariantCultureIgnoreCase)) > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }


        #region IDataErrorInfo Members

        /// <summary>
        /// Same rule as the density table fields, except the text must parse as a float. The check
        /// is skipped while the field's first-load flag is set. Otherwise blank text gives
        /// ValueRequired, and text that fails to parse gives the range message. The flag is cleared
        /// after each call.
        /// </summary>
        private string PerformValidation(string propertyName)
        {
            string returnVal = null;
            switch (propertyName)
            {
                case ACCURACY:
                    if (!mFirstTimeLoad[ACCURACY])
                    {
                        if (string.IsNullOrEmpty(Accuracy))
                        {
                            returnVal = Concentration.Properties.Resources.ValueRequired;
                        }
                        else
                        {
                            float xvalue;
                            if (!Single.TryParse(Accuracy, NumberStyles.Float, CultureInfo.CurrentCulture, out xvalue))
                            {
                                returnVal = string.Format(Welbetor.IA.Rcct4.UI.Concentration.Properties.Resources.MustBeDecimalValueFormat, Convert.ToSingle(Decimal.MinValue).ToString("g"), Convert.ToSingle(Decimal.MaxValue).ToString("g"));
                            }

                        }
                    }
                    mFirstTimeLoad[ACCURACY] = false;
                    break;

                case VARIANCE:
                    if (!mFirstTimeLoad[VARIANCE])
                    {
                        if (string.IsNullOrEmpty(Variance))
                        {
                            returnVal = Concentration.Properties.Resources.ValueRequired;
                        }
                        else
                        {
                            float xvalue;
                            if (!Single.TryParse(Variance, NumberStyles.Float, CultureInfo.CurrentCulture, out xvalue))
                            {
                                returnVal = string.Format(Welbetor.IA.Rcct4.UI.Concentration.Properties.Resources.MustBeDecimalValueFormat, Convert.ToSingle(Decimal.MinValue).ToString("g"), Convert.ToSingle(Decimal.MaxValue).ToString("g"));
                            }

                        }
                    }
                    mFirstTimeLoad[VARIANCE] = false;
                    break;

            }
            return returnVal;
        }

        string System.ComponentModel.IDataErrorInfo.Error
        {
            get { return null; }
        }
        string System.ComponentModel.IDataErrorInfo.this[string columnName]
        {
            get { return null; }
        }
        #endregion

    }

    public class UnitChangeEventArgs : EventArgs
    {

        /// <summary>
        /// OldUnit and NewUnit carry the unit keys before and after a Unit change. They are equal
        /// when no unit had been set before.
        /// </summary>
        public UnitChangeEventArgs(EnumUnit oldUnit, EnumUnit newUnit)
        {
            this.OldUnit = oldUnit;
            this.NewUnit = newUnit;
        }

        public EnumUnit OldUnit { get; set; }

        public EnumUnit NewUnit { get; set; }
    }
}

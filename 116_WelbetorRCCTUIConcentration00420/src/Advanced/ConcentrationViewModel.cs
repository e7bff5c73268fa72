/*
 * Holds the concentration unit chosen on screen and reports, through IDataErrorInfo, when it is
 * still the blank unit. The chosen unit lives inside a ConcentrationUnitSettings object, so Unit
 * reads and writes that object. Assigning new settings re-selects the matching entry from the unit
 * list. A per-property first-load flag keeps the blank unit from being flagged when a binding
 * first asks for validation. Reading ContainsDataError clears the flags and raises a change notice
 * so the view shows any error.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Welbetor.RCCT.Common;
using Welbetor.RCCT.UI.Concentration_004204.ConcentrationModel;
using Welbetor.RCCT.UI.Concentration_004204.Properties;

    namespace Welbetor.RCCT.UI.Concentration_004204.Advanced
    {
        /// <summary>
        /// Provide to display screen ConcentrationView
        /// </summary>
        public class ConcentrationViewModel : ViewModelBase, IDataErrorInfo
        {
            /// <summary>
            /// Serves as the property name in change notices, the key of the first-load flags and
            /// the validation switch case, so it must equal the Unit property's name.
            /// </summary>
            private const string UNIT = "Unit";

            private List<UnitDetail> mConcentrationUnits;
            private ConcentrationUnitSettings mConcentrationUnitSettings;

            /// <summary>
            /// Maps each validated property name to true while its next validation should stay
            /// silent.
            /// </summary>
            private Dictionary<string, bool> mFirstTimeLoad;

            /// <summary>
            /// Get ConcentrationView Constructor
            /// </summary>
            public ConcentrationViewModel()
            {
                //Initialize
                Unit = ConcentrationUnits.Find(p => p.UnitKey == EnumUnit.kUnitBlank);
                // Starting the flag at true keeps the blank unit chosen above from showing an
                // error until validation has been queried once or a check is forced.
                mFirstTimeLoad = new Dictionary<string, bool>();
                mFirstTimeLoad.Add(UNIT, true);
            }

            /// <summary>
            /// Get concentration unit
            /// </summary>
            public List<UnitDetail> ConcentrationUnits
            {
                get
                {
                    if (mConcentrationUnits == null)
                    {
                        mConcentrationUnits = UnitDetail.GetConcentrationUnits();
                    }

                    return mConcentrationUnits;
                }
                set
                {
                    mConcentrationUnits = value;
                }
            }

            /// <summary>
            /// Get concentration unit settings
            /// </summary>
            public ConcentrationUnitSettings ConcentrationUnitSettings
            {
                get
                {
                    if (mConcentrationUnitSettings == null)
                    {
                        mConcentrationUnitSettings = new ConcentrationUnitSettings();
                    }
                    return mConcentrationUnitSettings;
                }
                set
                {
                    mConcentrationUnitSettings = value;
                    // Matching by UnitKey makes Unit point at the list's own entry instead of the
                    // object carried in by the settings. Assigning Unit writes that entry back
                    // into the new settings and raises the change notice. With no match, the
                    // settings keep their own unit and no notice is sent.
                    UnitDetail detail = ConcentrationUnits.Find(p => p.UnitKey == mConcentrationUnitSettings.Unit.UnitKey);
                    if (detail != null)
                    {
                    
                        Unit = detail;


                    }
                }
            }

            /// <summary>
            /// Get or Set Unit
            /// </summary>
            public UnitDetail Unit
            {
                get
                { return ConcentrationUnitSettings.Unit; }
                set
                {
                    ConcentrationUnitSettings.Unit = value;
                    OnPropertyChanged(UNIT);
                }
            }

            /// <summary>
            /// Check Concentration View Contains
            /// </summary>
            public bool ContainsDataError
            {
                get
                {
                    bool containsError = false;
                    IDataErrorInfo f = this;
                    // The keys are copied so the loop can write flags without enumerating the key
                    // collection it changes.
                    var keyList = mFirstTimeLoad.Keys.ToList();
                    foreach (var key in keyList)
                    {
                        mFirstTimeLoad[key] = false;

                        if (!string.IsNullOrEmpty(f[key]))
                        {
                            containsError = true;
                        }
                    }

                    // Raising the notice makes bound controls query the indexer again, now with
                    // the flag cleared, so the message appears on screen.
                    OnPropertyChanged(UNIT);

                    return containsError;
                }
            }

            /// <summary>
            /// Get Error
            /// </summary>
            public string Error { get { return null; } }

            /// <summary>
            /// Get Perform the validation
            /// </summary>
            /// <param name="columnName">the validation</param>
            /// <returns>returns error</returns>
            public string this[string columnName]
            {
                get { return PerformValidation(columnName); }
            }

            /// <summary>
            /// Perform the validation
            /// </summary>
            /// <param name="propertyName">the Property Name</param>
            private string PerformValidation(string propertyName)
            {
                string errorMessage = null;

                switch (propertyName)
                {
                    case UNIT:
                        // The error is reported only after the first query, and every query clears
                        // the flag. With kUnitBlank selected, the first call returns null and the
                        // next returns SelectNonBlankUnit.
                        if (!mFirstTimeLoad[UNIT] && Unit.UnitKey == EnumUnit.kUnitBlank)
                        {
                            errorMessage = Properties.Resources.SelectNonBlankUnit;
                        }
                        mFirstTimeLoad[UNIT] = false;
                        break;
                }

                return errorMessage;
            }
        }
    }

/*
 * Gathers the inputs of a standard concentration request from four child view models: temperature,
 * density, and a product and a carrier density table. Each child is created lazily the first time
 * it is read. The StandardRequestModel property joins them: reading it copies the children's
 * current settings and collections into one request model, and assigning it hands those parts back
 * to the children. When the density or temperature child reports a unit change, a check for
 * numeric entries of that kind decides whether the change is raised again as
 * DensityUnitChangeEvent or TemperatureUnitChangeEvent. ConvertDensityValues and
 * ConvertTemperatureValues then rewrite the entered values from OldUnit to NewUnit.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Welbetor.RCCT.Common;
using Welbetor.RCCT.UI.Concentration_004204.ConcentrationModel;
using Welbetor.RCCT.UI.Concentration_004204.Resources;

namespace Welbetor.RCCT.UI.Concentration_004204.Standard
{
    /// <summary>
    /// Derives from ViewModelBase, whose OnPropertyChanged the child view model setters call; the
    /// lazy getters create children without raising it.
    /// </summary>
    public class StandardInputViewModel : ViewModelBase
    {
        #region "Fields"
        /// <summary>
        /// Created on the first read of StandardRequestModel and reused after that, unless the
        /// setter replaces it.
        /// </summary>
        private StandardRequestModel mStandardRequestModel;

        private TemperatureViewModel mTemperatureVM;

        private DensityViewModel mDensityVM;

        /// <summary>
        /// The two tables differ only in which collection of the request model they hold:
        /// ProductCollection or CarrierCollection.
        /// </summary>
        private DensityTableViewModel mDensityTableProductVM;
        private DensityTableViewModel mDensityTableCarrierVM;

        /// <summary>
        /// Both events are raised only after the matching confirmation check finds an entered
        /// value, and they carry the child's UnitChangeEventArgs unchanged.
        /// </summary>
        public event EventHandler<UnitChangeEventArgs> DensityUnitChangeEvent = null;
        public event EventHandler<UnitChangeEventArgs> TemperatureUnitChangeEvent = null;

        #endregion

        #region "Constructors"
        /// <summary>
        /// Reading TemperatureVM creates it and attaches the temperature handler. The table reads
        /// below first create DensityVM, because each table getter reads DensityVM.Unit.UnitKey. So
        /// all four children exist and both unit handlers are attached once the constructor
        /// returns.
        /// </summary>
        public StandardInputViewModel()
        {
            // A StandardRequestModel assigned later hands TemperatureVM that model's settings
            // object instead, so this value is only on the settings created here.
            TemperatureVM.TemperatureSettings.CommonSettings.MassFlowAccuracy = 0.1F;

            //For Coefficient B Units, it is not affected by the unit change; it is disabled.
            DensityTableCarrierVM.CoeffAUnit = ConcentrationHelper.GetCoefficientUnits(EnumUnit.kUnitDegC, CoefficientLevel.Linear);
            // Both tables start with the Linear coefficient unit for degrees C, and
            // ConvertTemperatureValues later replaces it with the new temperature unit.
            DensityTableProductVM.CoeffAUnit = ConcentrationHelper.GetCoefficientUnits(EnumUnit.kUnitDegC, CoefficientLevel.Linear);
        }
        #endregion

        #region "Properties
        public StandardRequestModel StandardRequestModel
        {
            // Each read overwrites the model's density and temperature settings and both
            // collections with what the children hold now. The same model instance is returned
            // across reads, so callers get the current screen state.
            get { 
                if (mStandardRequestModel == null)
                {
                    mStandardRequestModel = new StandardRequestModel();
                }
                //Set all Model.
                mStandardRequestModel.ConcentrationSettings.DensitySettings = DensityVM.DensitySettings;
                mStandardRequestModel.ConcentrationSettings.TemperatureSettings = TemperatureVM.TemperatureSettings;
                mStandardRequestModel.CarrierCollection = DensityTableCarrierVM.StandardInputModel;
                mStandardRequestModel.ProductCollection = DensityTableProductVM.StandardInputModel;

                return mStandardRequestModel;
            }
            set 
            { 
                // The setter keeps the passed model and pushes its four parts into the children; a
                // later read writes the children's values back into this same model.
                mStandardRequestModel = value;

                DensityVM.DensitySettings = mStandardRequestModel.ConcentrationSettings.DensitySettings;
                TemperatureVM.TemperatureSettings = mStandardRequestModel.ConcentrationSettings.TemperatureSettings;
                DensityTableCarrierVM.StandardInputModel = mStandardRequestModel.CarrierCollection;
                DensityTableProductVM.StandardInputModel = mStandardRequestModel.ProductCollection;
            }
        }        

        /// <summary>
        /// All four checks run even after one finds an error, so every child's ContainsDataError is
        /// read on each call. The result is true if any child reports an error.
        /// </summary>
        public bool ContainsDataError
        {
            get
            {
                var containError = false;

                if (DensityVM.ContainsDataError)
                {
                    containError = true;
                }
                if (TemperatureVM.ContainsDataError)
                {
                    containError = true;
                }
                if (DensityTableProductVM.ContainsDataError)
                {
                    containError = true;
                }
                if (DensityTableCarrierVM.ContainsDataError)
                {
                    containError = true;
                }
                return containError;
            }
        }
        #endregion

        #region "Viewmodels Properties"

        /// <summary>
        /// Gets or Sets the Normal Density View Model
        /// </summary>
        public DensityViewModel DensityVM
        {
            get
            {
                // The handler is attached only when the instance is created here. The name check,
                // asked by method name, skips the subscription when a handler called
                // DensityVM_UnitChangeEvent is already attached.
                if (mDensityVM == null)
                {
                    mDensityVM = new DensityViewModel();

                    if (!mDensityVM.IsEventUnitChangedRegistered("DensityVM_UnitChangeEvent"))
                    {
                        mDensityVM.UnitChange += DensityVM_UnitChangeEvent;
                    }
                }
                return mDensityVM;
            }
            set
            {
                // An assigned instance gets the same name-checked subscription, so its unit
                // changes still reach DensityVM_UnitChangeEvent.
                mDensityVM = value;

                if (!mDensityVM.IsEventUnitChangedRegistered("DensityVM_UnitChangeEvent"))
                {
                    mDensityVM.UnitChange += DensityVM_UnitChangeEvent;
                }
                OnPropertyChanged("DensityVM");
            }
        }

        /// <summary>
        /// Gets or Sets the Temperature View Model
        /// </summary>
        public TemperatureViewModel TemperatureVM
        {
            get
            {
                // Mirrors DensityVM: the temperature handler is attached on creation, checked by
                // method name.
                if (mTemperatureVM == null)
                {
                    mTemperatureVM = new TemperatureViewModel();

                    if (!mTemperatureVM.IsEventUnitChangedRegistered("TemperatureVM_UnitChangeEvent"))
                    {
                        mTemperatureVM.UnitChange += TemperatureVM_UnitChangeEvent;
                    }
                }
                return mTemperatureVM;
            }
            set
            {
                mTemperatureVM = value;

                if (!mTemperatureVM.IsEventUnitChangedRegistered("TemperatureVM_UnitChangeEvent"))                    
                {
                    mTemperatureVM.UnitChange += TemperatureVM_UnitChangeEvent;
                }
                OnPropertyChanged("TemperatureVM");
            }
        }

        /// <summary>
        /// Gets or Sets the Density Table Product View Model
        /// </summary>
        public DensityTableViewModel DensityTableProductVM
        {
            get
            {
                // DensityUnit is copied from DensityVM once, when the table is created, which also
                // forces DensityVM into existence; this getter never updates it afterwards.
                if (mDensityTableProductVM == null)
                {
                    mDensityTableProductVM = new DensityTableViewModel()
                    {
                        DensityUnit = DensityVM.Unit.UnitKey
                    };                    
                }
                return mDensityTableProductVM;
            }
            set
            {
                // A replacing table view model is used as given; no DensityUnit or CoeffAUnit is
                // set on it here.
                mDensityTableProductVM = value;
                OnPropertyChanged("DensityTableProductVM");
            }
        }

        /// <summary>
        /// Gets or Sets the Density Table Carrier View Model
        /// </summary>
        public DensityTableViewModel DensityTableCarrierVM
        {
            get
            {                
                // Same creation rule as the product table: DensityUnit is taken from DensityVM
                // only at creation.
                if (mDensityTableCarrierVM == null)
                {
                    mDensityTableCarrierVM = new DensityTableViewModel()
                    {
                        DensityUnit = DensityVM.Unit.UnitKey                        
                    };                    
                }
                return mDensityTableCarrierVM;
            }
            set
            {
                mDensityTableCarrierVM = value;
                OnPropertyChanged("DensityTableCarrierVM");
            }
        }

        #endregion

        #region "Events"
        /// <summary>
        /// The confirmation event is raised only when the reference temperature, an operating range
        /// bound, a coefficient A or a table X value parses as a number. With empty inputs the unit
        /// change passes silently.
        /// </summary>
        private void TemperatureVM_UnitChangeEvent(object sender, UnitChangeEventArgs e)
        {
            if(CheckTriggerTempConfirmation())
            {
                if (TemperatureUnitChangeEvent != null)
                {
                    // The child's args pass through unchanged, so listeners get the OldUnit and
                    // NewUnit that ConvertTemperatureValues reads.
                    TemperatureUnitChangeEvent(this, e);
                }
            }
        }

        /// <summary>
        /// Tests fields in a fixed order and stops at the first one that converts to a number.
        /// ToFloatFromString is given NaN as its fallback, and NaN is read as no entry. For
        /// example, an empty reference temperature with OperatingRangeMin "25" returns true at the
        /// second test. Only the tables' X values are tested here, not Y values or reference
        /// densities.
        /// </summary>
        private bool CheckTriggerTempConfirmation()
        {
            bool isTriggered = false;

            float refTemp = ConversionUtility.ToFloatFromString(TemperatureVM.ReferenceTemp, float.NaN);

            if (!float.IsNaN(refTemp))
            {
                isTriggered = true;
            }
            else if (!float.IsNaN(ConversionUtility.ToFloatFromString(TemperatureVM.OperatingRangeMin, float.NaN))
                || !float.IsNaN(ConversionUtility.ToFloatFromString(TemperatureVM.OperatingRangeMax, float.NaN)))
            {
                isTriggered = true;
            }
            else if (!float.IsNaN(ConversionUtility.ToFloatFromString(DensityTableCarrierVM.CoefficientA, float.NaN))
                || !float.IsNaN(ConversionUtility.ToFloatFromString(DensityTableProductVM.CoefficientA, float.NaN)))
            {
                isTriggered = true;
            }
            else if (DensityTableCarrierVM.InputCollection.Where(
                p => !float.IsNaN(ConversionUtility.ToFloatFromString(p.XValue, float.NaN))
                ).Count() > 0)
            {
                isTriggered = true;
            }
            else if (DensityTableProductVM.InputCollection.Where(
                p => !float.IsNaN(ConversionUtility.ToFloatFromString(p.XValue, float.NaN))
                ).Count() > 0)
            {
                isTriggered = true;
            }
            return isTriggered;
        }

        /// <summary>
        /// Forwards in the same way as the temperature handler, guarded by the density check
        /// instead.
        /// </summary>
        private void DensityVM_UnitChangeEvent(object sender, UnitChangeEventArgs e)
        {
            if( CheckTriggerDensConfirmation())
            {
                if (DensityUnitChangeEvent != null)
                {
                    DensityUnitChangeEvent(this, e);
                }
            }
        }

        /// <summary>
        /// Looks only at reference densities and table Y values, carrier before product;
        /// coefficients and X values never trigger it. With every such field empty or non-numeric
        /// it returns false, and the unit change is not forwarded.
        /// </summary>
        private bool CheckTriggerDensConfirmation()
        {
            bool isTriggered = false;

            float refDensCarrier = ConversionUtility.ToFloatFromString(DensityTableCarrierVM.ReferenceDensity, float.NaN);

            if (!float.IsNaN(refDensCarrier))
            {
                isTriggered = true;
            }
            else if (DensityTableCarrierVM.InputCollection.Where(
                p => !float.IsNaN(ConversionUtility.ToFloatFromString(p.YValue, float.NaN))
                ).Count() > 0)
            {
                isTriggered = true;
            }
            else if (!float.IsNaN(ConversionUtility.ToFloatFromString(DensityTableProductVM.ReferenceDensity, float.NaN)))
            {
                isTriggered = true;
            }
            else if (DensityTableProductVM.InputCollection.Where(
                p => !float.IsNaN(ConversionUtility.ToFloatFromString(p.YValue, float.NaN))
                ).Count() > 0)
            {
                isTriggered = true;
            }
            return isTriggered;
        }

        /// <summary>
        /// Converts both tables from densityUnit.OldUnit to NewUnit. The index 1 passed to
        /// ToCollectionPairAnotherDisplayUnit selects the side that CheckTriggerDensConfirmation
        /// reads as YValue, while ConvertTemperatureValues passes 0 for X values. Coefficients and
        /// temperature fields are left as they are.
        /// </summary>
        public void ConvertDensityValues(UnitChangeEventArgs densityUnit)
        {
            StandardInputCollectionModel carrierInputCollectionModel = DensityTableCarrierVM.StandardInputModel;

            carrierInputCollectionModel.DataCollection = 
                ConversionUtility.ToCollectionPairAnotherDisplayUnit(
                carrierInputCollectionModel.DataCollection,
                densityUnit.OldUnit,
                densityUnit.NewUnit,
                1
                );
            carrierInputCollectionModel.ReferenceDensity = ConversionUtility.ToAnotherDisplayUnit(
                carrierInputCollectionModel.ReferenceDensity,
                densityUnit.OldUnit,
                densityUnit.NewUnit
                );

            // The edited model is assigned back through StandardInputModel, so the table receives
            // it through its setter rather than relying on the getter having returned the table's
            // own instance.
            DensityTableCarrierVM.StandardInputModel = carrierInputCollectionModel;

            StandardInputCollectionModel productInputCollectionModel = DensityTableProductVM.StandardInputModel;
            productInputCollectionModel.DataCollection =
                ConversionUtility.ToCollectionPairAnotherDisplayUnit(
                productInputCollectionModel.DataCollection,
                densityUnit.OldUnit,
                densityUnit.NewUnit,
                1
                );

            productInputCollectionModel.ReferenceDensity = ConversionUtility.ToAnotherDisplayUnit(
                productInputCollectionModel.ReferenceDensity,
                densityUnit.OldUnit,
                densityUnit.NewUnit
                );

            DensityTableProductVM.StandardInputModel = productInputCollectionModel;
        }

        /// <summary>
        /// Converts X values and coefficient A of both tables and sets each table's coefficient A
        /// unit label for the new unit. It then converts the reference temperature and operating
        /// range shown in TemperatureVM. Reference densities and Y values are not touched.
        /// </summary>
        public void ConvertTemperatureValues(UnitChangeEventArgs temperatureUnit)
        {
            //Carrier Xvalues conversion
            StandardInputCollectionModel carrierInputCollectionModel = DensityTableCarrierVM.StandardInputModel;

            carrierInputCollectionModel.DataCollection =
                ConversionUtility.ToCollectionPairAnotherDisplayUnit(
                carrierInputCollectionModel.DataCollection,
                temperatureUnit.OldUnit,
                temperatureUnit.NewUnit,
                0
                );

            // Coefficient A is converted at the Linear level, the same level used below for its
            // unit label.
            carrierInputCollectionModel.CoefficientA = ConversionUtility.ToCoeffAnotherDisplayUnit(
                carrierInputCollectionModel.CoefficientA,
                temperatureUnit.OldUnit,
                temperatureUnit.NewUnit,
                CoefficientLevel.Linear
                );

            DensityTableCarrierVM.StandardInputModel = carrierInputCollectionModel;

            //For Coefficient B Units, it is not affected by the unit change; it is disabled.
            DensityTableCarrierVM.CoeffAUnit = ConcentrationHelper.GetCoefficientUnits(temperatureUnit.NewUnit, CoefficientLevel.Linear);

            //Product Xvalues conversion
            StandardInputCollectionModel productInputCollectionModel = DensityTableProductVM.StandardInputModel;
            productInputCollectionModel.DataCollection =
                 ConversionUtility.ToCollectionPairAnotherDisplayUnit(
                 productInputCollectionModel.DataCollection,
                 temperatureUnit.OldUnit,
                 temperatureUnit.NewUnit,
                 0
                 );

            productInputCollectionModel.CoefficientA = ConversionUtility.ToCoeffAnotherDisplayUnit(
                productInputCollectionModel.CoefficientA,
                temperatureUnit.OldUnit,
                temperatureUnit.NewUnit,
                CoefficientLevel.Linear
                );

            DensityTableProductVM.StandardInputModel = productInputCollectionModel;

            //For Coefficient B Units, it is not affected by the unit change; it is disabled.
            DensityTableProductVM.CoeffAUnit = ConcentrationHelper.GetCoefficientUnits(temperatureUnit.NewUnit, CoefficientLevel.Linear);

            // The three temperature values are converted from this settings object, not from the
            // displayed strings, and it is read before any text field is cleared.
            TemperatureSettings tempSettings = TemperatureVM.TemperatureSettings;

            // Clearing first means that a NaN conversion, such as for a value never entered,
            // leaves the field empty instead of showing the number in the old unit.
            TemperatureVM.ReferenceTemp = string.Empty;
            float refTemp = ConversionUtility.ToAnotherDisplayUnit(
                tempSettings.ReferenceTemperature,
                temperatureUnit.OldUnit,
                temperatureUnit.NewUnit
                );

            if (!float.IsNaN(refTemp))
            {
                // Keeps up to five decimals and drops trailing zeros: a converted 25.1234567 shows
                // as "25.12346", and 20.5 as "20.5".
                TemperatureVM.ReferenceTemp = refTemp.ToString("0.#####");
            }

            TemperatureVM.OperatingRangeMin = string.Empty;
            refTemp = ConversionUtility.ToAnotherDisplayUnit(
                tempSettings.TemperatureRange.Minimum,
                temperatureUnit.OldUnit,
                temperatureUnit.NewUnit
                );
            if (!float.IsNaN(refTemp))
            {
                // Range bounds keep at most one decimal: 77.04 shows as "77" and 77.06 as "77.1".
                // The maximum below follows the same rule.
                TemperatureVM.OperatingRangeMin = refTemp.ToString("0.#");
            }

            TemperatureVM.OperatingRangeMax = string.Empty;
            refTemp = ConversionUtility.ToAnotherDisplayUnit(
                tempSettings.TemperatureRange.Maximum,
                temperatureUnit.OldUnit,
                temperatureUnit.NewUnit
                );
            if (!float.IsNaN(refTemp))
            {
                TemperatureVM.OperatingRangeMax = refTemp.ToString("0.#");
            }
        }
        #endregion

        #region "Methods"
        /// <summary>
        /// Matches handlers by method name only, ignoring case and the object the handler belongs
        /// to, so any subscriber whose method has that name counts. With no subscribers it returns
        /// false.
        /// </summary>
        public bool IsEventDensityUnitChangedRegistered(string methodName)
        {
            if (DensityUnitChangeEvent != null)
            {
                Delegate[] eventHandlers = DensityUnitChangeEvent.GetInvocationList();
                if (eventHandlers != null)
                {
                    if (eventHandlers.Where(p => p.Method.Name.Equals(methodName, StringComparison.InvariantCultureIgnoreCase)).Count() > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Uses the same name-based, case-insensitive lookup on TemperatureUnitChangeEvent's
        /// subscribers.
        /// </summary>
        public bool IsEventTemperatureUnitChangedRegistered(string methodName)
        {
            if (TemperatureUnitChangeEvent != null)
            {
                Delegate[] eventHandlers = TemperatureUnitChangeEvent.GetInvocationList();
                if (eventHandlers != null)
                {
                    if (eventHandlers.Where(p => p.Method.Name.Equals(methodName, StringComparison.InvariantCultureIgnoreCase)).Count() > 0)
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

/*
 * Coordinates the density and temperature inputs of the standard concentration mode: it owns a
 * density view model, a temperature view model and two density table view models labelled Product
 * and Carrier, each created lazily on first access. Reading StandardRequestModel copies the
 * current child settings and table models into the request model, while assigning it pushes them
 * back out to the children through SetDensityTable. Unit change events from the density and
 * temperature view models are re-raised from this class. ConvertDensityValues and
 * ConvertTemperatureValues take the same event arguments and rewrite stored values and unit labels
 * in the new unit. Revision feeds into every coefficient unit label, so those labels are rebuilt
 * whenever it is set.
 */
using System;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct4.UI.Concentration.ConcentrationModel;
using Welbetor.IA.Rcct4.UI.Concentration.Resources;
using System.Linq;

namespace Welbetor.IA.Rcct4.UI.Concentration.Standard
{
    /// <summary>
    /// Master ViewModel of Density and Temperature sections. 
    /// </summary>
    public class StandardInputViewModel : ViewModelBase
    {
        /// <summary>
        /// Event handler for value density Unit change
        /// </summary>
        public event EventHandler<UnitChangeEventArgs> DensityUnitChangeEvent;

        /// <summary>
        /// Event handler for Temperature Unit change
        /// </summary>
        public event EventHandler<UnitChangeEventArgs> TemperatureUnitChangeEvent;

        #region Private Members

        /// <summary>
        /// Reference to Standard Input model (density and temperature) model
        /// </summary>
        StandardRequestModel mStandardRequestModel;

        /// <summary>
        /// Temperature ViewModel
        /// </summary>
        TemperatureViewModel mTemperatureVM;

        /// <summary>
        /// Density ViewModel
        /// </summary>
        DensityViewModel mDensityVM;

        /// <summary>
        /// Density Table Product ViewModel
        /// </summary>
        DensityTableViewModel mDensityTableProductVM;

        /// <summary>
        /// Density Table Carrier ViewModel
        /// </summary>
        DensityTableViewModel mDensityTableCarrierVM;
        
        /// <summary>
        /// Substance name
        /// </summary>
        string substanceName;

        /// <summary>
        /// Concentration revision
        /// </summary>
        private string revision;
        #endregion

        #region Constructors

        /// <summary>
        /// Reading TemperatureVM and the two table properties here creates them, and creating a
        /// table in turn creates DensityVM; the coefficient labels are built for degrees Celsius
        /// with Revision still null, since nothing has set it yet.
        /// </summary>
        public StandardInputViewModel()
        {
            TemperatureVM.TemperatureSettings.CommonSettings.MassFlowAccuracy = (float)0.1;
            DensityTableCarrierVM.CoeffAUnit = ConcentrationHelper.GetCoefficientUnits(Welbetor.IA.Rcct.Common.EnumUnit.kUnitDegC, CoefficientLevel.Linear, this.Revision);
            DensityTableProductVM.CoeffAUnit = ConcentrationHelper.GetCoefficientUnits(Welbetor.IA.Rcct.Common.EnumUnit.kUnitDegC, CoefficientLevel.Linear, this.Revision);
            DensityTableCarrierVM.CoeffBUnit = ConcentrationHelper.GetCoefficientUnits(Welbetor.IA.Rcct.Common.EnumUnit.kUnitDegC, CoefficientLevel.Squared, this.Revision);
            DensityTableProductVM.CoeffBUnit = ConcentrationHelper.GetCoefficientUnits(Welbetor.IA.Rcct.Common.EnumUnit.kUnitDegC, CoefficientLevel.Squared, this.Revision);
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Setting Revision rebuilds the linear (A) and squared (B) coefficient unit labels of both
        /// tables from each table's own current temperature unit; it raises no property change
        /// notification of its own.
        /// </summary>
        public string Revision
        {
            get { return revision; }
            set
            {
                revision = value;
                DensityTableCarrierVM.CoeffAUnit = ConcentrationHelper.GetCoefficientUnits(DensityTableCarrierVM.TemperatureUnit, CoefficientLevel.Linear, revision);
                DensityTableCarrierVM.CoeffBUnit = ConcentrationHelper.GetCoefficientUnits(DensityTableCarrierVM.TemperatureUnit, CoefficientLevel.Squared, revision);

                DensityTableProductVM.CoeffAUnit = ConcentrationHelper.GetCoefficientUnits(DensityTableProductVM.TemperatureUnit, CoefficientLevel.Linear, revision);
                DensityTableProductVM.CoeffBUnit = ConcentrationHelper.GetCoefficientUnits(DensityTableProductVM.TemperatureUnit, CoefficientLevel.Squared, revision);
            }
        }

        public string SubstanceName
        {
            get { return substanceName; }
            set
            {
                substanceName = value;
                OnPropertyChanged("SubstanceName");
            }
        }

        /// <summary>
        /// Model representing current data, specified for Standard concentration mode.
        /// </summary>
        public StandardRequestModel StandardRequestModel
        {
            // Every read rebuilds the request model from the children: the density and temperature
            // settings objects and both table models are written into it, so the returned model
            // reflects the current child view models rather than whatever was assigned earlier. A
            // new model is created on the first read if none was set.
            get
            {
                if (mStandardRequestModel == null)
                {
                    mStandardRequestModel = new StandardRequestModel();
                }
                this.mStandardRequestModel.ConcentrationSettings.DensitySettings = this.DensityVM.DensitySettings;
                this.mStandardRequestModel.ConcentrationSettings.TemperatureSettings = this.TemperatureVM.TemperatureSettings;
                mStandardRequestModel.CarrierCollection = DensityTableCarrierVM.StandardInputModel;
                mStandardRequestModel.ProductCollection = DensityTableProductVM.StandardInputModel;
                return this.mStandardRequestModel;
            }
            set
            {
                // The assigned model must carry non-null ConcentrationSettings with density and
                // temperature settings and their units, because SetDensityTable reads through them
                // at once.
                mStandardRequestModel = value;
                SetDensityTable();
            }
        }

        /// <summary>
        /// Check for data error in model and properties
        /// </summary>
        public bool ContainsDataError
        {
            get
            {
                // All four children are queried without stopping at the first error, so each
                // ContainsDataError getter runs on every read; the result is true if any one of
                // them reports an error.
                bool hasError = false;

                if (this.DensityVM.ContainsDataError)
                {
                    hasError = true;
                }

                if (this.TemperatureVM.ContainsDataError)
                {
                    hasError = true;
                }

                if (this.DensityTableProductVM.ContainsDataError)
                {
                    hasError = true;
                }

                if (this.DensityTableCarrierVM.ContainsDataError)
                {
                    hasError = true;
                }
                return hasError;
            }
        }
        
        /// <summary>
        /// Property for Density tab
        /// </summary>
        public DensityViewModel DensityVM
        {
            get
            {
                // The name check keeps the handler from being attached twice to the same view
                // model; it matches by method name, so it also holds when a view model comes back
                // in through the setter.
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
                // A null assignment is ignored, keeping the current view model and raising no
                // notification.
                if (value != null)
                {
                    mDensityVM = value;
                    if (!mDensityVM.IsEventUnitChangedRegistered("DensityVM_UnitChangeEvent"))
                    {
                        mDensityVM.UnitChange += DensityVM_UnitChangeEvent;
                    }
                    OnPropertyChanged("DensityVM");
                }
            }
        }

        /// <summary>
        /// Property for Temperature tab
        /// </summary>
        public TemperatureViewModel TemperatureVM
        {
            get
            {
                // Same lazy creation and single subscription as DensityVM, forwarding to
                // TemperatureVM_UnitChangeEvent.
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
                if (value != null)
                {
                    mTemperatureVM = value;
                    if (!mTemperatureVM.IsEventUnitChangedRegistered("TemperatureVM_UnitChangeEvent"))
                    {
                        mTemperatureVM.UnitChange += TemperatureVM_UnitChangeEvent;
                    }
                    OnPropertyChanged("TemperatureVM");
                }
            }
        }

        public DensityTableViewModel DensityTableProductVM
        {
            get
            {
                // A new Product table takes its density and temperature units from DensityVM and
                // TemperatureVM at creation time; later unit changes reach it through
                // SetDensityTable or the Convert methods.
                if (mDensityTableProductVM == null)
                {
                    mDensityTableProductVM = new DensityTableViewModel() { DensityUnit = this.DensityVM.Unit.UnitKey, TemperatureUnit = TemperatureVM.TemperatureSettings.CommonSettings.Unit.UnitKey };
                    mDensityTableProductVM.DataInputSelected = true;
                }
                // The type label is reapplied on every read, so an instance assigned through the
                // setter is relabelled Product the first time it is read.
                mDensityTableProductVM.DensityTableType = "Product";
                return mDensityTableProductVM;
            }
            set
            {
                if (value != null)
                {
                    mDensityTableProductVM = value;
                    OnPropertyChanged("DensityTableProductVM");
                }
            }
        }

        public DensityTableViewModel DensityTableCarrierVM
        {
            get
            {
                // Created the same way as the Product table, but labelled Carrier on every read.
                if (mDensityTableCarrierVM == null)
                {
                    mDensityTableCarrierVM = new DensityTableViewModel() { DensityUnit = this.DensityVM.Unit.UnitKey, TemperatureUnit = TemperatureVM.TemperatureSettings.CommonSettings.Unit.UnitKey };
                    mDensityTableCarrierVM.DataInputSelected = true;
                }
                mDensityTableCarrierVM.DensityTableType = "Carrier";
                return mDensityTableCarrierVM;
            }
            set
            {
                if (value != null)
                {
                    mDensityTableCarrierVM = value;
                    OnPropertyChanged("DensityTableCarrierVM");
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Set DensityTable by reading given properties
        /// </summary>
        private void SetDensityTable()
        {
            // Pushes an assigned request model into the children: the settings objects first, then
            // both tables' temperature and density units taken from those settings, and only then
            // the carrier and product table models.
            DensityVM.DensitySettings = mStandardRequestModel.ConcentrationSettings.DensitySettings;
            TemperatureVM.TemperatureSettings = mStandardRequestModel.ConcentrationSettings.TemperatureSettings;
            DensityTableCarrierVM.TemperatureUnit = mStandardRequestModel.ConcentrationSettings.TemperatureSettings.CommonSettings.Unit.UnitKey;
            DensityTableProductVM.TemperatureUnit = mStandardRequestModel.ConcentrationSettings.TemperatureSettings.CommonSettings.Unit.UnitKey;
            DensityTableCarrierVM.DensityUnit = mStandardRequestModel.ConcentrationSettings.DensitySettings.Unit.UnitKey;
            DensityTableProductVM.DensityUnit = mStandardRequestModel.ConcentrationSettings.DensitySettings.Unit.UnitKey;
            DensityTableCarrierVM.StandardInputModel = mStandardRequestModel.CarrierCollection;
            DensityTableProductVM.StandardInputModel = mStandardRequestModel.ProductCollection;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Updates the values by converting from one unit to another
        /// </summary>
        /// <param name="densityUnit">Event Argument</param>
        public void ConvertDensityValues(UnitChangeEventArgs densityUnit, bool isConvert = true)
        {
            // Null arguments return with nothing changed. Both tables take the new density unit
            // even when isConvert is false; with isConvert true the Y column of each table and its
            // reference density are converted from OldUnit to NewUnit, and the table model is then
            // written back through StandardInputModel.
            if (densityUnit == null)
            {
                return;
            }
            DensityTableProductVM.DensityUnit = densityUnit.NewUnit;
            DensityTableCarrierVM.DensityUnit = densityUnit.NewUnit;
            StandardInputCollectionModel carrierDensityTalbeModel = this.DensityTableCarrierVM.StandardInputModel;
            // convert density unit
            try
            {
                if (isConvert)
                {
                    // Only the Y column, which holds density, is converted here; temperatures in X
                    // are left alone. If converting the rows overflows, AssignNew is never reached
                    // and the rows keep their previous values.
                    carrierDensityTalbeModel.DataCollection.AssignNew(carrierDensityTalbeModel.DataCollection.ToCollectionPairAnotherDisplayUnit(densityUnit.OldUnit, densityUnit.NewUnit,(int)CommonProperty.PropertyList.Y));
                    if (carrierDensityTalbeModel.ReferenceDensity != null)
                    {
                        carrierDensityTalbeModel.ReferenceDensity = carrierDensityTalbeModel.ReferenceDensity.Value.ToAnotherDisplayUnit(densityUnit.OldUnit, densityUnit.NewUnit);
                    }
                }
            }
            catch (OverflowException)
            {
                // Any overflow in this block, from the rows or from the reference density, clears
                // the reference density in both the model and the table's text, so it shows blank.
                carrierDensityTalbeModel.ReferenceDensity = null;
                DensityTableCarrierVM.ReferenceDensity = string.Empty;
            }
            
            this.DensityTableCarrierVM.StandardInputModel = carrierDensityTalbeModel;
            // The product table goes through the same steps in its own try block, so an overflow
            // in the carrier table does not stop its conversion.
            StandardInputCollectionModel productVM = this.DensityTableProductVM.StandardInputModel;
            try
            {
                if (isConvert)
                {
                    productVM.DataCollection.AssignNew(productVM.DataCollection.ToCollectionPairAnotherDisplayUnit(densityUnit.OldUnit, densityUnit.NewUnit, (int)CommonProperty.PropertyList.Y));
                    if (productVM.ReferenceDensity != null)
                    {
                        productVM.ReferenceDensity = productVM.ReferenceDensity.Value.ToAnotherDisplayUnit(densityUnit.OldUnit, densityUnit.NewUnit);
                    }
                }
            }
            catch (OverflowException)
            {
                productVM.ReferenceDensity = null;
                DensityTableProductVM.ReferenceDensity = string.Empty;
            }
            this.DensityTableProductVM.StandardInputModel = productVM;
        }

        /// <summary>
        /// Updates the values by converting from one unit to another
        /// </summary>
        /// <param name="temperatureUnit">Event Argument</param>
        public void ConvertTemperatureValues(UnitChangeEventArgs temperatureUnit, bool isConvert = true)
        {
            // Null arguments return with nothing changed. For each table the X column, which holds
            // temperature, is converted, the table's temperature unit is updated, coefficient A is
            // converted as a linear and B as a squared temperature coefficient, and the unit
            // labels are rebuilt for the new unit and the current Revision. Unlike the density
            // conversion, overflows from these table and coefficient conversions are not caught
            // here and reach the caller.
            if (temperatureUnit == null)
            {
                return;
            }

            decimal tempValue;

            // convert
            StandardInputCollectionModel carrierDensityVM = this.DensityTableCarrierVM.StandardInputModel;
            if (isConvert)
            {
                carrierDensityVM.DataCollection.AssignNew(carrierDensityVM.DataCollection.ToCollectionPairAnotherDisplayUnit(temperatureUnit.OldUnit, temperatureUnit.NewUnit, (int)CommonProperty.PropertyList.X));
            }
            // The temperature unit is set between the row and coefficient conversions, and is set
            // even when isConvert is false.
            this.DensityTableCarrierVM.TemperatureUnit = temperatureUnit.NewUnit;
            if (isConvert)
            {
                if (carrierDensityVM.CoefficientA != null)
                {
                    carrierDensityVM.CoefficientA = carrierDensityVM.CoefficientA.Value.ToCoeffAnotherDisplayUnit(temperatureUnit.OldUnit, temperatureUnit.NewUnit,CoefficientLevel.Linear);
                }
                if (carrierDensityVM.CoefficientB != null)
                {
                    carrierDensityVM.CoefficientB = carrierDensityVM.CoefficientB.Value.ToCoeffAnotherDisplayUnit(temperatureUnit.OldUnit, temperatureUnit.NewUnit, CoefficientLevel.Squared);
                }
            }
            this.DensityTableCarrierVM.StandardInputModel = carrierDensityVM;
            this.DensityTableCarrierVM.CoeffAUnit = ConcentrationHelper.GetCoefficientUnits(temperatureUnit.NewUnit, CoefficientLevel.Linear, this.Revision);
            this.DensityTableCarrierVM.CoeffBUnit = ConcentrationHelper.GetCoefficientUnits(temperatureUnit.NewUnit, CoefficientLevel.Squared, this.Revision);

            StandardInputCollectionModel productDensityVM = this.DensityTableProductVM.StandardInputModel;
            if (isConvert)
            {
                productDensityVM.DataCollection.AssignNew(productDensityVM.DataCollection.ToCollectionPairAnotherDisplayUnit(temperatureUnit.OldUnit, temperatureUnit.NewUnit, (int)CommonProperty.PropertyList.X));
            }
            this.DensityTableProductVM.TemperatureUnit = temperatureUnit.NewUnit;
            if (isConvert)
            {
                if (productDensityVM.CoefficientA != null)
                {
                    productDensityVM.CoefficientA = productDensityVM.CoefficientA.Value.ToCoeffAnotherDisplayUnit(temperatureUnit.OldUnit, temperatureUnit.NewUnit, CoefficientLevel.Linear);
                }
                if (productDensityVM.CoefficientB != null)
                {
                    productDensityVM.CoefficientB = productDensityVM.CoefficientB.Value.ToCoeffAnotherDisplayUnit(temperatureUnit.OldUnit, temperatureUnit.NewUnit, CoefficientLevel.Squared);
                }
            }
            this.DensityTableProductVM.StandardInputModel = productDensityVM;
            this.DensityTableProductVM.CoeffAUnit = ConcentrationHelper.GetCoefficientUnits(temperatureUnit.NewUnit, CoefficientLevel.Linear, this.Revision);
            this.DensityTableProductVM.CoeffBUnit = ConcentrationHelper.GetCoefficientUnits(temperatureUnit.NewUnit, CoefficientLevel.Squared, this.Revision);

            // The operating range and reference temperature fields are handled last; each
            // conversion reads the value held in the settings, not the text, and the text is
            // parsed only to decide whether the field held a number.
            var temperatureVM = this.TemperatureVM.TemperatureSettings;
            if (isConvert)
            {
                // A parsable field is cleared first and refilled only if the conversion returns a
                // value without overflow, so a null result or an overflow leaves it empty; an
                // unparsable field, such as blank or "abc", is simply cleared.
                if (decimal.TryParse(this.TemperatureVM.OperatingRangeMax, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out tempValue))
                {
                    this.TemperatureVM.OperatingRangeMax = string.Empty;
                    try
                    {
                        decimal? convertedValue = temperatureVM.TemperatureRange.Maximum.ToAnotherDisplayUnit(temperatureUnit.OldUnit, temperatureUnit.NewUnit);
                        if (convertedValue != null)
                        {
                            this.TemperatureVM.OperatingRangeMax = convertedValue.Value.ToDecimalString();
                        }
                    }
                    catch (OverflowException)
                    {
                    }
                }
                else
                {
                    this.TemperatureVM.OperatingRangeMax = string.Empty;
                }

                if (decimal.TryParse(this.TemperatureVM.OperatingRangeMin, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out tempValue))
                {
                    this.TemperatureVM.OperatingRangeMin = string.Empty;
                    try
                    {
                        decimal? convertedValue = temperatureVM.TemperatureRange.Minimum.ToAnotherDisplayUnit(temperatureUnit.OldUnit, temperatureUnit.NewUnit);
                        if (convertedValue != null)
                        {
                            this.TemperatureVM.OperatingRangeMin = convertedValue.Value.ToDecimalString();
                        }
                    }
                    catch (OverflowException)
                    {
                    }
                }
                else
                {
                    this.TemperatureVM.OperatingRangeMin = string.Empty;
                }

                if (decimal.TryParse(this.TemperatureVM.ReferenceTemp, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out tempValue))
                {
                    this.TemperatureVM.ReferenceTemp = string.Empty;
                    try
                    {
                        decimal? convertedValue = temperatureVM.ReferenceTemperature.ToAnotherDisplayUnit(temperatureUnit.OldUnit, temperatureUnit.NewUnit);
                        if (convertedValue != null)
                        {
                            // The reference temperature is formatted with ToString in the current
                            // culture, whereas the range limits use ToDecimalString.
                            this.TemperatureVM.ReferenceTemp = convertedValue.Value.ToString(System.Globalization.CultureInfo.CurrentCulture);
                        }
                    }
                    catch (OverflowException)
                    {
                    }
                }
                else
                {
                    this.TemperatureVM.ReferenceTemp = string.Empty;
                    return;
                }
            }
            else
            {
                // Without conversion each text field is assigned to itself, so its setter runs
                // again with the same text.
                this.TemperatureVM.OperatingRangeMax = this.TemperatureVM.OperatingRangeMax;
                this.TemperatureVM.OperatingRangeMin = this.TemperatureVM.OperatingRangeMin;
                this.TemperatureVM.ReferenceTemp = this.TemperatureVM.ReferenceTemp;
            }
        }

        /// <summary>
        /// Event Handler for density unit change
        /// </summary>
        private void DensityVM_UnitChangeEvent(object sender, UnitChangeEventArgs e)
        {
            // Re-raises the density view model's unit change with this view model as sender and
            // the original arguments.
            if (DensityUnitChangeEvent != null)
            {
                this.DensityUnitChangeEvent(this, e);
            }
        }

        /// <summary>
        /// Event Handler for Temperature unit change
        /// </summary>
        private void TemperatureVM_UnitChangeEvent(object sender, UnitChangeEventArgs e)
        {
            // Re-raises the temperature view model's unit change the same way.
            if (TemperatureUnitChangeEvent != null)
            {
                this.TemperatureUnitChangeEvent(this, e);
            }
        }

        /// <summary>
        /// Check input value in Carrier or Product that temperature unit will change
        /// </summary>
        /// <returns></returns>
        private bool CheckTriggerTempConfirmation()
        {
            // Returns true when any temperature-dependent input holds a number: a parsable
            // reference temperature, or any carrier or product row whose X text converts to a
            // float. The checks run in that order and stop at the first match. A row counts as
            // filled only when ConversionUtility returns something other than the NaN fallback.
            bool closeState = false;

            decimal tempValue;
            
            // temperature text
            if (decimal.TryParse(TemperatureVM.ReferenceTemp, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out tempValue))
            {
                closeState = true;
            }
            // carrier x:temp
            else if (DensityTableCarrierVM.InputCollection.Count(p => !float.IsNaN(ConversionUtility.ToFloatFromString(p.XValue, float.NaN))) > 0)
            {
                closeState = true;
            }
            // product x:temp
            else if (DensityTableProductVM.InputCollection.Count(p => !float.IsNaN(ConversionUtility.ToFloatFromString(p.XValue, float.NaN))) > 0)
            {
                closeState = true;
            }

            return closeState;
        }

        /// <summary>
        /// Check input value in Carrier or Product that density unit will change
        /// </summary>
        /// <returns></returns>
        private bool CheckTriggerDensConfirmation()
        {
            // Same pattern for density inputs: carrier reference density, carrier Y values,
            // product reference density, then product Y values, stopping at the first one that
            // holds a number.
            bool closeState = false;
             // carrier ref
            if (!float.IsNaN(ConversionUtility.ToFloatFromString(DensityTableCarrierVM.ReferenceDensity, float.NaN)))
            {
                closeState = true;
            }
            // carrier y:dens
            else if (DensityTableCarrierVM.InputCollection.Count(p => !float.IsNaN(ConversionUtility.ToFloatFromString(p.YValue, float.NaN))) > 0)
            {
                closeState = true;
            }
            // product ref
            else if (!float.IsNaN(ConversionUtility.ToFloatFromString(DensityTableProductVM.ReferenceDensity, float.NaN)))
            {
                closeState = true;
            }
            // product y:dens
            else if (DensityTableProductVM.InputCollection.Count(p => !float.IsNaN(ConversionUtility.ToFloatFromString(p.YValue, float.NaN))) > 0)
            {
                closeState = true;
            }

            return closeState;
        }
        #endregion

        public bool IsEventDensityUnitChangedRegistered(string methodName)
        {
            // Looks through the event's subscribers for a method with the given name, ignoring
            // case; only the method name is compared, so a same-named handler on any object
            // matches. An event with no subscribers returns false.
            if (this.DensityUnitChangeEvent != null)
            {
                Delegate[] invocationlist = this.DensityUnitChangeEvent.GetInvocationList();
                if (invocationlist != null)
                {
                    if (invocationlist.Count(p => p.Method.Name.Equals(methodName, StringComparison.InvariantCultureIgnoreCase)) > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool IsEventTemperatureUnitChangedRegistered(string methodName)
        {
            // Same name-based lookup, for the temperature unit change event.
            if (this.TemperatureUnitChangeEvent != null)
            {
                Delegate[] invocationlist = this.TemperatureUnitChangeEvent.GetInvocationList();
                if (invocationlist != null)
                {
                    if (invocationlist.Count(p => p.Method.Name.Equals(methodName, StringComparison.InvariantCultureIgnoreCase)) > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}

/*
 * Drives the wizard page where a primary flow element and its pipe are set up: it loads a stored
 * primary element record, splits it into a device part and a pipe part for two child view models,
 * and on save writes the edited values back into that same record and sends it. Loading starts in
 * InitViewModel, which sends one request whose reply is handled by OnInitViewModelCompleted.
 * Saving starts in ProcessData, which validates, converts the entered diameters and temperatures
 * to millimetres and Kelvin, runs range checks, and only then copies the other fields with
 * StoreValues. The checks are switched on or off by the NotAccelabar and NotPitotTube flags, which
 * events from the device-type selection set. Each out-of-range value asks the user through a
 * Yes/No box, and only a No answer rejects the save.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using Welbetor.IA.ExpandFcw.Datatypes;
using Welbetor.IA.ExpandFcw.Datatypes.Messages;
using GetPrimaryElementSetupInfoRequestMessage = Welbetor.IA.ExpandFcw.Datatypes.Messages.GetPrimaryElementSetupInfoRequestMessage;
using GetPrimaryElementSetupInfoResponseMessage = Welbetor.IA.ExpandFcw.Datatypes.Messages.GetPrimaryElementSetupInfoResponseMessage;
using SetPrimaryElementInfoRequestMessage = Welbetor.IA.ExpandFcw.Datatypes.Messages.SetPrimaryElementInfoRequestMessage;
using Welbetor.IA.ExpandFcw.Datatypes.PrimaryDeviceAndPipeSetup;
using Welbetor.IA.Fcw.Calculations.Commons.Conversion;
using Welbetor.IA.Fcw.Common.Utility;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Actions;
using Welbetor.IA.Fcw.Datatypes.Data;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Datatypes.Units;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.UI.Common.Utility;
using Res = Welbetor.IA.Fcw.Resource.Properties;
using SI = Welbetor.IA.Fcw.Datatypes.Units.SI;

namespace Welbetor.IA.ExpandFcw.UI.PrimaryDeviceAndPipeSetup
{
    /// <summary>
    /// ViewModel for Primary Device Selcetion screen
    /// </summary>
    public class PrimaryDeviceAndPipeSetupViewModel : FcwWizardContext
    {
        /// <summary>
        /// Delegate to notify changes to the Imagesource, due to change of Primary Device Type Selection
        /// </summary>
        /// <param name="imageSource">Image</param>
        public delegate void ImageSourceUpdate(string imageSource);

        /// <summary>
        /// Pipe setup view model.
        /// </summary>
        private PipeSetupViewModel pipeSetup;

        /// <summary>
        /// Prmiary device setup view model.
        /// </summary>
        private PrimaryDeviceSetupViewModel primaryDeviceSetup;

        /// <summary>
        /// Primary element information object.
        /// </summary>
        private Welbetor.IA.Fcw.Calculations.Datatypes.Expand.PrimaryElementSetupInformation primaryElementInfo;

        /// <summary>
        /// Linked Custom Actions
        /// </summary>
        private readonly List<FcwApplicationSpecificActionItem> customActions;

        /// <summary>
        /// Linked Standard Actions
        /// </summary>
        private readonly List<FcwStandardActionItem> standardActions;

        /// <summary>
        /// Value indicates if current region is Japan.
        /// </summary>
        private readonly bool isJapanCurrentRegion;

        /// <summary>
        /// Receive event when the ImageSource is Updated
        /// </summary>
        public event ImageSourceUpdate ImageSourceUpdated;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrimaryDeviceAndPipeSetupViewModel" /> class. 
        /// </summary>
        public PrimaryDeviceAndPipeSetupViewModel()
        {
            // Both lists start empty, and the GetCustomActions and GetStandardActions overrides
            // return these same instances rather than copies.
            this.customActions = new List<FcwApplicationSpecificActionItem>();
            this.standardActions = new List<FcwStandardActionItem>();
            // The region is read once per instance. During loading it decides whether a stored
            // unit number that the SI enums do not define falls back to the default unit or is
            // cast as it stands.
            isJapanCurrentRegion = SystemUtil.IsJapanCurrentRegion();
        }

        /// <summary>
        /// Gets or sets Pipe Setup View Model
        /// </summary>
        public PipeSetupViewModel PipeSetup
        {
            get
            {
                // Lazy creation means this getter never returns null. If null is assigned through
                // the setter, the next read builds a fresh, uninitialized PipeSetupViewModel.
                return this.pipeSetup ?? (this.pipeSetup = new PipeSetupViewModel());
            }

            set
            {
                // Raising PropertyChanged lets bound views pick up the new child view model. The
                // setter does not call Initialize, so an assigned instance shows whatever state it
                // already holds.
                this.pipeSetup = value;
                OnPropertyChanged("PipeSetup");
            }
        }

        /// <summary>
        /// Gets or sets Primary device type selection View Model
        /// </summary>
        public PrimaryDeviceSetupViewModel PrimaryDeviceSetup
        {
            get
            {
                // Creation and the DeviceTypeUpdated subscription happen together, so image
                // forwarding is wired only for an instance this getter builds. An instance passed
                // to the setter gets no handler from this class.
                if (this.primaryDeviceSetup == null)
                {
                    this.primaryDeviceSetup = new PrimaryDeviceSetupViewModel();
                    // Hooks the device-type selector so each change of device type is passed on
                    // through ImageSourceUpdated to whoever listens on this view model.
                    this.primaryDeviceSetup.PrimaryDeviceType.DeviceTypeUpdated += this.PrimaryDeviceType_ImageSourceUpdated;
                }

                return this.primaryDeviceSetup;
            }

            set
            {
                this.primaryDeviceSetup = value;
                OnPropertyChanged("PrimaryDeviceSetup");
            }
        }

        /// <summary>
        /// To get the image source when the selection in the Primary Device Dropdown gets changed
        /// </summary>
        /// <param name="imageSource">Image Source</param>
        private void PrimaryDeviceType_ImageSourceUpdated(string imageSource)
        {
            // With no subscribers the event field is null, and invoking it would throw, so
            // forwarding is skipped in that case.
            if (this.ImageSourceUpdated != null)
            {
                this.ImageSourceUpdated(imageSource);
            }
        }

        /// <summary>
        /// <para>Implements abstract <see cref="FcwWizardContext.GetImageSource"/>.</para>
        /// </summary>
        /// 
        /// <returns>Always empty</returns>
        protected override string GetImageSource()
        {
            //Not required here
            return string.Empty;
        }

        /// <summary>
        /// <para>Implements abstract <see cref="FcwWizardContext.GetCustomActions"/>.</para>
        /// </summary>
        /// <returns>The user defined actions.</returns>
        protected override IEnumerable<FcwApplicationSpecificActionItem> GetCustomActions()
        {
            // The same list instance is returned on each call, so anything a caller does to it is
            // seen by later callers.
            return this.customActions;
        }

        /// <summary>
        /// <para>Implements abstract <see cref="FcwWizardContext.GetStandardActions"/>.</para>
        /// </summary>
        /// <returns>The standard actions.</returns>
        protected override IEnumerable<FcwStandardActionItem> GetStandardActions()
        {
            return this.standardActions;
        }

        /// <summary>
        /// <para>Implements abstract <see cref="FcwWizardContext.InitViewModel"/>.</para>
        /// </summary>
        protected override void InitViewModel()
        {
            // Only one request is sent, and the callback reads just responses[0]. The reply must
            // therefore sit in the first slot for loading to succeed.
            List<FcwRequestMessage> requests = new List<FcwRequestMessage>
            {
                new GetPrimaryElementSetupInfoRequestMessage()
            };

            // ProcessMessage receives the callback. The wizard's initialize result is reported
            // from OnInitViewModelCompleted, not from this method, so nothing after this call may
            // assume the data is loaded.
            this.Context.UiDataAccessProxyAgent.ProcessMessage(requests, this.OnInitViewModelCompleted);
        }

        /// <summary>
        /// Init wizard view model from configured action item.
        /// </summary>
        /// <param name="responses">Output of the requests.</param>
        private void OnInitViewModelCompleted(List<FcwResponseMessage> responses)
        {
            // A null or empty response list skips this block and ends at the Failed report at the
            // bottom of the method.
            if (responses != null && responses.Count > 0)
            {
                // Process data.
                var responseMessage = responses[0] as GetPrimaryElementSetupInfoResponseMessage;
                // The as-cast yields null when the first reply is some other message type. The
                // null-conditional then covers both a missing reply and a reply without a payload,
                // and Failed is reported before any handler is attached or any state is changed.
                if (responseMessage?.PrimaryElementSetupInfo == null)
                {
                    OnInitializeCompleted_Handler(WizardResultCode.Failed);
                    return;
                }

                //Subscribe to event to Notify change in PipeDiameterStatus
                this.primaryDeviceSetup.PrimaryDeviceType.updatePipeDiameterStatus += (sender, boolvalue) =>
                {
                    // The event argument carries the flag in BoolValue. It is copied as is, so a
                    // true value enables the pipe diameter range checks at save time.
                    pipeSetup.NotAccelabar=boolvalue.BoolValue;
                };

                //Subscribe to event to Notify change in PrimaryDiameterAndTempStatus
                this.primaryDeviceSetup.PrimaryDeviceType.updatePrimaryDiameterAndTempStatus += (sender, boolvalue) =>
                {
                    // A true value makes IsPeDiameterStandardValid run its diameter thresholds. A
                    // false value makes it and IsCurrentBetaValid return true without asking.
                    primaryDeviceSetup.NotPitotTube=boolvalue.BoolValue;
                };

                //Subscribe to event to Notify change in PrimaryDiameterMaterial
                this.primaryDeviceSetup.PrimaryDeviceType.updatePrimaryDiameterMaterial += (sender, boolvalue) =>
                {
                    // Only toggles whether the material choice is enabled on the device part. The
                    // chosen material is still written back by StoreValues either way.
                    primaryDeviceSetup.IsMaterialEnabled=boolvalue.BoolValue;
                };

                // From here on this one record is the shared state of the page:
                // StoreSelectedUnitValues and StoreValues write into it, the range checks read
                // from it, and the save request sends it back.
                this.primaryElementInfo = responseMessage.PrimaryElementSetupInfo;

                // The device type code is rebuilt from the stored code number and stored name, so
                // the device view model starts from what was last saved.
                var primaryDeviceTypeCode = new PrimaryDeviceTypeCode()
                {
                    ID = primaryElementInfo.UI_PEPrimaryDeviceCode,
                    Description = primaryElementInfo.UI_PEName
                };

                // The sensor type is rebuilt from the stored subcode and sensor type name in the
                // same way.
                var sensorTypeCode = new SensorTypeCode()
                {
                    ID = primaryElementInfo.UI_PESubcode,
                    TypeName = this.primaryElementInfo.UI_PESensorTypeName
                };

                // UI_PEType is stored as an int and is cast straight to the PrimaryDeviceType
                // enum, and the type, device code and sensor code are wrapped together for the
                // device view model.
                var setupInfo = new PrimaryDeviceSetupInfo(new PrimaryDeviceTypeInfo((PrimaryDeviceType)primaryElementInfo.UI_PEType, primaryDeviceTypeCode, sensorTypeCode));
                // In the Japan region, a stored diameter unit number that SI.DiameterUnits does
                // not define is replaced by default(DiameterUnits). The number itself is kept with
                // no conversion. Outside that region the number is cast as it stands, even if the
                // enum does not define it.
                if (isJapanCurrentRegion && (!Enum.IsDefined(typeof(SI.DiameterUnits), primaryElementInfo.UI_PEDiameterUnit)))
                {
                    setupInfo.Diameter = new DiameterDataValue() { Unit = default(DiameterUnits), Value = primaryElementInfo.UI_PEDiameter };
                }
                else
                {
                    setupInfo.Diameter = new DiameterDataValue() { Unit = (DiameterUnits)primaryElementInfo.UI_PEDiameterUnit, Value = primaryElementInfo.UI_PEDiameter };
                }
                // Same fallback as for the diameter, applied to the stored temperature unit
                // against SI.TemperatureUnits. The temperature value is again kept unchanged.
                if (isJapanCurrentRegion && (!Enum.IsDefined(typeof(SI.TemperatureUnits), primaryElementInfo.UI_PETempUnit)))
                {
                    setupInfo.Temperature = new TemperatureDataValue() { Unit = default(TemperatureUnits), Value = primaryElementInfo.UI_PETemp };
                }
                else
                {
                    setupInfo.Temperature = new TemperatureDataValue() { Unit = (TemperatureUnits)primaryElementInfo.UI_PETempUnit, Value = primaryElementInfo.UI_PETemp };
                }
                // The stored material text is mapped back to the Materials enum by its
                // description. This is the reverse of the EnumUtil.ToEnumString call in
                // StoreValues.
                setupInfo.Material = EnumUtil.GetValueFromDescription<Materials>(primaryElementInfo.UI_PEMaterial);

                // The fluid flag is true only when the stored simple fluid type code is exactly 1.
                // Any other code, including 0, gives false.
                primaryDeviceSetup.PrimaryDeviceType.IsFluid=primaryElementInfo.Xmtr_SimpleFluidTypeCode==1 ?true:false;

                // Initialize receives the setup info and the page culture. The coefficients,
                // detail options and thermal expansion are assigned after it returns.
                this.PrimaryDeviceSetup.Initialize(setupInfo, this.Context.CultureID);
                this.PrimaryDeviceSetup.PrimaryDeviceType.DischargeCoefficient = primaryElementInfo.UI_PEDisCoeff;
                this.PrimaryDeviceSetup.PrimaryDeviceType.GasExpansionFactor = primaryElementInfo.UI_PEGasExpFac;
                // An option value of 2 turns on the detailed discharge coefficient, and any other
                // value turns it off. StoreValues later writes UI_DisCoeffOption back from the
                // device type view model.
                this.PrimaryDeviceSetup.PrimaryDeviceType.DetailedDischargeCoefficient = primaryElementInfo.UI_DisCoeffOption == 2 ? true : false;
                // Same rule for the gas expansion factor option: only 2 gives true.
                primaryDeviceSetup.PrimaryDeviceType.DetailedGasExpansion = primaryElementInfo.UI_GasExpFacOption == 2 ? true : false;
                // Thermal expansion goes onto the device part through the backing field, which the
                // PrimaryDeviceSetup reads above have already filled.
                this.primaryDeviceSetup.ThermalExpansion = primaryElementInfo.UI_PEThermalCoeff;

                // The pipe part repeats the device pattern, but reads the pipe diameter, pipe
                // temperature and pipe material fields of the same record.
                var pipeSetupInfo = new PipeSetupInfo();
                // Same Japan-region fallback for the pipe diameter unit: an undefined number
                // becomes default(DiameterUnits), and the value is kept.
                if (isJapanCurrentRegion && (!Enum.IsDefined(typeof(SI.DiameterUnits), primaryElementInfo.UI_PEPipeDiameterUnit)))
                {
                    pipeSetupInfo.Diameter = new DiameterDataValue() { Unit = default(DiameterUnits), Value = primaryElementInfo.UI_PEPipeDiameter };
                }
                else
                {
                    pipeSetupInfo.Diameter = new DiameterDataValue() { Unit = (DiameterUnits)primaryElementInfo.UI_PEPipeDiameterUnit, Value = primaryElementInfo.UI_PEPipeDiameter };
                }
                // Same fallback for the pipe temperature unit.
                if (isJapanCurrentRegion && (!Enum.IsDefined(typeof(SI.TemperatureUnits), primaryElementInfo.UI_PipeTemperatureUnit)))
                {
                    pipeSetupInfo.Temperature = new TemperatureDataValue() { Unit = default(TemperatureUnits), Value = primaryElementInfo.UI_PipeTemperature };
                }
                else
                {
                    pipeSetupInfo.Temperature = new TemperatureDataValue() { Unit = (TemperatureUnits)primaryElementInfo.UI_PipeTemperatureUnit, Value = primaryElementInfo.UI_PipeTemperature };
                }
                // Pipe material is parsed from its description text, the reverse of what
                // StoreValues writes.
                pipeSetupInfo.Material = EnumUtil.GetValueFromDescription<Materials>(primaryElementInfo.UI_PipeMaterial);

                // The property getter creates the pipe view model if needed. That is why the next
                // line can use the pipeSetup backing field.
                this.PipeSetup.Initialize(pipeSetupInfo, this.Context.CultureID);
                this.pipeSetup.ThermalExpansion = primaryElementInfo.UI_PipeThermalCoeff;
                // Next is reported only after both child view models have been initialized, and
                // the early return keeps the trailing Failed report from also firing.
                OnInitializeCompleted_Handler(WizardResultCode.Next);
                return;
            }

            // Reached only when the response list was null or empty.
            OnInitializeCompleted_Handler(WizardResultCode.Failed);
        }

        /// <summary>
        /// <para>Implements abstract <see cref="FcwWizardContext.ProcessData"/>.</para>
        /// </summary>
        protected override void ProcessData()
        {
            // Both child view models must report valid input before anything is converted or
            // stored. Otherwise the save is reported as an error without touching
            // primaryElementInfo or sending a request.
            if (!this.PrimaryDeviceSetup.IsValid || !this.PipeSetup.IsValid)
            {
                this.OnSaveCompleted_Handler(new Result { HasError = true });
                return;
            }
            // When NotAccelabar is false, the entered pipe diameter is replaced by a fixed value
            // chosen by the selected sensor type ID, so the user's typed diameter is discarded for
            // those sensors.
            if (!(this.pipeSetup.NotAccelabar))
            {
                // Sensor type IDs 0 to 7 each map to one constant. For example, ID 1 sets 22.86.
                // Any other ID leaves PipeSetup.Diameter as the user entered it.
                switch(PrimaryDeviceSetup.PrimaryDeviceType.SelectedSensorTypeCode.ID)
                {
                    case 0:
                        // These constants are in millimetres. When the pipe unit is inch they are
                        // changed to inches below, before StoreSelectedUnitValues converts them.
                        PipeSetup.Diameter=13.97;
                        break;
                    case 1:
                        PipeSetup.Diameter=22.86;
                        break;

                    case 2:
                        PipeSetup.Diameter=32.7406;
                        break;
                    case 3:
                        PipeSetup.Diameter=43.18;
                        break;

                    case 4:
                        PipeSetup.Diameter=65.024;
                        break;
                    case 5:
                        PipeSetup.Diameter=86.0806;
                        break;

                    case 6:
                        PipeSetup.Diameter=107.9754;
                        break;
                    case 7:
                        PipeSetup.Diameter=128.4224;
                        break;
                }

                // The range test repeats the switch's case range, so the division applies only to
                // a value the table just set. A user value for an unlisted sensor ID is never
                // divided.
                if (PipeSetup.DiameterUnit == DiameterUnits.Inch && PrimaryDeviceSetup.PrimaryDeviceType.SelectedSensorTypeCode.ID >= 0 && PrimaryDeviceSetup.PrimaryDeviceType.SelectedSensorTypeCode.ID <= 7)
                {
                    // Dividing by the millimetre length of one inch gives the diameter in inches,
                    // matching the Inch unit that StoreSelectedUnitValues expects.
                    PipeSetup.Diameter = PipeSetup.Diameter / TypographyConversion.ConvertInchToMM(1);
                }
            }

            // Parse PrimaryDevice & Pipe screen values to primaryElementInfo.
            this.StoreSelectedUnitValues();

            // StoreSelectedUnitValues must run first because all three checks read the standard
            // diameter fields it fills. The && chain stops at the first check that fails, so later
            // checks and their message boxes are not shown.
            if (this.IsPeDiameterStandardValid() && this.IsPePipeDiameterStandardValid() && this.IsCurrentBetaValid())
            {
                // StoreValues runs only after every check passes. On a rejected save, the standard
                // fields written above still stay in primaryElementInfo while the other fields
                // keep their loaded values.
                this.StoreValues();

                // The whole updated record goes out in one request, built around the same
                // primaryElementInfo instance that the load callback stored.
                List<FcwRequestMessage> requests = new List<FcwRequestMessage>
                {
                    new SetPrimaryElementInfoRequestMessage(primaryElementInfo)
                };

                // The save result is reported from this callback, not when ProcessMessage returns.
                this.Context.UiDataAccessProxyAgent.ProcessMessage(requests, (responses2) =>
                {
                    // Only the save's own reply counts as success; an error reply or an empty
                    // slot (the request failed in the DTM) reports the save as failed.
                    if (responses2 != null && responses2.Count > 0 && responses2[0] is Welbetor.IA.ExpandFcw.Datatypes.Messages.SetPrimaryElementInfoResponseMessage)
                    {
                        this.OnSaveCompleted_Handler(new Result());// Ok case
                    }
                    else
                    {
                        this.OnSaveCompleted_Handler(new Result { HasError = true });
                    }
                });
            }
            else
            {
                // A No answer in any range check, or a missing device type code, ends here as an
                // error result with nothing sent.
                this.OnSaveCompleted_Handler(new Result { HasError = true });
            }
        }

        /// <summary>
        /// Store changed primary device setup and pipe setup values in standard units to primaryElementInfo.
        /// </summary>
        private void StoreSelectedUnitValues()
        {
            if (PrimaryDeviceSetup == null)
            {
                return;
            }

            // The standard diameter is kept in millimetres: an inch value is converted and a
            // millimetre value is copied. For a unit that neither case names,
            // UI_PEDiameterStandard keeps its previous value.
            switch (PrimaryDeviceSetup.DiameterUnits)
            {
                case DiameterUnits.Inch:
                    primaryElementInfo.UI_PEDiameterStandard = TypographyConversion.ConvertInchToMM(PrimaryDeviceSetup.Diameter);
                    break;

                case DiameterUnits.Millimeter:
                    primaryElementInfo.UI_PEDiameterStandard = PrimaryDeviceSetup.Diameter;
                    break;
            }

            // The standard temperature is kept in Kelvin: Celsius and Fahrenheit are converted,
            // and Kelvin is copied unchanged. An unnamed unit leaves the previous value in place.
            switch (PrimaryDeviceSetup.TemperatureUnit)
            {
                case TemperatureUnits.Celsius:
                    primaryElementInfo.UI_PETempStandard = TemperatureConversion.ConvertCelciusToKelvin(PrimaryDeviceSetup.Temperature);
                    break;

                case TemperatureUnits.Fahrenheit:
                    primaryElementInfo.UI_PETempStandard = TemperatureConversion.ConvertFahrenHeitToKelvin(PrimaryDeviceSetup.Temperature);
                    break;

                case TemperatureUnits.Kelvin:
                    primaryElementInfo.UI_PETempStandard = PrimaryDeviceSetup.Temperature;
                    break;

            }

            // The pipe diameter follows the same millimetre rule. It reads PipeSetup.DiameterUnit,
            // so the pipe can use a different unit from the device.
            switch (PipeSetup.DiameterUnit)
            {
                case DiameterUnits.Inch:
                    primaryElementInfo.UI_PEPipeDiameterStandard = TypographyConversion.ConvertInchToMM(PipeSetup.Diameter);
                    break;

                case DiameterUnits.Millimeter:
                    primaryElementInfo.UI_PEPipeDiameterStandard = PipeSetup.Diameter;
                    break;
            }

            // The pipe temperature follows the same Kelvin rule, into UI_PEPipeTempStandard.
            switch (PipeSetup.TemperatureUnit)
            {
                case TemperatureUnits.Celsius:
                    primaryElementInfo.UI_PEPipeTempStandard = TemperatureConversion.ConvertCelciusToKelvin(PipeSetup.Temperature);
                    break;

                case TemperatureUnits.Fahrenheit:
                    primaryElementInfo.UI_PEPipeTempStandard = TemperatureConversion.ConvertFahrenHeitToKelvin(PipeSetup.Temperature);
                    break;

                case TemperatureUnits.Kelvin:
                    primaryElementInfo.UI_PEPipeTempStandard = PipeSetup.Temperature;
                    break;
            }
        }

        /// <summary>
        /// Check PE Diameter.
        /// </summary>
        /// <returns>True If PE Diameter is valid.</returns>
        private bool IsPeDiameterStandardValid()
        {
            // The primary device diameter is checked only when NotPitotTube is true. Otherwise the
            // method returns true without any prompt.
            if (!(primaryDeviceSetup.NotPitotTube))
            {
                return true;
            }

            MessageBoxResult messageBoxResult;
            var isOk = true;

            // Without a selected device type code there is nothing to choose a threshold by. False
            // is returned, and ProcessData reports an error.
            if (this.PrimaryDeviceSetup?.PrimaryDeviceType?.SelectedDeviceTypeCode == null)
            {
                return false;
            }

            // Each device code has only a lower bound on the standard (millimetre) diameter; there
            // is no upper limit. The message text is chosen by the unit shown on screen, so the
            // user sees the limit in the unit they typed.
            switch (this.PrimaryDeviceSetup.PrimaryDeviceType.SelectedDeviceTypeCode.ID)
            {
                // For example, a standard diameter of 10 mm on device code 8 is below 11.4, so the
                // user is asked. Answering Yes keeps isOk true, and No makes it false.
                case 8:
                    if (this.primaryElementInfo.UI_PEDiameterStandard < 11.4)
                    {
                        if (this.PrimaryDeviceSetup.DiameterUnits == DiameterUnits.Millimeter)
                        {
                            messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedDeviceDiameterValueErrorMessage32", this.Context.CultureID) as string, ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                        }
                        else
                        {
                            messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedDeviceDiameterValueErrorMessage33", this.Context.CultureID) as string, ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", false) as string, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                        }

                        // Only an explicit No rejects. Any other result returned by the message
                        // box keeps the value.
                        if (messageBoxResult == MessageBoxResult.No)
                        {
                            isOk = false;
                        }
                    }

                    break;

                // Device code 15 uses a lower bound of 50 on the standard diameter.
                case 15:
                    if (this.primaryElementInfo.UI_PEDiameterStandard < 50)
                    {
                        if (this.PrimaryDeviceSetup.DiameterUnits == DiameterUnits.Millimeter)
                        {
                            messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedDeviceDiameterValueErrorMessage34", this.Context.CultureID) as string, ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                        }
                        else
                        {
                            messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedDeviceDiameterValueErrorMessage35", this.Context.CultureID) as string, ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                        }

                        if (messageBoxResult == MessageBoxResult.No)
                        {
                            isOk = false;
                        }
                    }

                    break;

                // These device codes skip the diameter check entirely and keep isOk true.
                case 1:
                case 26:
                case 27:
                case 28:
                case 29:
                case 30:
                    break;

                // Every other device code uses a lower bound of 12.5, so a value of exactly 12.5
                // passes without a prompt.
                default:

                    if (this.primaryElementInfo.UI_PEDiameterStandard < 12.5)
                    {
                        if (this.PrimaryDeviceSetup.DiameterUnits == DiameterUnits.Millimeter)
                        {
                            messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedDeviceDiameterValueErrorMessage30", this.Context.CultureID) as string, ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                        }
                        else
                        {
                            messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedDeviceDiameterValueErrorMessage31", this.Context.CultureID) as string, ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                        }

                        if (messageBoxResult == MessageBoxResult.No)
                        {
                            isOk = false;
                        }
                    }

                    break;
            }

            // isOk stays true unless one prompt was answered No. At most one prompt is shown per
            // call.
            return isOk;
        }

        /// <summary>
        /// Check PipeSetup Diameter.
        /// </summary>
        /// <returns>true If PipeSetup Diameter is valid</returns>
        private bool IsPePipeDiameterStandardValid()
        {
            // When NotAccelabar is false, the pipe diameter came from the sensor table in
            // ProcessData, so no range check is done and true is returned.
            if (!(this.pipeSetup.NotAccelabar))
            {
                return true;
            }

            var isOk = true;

            // A missing device type code gives false, which ProcessData turns into an error
            // result.
            if (this.PrimaryDeviceSetup?.PrimaryDeviceType?.SelectedDeviceTypeCode == null)
            {
                return false;
            }

            // Each device code is sent to one range check; several codes share a check, for
            // example 4, 7 and 11 all use the 50 to 900 range.
            switch (this.PrimaryDeviceSetup.PrimaryDeviceType.SelectedDeviceTypeCode.ID)
            {
                case 11:
                case 7:
                case 4: isOk = this.CheckPipeDiameterStandard1();
                    break;
                case 12: isOk = this.CheckPipeDiameterStandard2();
                    break;
                case 13: isOk = this.CheckPipeDiameterStandard3();
                    break;
                case 14: isOk = this.CheckPipeDiameterStandard4();
                    break;
                case 15: isOk = this.CheckPipeDiameterStandard5();
                    break;
                case 16: isOk = this.CheckPipeDiameterStandard6();
                    break;
                case 17: isOk = this.CheckPipeDiameterStandard7();
                    break;
                case 18:
                case 19: isOk = this.CheckPipeDiameterStandard8();
                    break;
                case 20: isOk = this.CheckPipeDiameterStandard9();
                    break;
                case 21:
                // Codes 21 and 22 choose their range by the selected sensor type instead of by
                // device code.
                case 22: isOk = this.CheckPipeDiameterStandardVerabar();
                    break;
                case 1:
                case 25:
                case 26:
                case 27:
                case 28:
                case 29:
                // These codes have no pipe diameter range, so isOk stays true.
                case 30: break;
                // Any code not listed uses the 50 to 1000 range.
                default: isOk = this.CheckPipeDiameterStandard10();
                    break;
            }

            return isOk;
        }

        /// <summary>
        /// Method to check the pipe diameter for the Verabar sensor types.
        /// </summary>
        /// <returns>bool</returns>
        private bool CheckPipeDiameterStandardVerabar()
        {
            var isOk = true;

            // The sensor type ID picks the range: 0 uses 50.8 to 152.4, 1 uses 152.4 to 1066.8,
            // and 2 or 3 use 304.8 to 1524.
            switch (this.PrimaryDeviceSetup.PrimaryDeviceType.SelectedSensorTypeCode.ID)
            {
                case 0: isOk = this.CheckPipeDiameterStandard11();
                    break;
                case 1: isOk = this.CheckPipeDiameterStandard12();
                    break;
                case 2:
                case 3: isOk = this.CheckPipeDiameterStandard13();
                    break;
                // Other sensor IDs have no range here and pass without a prompt.
                default:
                    break;
            }

            return isOk;
        }

        /// <summary>
        /// Method to CheckPipeDiameterStandard13.
        /// </summary>
        /// <returns>bool</returns>
        private bool CheckPipeDiameterStandard13()
        {
            // Both limits are inclusive because the test uses strict < and >. A standard diameter
            // of exactly 304.8 or 1524 passes.
            if (this.primaryElementInfo.UI_PEPipeDiameterStandard < 304.8 || this.primaryElementInfo.UI_PEPipeDiameterStandard > 1524)
            {
                MessageBoxResult messageBoxResult;
                if (this.PipeSetup.DiameterUnit == DiameterUnits.Millimeter)
                {
                    messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedPipeDiameterValueErrorMessage65", this.Context.CultureID) as string, ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
                }
                else
                {
                    messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedPipeDiameterValueErrorMessage66", this.Context.CultureID) as string, ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
                }

                // Only a No answer rejects; any other value the box returns counts as accepting
                // the out-of-range diameter.
                return messageBoxResult != MessageBoxResult.No;
            }

            return true;
        }

        /// <summary>
        /// Method to CheckPipeDiameterStandard12.
        /// </summary>
        /// <returns>bool</returns>
        private bool CheckPipeDiameterStandard12()
        {
            // Inclusive range 152.4 to 1066.8. A value of exactly 152.4 also passes the sensor-0
            // check, so both ranges accept that edge.
            if (this.primaryElementInfo.UI_PEPipeDiameterStandard < 152.4 || this.primaryElementInfo.UI_PEPipeDiameterStandard > 1066.8)
            {
                MessageBoxResult messageBoxResult;
                if (this.PipeSetup.DiameterUnit == DiameterUnits.Millimeter)
                {
                    messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedPipeDiameterValueErrorMessage63", this.Context.CultureID) as string, ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
                }
                else
                {
                    messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedPipeDiameterValueErrorMessage64", this.Context.CultureID) as string, ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
                }

                return messageBoxResult != MessageBoxResult.No;
            }

            return true;
        }

        /// <summary>
        /// Method that CheckPipeDiameterStandard11.
        /// </summary>
        /// <returns>bool</returns>
        private bool CheckPipeDiameterStandard11()
        {
            // Inclusive range 50.8 to 152.4 on the standard pipe diameter in millimetres.
            if (this.primaryElementInfo.UI_PEPipeDiameterStandard < 50.8 || this.primaryElementInfo.UI_PEPipeDiameterStandard > 152.4)
            {
                MessageBoxResult messageBoxResult;
                if (this.PipeSetup.DiameterUnit == DiameterUnits.Millimeter)
                {
                    messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedPipeDiameterValueErrorMessage61", this.Context.CultureID) as string, ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
                }
                else
                {
                    messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedPipeDiameterValueErrorMessage62", this.Context.CultureID) as string, ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
                }

                return messageBoxResult != MessageBoxResult.No;
            }

            return true;
        }

        /// <summary>
        /// Method to CheckPipeDiameterStandard10.
        /// </summary>
        /// <returns>bool</returns>
        private bool CheckPipeDiameterStandard10()
        {
            // Fallback range for unlisted device codes: 50 to 1000 inclusive. For example, 1200 mm
            // triggers the prompt.
            if (this.primaryElementInfo.UI_PEPipeDiameterStandard < 50 || this.primaryElementInfo.UI_PEPipeDiameterStandard > 1000)
            {
                MessageBoxResult messageBoxResult;
                if (this.PipeSetup.DiameterUnit == DiameterUnits.Millimeter)
                {
                    messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedPipeDiameterValueErrorMessage41", this.Context.CultureID) as string, ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
                }
                else
                {
                    messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedPipeDiameterValueErrorMessage42", this.Context.CultureID) as string, ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
                }

                return messageBoxResult != MessageBoxResult.No;
            }

            return true;
        }

        /// <summary>
        /// Method to CheckPipeDiameterStandard9.
        /// </summary>
        /// <returns>bool</returns>
        private bool CheckPipeDiameterStandard9()
        {
            // The in-range case returns early, which has the same effect as the negated test the
            // other checks use.
            if (this.primaryElementInfo.UI_PEPipeDiameterStandard >= 200 && this.primaryElementInfo.UI_PEPipeDiameterStandard <= 1200)
            {
                return true;
            }

            MessageBoxResult messageBoxResult;
            if (this.PipeSetup.DiameterUnit == DiameterUnits.Millimeter)
            {
                messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedPipeDiameterValueErrorMessage59", this.Context.CultureID) as string, ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
            }
            else
            {
                messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedPipeDiameterValueErrorMessage60", this.Context.CultureID) as string, ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
            }

            return messageBoxResult != MessageBoxResult.No;
        }

        /// <summary>
        /// Method to CheckPipeDiameterStandard8.
        /// </summary>
        /// <returns>bool</returns>
        private bool CheckPipeDiameterStandard8()
        {
            // Shared by device codes 18 and 19: 50 to 250 inclusive.
            if (this.primaryElementInfo.UI_PEPipeDiameterStandard < 50 || this.primaryElementInfo.UI_PEPipeDiameterStandard > 250)
            {
                MessageBoxResult messageBoxResult;
                if (this.PipeSetup.DiameterUnit == DiameterUnits.Millimeter)
                {
                    messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedPipeDiameterValueErrorMessage57", this.Context.CultureID) as string, ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
                }
                else
                {
                    messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedPipeDiameterValueErrorMessage58", this.Context.CultureID) as string, ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
                }

                return messageBoxResult != MessageBoxResult.No;
            }

            return true;
        }

        /// <summary>
        /// Method to CheckPipeDiameterStandard7.
        /// </summary>
        /// <returns>bool</returns>
        private bool CheckPipeDiameterStandard7()
        {
            // Device code 17: 100 to 1200 inclusive.
            if (this.primaryElementInfo.UI_PEPipeDiameterStandard >= 100 && this.primaryElementInfo.UI_PEPipeDiameterStandard <= 1200)
            {
                return true;
            }

            MessageBoxResult messageBoxResult;
            if (this.PipeSetup.DiameterUnit == DiameterUnits.Millimeter)
            {
                messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedPipeDiameterValueErrorMessage55", this.Context.CultureID) as string, ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
            }
            else
            {
                messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedPipeDiameterValueErrorMessage56", this.Context.CultureID) as string, ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
            }

            return messageBoxResult != MessageBoxResult.No;
        }

        /// <summary>
        /// Method to CheckPipeDiameterStandard6.
        /// </summary>
        /// <returns>bool</returns>
        private bool CheckPipeDiameterStandard6()
        {
            // Device code 16: 100 to 800 inclusive.
            if (this.primaryElementInfo.UI_PEPipeDiameterStandard >= 100 && this.primaryElementInfo.UI_PEPipeDiameterStandard <= 800)
            {
                return true;
            }

            MessageBoxResult messageBoxResult;
            if (this.PipeSetup.DiameterUnit == DiameterUnits.Millimeter)
            {
                messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedPipeDiameterValueErrorMessage53", this.Context.CultureID) as string, ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
            }
            else
            {
                messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedPipeDiameterValueErrorMessage54", this.Context.CultureID) as string, ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
            }

            return messageBoxResult != MessageBoxResult.No;
        }

        /// <summary>
        /// Method to CheckPipeDiameterStandard5.
        /// </summary>
        /// <returns>bool</returns>
        private bool CheckPipeDiameterStandard5()
        {
            // Device code 15: 65 to 500 inclusive.
            if (this.primaryElementInfo.UI_PEPipeDiameterStandard >= 65 && this.primaryElementInfo.UI_PEPipeDiameterStandard <= 500)
            {
                return true;
            }

            MessageBoxResult messageBoxResult;
            if (this.PipeSetup.DiameterUnit == DiameterUnits.Millimeter)
            {
                messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedPipeDiameterValueErrorMessage51", this.Context.CultureID) as string, ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
            }
            else
            {
                messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedPipeDiameterValueErrorMessage52", this.Context.CultureID) as string, ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
            }

            return messageBoxResult != MessageBoxResult.No;
        }

        /// <summary>
        /// Method to CheckPipeDiameterStandard4.
        /// </summary>
        /// <returns>bool</returns>
        private bool CheckPipeDiameterStandard4()
        {
            // Device code 14: 100 to 750 inclusive.
            if (this.primaryElementInfo.UI_PEPipeDiameterStandard >= 100 && this.primaryElementInfo.UI_PEPipeDiameterStandard <= 750)
            {
                return true;
            }

            MessageBoxResult messageBoxResult;
            if (this.PipeSetup.DiameterUnit == DiameterUnits.Millimeter)
            {
                messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedPipeDiameterValueErrorMessage49", this.Context.CultureID) as string, ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
            }
            else
            {
                messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedPipeDiameterValueErrorMessage50", this.Context.CultureID) as string, ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
            }

            return messageBoxResult != MessageBoxResult.No;
        }

        /// <summary>
        /// Method to CheckPipeDiameterStandard3.
        /// </summary>
        /// <returns>bool</returns>
        private bool CheckPipeDiameterStandard3()
        {
            // Device code 13: 50 to 630 inclusive.
            if (this.primaryElementInfo.UI_PEPipeDiameterStandard >= 50 && this.primaryElementInfo.UI_PEPipeDiameterStandard <= 630)
            {
                return true;
            }

            MessageBoxResult messageBoxResult;
            if (this.PipeSetup.DiameterUnit == DiameterUnits.Millimeter)
            {
                messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedPipeDiameterValueErrorMessage47", this.Context.CultureID) as string, ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
            }
            else
            {
                messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedPipeDiameterValueErrorMessage48", this.Context.CultureID) as string, ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
            }

            return messageBoxResult != MessageBoxResult.No;
        }

        /// <summary>
        /// Method to CheckPipeDiameterStandard2.
        /// </summary>
        /// <returns>bool</returns>
        private bool CheckPipeDiameterStandard2()
        {
            // Device code 12: 50 to 500 inclusive.
            if (this.primaryElementInfo.UI_PEPipeDiameterStandard >= 50 && this.primaryElementInfo.UI_PEPipeDiameterStandard <= 500)
            {
                return true;
            }

            MessageBoxResult messageBoxResult;
            if (this.PipeSetup.DiameterUnit == DiameterUnits.Millimeter)
            {
                messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedPipeDiameterValueErrorMessage45", this.Context.CultureID) as string, ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
            }
            else
            {
                messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedPipeDiameterValueErrorMessage46", this.Context.CultureID) as string, ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
            }

            return messageBoxResult != MessageBoxResult.No;
        }

        /// <summary>
        /// Method that CheckPipeDiameterStandard1.
        /// </summary>
        /// <returns>bool</returns>
        private bool CheckPipeDiameterStandard1()
        {
            // Shared by device codes 4, 7 and 11: 50 to 900 inclusive. For example, 40 mm prompts
            // the user.
            if (this.primaryElementInfo.UI_PEPipeDiameterStandard >= 50 && this.primaryElementInfo.UI_PEPipeDiameterStandard <= 900)
            {
                return true;
            }

            MessageBoxResult messageBoxResult;
            if (this.PipeSetup.DiameterUnit == DiameterUnits.Millimeter)
            {
                messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedPipeDiameterValueErrorMessage43", this.Context.CultureID) as string, ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            }
            else
            {
                messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedPipeDiameterValueErrorMessage44", this.Context.CultureID) as string, ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            }

            return messageBoxResult != MessageBoxResult.No;
        }

        /// <summary>
        /// Check Current Beta.
        /// </summary>
        /// <returns>True If Current Beta is valid.</returns>
        private bool IsCurrentBetaValid()
        {
            // The beta check runs only when both flags are true. If either the Accelabar flag or
            // the Pitot tube flag is false, true is returned without a prompt.
            if (!(this.pipeSetup.NotAccelabar) || !(this.primaryDeviceSetup.NotPitotTube))
            {
                return true;
            }

            var isOk = true;

            // Beta is the primary device standard diameter divided by the pipe standard diameter,
            // both in millimetres; for example, 60 / 120 gives 0.5. A zero pipe diameter gives
            // infinity, or NaN when both are zero. NaN fails every range comparison, so it passes
            // without a prompt.
            var currentBeta = this.primaryElementInfo.UI_PEDiameterStandard / this.primaryElementInfo.UI_PEPipeDiameterStandard;

            // Unlike the diameter checks, this switch does not guard against a null
            // SelectedDeviceTypeCode. In ProcessData it is only reached after
            // IsPeDiameterStandardValid has returned true.
            switch (this.PrimaryDeviceSetup.PrimaryDeviceType.SelectedDeviceTypeCode.ID)
            {
                case 3:
                case 6:
                case 8:
                case 10:
                    isOk = this.CheckCurrentBeta1(currentBeta);

                    break;

                case 12: isOk = this.CheckCurrentBeta2(currentBeta);
                    break;
                case 13: isOk = this.CheckCurrentBeta3(currentBeta);
                    break;
                case 14:
                    {
                        // Code 14 is split further by its subcode name. Only the three listed
                        // names have a range, and any other name leaves isOk true.
                        switch (this.PrimaryDeviceSetup.PrimaryDeviceType.SelectedDeviceTypeCode.SubCodeName)
                        {
                            case "14a": isOk = this.CheckCurrentBeta4(currentBeta);
                                break;
                            case "14b": isOk = this.CheckCurrentBeta5(currentBeta);
                                break;
                            case "14c": isOk = this.CheckCurrentBeta6(currentBeta);
                                break;
                            default:
                                break;
                        }

                        break;
                    }

                case 15: isOk = this.CheckCurrentBeta7(currentBeta);
                    break;
                case 16:
                case 17:
                case 19: isOk = this.CheckCurrentBeta8(currentBeta);
                    break;
                case 18: isOk = this.CheckCurrentBeta9(currentBeta);
                    break;
                case 20: isOk = this.CheckCurrentBeta10(currentBeta);
                    break;
                case 26:
                case 27:
                case 28:
                // Codes 26 to 29 share the widest range, 0.1 to 0.9.
                case 29: isOk = this.CheckCurrentBetaForConeMeters(currentBeta);
                    break;
                case 1:
                // Codes 1 and 30 have no beta range.
                case 30: break;
                // Any unlisted code uses the 0.2 to 0.75 range.
                default: isOk = this.CheckCurrentBeta11(currentBeta);
                    break;
            }

            return isOk;
        }

        /// <summary>
        /// Method that is used to CheckCurrentBetaForConeMeters.
        /// </summary>
        /// <param name="mvarBeta">Contains the beta value.</param>
        /// <returns>bool</returns>
        private bool CheckCurrentBetaForConeMeters(double mvarBeta)
        {
            // Starting from None means an in-range beta returns true, because None is not No.
            MessageBoxResult messageBoxResult = MessageBoxResult.None;

            // Limits are inclusive: a beta of exactly 0.1 or 0.9 passes.
            if (mvarBeta < 0.1 || mvarBeta > 0.9)
            {
                // The message is built from the beta info text, then a space, then the beta in the
                // current culture, then the recommendation text with no space before it.
                messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                string.Format(
                CultureInfo.CurrentCulture,
                "{0} {1}{2}",
                ResourceUtil.GetResource(typeof(Res.Errors), "CurrentBetaInformationErrorMessage90", this.Context.CultureID) as string,
                mvarBeta.ToString(CultureInfo.CurrentCulture),
                ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedBetaValueErrorMessage90", this.Context.CultureID) as string),
                ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string,
                MessageBoxButton.YesNo,
                MessageBoxImage.Question,
                MessageBoxResult.OK);
            }

            // Only an explicit No rejects the beta; anything else keeps it.
            return messageBoxResult != MessageBoxResult.No;
        }

        /// <summary>
        /// Method that is used to CheckCurrentBeta11.
        /// </summary>
        /// <param name="mvarBeta">Contains beta value.</param>
        /// <returns>bool</returns>
        private bool CheckCurrentBeta11(double mvarBeta)
        {
            MessageBoxResult messageBoxResult = MessageBoxResult.None;

            // Default range 0.2 to 0.75 inclusive; for example, a beta of 0.8 prompts.
            if (mvarBeta < 0.2 || mvarBeta > 0.75)
            {
                messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                    string.Format(
                    CultureInfo.CurrentCulture,
                    "{0} {1}{2}",
                    ResourceUtil.GetResource(typeof(Res.Errors), "CurrentBetaInformationErrorMessage90", this.Context.CultureID) as string,
                    mvarBeta.ToString(CultureInfo.CurrentCulture),
                    ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedBetaValueErrorMessage89", this.Context.CultureID) as string),
                    ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string,
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question,
                    MessageBoxResult.OK);
            }

            return messageBoxResult != MessageBoxResult.No;
        }

        /// <summary>
        /// Method that is used to CheckCurrentBeta10.
        /// </summary>
        /// <param name="mvarBeta">Contains beta value.</param>
        /// <returns>bool</returns>
        private bool CheckCurrentBeta10(double mvarBeta)
        {
            MessageBoxResult messageBoxResult = MessageBoxResult.None;

            // Device code 20: 0.4 to 0.7 inclusive.
            if (mvarBeta < 0.4 || mvarBeta > 0.7)
            {
                messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                    string.Format(
                    CultureInfo.CurrentCulture,
                    "{0} {1}{2}",
                    ResourceUtil.GetResource(typeof(Res.Errors), "CurrentBetaInformationErrorMessage90", this.Context.CultureID) as string,
                    mvarBeta.ToString(CultureInfo.CurrentCulture),
                    ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedBetaValueErrorMessage70", this.Context.CultureID) as string),
                    ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string,
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question,
                    MessageBoxResult.No);
            }

            return messageBoxResult != MessageBoxResult.No;
        }

        /// <summary>
        /// Method that is used to CheckCurrentBeta9.
        /// </summary>
        /// <param name="mvarBeta">Contains beta value.</param>
        /// <returns>bool</returns>
        private bool CheckCurrentBeta9(double mvarBeta)
        {
            MessageBoxResult messageBoxResult = MessageBoxResult.None;

            // Device code 18: 0.4 to 0.75 inclusive.
            if (mvarBeta < 0.4 || mvarBeta > 0.75)
            {
                messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                    string.Format(
                    CultureInfo.CurrentCulture,
                    "{0} {1}{2}",
                    ResourceUtil.GetResource(typeof(Res.Errors), "CurrentBetaInformationErrorMessage90", this.Context.CultureID) as string,
                    mvarBeta.ToString(CultureInfo.CurrentCulture),
                    ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedBetaValueErrorMessage69", this.Context.CultureID) as string),
                    ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string,
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question,
                    MessageBoxResult.No);
            }

            return messageBoxResult != MessageBoxResult.No;
        }

        /// <summary>
        /// Method that is used to CheckCurrentBeta8.
        /// </summary>
        /// <param name="mvarBeta">Contains beta value.</param>
        /// <returns>bool</returns>
        private bool CheckCurrentBeta8(double mvarBeta)
        {
            MessageBoxResult messageBoxResult = MessageBoxResult.None;

            // Shared by codes 16, 17 and 19: 0.3 to 0.75 inclusive.
            if (mvarBeta < 0.3 || mvarBeta > 0.75)
            {
                messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                    string.Format(
                    CultureInfo.CurrentCulture,
                    "{0} {1}{2}",
                    ResourceUtil.GetResource(typeof(Res.Errors), "CurrentBetaInformationErrorMessage90", this.Context.CultureID) as string,
                    mvarBeta.ToString(CultureInfo.CurrentCulture),
                    ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedBetaValueErrorMessage68", this.Context.CultureID) as string),
                    ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string,
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question,
                    MessageBoxResult.OK);
            }

            return messageBoxResult != MessageBoxResult.No;
        }

        /// <summary>
        /// Method that is used to CheckCurrentBeta7.
        /// </summary>
        /// <param name="mvarBeta">Contains beta value.</param>
        /// <returns>bool</returns>
        private bool CheckCurrentBeta7(double mvarBeta)
        {
            MessageBoxResult messageBoxResult = MessageBoxResult.None;

            // Device code 15: 0.316 to 0.775 inclusive.
            if (mvarBeta < 0.316 || mvarBeta > 0.775)
            {
                messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                    string.Format(
                    CultureInfo.CurrentCulture,
                    "{0} {1}{2}",
                    ResourceUtil.GetResource(typeof(Res.Errors), "CurrentBetaInformationErrorMessage90", this.Context.CultureID) as string,
                    mvarBeta.ToString(CultureInfo.CurrentCulture),
                    ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedBetaValueErrorMessage67", this.Context.CultureID) as string),
                    ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string,
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question,
                    MessageBoxResult.No);
            }

            return messageBoxResult != MessageBoxResult.No;
        }

        /// <summary>
        /// Method that is used to CheckCurrentBeta6.
        /// </summary>
        /// <param name="mvarBeta">Contains beta value.</param>
        /// <returns>bool</returns>
        private bool CheckCurrentBeta6(double mvarBeta)
        {
            MessageBoxResult messageBoxResult = MessageBoxResult.None;

            // Subcode 14c: 0.25 to 0.5 inclusive.
            if (mvarBeta < 0.25 || mvarBeta > 0.5)
            {
                messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                    string.Format(
                    CultureInfo.CurrentCulture,
                    "{0} {1}{2}",
                    ResourceUtil.GetResource(typeof(Res.Errors), "CurrentBetaInformationErrorMessage90", this.Context.CultureID) as string,
                    mvarBeta.ToString(CultureInfo.CurrentCulture),
                    ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedBetaValueErrorMessage66", this.Context.CultureID) as string),
                    ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string,
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question,
                    MessageBoxResult.No);
            }

            return messageBoxResult != MessageBoxResult.No;
        }

        /// <summary>
        /// Method that is used to CheckCurrentBeta5.
        /// </summary>
        /// <param name="mvarBeta">Contains beta value.</param>
        /// <returns>bool</returns>
        private bool CheckCurrentBeta5(double mvarBeta)
        {
            MessageBoxResult messageBoxResult = MessageBoxResult.None;

            // Subcode 14b: 0.2 to 0.5 inclusive.
            if (mvarBeta < 0.2 || mvarBeta > 0.5)
            {
                messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                    string.Format(
                    CultureInfo.CurrentCulture,
                    "{0} {1}{2}",
                    ResourceUtil.GetResource(typeof(Res.Errors), "CurrentBetaInformationErrorMessage90", this.Context.CultureID) as string,
                    mvarBeta.ToString(CultureInfo.CurrentCulture),
                    ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedBetaValueErrorMessage65", this.Context.CultureID) as string),
                    ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string,
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question,
                    MessageBoxResult.No);
            }

            return messageBoxResult != MessageBoxResult.No;
        }

        /// <summary>
        /// Method that is used to CheckCurrentBeta4.
        /// </summary>
        /// <param name="mvarBeta">Contains beta value.</param>
        /// <returns>bool</returns>
        private bool CheckCurrentBeta4(double mvarBeta)
        {
            MessageBoxResult messageBoxResult = MessageBoxResult.None;

            // Subcode 14a: 0.5 to 0.8 inclusive.
            if (mvarBeta < 0.5 || mvarBeta > 0.8)
            {
                messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                    string.Format(
                    CultureInfo.CurrentCulture,
                    "{0} {1}{2}",
                    ResourceUtil.GetResource(typeof(Res.Errors), "CurrentBetaInformationErrorMessage90", this.Context.CultureID) as string,
                    mvarBeta.ToString(CultureInfo.CurrentCulture),
                    ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedBetaValueErrorMessage64", this.Context.CultureID) as string),
                    ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string,
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question,
                    MessageBoxResult.No);
            }

            return messageBoxResult != MessageBoxResult.No;
        }

        /// <summary>
        /// Method that is used to CheckCurrentBeta3.
        /// </summary>
        /// <param name="mvarBeta">Contains beta value.</param>
        /// <returns>bool</returns>
        private bool CheckCurrentBeta3(double mvarBeta)
        {
            MessageBoxResult messageBoxResult = MessageBoxResult.None;

            // Device code 13: 0.2 to 0.8 inclusive.
            if (mvarBeta < 0.2 || mvarBeta > 0.8)
            {
                messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                    string.Format(
                    CultureInfo.CurrentCulture,
                    "{0} {1}{2}",
                    ResourceUtil.GetResource(typeof(Res.Errors), "CurrentBetaInformationErrorMessage90", this.Context.CultureID) as string,
                    mvarBeta.ToString(CultureInfo.CurrentCulture),
                    ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedBetaValueErrorMessage63", this.Context.CultureID) as string),
                    ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string,
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question,
                    MessageBoxResult.No);
            }

            return messageBoxResult != MessageBoxResult.No;
        }

        /// <summary>
        /// Method that is used to CheckCurrentBeta2.
        /// </summary>
        /// <param name="mvarBeta">Contains beta value.</param>
        /// <returns>bool</returns>
        private bool CheckCurrentBeta2(double mvarBeta)
        {
            MessageBoxResult messageBoxResult = MessageBoxResult.None;

            // Device code 12: 0.3 to 0.8 inclusive.
            if (mvarBeta < 0.3 || mvarBeta > 0.8)
            {
                messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                    string.Format(
                    CultureInfo.CurrentCulture,
                    "{0} {1}{2}",
                    ResourceUtil.GetResource(typeof(Res.Errors), "CurrentBetaInformationErrorMessage90", this.Context.CultureID) as string,
                    mvarBeta.ToString(CultureInfo.CurrentCulture),
                    ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedBetaValueErrorMessage62", this.Context.CultureID) as string),
                    ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string,
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question,
                    MessageBoxResult.No);
            }

            return messageBoxResult != MessageBoxResult.No;
        }

        /// <summary>
        /// Method that is used to CheckCurrentBeta1.
        /// </summary>
        /// <param name="mvarBeta">Contains beta value.</param>
        /// <returns>bool</returns>
        private bool CheckCurrentBeta1(double mvarBeta)
        {
            // Shared by codes 3, 6, 8 and 10. The range below is 0.1 to 0.75 inclusive.
            MessageBoxResult messageBoxResult = MessageBoxResult.None;
            
            // Check Beta
            if (mvarBeta < 0.1 || mvarBeta > 0.75)
            {
                messageBoxResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                    string.Format(
                    CultureInfo.CurrentCulture,
                    "{0} {1}{2}",
                    ResourceUtil.GetResource(typeof(Res.Errors), "CurrentBetaInformationErrorMessage90", this.Context.CultureID) as string,
                    mvarBeta.ToString(CultureInfo.CurrentCulture),
                    ResourceUtil.GetResource(typeof(Res.Errors), "RecommendedBetaValueErrorMessage61", this.Context.CultureID) as string),
                    ResourceUtil.GetResource(typeof(Res.Resources), "FCWizard", this.Context.CultureID) as string,
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question,
                    MessageBoxResult.No);
            }

            // In range, the result stays None and true is returned.
            return messageBoxResult != MessageBoxResult.No;
        }

        /// <summary>
        /// Store changed primary device setup and pipe setup info to primaryElementInfo.
        /// </summary>
        private void StoreValues()
        {
            // The selected type's enum value is stored back as an int, the reverse of the cast
            // done while loading.
            primaryElementInfo.UI_PEType = (int)PrimaryDeviceSetup.PrimaryDeviceType.SelectedPrimaryDeviceType.Type;

            // By default the code shown on screen is stored as it is.
            PrimaryDeviceTypeCode selectedDeviceType = PrimaryDeviceSetup.PrimaryDeviceType.SelectedDeviceTypeCode;

            // For the three user-defined modes the on-screen code is kept. For all other types it
            // is swapped for the matching entry from the configuration resource.
            if (PrimaryDeviceSetup.PrimaryDeviceType.SelectedPrimaryDeviceType?.Type != PrimaryDeviceType.UserDefinedMode1
                && PrimaryDeviceSetup.PrimaryDeviceType.SelectedPrimaryDeviceType?.Type != PrimaryDeviceType.UserDefinedMode2 &&
                PrimaryDeviceSetup.PrimaryDeviceType.SelectedPrimaryDeviceType?.Type != PrimaryDeviceType.UserDefinedMode3)
            {
                // The lookup matches on ID and SubCode, so the stored name and subcode name come
                // from the configuration entry rather than from the on-screen list.
                selectedDeviceType = this.GetInvariantPrimaryDeviceTypeCode(PrimaryDeviceSetup.PrimaryDeviceType.SelectedDeviceTypeCode);
            }

            // Name and code number go back into the same fields the load callback read them from.
            primaryElementInfo.UI_PEName = selectedDeviceType.Description;
            primaryElementInfo.UI_PEPrimaryDeviceCode = selectedDeviceType.ID;

            // A device type without a sensor collection stores its own SubCode. One with a sensor
            // collection stores the selected sensor's ID. For example, a type with sensors and
            // sensor ID 2 selected stores 2.
            primaryElementInfo.UI_PESubcode = selectedDeviceType.SensorTypeCollection == null
                ? selectedDeviceType.SubCode
                : PrimaryDeviceSetup.PrimaryDeviceType.SelectedSensorTypeCode.ID;

            // The subcode name always comes from the chosen device type code, whichever branch
            // above picked it.
            primaryElementInfo.UI_PESubCodeName =  selectedDeviceType.SubCodeName; 
            // Coefficients are copied as shown; no conversion is applied.
            primaryElementInfo.UI_PEDisCoeff = PrimaryDeviceSetup.PrimaryDeviceType.DischargeCoefficient;
            primaryElementInfo.UI_PEGasExpFac = PrimaryDeviceSetup.PrimaryDeviceType.GasExpansionFactor;

            // The typed value and its unit number are stored next to the standard values. Loading
            // reads these, not the standard ones, so the page reopens in the user's units.
            primaryElementInfo.UI_PEDiameter = PrimaryDeviceSetup.Diameter;// Current value.
            primaryElementInfo.UI_PEDiameterUnit = (int)PrimaryDeviceSetup.DiameterUnits;
            primaryElementInfo.UI_PETemp = PrimaryDeviceSetup.Temperature;// Current value.
            primaryElementInfo.UI_PETempUnit = (int)PrimaryDeviceSetup.TemperatureUnit;
            // Material is stored as text through ToEnumString. On load, GetValueFromDescription
            // turns it back into the enum.
            primaryElementInfo.UI_PEMaterial = EnumUtil.ToEnumString(PrimaryDeviceSetup.Material, true);

            // Holds the table value when the sensor diameter override in ProcessData applied, not
            // the user's typed pipe diameter.
            primaryElementInfo.UI_PEPipeDiameter = PipeSetup.Diameter;// PipeSetup.Diameter Current value.
            primaryElementInfo.UI_PEPipeDiameterUnit = (int)PipeSetup.DiameterUnit;
            primaryElementInfo.UI_PipeTemperature = PipeSetup.Temperature;
            primaryElementInfo.UI_PipeTemperatureUnit = (int)PipeSetup.TemperatureUnit;
            primaryElementInfo.UI_PipeMaterial = EnumUtil.ToEnumString(PipeSetup.Material, true);
            // The detail options come from the device type view model, and loading treats the
            // value 2 as detailed.
            primaryElementInfo.UI_DisCoeffOption = primaryDeviceSetup.PrimaryDeviceType.UI_DisCoeffOption;
            primaryElementInfo.UI_GasExpFacOption = primaryDeviceSetup.PrimaryDeviceType.UI_GasExpFacOption;
            // Thermal expansion for both parts goes back into the fields the load callback read.
            primaryElementInfo.UI_PEThermalCoeff = primaryDeviceSetup.ThermalExpansion;
            primaryElementInfo.UI_PipeThermalCoeff = PipeSetup.ThermalExpansion;

            // The sensor type name is written only when the device type has a sensor type.
            // Otherwise the name loaded earlier stays in the record.
            if (PrimaryDeviceSetup.PrimaryDeviceType.HasSensorType)
            {
                primaryElementInfo.UI_PESensorTypeName = PrimaryDeviceSetup.PrimaryDeviceType.SelectedSensorTypeCode.TypeName;
            }
        }

        /// <summary>
        /// Get instance of PE device type code.
        /// </summary>
        /// <param name="primaryDeviceTypeCode">The input PE device type code.</param>
        /// <returns>The instance of PE device type code.</returns>
        private PrimaryDeviceTypeCode GetInvariantPrimaryDeviceTypeCode(PrimaryDeviceTypeCode primaryDeviceTypeCode)
        {
            // A null input gives null without reading the configuration.
            if (primaryDeviceTypeCode == null)
            {
                return null;
            }

            // The configuration resource is read and deserialized again on every call. A null
            // result ends the lookup with null.
            var typeInfo = SerializationHelper.DeserializeDataContract<PrimaryDeviceTypeInfoConfiguration>(
                ResourceUtil.GetResource(typeof(Res.Resources), "ExpandPrimaryDeviceTypeInfoConfiguration", true) as string);

            if (typeInfo == null)
            {
                return null;
            }

            // The configured items are walked in the order they appear in the configuration.
            var allPrimaryDeviceTypeInfoConfigItems = new ReadOnlyCollection<PrimaryDeviceTypeInfoConfigItem>(typeInfo.PrimaryDeviceConfigurationTypeInfo);
            foreach (var typeInfoItem in allPrimaryDeviceTypeInfoConfigItems)
            {
                // Items without a code list are skipped rather than stopping the search.
                if (typeInfoItem?.PrimaryDeviceTypeCode == null)
                {
                    continue;
                }

                foreach (PrimaryDeviceTypeCode typeCode in typeInfoItem.PrimaryDeviceTypeCode)
                {
                    // The first code whose description is a single space ends the whole search
                    // with null, even if a matching code would come later.
                    if (typeCode.Description == " ")
                    {
                        return null;
                    }

                    // A code must match on both ID and SubCode. The first match is returned, and
                    // it is the configuration's instance, not the input.
                    if (typeCode.ID == primaryDeviceTypeCode.ID &&
                        typeCode.SubCode == primaryDeviceTypeCode.SubCode)
                    {
                        return typeCode;
                    }
                }
            }

            // No match in any item gives null.
            return null;
        }
    }
}

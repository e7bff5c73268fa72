/*
 * Backs a wizard page that edits a primary device and the pipe around it. It loads the stored
 * setup with one request through the UI data access proxy and builds two child view models from
 * the reply. On save it first needs both children to report valid. It then converts the entered
 * diameters and temperatures into millimetre and Kelvin standard fields on the shared
 * primaryElementInfo object and runs per-device-code range prompts on the diameters and on their
 * ratio. Only after that does it copy every entered value back and send the same object in a save
 * request. Because primaryElementInfo comes only from a successful load, ProcessData depends on
 * loading having finished first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Welbetor.IA.Fcw.Calculations.Commons.Conversion;
using Welbetor.IA.Fcw.Calculations.Datatypes;
using Welbetor.IA.Fcw.Common.Utility;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Actions;
using Welbetor.IA.Fcw.Datatypes.Data;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Datatypes.PrimaryDeviceAndPipeSetup;
using Welbetor.IA.Fcw.Datatypes.Units;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.UI.Common.Utility;

namespace Welbetor.IA.Fcw.UI.PrimaryDeviceAndPipeSetup
{
    /// <summary>
    /// Wizard step context built on the base hooks. Every path through InitViewModel's callback
    /// ends in exactly one call to OnInitializeCompleted_Handler, and every path through
    /// ProcessData ends in exactly one call to OnSaveCompleted_Handler, with an error result or a
    /// plain one.
    /// </summary>
    public class PrimaryDeviceAndPipeSetupViewModel : FcwWizardContext
    {
        /// <summary>
        /// Backing field for the pipe child. It stays null until the property is first read or set.
        /// </summary>
        PipeSetupViewModel pipeSetup;
        public PipeSetupViewModel PipeSetup
        {
            // The getter never returns null. The first read creates an empty child, and later
            // reads return that same instance, so callers and bindings share one object.
            get
            {
                if (pipeSetup == null)
                {
                    pipeSetup = new PipeSetupViewModel();
                }
                return pipeSetup;
            }
            set
            {
                // The change notification lets bindings switch to the new child. Assigning null
                // raises it too, but the next read then quietly builds a fresh empty child without
                // raising another notification.
                pipeSetup = value;
                OnPropertyChanged("PipeSetup");
            }
        }

        /// <summary>
        /// Backing field for the device child, created lazily in the same way as the pipe child.
        /// </summary>
        PrimaryDeviceSetupViewModel primaryDeviceSetup;
        public PrimaryDeviceSetupViewModel PrimaryDeviceSetup
        {
            // As with PipeSetup, the getter never yields null, so code that reads
            // PrimaryDeviceSetup always gets an object, either the one built on the first read or
            // the last one assigned.
            get
            {
                if (primaryDeviceSetup == null)
                {
                    primaryDeviceSetup = new PrimaryDeviceSetupViewModel();
                }
                return primaryDeviceSetup;
            }
            set
            {
                // Raising the change notification after assigning makes views bound to the device
                // child pick up the replacement instance.
                primaryDeviceSetup = value;
                OnPropertyChanged("PrimaryDeviceSetup");
            }
        }

        /// <summary>
        /// The readonly fields hold list instances handed to the base through GetCustomActions and
        /// GetStandardActions. Each call returns the same object, so anything added to these lists
        /// is visible through those getters.
        /// </summary>
        readonly List<FcwApplicationSpecificActionItem> customActions = new List<FcwApplicationSpecificActionItem>();
        readonly List<FcwStandardActionItem> standardActions = new List<FcwStandardActionItem>();
        /// <summary>
        /// Holds the setup object taken from a successful load reply. StoreSelectedUnitValues,
        /// every range check and StoreValues read or write it without a null check, and the save
        /// request sends this very instance. It must therefore be set before ProcessData runs.
        /// </summary>
        PrimaryElementSetupInformation primaryElementInfo;
        /// <summary>
        /// Region flag read once in the constructor. It decides whether undefined stored unit
        /// values fall back to the default unit during loading; a region change after construction
        /// is not seen by this instance.
        /// </summary>
        bool isJapanCurrentRegion;

        public PrimaryDeviceAndPipeSetupViewModel()
        {
            // The result is cached here, so every field decoded in OnInitViewModelCompleted is
            // judged against the same answer.
            this.isJapanCurrentRegion = SystemUtil.IsJapanCurrentRegion();
        }

        protected override string GetImageSource()
        {
            // Image resource name returned to the base for this page.
            return "Diameter.bmp";
        }

        protected override IEnumerable<FcwApplicationSpecificActionItem> GetCustomActions()
        {
            // Returns the field's list itself, not a copy.
            return customActions;
        }

        protected override IEnumerable<FcwStandardActionItem> GetStandardActions()
        {
            return standardActions;
        }

        /// <summary>
        /// Starts loading. The one-element request list goes to the proxy, and the reply is handled
        /// by OnInitViewModelCompleted, which is passed as the callback. Nothing after this call
        /// depends on the reply.
        /// </summary>
        protected override void InitViewModel()
        {
            var getPEInfoRequest = new List<FcwRequestMessage> 
            {
                new GetPrimaryElementSetupInfoRequestMessage()
            };

            Context.UiDataAccessProxyAgent.ProcessMessage(
                getPEInfoRequest,
                OnInitViewModelCompleted);
        }

        /// <summary>
        /// Turns the load reply into the two child view models. Only the first response is looked
        /// at. A missing or wrong-typed reply, or one with no setup info, ends in Failed, while a
        /// full decode of both device and pipe ends in Next. The device child is initialised before
        /// the pipe object is even built, so a failure in the pipe decoding leaves the device child
        /// already filled.
        /// </summary>
        private void OnInitViewModelCompleted(List<FcwResponseMessage> responses)
        {
            // A null list and an empty list both take the else branch below and report Failed
            // without touching either child.
            if (responses != null && responses.Count > 0)
            {
                // The `as` cast turns a reply of any other message type into null, so a wrong
                // first reply is treated the same as a missing one.
                var response = responses[0] as GetPrimaryElementSetupInfoResponseMessage;
                if (response == null || response.PrimaryElementSetupInfo == null)
                {
                    OnInitializeCompleted_Handler(WizardResultCode.Failed);
                    return;
                }
                // The reply object is kept, not copied into new fields. ProcessData later writes
                // standard values and user choices into this same instance and sends it back.
                this.primaryElementInfo = response.PrimaryElementSetupInfo;
                // The selected type code is rebuilt from the stored numeric code and the stored
                // display name. StoreValues later writes both back, possibly replaced by the
                // configuration entry.
                var primaryDeviceTypeCode = new PrimaryDeviceTypeCode
                {
                    ID = primaryElementInfo.UI_PEPrimaryDeviceCode,
                    Description = primaryElementInfo.UI_PEName
                };

                PrimaryDeviceSetupInfo primaryDevice;
                // Only the fixed device type gets its discharge coefficient and gas expansion
                // factor from the reply. Any other stored type number is cast straight to
                // PrimaryDeviceType and gets only the type and code, so those two values are not
                // loaded for it here.
                if (primaryElementInfo.UI_PEType == (int)PrimaryDeviceType.Fix)
                {
                    primaryDevice = new PrimaryDeviceSetupInfo(new FixPrimaryDeviceTypeInfo(primaryDeviceTypeCode)
                    {
                        DischargeCoefficient = primaryElementInfo.UI_PEDisCoeff,
                        GasExpansionFactor = primaryElementInfo.UI_PEGasExpFac,
                    });
                }
                else
                {
                    var primaryDeviceType = new PrimaryDeviceTypeInfo((PrimaryDeviceType)primaryElementInfo.UI_PEType,
                         primaryDeviceTypeCode);
                    primaryDevice = new PrimaryDeviceSetupInfo(primaryDeviceType);
                }

                // In the Japan region, a stored diameter unit number that is not defined in the SI
                // DiameterUnits enum is replaced by default(DiameterUnits). The number itself is
                // kept unconverted: a stored value of 2 with such a unit shows as 2 in the default
                // unit. Outside that region the stored number is cast as is, whether or not it is
                // defined.
                if (isJapanCurrentRegion && !Enum.IsDefined(typeof(Welbetor.IA.Fcw.Datatypes.Units.SI.DiameterUnits), primaryElementInfo.UI_PEDiameterUnit))
                {
                    primaryDevice.Diameter = new DiameterDataValue
                    {
                        Unit = default(DiameterUnits),
                        Value = primaryElementInfo.UI_PEDiameter
                    };
                }
                else
                {
                    // The stored int is cast directly to DiameterUnits, so whatever unit was saved
                    // by StoreValues comes back as the selected unit.
                    primaryDevice.Diameter = new DiameterDataValue
                    {
                        Unit = (DiameterUnits)primaryElementInfo.UI_PEDiameterUnit,
                        Value = primaryElementInfo.UI_PEDiameter
                    };
                }



                // Same region rule for the device temperature. An undefined unit number under the
                // SI TemperatureUnits enum becomes default(TemperatureUnits), and the stored
                // number keeps its value.
                if (isJapanCurrentRegion && !Enum.IsDefined(typeof(Welbetor.IA.Fcw.Datatypes.Units.SI.TemperatureUnits), primaryElementInfo.UI_PETempUnit))
                {
                    primaryDevice.Temperature = new TemperatureDataValue
                    {
                        Unit = default(TemperatureUnits),
                        Value = primaryElementInfo.UI_PETemp
                    };
                }
                else
                {
                    // Outside the fallback the saved temperature unit number is cast back
                    // directly, matching how StoreValues writes it with an int cast.
                    primaryDevice.Temperature = new TemperatureDataValue
                    {
                        Unit = (TemperatureUnits)primaryElementInfo.UI_PETempUnit,
                        Value = primaryElementInfo.UI_PETemp
                    };
                }


                // The material is stored as text and mapped back to the Materials enum by
                // description. StoreValues writes it with EnumUtil.ToEnumString(..., true), so the
                // two calls form the round trip.
                primaryDevice.Material = EnumUtil.GetValueFromDescription<Materials>(primaryElementInfo.UI_PEMaterial);
                // The device child receives the assembled info together with the context culture,
                // before the pipe data is decoded.
                PrimaryDeviceSetup.Initialize(primaryDevice, Context.CultureID);

                // The pipe values are decoded with the same unit rules as the device, but from the
                // pipe-specific fields of the reply.
                var pipe = new PipeSetupInfo();

                // Japan-region fallback for the pipe diameter unit, checked against the SI
                // DiameterUnits enum like the device diameter.
                if (isJapanCurrentRegion && !Enum.IsDefined(typeof(Welbetor.IA.Fcw.Datatypes.Units.SI.DiameterUnits), primaryElementInfo.UI_PEPipeDiameterUnit))
                {
                    pipe.Diameter = new DiameterDataValue
                    {
                        Unit = default(DiameterUnits),
                        Value = primaryElementInfo.UI_PEPipeDiameter
                    };

                }
                else
                {
                    pipe.Diameter = new DiameterDataValue
                    {
                        Unit = (DiameterUnits)primaryElementInfo.UI_PEPipeDiameterUnit,
                        Value = primaryElementInfo.UI_PEPipeDiameter
                    };
                }



                // Japan-region fallback for the pipe temperature unit. An undefined number gives
                // default(TemperatureUnits) and keeps the stored temperature value.
                if (isJapanCurrentRegion && !Enum.IsDefined(typeof(Welbetor.IA.Fcw.Datatypes.Units.SI.TemperatureUnits), primaryElementInfo.UI_PipeTemperatureUnit))
                {

                    pipe.Temperature = new TemperatureDataValue
                    {
                        Unit = default(TemperatureUnits),
                        Value = primaryElementInfo.UI_PipeTemperature
                    };

                }
                else
                {
                    pipe.Temperature = new TemperatureDataValue
                    {
                        Unit = (TemperatureUnits)primaryElementInfo.UI_PipeTemperatureUnit,
                        Value = primaryElementInfo.UI_PipeTemperature
                    };
                }
                // The pipe material uses the same description-to-enum mapping as the device
                // material.
                pipe.Material = EnumUtil.GetValueFromDescription<Materials>(primaryElementInfo.UI_PipeMaterial);
                // Filling the pipe child is the last step before success is reported below.
                PipeSetup.Initialize(pipe, Context.CultureID);
            }
            else
            {
                // Reached only for a null or empty response list, and reported the same way as a
                // bad reply.
                OnInitializeCompleted_Handler(WizardResultCode.Failed);
                return;
            }

            // Only the path that filled both children reaches this point. The early returns above
            // keep Failed and Next from both being reported.
            OnInitializeCompleted_Handler(WizardResultCode.Next);
        }

        /// <summary>
        /// Save flow. Child validation comes first, then the unit normalisation into standard
        /// fields, then three prompt-based checks, then the copy-back and the save request. Any
        /// rejection reports an error result and nothing is sent.
        /// </summary>
        protected override void ProcessData()
        {
            // Both children must be valid before anything is written into primaryElementInfo. If
            // either is not, the save ends here with an error and the standard fields stay as they
            // were.
            if (!PrimaryDeviceSetup.IsValid || !PipeSetup.IsValid)
            {
                OnSaveCompleted_Handler(new Result { HasError = true });
                return;
            }
            // The range checks compare millimetre and Kelvin standard values, so these must be
            // computed first. They are written into primaryElementInfo even when a later prompt
            // rejects the save, but the raw values and units are only copied by StoreValues.
            StoreSelectedUnitValues();
            // The && chain runs left to right and stops early. A No on the device diameter prompt
            // skips the pipe and beta prompts. IsCurrentBetaValid does no null checks of its own
            // and relies on IsPeDiameterStandardValid having returned false whenever the device
            // type or its selected code is missing.
            if (IsPeDiameterStandardValid() && IsPePipeDiameterStandardValid() && IsCurrentBetaValid())
            {
                // The user's choices are copied into primaryElementInfo only after every check has
                // passed, just before it is sent.
                StoreValues();
                var requests = new List<FcwRequestMessage>
                {
                    new SetPrimaryElementInfoRequestMessage(primaryElementInfo)
                };
                // Only the save's own reply counts as a successful save. A null or empty response,
                // an error reply or an empty slot (failed in the DTM) is reported as an error.
                Context.UiDataAccessProxyAgent.ProcessMessage(requests, (responses2) =>
                    {
                        if (responses2 != null && responses2.Count > 0 && responses2[0] is SetPrimaryElementInfoResponseMessage)
                        {
                            OnSaveCompleted_Handler(new Result());
                        }
                        else
                        {
                            OnSaveCompleted_Handler(new Result { HasError = true });
                        }
                    });
            }
            else
            {
                // The user answered No to one of the range prompts, or the device type or code was
                // missing, so an error result is reported without sending anything.
                OnSaveCompleted_Handler(new Result { HasError = true });
            }
        }

        /// <summary>
        /// Fills the standard-unit fields that the checks read. Diameters become millimetres
        /// (copied when entered in millimetres, converted when in inches), and temperatures become
        /// Kelvin (converted from Celsius or Fahrenheit, copied when already Kelvin). A unit not
        /// listed in a switch leaves that standard field holding whatever it had from the load or
        /// from an earlier save.
        /// </summary>
        private void StoreSelectedUnitValues()
        {
            if (this.PrimaryDeviceSetup == null)
            {
                return;
            }
            // Only Millimeter and Inch are handled for the device diameter, and there is no
            // default branch, so any other DiameterUnits value leaves UI_PEDiameterStandard
            // unchanged.
            switch (this.PrimaryDeviceSetup.DiameterUnits)
            {
                case DiameterUnits.Millimeter:
                    primaryElementInfo.UI_PEDiameterStandard = this.PrimaryDeviceSetup.Diameter;
                    break;
                case DiameterUnits.Inch:
                    primaryElementInfo.UI_PEDiameterStandard =
                        TypographyConversion.ConvertInchToMM(this.PrimaryDeviceSetup.Diameter);
                    break;
            }
            // All three temperature units are mapped to Kelvin for the device. A value outside
            // these three again leaves UI_PETempStandard untouched.
            switch (this.PrimaryDeviceSetup.TemperatureUnit)
            {
                case TemperatureUnits.Celsius:
                    primaryElementInfo.UI_PETempStandard =
                        TemperatureConversion.ConvertCelciusToKelvin(this.PrimaryDeviceSetup.Temperature);
                    break;
                case TemperatureUnits.Fahrenheit:
                    primaryElementInfo.UI_PETempStandard =
                        TemperatureConversion.ConvertFahrenHeitToKelvin(this.PrimaryDeviceSetup.Temperature);
                    break;
                case TemperatureUnits.Kelvin:
                    primaryElementInfo.UI_PETempStandard = this.PrimaryDeviceSetup.Temperature;
                    break;
            }
            // The pipe diameter is normalised the same way. The PipeSetup getter never returns
            // null, so no guard is needed before reading it.
            switch (this.PipeSetup.DiameterUnit)
            {
                case DiameterUnits.Millimeter:
                    primaryElementInfo.UI_PEPipeDiameterStandard = this.PipeSetup.Diameter;
                    break;
                case DiameterUnits.Inch:
                    primaryElementInfo.UI_PEPipeDiameterStandard =
                        TypographyConversion.ConvertInchToMM(this.PipeSetup.Diameter);
                    break;
            }
            // Same Kelvin normalisation for the pipe temperature, written to
            // UI_PEPipeTempStandard.
            switch (this.PipeSetup.TemperatureUnit)
            {
                case TemperatureUnits.Celsius:
                    primaryElementInfo.UI_PEPipeTempStandard =
                        TemperatureConversion.ConvertCelciusToKelvin(this.PipeSetup.Temperature);
                    break;
                case TemperatureUnits.Fahrenheit:
                    primaryElementInfo.UI_PEPipeTempStandard =
                        TemperatureConversion.ConvertFahrenHeitToKelvin(this.PipeSetup.Temperature);
                    break;
                case TemperatureUnits.Kelvin:
                    primaryElementInfo.UI_PEPipeTempStandard = this.PipeSetup.Temperature;
                    break;
            }
        }

        /// <summary>
        /// Checks the device diameter in millimetres against a lower limit picked by device code
        /// ID: 11.4 for code 8, 50 for code 15, none for code 1, and 12.5 for every other code.
        /// There is no upper limit. Below the limit the user gets a Yes/No prompt whose text
        /// depends on the entry unit, and only an explicit No makes this return false. Example:
        /// code 8 with 10 mm prompts, code 8 with 12 mm passes silently, and code 5 with 12 mm
        /// prompts because 12 &lt; 12.5.
        /// </summary>
        private bool IsPeDiameterStandardValid()
        {
            MessageBoxResult messageResult = MessageBoxResult.None;
            bool valid = true;
            // A missing device type or selected code returns false with no prompt, and ProcessData
            // turns that into an error result. This guard is what lets the beta check later read
            // the code without checking it.
            if (PrimaryDeviceSetup == null || PrimaryDeviceSetup.PrimaryDeviceType == null ||
                PrimaryDeviceSetup.PrimaryDeviceType.SelectedDeviceTypeCode == null)
            {
                return false;
            }
            switch (this.PrimaryDeviceSetup.PrimaryDeviceType.SelectedDeviceTypeCode.ID)
            {
                // The comparison uses the millimetre standard value whatever unit was entered. An
                // inch entry that converts to under 11.4 mm also prompts, just with the
                // inch-specific message key.
                case 8:
                    if (primaryElementInfo.UI_PEDiameterStandard < 11.4)
                    {
                        // The unit only picks which message resource to show. The test above has
                        // already been made in millimetres.
                        if (PrimaryDeviceSetup.DiameterUnits == DiameterUnits.Millimeter)
                        {
                            messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                                ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedDeviceDiameterValueErrorMessage32", Context.CultureID) as string,
                                ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                                MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);

                        }
                        else
                        {
                            messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                                ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedDeviceDiameterValueErrorMessage33", Context.CultureID) as string,
                                ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", false) as string,
                                MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                        }
                        // Yes, or any other result than No, leaves valid true, so the user can
                        // accept a value below the limit.
                        if (messageResult == MessageBoxResult.No)
                        {
                            valid = false;
                        }
                    }
                    break;
                // Code 15 uses a much higher floor: a 40 mm device prompts here, though it would
                // pass the default 12.5 limit.
                case 15:
                    if (primaryElementInfo.UI_PEDiameterStandard < 50)
                    {
                        if (PrimaryDeviceSetup.DiameterUnits == DiameterUnits.Millimeter)
                        {
                            messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                                ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedDeviceDiameterValueErrorMessage34", Context.CultureID) as string,
                                ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                                MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);

                        }
                        else
                        {
                            messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                                ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedDeviceDiameterValueErrorMessage35", Context.CultureID) as string,
                                ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                                MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                        }
                        if (messageResult == MessageBoxResult.No)
                        {
                            valid = false;
                        }
                    }
                    break;
                // Code 1 skips the device diameter check entirely, so valid stays true.
                case 1:
                    break;
                default:
                    // Strict less-than, so exactly 12.5 mm passes without a prompt while 12.4 mm
                    // prompts.
                    if (primaryElementInfo.UI_PEDiameterStandard < 12.5)
                    {
                        if (PrimaryDeviceSetup.DiameterUnits == DiameterUnits.Millimeter)
                        {
                            messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                                ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedDeviceDiameterValueErrorMessage30", Context.CultureID) as string,
                                ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                                MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);

                        }
                        else
                        {
                            messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                                ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedDeviceDiameterValueErrorMessage31", Context.CultureID) as string,
                                ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                                MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                        }
                        if (messageResult == MessageBoxResult.No)
                        {
                            valid = false;
                        }

                    }
                    break;
            }
            return valid;
        }

        /// <summary>
        /// Same guard as the device check, then dispatches to one pipe diameter range check per
        /// code group. Each check returns false only when the user answers No to its out-of-range
        /// prompt.
        /// </summary>
        private bool IsPePipeDiameterStandardValid()
        {
            bool valid = true;
            if (PrimaryDeviceSetup == null || PrimaryDeviceSetup.PrimaryDeviceType == null ||
                PrimaryDeviceSetup.PrimaryDeviceType.SelectedDeviceTypeCode == null)
            {
                return false;
            }

            // Accepted pipe ranges in millimetres, bounds inclusive: codes 4, 7 and 11 take 50 to
            // 900; 12 takes 50 to 500; 13 takes 50 to 630; 14 takes 100 to 750; 15 takes 65 to
            // 500; 16 takes 100 to 800; 17 takes 100 to 1200; 18 and 19 take 50 to 250; 20 takes
            // 200 to 1200; code 1 is not checked; every other code takes 50 to 1000.
            switch (this.PrimaryDeviceSetup.PrimaryDeviceType.SelectedDeviceTypeCode.ID)
            {
                case 4:
                case 7:
                case 11:
                    valid = CheckPipeDiameterStandard1();
                    break;
                case 12:
                    valid = CheckPipeDiameterStandard2();
                    break;
                case 13:
                    valid = CheckPipeDiameterStandard3();
                    break;
                case 14:
                    valid = CheckPipeDiameterStandard4();
                    break;
                case 15:
                    valid = CheckPipeDiameterStandard5();
                    break;
                case 16:
                    valid = CheckPipeDiameterStandard6();
                    break;
                case 17:
                    valid = CheckPipeDiameterStandard7();
                    break;
                case 18:
                case 19:
                    valid = CheckPipeDiameterStandard8();
                    break;
                case 20:
                    valid = CheckPipeDiameterStandard9();
                    break;
                // Code 1 leaves valid true, matching the device check, which also skips code 1.
                case 1:
                    break;
                default:
                    valid = CheckPipeDiameterStandard10();
                    break;
            }

            return valid;
        }

        /// <summary>
        /// Fallback pipe range of 50 to 1000 mm. Both comparisons are strict, so 50 and 1000 pass
        /// while 49.9 or 1000.1 prompt. When the value is in range messageResult stays None and the
        /// method returns true without any dialog.
        /// </summary>
        private bool CheckPipeDiameterStandard10()
        {
            MessageBoxResult messageResult = MessageBoxResult.None;
            if (primaryElementInfo.UI_PEPipeDiameterStandard < 50 || primaryElementInfo.UI_PEPipeDiameterStandard > 1000)
            {
                // The message key depends only on the unit the pipe diameter was entered in. The
                // range test itself always uses the millimetre standard value.
                if (PipeSetup.DiameterUnit == DiameterUnits.Millimeter)
                {
                    messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedPipeDiameterValueErrorMessage41", Context.CultureID) as string,
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
                }
                else
                {
                    messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedPipeDiameterValueErrorMessage42", Context.CultureID) as string,
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
                }
                // Only a No answer rejects. Yes accepts the out-of-range pipe diameter and lets
                // the save go on to the beta check.
                if (messageResult == MessageBoxResult.No)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Range 200 to 1200 mm, used for code 20. A 150 mm pipe prompts, and a 200 mm pipe passes.
        /// </summary>
        private bool CheckPipeDiameterStandard9()
        {
            MessageBoxResult messageResult = MessageBoxResult.None;
            // This check has the highest lower bound of the pipe checks, so a pipe that passes
            // every other range can still prompt here, for example 180 mm.
            if (primaryElementInfo.UI_PEPipeDiameterStandard < 200 || primaryElementInfo.UI_PEPipeDiameterStandard > 1200)
            {
                if (PipeSetup.DiameterUnit == DiameterUnits.Millimeter)
                {
                    messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedPipeDiameterValueErrorMessage59", Context.CultureID) as string,
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
                }
                else
                {
                    messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedPipeDiameterValueErrorMessage60", Context.CultureID) as string,
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
                }
                if (messageResult == MessageBoxResult.No)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Range 50 to 250 mm, shared by codes 18 and 19. It is the narrowest upper bound, so a 300
        /// mm pipe prompts here but passes the fallback range.
        /// </summary>
        private bool CheckPipeDiameterStandard8()
        {
            MessageBoxResult messageResult = MessageBoxResult.None;
            if (primaryElementInfo.UI_PEPipeDiameterStandard < 50 || primaryElementInfo.UI_PEPipeDiameterStandard > 250)
            {
                if (PipeSetup.DiameterUnit == DiameterUnits.Millimeter)
                {
                    messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedPipeDiameterValueErrorMessage57", Context.CultureID) as string,
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);

                }
                else
                {
                    messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedPipeDiameterValueErrorMessage58", Context.CultureID) as string,
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
                }
                if (messageResult == MessageBoxResult.No)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Range 100 to 1200 mm for code 17. Example: 90 mm prompts, and 1200 mm passes because the
        /// comparison is strict.
        /// </summary>
        private bool CheckPipeDiameterStandard7()
        {
            MessageBoxResult messageResult = MessageBoxResult.None;
            if (primaryElementInfo.UI_PEPipeDiameterStandard < 100 || primaryElementInfo.UI_PEPipeDiameterStandard > 1200)
            {
                if (PipeSetup.DiameterUnit == DiameterUnits.Millimeter)
                {
                    messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedPipeDiameterValueErrorMessage55", Context.CultureID) as string,
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
                }
                else
                {
                    messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedPipeDiameterValueErrorMessage56", Context.CultureID) as string,
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
                }
                if (messageResult == MessageBoxResult.No)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Range 100 to 800 mm for code 16, with its own pair of message keys for millimetre and
        /// inch entry.
        /// </summary>
        private bool CheckPipeDiameterStandard6()
        {
            MessageBoxResult messageResult = MessageBoxResult.None;
            if (primaryElementInfo.UI_PEPipeDiameterStandard < 100 || primaryElementInfo.UI_PEPipeDiameterStandard > 800)
            {
                if (PipeSetup.DiameterUnit == DiameterUnits.Millimeter)
                {
                    messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedPipeDiameterValueErrorMessage53", Context.CultureID) as string,
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
                }
                else
                {
                    messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedPipeDiameterValueErrorMessage54", Context.CultureID) as string,
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
                }
                if (messageResult == MessageBoxResult.No)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Range 65 to 500 mm for code 15. Code 15 also has the 50 mm device floor, so a code 15
        /// setup can prompt twice, once for each diameter.
        /// </summary>
        private bool CheckPipeDiameterStandard5()
        {
            MessageBoxResult messageResult = MessageBoxResult.None;
            if (primaryElementInfo.UI_PEPipeDiameterStandard < 65 || primaryElementInfo.UI_PEPipeDiameterStandard > 500)
            {
                if (PipeSetup.DiameterUnit == DiameterUnits.Millimeter)
                {
                    messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedPipeDiameterValueErrorMessage51", Context.CultureID) as string,
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
                }
                else
                {
                    messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedPipeDiameterValueErrorMessage52", Context.CultureID) as string,
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
                }
                if (messageResult == MessageBoxResult.No)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Range 100 to 750 mm for code 14, checked for every subcode. The subcode name only
        /// matters later, in the beta check.
        /// </summary>
        private bool CheckPipeDiameterStandard4()
        {
            MessageBoxResult messageResult = MessageBoxResult.None;
            if (primaryElementInfo.UI_PEPipeDiameterStandard < 100 || primaryElementInfo.UI_PEPipeDiameterStandard > 750)
            {
                if (PipeSetup.DiameterUnit == DiameterUnits.Millimeter)
                {
                    messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedPipeDiameterValueErrorMessage49", Context.CultureID) as string,
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
                }
                else
                {
                    messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedPipeDiameterValueErrorMessage50", Context.CultureID) as string,
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
                }
                if (messageResult == MessageBoxResult.No)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Range 50 to 630 mm for code 13. A 700 mm pipe prompts, and 630 mm exactly passes.
        /// </summary>
        private bool CheckPipeDiameterStandard3()
        {
            MessageBoxResult messageResult = MessageBoxResult.None;
            if (primaryElementInfo.UI_PEPipeDiameterStandard < 50 || primaryElementInfo.UI_PEPipeDiameterStandard > 630)
            {
                if (PipeSetup.DiameterUnit == DiameterUnits.Millimeter)
                {
                    messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedPipeDiameterValueErrorMessage47", Context.CultureID) as string,
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
                }
                else
                {
                    messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedPipeDiameterValueErrorMessage48", Context.CultureID) as string,
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
                }
                if (messageResult == MessageBoxResult.No)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Range 50 to 500 mm for code 12. The bounds are the same as CheckPipeDiameterStandard5
        /// apart from the lower one, and the message keys differ.
        /// </summary>
        private bool CheckPipeDiameterStandard2()
        {
            MessageBoxResult messageResult = MessageBoxResult.None;
            if (primaryElementInfo.UI_PEPipeDiameterStandard < 50 || primaryElementInfo.UI_PEPipeDiameterStandard > 500)
            {
                if (PipeSetup.DiameterUnit == DiameterUnits.Millimeter)
                {
                    messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedPipeDiameterValueErrorMessage45", Context.CultureID) as string,
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
                }
                else
                {
                    messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedPipeDiameterValueErrorMessage46", Context.CultureID) as string,
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
                }
                if (messageResult == MessageBoxResult.No)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Range 50 to 900 mm, shared by codes 4, 7 and 11. A 950 mm pipe prompts, and the answer
        /// decides as in the other checks: No rejects, anything else accepts.
        /// </summary>
        private bool CheckPipeDiameterStandard1()
        {
            MessageBoxResult messageResult = MessageBoxResult.None;
            if (primaryElementInfo.UI_PEPipeDiameterStandard < 50 || primaryElementInfo.UI_PEPipeDiameterStandard > 900)
            {
                if (PipeSetup.DiameterUnit == DiameterUnits.Millimeter)
                {
                    messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedPipeDiameterValueErrorMessage43", Context.CultureID) as string,
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                }
                else
                {
                    messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedPipeDiameterValueErrorMessage44", Context.CultureID) as string,
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                }
                if (messageResult == MessageBoxResult.No)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Computes the diameter ratio from the two millimetre standard values, so it has no unit.
        /// A 25 mm device in a 100 mm pipe gives 0.25. The ratio is then tested against a range
        /// picked by device code. Code 14 is split further by subcode name, and code 1 is not
        /// checked. The method reads SelectedDeviceTypeCode without a null check, relying on the
        /// short-circuit in ProcessData.
        /// </summary>
        private bool IsCurrentBetaValid()
        {
            bool valid = true;
            // The division is in double arithmetic. A zero pipe value with a positive device value
            // gives positive infinity, which is above every upper bound and so prompts. Zero over
            // zero gives NaN, which fails both comparisons in every check and so passes without a
            // prompt.
            double moduleBeta = primaryElementInfo.UI_PEDiameterStandard / primaryElementInfo.UI_PEPipeDiameterStandard;
            // Ranges by code: 3, 6, 8 and 10 take 0.1 to 0.75; 12 takes 0.3 to 0.8; 13 takes 0.2
            // to 0.8; 15 takes 0.316 to 0.775; 16, 17 and 19 take 0.3 to 0.75; 18 takes 0.4 to
            // 0.75; 20 takes 0.4 to 0.7; code 1 is skipped; all other codes take 0.2 to 0.75.
            switch (this.PrimaryDeviceSetup.PrimaryDeviceType.SelectedDeviceTypeCode.ID)
            {
                case 3:
                case 6:
                case 8:
                case 10:
                    valid = CheckCurrentBeta1(moduleBeta);
                    break;
                case 12:
                    valid = CheckCurrentBeta2(moduleBeta);
                    break;
                case 13:
                    valid = CheckCurrentBeta3(moduleBeta);
                    break;
                case 14:
                    // Subcode names 14a, 14b and 14c pick ranges 0.5 to 0.8, 0.2 to 0.5 and 0.25
                    // to 0.5. Any other name matches no case, so valid stays true and no prompt
                    // appears for code 14.
                    switch (PrimaryDeviceSetup.PrimaryDeviceType.SelectedDeviceTypeCode.SubCodeName)
                    {
                        case "14a":
                            valid = CheckCurrentBeta4(moduleBeta);
                            break;
                        case "14b":
                            valid = CheckCurrentBeta5(moduleBeta);
                            break;
                        case "14c":
                            valid = CheckCurrentBeta6(moduleBeta);
                            break;
                    }
                    break;
                case 15:
                    valid = CheckCurrentBeta7(moduleBeta);
                    break;
                case 16:
                case 17:
                case 19:
                    valid = CheckCurrentBeta8(moduleBeta);
                    break;
                case 18:
                    valid = CheckCurrentBeta9(moduleBeta);
                    break;
                case 20:
                    valid = CheckCurrentBeta10(moduleBeta);
                    break;
                case 1:
                    break;
                default:
                    valid = CheckCurrentBeta11(moduleBeta);
                    break;
            }
            return valid;
        }

        /// <summary>
        /// Fallback ratio range of 0.2 to 0.75, bounds inclusive. The prompt text joins three
        /// parts: the information text, then a space, then the ratio in the current culture's
        /// number format, then the recommendation text directly after the number. For example, 0.8
        /// prompts and shows 0.8 in the message.
        /// </summary>
        private bool CheckCurrentBeta11(double mvarBeta)
        {
            MessageBoxResult messageResult = MessageBoxResult.None;
            if (mvarBeta < 0.2 || mvarBeta > 0.75)
            {
                messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                    string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} {1}{2}",
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "CurrentBetaInformationErrorMessage90", Context.CultureID) as string,
                        mvarBeta.ToString(System.Globalization.CultureInfo.CurrentCulture),
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedBetaValueErrorMessage89", Context.CultureID) as string),
                    ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                                                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
            }
            // When the ratio is in range no dialog is shown and messageResult stays None, which is
            // not No, so the method returns true.
            if (messageResult == MessageBoxResult.No)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Range 0.4 to 0.7 for code 20. A ratio of 0.72 prompts here, though it would pass the
        /// 0.75 upper bound used by most other codes.
        /// </summary>
        private bool CheckCurrentBeta10(double mvarBeta)
        {
            MessageBoxResult messageResult = MessageBoxResult.None;
            if (mvarBeta < 0.4 || mvarBeta > 0.7)
            {
                messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                    string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} {1}{2}",
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "CurrentBetaInformationErrorMessage90", Context.CultureID) as string,
                        mvarBeta.ToString(System.Globalization.CultureInfo.CurrentCulture),
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedBetaValueErrorMessage70", Context.CultureID) as string),
                    ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                                                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            }
            if (messageResult == MessageBoxResult.No)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Range 0.4 to 0.75 for code 18. A 30 mm device in a 100 mm pipe gives 0.3, which prompts
        /// here but would pass for codes 16, 17 and 19.
        /// </summary>
        private bool CheckCurrentBeta9(double mvarBeta)
        {
            MessageBoxResult messageResult = MessageBoxResult.None;
            if (mvarBeta < 0.4 || mvarBeta > 0.75)
            {
                messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                    string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} {1}{2}",
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "CurrentBetaInformationErrorMessage90", Context.CultureID) as string,
                        mvarBeta.ToString(System.Globalization.CultureInfo.CurrentCulture),
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedBetaValueErrorMessage69", Context.CultureID) as string),
                    ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                                                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            }
            if (messageResult == MessageBoxResult.No)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Range 0.3 to 0.75, shared by codes 16, 17 and 19. Exactly 0.3 passes because the
        /// comparison is strict.
        /// </summary>
        private bool CheckCurrentBeta8(double mvarBeta)
        {
            MessageBoxResult messageResult = MessageBoxResult.None;
            if (mvarBeta < 0.3 || mvarBeta > 0.75)
            {
                messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                    string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} {1}{2}",
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "CurrentBetaInformationErrorMessage90", Context.CultureID) as string,
                        mvarBeta.ToString(System.Globalization.CultureInfo.CurrentCulture),
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedBetaValueErrorMessage68", Context.CultureID) as string),
                    ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                                                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
            }
            if (messageResult == MessageBoxResult.No)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Range 0.316 to 0.775 for code 15. The number is printed in the message with the current
        /// culture's formatting, so a comma may appear as the decimal separator.
        /// </summary>
        private bool CheckCurrentBeta7(double mvarBeta)
        {
            MessageBoxResult messageResult = MessageBoxResult.None;
            if (mvarBeta < 0.316 || mvarBeta > 0.775)
            {
                messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                    string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} {1}{2}",
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "CurrentBetaInformationErrorMessage90", Context.CultureID) as string,
                        mvarBeta.ToString(System.Globalization.CultureInfo.CurrentCulture),
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedBetaValueErrorMessage67", Context.CultureID) as string),
                    ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                                                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            }
            if (messageResult == MessageBoxResult.No)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Range 0.25 to 0.5 for subcode 14c. A 60 mm device in a 200 mm pipe gives 0.3 and passes.
        /// </summary>
        private bool CheckCurrentBeta6(double mvarBeta)
        {
            MessageBoxResult messageResult = MessageBoxResult.None;
            if (mvarBeta < 0.25 || mvarBeta > 0.5)
            {
                messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                    string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} {1}{2}",
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "CurrentBetaInformationErrorMessage90", Context.CultureID) as string,
                        mvarBeta.ToString(System.Globalization.CultureInfo.CurrentCulture),
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedBetaValueErrorMessage66", Context.CultureID) as string),
                    ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                                                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            }
            if (messageResult == MessageBoxResult.No)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Range 0.2 to 0.5 for subcode 14b. This lower bound is the only difference from 14c, so
        /// 0.22 passes here but prompts for 14c.
        /// </summary>
        private bool CheckCurrentBeta5(double mvarBeta)
        {
            MessageBoxResult messageResult = MessageBoxResult.None;
            if (mvarBeta < 0.2 || mvarBeta > 0.5)
            {
                messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                    string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} {1}{2}",
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "CurrentBetaInformationErrorMessage90", Context.CultureID) as string,
                        mvarBeta.ToString(System.Globalization.CultureInfo.CurrentCulture),
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedBetaValueErrorMessage65", Context.CultureID) as string),
                    ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                                                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            }
            if (messageResult == MessageBoxResult.No)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Range 0.5 to 0.8 for subcode 14a, the only code 14 variant that accepts ratios above
        /// 0.5. For example, 0.45 prompts here but passes for 14b.
        /// </summary>
        private bool CheckCurrentBeta4(double mvarBeta)
        {
            MessageBoxResult messageResult = MessageBoxResult.None;
            if (mvarBeta < 0.5 || mvarBeta > 0.8)
            {
                messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                    string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} {1}{2}",
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "CurrentBetaInformationErrorMessage90", Context.CultureID) as string,
                        mvarBeta.ToString(System.Globalization.CultureInfo.CurrentCulture),
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedBetaValueErrorMessage64", Context.CultureID) as string),
                    ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                                                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            }
            if (messageResult == MessageBoxResult.No)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Range 0.2 to 0.8 for code 13, the widest upper bound shared with code 12.
        /// </summary>
        private bool CheckCurrentBeta3(double mvarBeta)
        {
            MessageBoxResult messageResult = MessageBoxResult.None;
            if (mvarBeta < 0.2 || mvarBeta > 0.8)
            {
                messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                    string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} {1}{2}",
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "CurrentBetaInformationErrorMessage90", Context.CultureID) as string,
                        mvarBeta.ToString(System.Globalization.CultureInfo.CurrentCulture),
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedBetaValueErrorMessage63", Context.CultureID) as string),
                    ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                                                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            }
            if (messageResult == MessageBoxResult.No)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Range 0.3 to 0.8 for code 12. For example, 0.25 prompts, and 0.8 exactly passes.
        /// </summary>
        private bool CheckCurrentBeta2(double mvarBeta)
        {
            MessageBoxResult messageResult = MessageBoxResult.None;
            if (mvarBeta < 0.3 || mvarBeta > 0.8)
            {
                messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                    string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} {1}{2}",
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "CurrentBetaInformationErrorMessage90", Context.CultureID) as string,
                        mvarBeta.ToString(System.Globalization.CultureInfo.CurrentCulture),
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedBetaValueErrorMessage62", Context.CultureID) as string),
                    ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                                                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            }
            if (messageResult == MessageBoxResult.No)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Range 0.1 to 0.75 for codes 3, 6, 8 and 10, the lowest lower bound of all. A 10 mm
        /// device in a 90 mm pipe gives about 0.111 and passes.
        /// </summary>
        private bool CheckCurrentBeta1(double mvarBeta)
        {
            MessageBoxResult messageResult = MessageBoxResult.None;
            if (mvarBeta < 0.1 || mvarBeta > 0.75)
            {
                messageResult = this.Context.FcwUiFunction.ShowFrameMessageBox(
                    string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} {1}{2}",
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "CurrentBetaInformationErrorMessage90", Context.CultureID) as string,
                        mvarBeta.ToString(System.Globalization.CultureInfo.CurrentCulture),
                        ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Errors), "RecommendedBetaValueErrorMessage61", Context.CultureID) as string),
                    ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "FCWizard", Context.CultureID) as string,
                                                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            }
            if (messageResult == MessageBoxResult.No)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Store values.
        /// </summary>
        private void StoreValues()
        {
            // Writes the user's choices back into the object that will be sent. The raw values
            // keep their entered units as int codes, separate from the standard fields set
            // earlier, so a later load through OnInitViewModelCompleted restores the same unit
            // selection by casting these ints back.
            primaryElementInfo.UI_PEType = (int)PrimaryDeviceSetup.PrimaryDeviceType.SelectedPrimaryDeviceType.Type;
            // The selected code is swapped for the matching entry from the configuration resource
            // when one exists. When the lookup returns null, the selected code itself is used. The
            // name, code, subcode and subcode name below all come from whichever object was
            // picked.
            PrimaryDeviceTypeCode peTypeCode = GetInvariantPrimaryDeviceTypeCode(PrimaryDeviceSetup.PrimaryDeviceType.SelectedDeviceTypeCode) ?? PrimaryDeviceSetup.PrimaryDeviceType.SelectedDeviceTypeCode;
            primaryElementInfo.UI_PEName = peTypeCode.Description;
            primaryElementInfo.UI_PEPrimaryDeviceCode = peTypeCode.ID;
            primaryElementInfo.UI_PESubcode = peTypeCode.SubCode;
            primaryElementInfo.UI_PESubCodeName = peTypeCode.SubCodeName;
            // The coefficient and gas factor are written for every device type, even though
            // loading reads them back only for the fixed type.
            primaryElementInfo.UI_PEDisCoeff = PrimaryDeviceSetup.PrimaryDeviceType.DischargeCoefficient;
            primaryElementInfo.UI_PEGasExpFac = PrimaryDeviceSetup.PrimaryDeviceType.GasExpansionFactor;
            // These are the values as entered, not the millimetre or Kelvin standard values, so a
            // 2 inch entry is stored as 2 with the inch unit code.
            primaryElementInfo.UI_PEDiameter = PrimaryDeviceSetup.Diameter;
            primaryElementInfo.UI_PEDiameterUnit = (int)PrimaryDeviceSetup.DiameterUnits;
            primaryElementInfo.UI_PETemp = PrimaryDeviceSetup.Temperature;
            primaryElementInfo.UI_PETempUnit = (int)PrimaryDeviceSetup.TemperatureUnit;
            // The material is stored as its string form; OnInitViewModelCompleted maps this text
            // back with GetValueFromDescription.
            primaryElementInfo.UI_PEMaterial = EnumUtil.ToEnumString(PrimaryDeviceSetup.Material, true);
            // The pipe fields follow the same pattern: the raw value plus its int unit code, then
            // the material string.
            primaryElementInfo.UI_PEPipeDiameter = PipeSetup.Diameter;
            primaryElementInfo.UI_PEPipeDiameterUnit = (int)PipeSetup.DiameterUnit;
            primaryElementInfo.UI_PipeTemperature = PipeSetup.Temperature;
            primaryElementInfo.UI_PipeTemperatureUnit = (int)PipeSetup.TemperatureUnit;
            primaryElementInfo.UI_PipeMaterial = EnumUtil.ToEnumString(PipeSetup.Material, true);
        }

        /// <summary>
        /// Looks up the configuration copy of a type code. It reads the configuration resource,
        /// deserializes it on every call, walks each item's code list and returns the first code
        /// whose ID and SubCode both equal the argument's. It returns null for a null argument, a
        /// configuration that deserializes to null, or no match, and StoreValues then falls back to
        /// the selected code.
        /// </summary>
        private PrimaryDeviceTypeCode GetInvariantPrimaryDeviceTypeCode(PrimaryDeviceTypeCode primaryDeviceTypeCode)
        {
            if (primaryDeviceTypeCode != null)
            {
                string primaryDeviceTypeInfoConfigurationFile = ResourceUtil.GetResource(typeof(Welbetor.IA.Fcw.Resource.Properties.Resources), "PrimaryDeviceTypeInfoConfiguration", true) as string;
                // The configuration is deserialized fresh on each call, with no caching, and only
                // the first match in list order is used.
                PrimaryDeviceTypeInfoConfiguration primaryDeviceTypeInfoConfiguration = SerializationHelper.DeserializeDataContract<PrimaryDeviceTypeInfoConfiguration>(primaryDeviceTypeInfoConfigurationFile);
                if (primaryDeviceTypeInfoConfiguration != null)
                {
                    // The item list is wrapped read-only while it is scanned. Null items and items
                    // without a code list are skipped instead of stopping the search.
                    var items = new ReadOnlyCollection<PrimaryDeviceTypeInfoConfigItem>(primaryDeviceTypeInfoConfiguration.PrimaryDeviceConfigurationTypeInfo);
                    if (items != null)
                    {
                        foreach (var item in items)
                        {
                            if (item != null && item.PrimaryDeviceTypeCode != null)
                            {
                                foreach (var typeCode in item.PrimaryDeviceTypeCode)
                                {
                                    // Only ID and SubCode are compared, never Description or
                                    // SubCodeName. Two entries sharing an ID are told apart by
                                    // SubCode alone, and with duplicates the earliest entry wins.
                                    if (typeCode.ID == primaryDeviceTypeCode.ID &&
                                       typeCode.SubCode == primaryDeviceTypeCode.SubCode)
                                    {
                                        return typeCode;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // No matching entry, so the caller keeps the code selected in the device child.
            return null;
        }
    }
}

/*
 * Drives a WPF flow coefficient screen. It holds the input and output view models and talks to the
 * device side only by sending lists of request messages through the proxy agent, each list with a
 * callback that handles the responses. Work runs as chains of callbacks. GetProtocol leads to
 * units, current units, the absolute or gauge pressure type and the close-simulation units.
 * Execute leads to opening or closing a simulation, reading outputs and tagging the static
 * pressure unit, while Close cancels the simulation and asks the host to close. FunctionProvider
 * disables actions when a chain starts, and the chain's last step enables them again.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Welbetor.IA.Ofc.Datatypes;
using Welbetor.IA.Ofc.Datatypes.Data;
using Welbetor.IA.Ofc.Datatypes.Messages;
using Welbetor.IA.Ofc.Datatypes.MessageInfos;
using Welbetor.IA.Ofc.UI.Common.Utility;
using Welbetor.IA.Ofc.Resource.Properties;
using Welbetor.IA.Ofc.UI.Models;
using System.Collections.Generic;
using Welbetor.IA.Ofc.Interfaces;
using System.Windows.Threading;
using System.Diagnostics;
using Welbetor.IA.Ofc.UI.Context;
using System.Threading;
using System.Linq;
using System.Globalization;
using Welbetor.IA.FlowNavigator.Help.Views;
using Welbetor.IA.FlowNavigator.Help.ViewModels;
using Welbetor.IA.Ofc.Datatypes.Units;

namespace Welbetor.IA.Ofc.UI.ViewModels
{
    /// <summary>
    /// ViewModel of FlowCoefficient
    /// </summary>
    public class FlowCoefficientViewModel : ViewModelBase
    {
        #region -- Fields --

        /// <summary>
        /// Chooses both the Execute path and the kind of output request; written only through
        /// SelectedInputType, whose setter also resets the view.
        /// </summary>
        private FlowCoefficientInputType selectedInputType;
        private InputViewModel input;
        private OutputViewModel output;
        private IUiDataAccessProxyAgent proxyAgent;
        private FunctionProvider functionProvider;
        private IOfcUiFunction ofcUiFunction;
        private OfcContext ofcContext;
        /// <summary>
        /// Starts as Visibility.Visible, the zero value of the enum, because no initializer is
        /// given; only the property setter changes it.
        /// </summary>
        private Visibility enableBusyIndicator;
        private Visibility enableCommunicationErrorIndicator = Visibility.Collapsed;
        /// <summary>
        /// Cleared after the first close-simulation units response that carries unit data, so on
        /// that path the combo boxes are moved to the current units only once.
        /// </summary>
        private bool isInitialLaunch = true;
        /// <summary>
        /// Set to true when the device reports a nonzero absolute value and read when the static
        /// pressure unit label is tagged; no code in this class sets it back to false.
        /// </summary>
        private bool absolutePressure = false;
        /// <summary>
        /// Unit indexes sent with CloseSimulation; they stay 0 until OnGetDefaultUnitItemCompleted
        /// fills them from the device reply or from the selected combo items.
        /// </summary>
        private uint sensorDifferentialPressureUnit;
        private uint sensorStaticPressureUnit;
        private uint sensorExternalTemperatureUnit;
        /// <summary>
        /// Built lazily by the matching properties and then reused, so each binding gets one
        /// command instance.
        /// </summary>
        private ICommand userSiteCommand;
        private ICommand licenseCommand;
        #endregion

        #region -- Properties --

        /// <summary>
        /// UI Dispatcher
        /// </summary>
        public Dispatcher Dispatcher
        {
            get;
            set;
        }

        /// <summary>
        /// Selected input type.
        /// </summary>
        public FlowCoefficientInputType SelectedInputType
        {
            get
            {
                return selectedInputType;
            }

            set
            {
                selectedInputType = value;
                // Runs before the change notification, so the reset and any unit request have
                // already been issued by the time bindings see the new type.
                InputTypeChanged();
                base.OnPropertyChanged("SelectedInputType");
            }
        }

        /// <summary>
        /// Input data.
        /// </summary>
        public InputViewModel Input
        {
            get
            {
                return input;
            }

            set
            {
                input = value;
            }
        }

        /// <summary>
        /// Output data.
        /// </summary>
        public OutputViewModel Output
        {
            get
            {
                return output;
            }

            set
            {
                output = value;
            }
        }

        /// <summary>
        /// Gets the Proxy Agent object.
        /// </summary>
        public IUiDataAccessProxyAgent ProxyAgent
        {
            get
            {
                return proxyAgent;
            }
        }

        /// <summary>
        /// Gets the FunctionProvider object.
        /// </summary>
        public FunctionProvider FunctionProvider
        {
            get
            {
                // Created on first use with this view model and kept, so every chain disables and
                // enables actions on the same instance.
                if (functionProvider == null)
                {
                    functionProvider = new FunctionProvider(this);
                }

                return functionProvider;
            }
        }

        /// <summary>
        /// Gets the OfcContext object.
        /// </summary>
        public OfcContext OfcContext
        {
            get
            {
                // Built on first read from the proxy agent and UI function given to the
                // constructor; the request methods reach the proxy and the message boxes only
                // through it.
                if (ofcContext == null)
                {
                    ofcContext = new OfcContext(proxyAgent, ofcUiFunction);
                }

                return ofcContext;
            }
        }

        /// <summary>
        /// Busy Indicator hides / displays.
        /// </summary>
        public Visibility EnableBusyIndicator
        {
            get
            {
                return enableBusyIndicator;
            }

            set
            {
                enableBusyIndicator = value;
                base.OnPropertyChanged("EnableBusyIndicator");
            }
        }

        /// <summary>
        /// Communication Error Indicator hides / displays.
        /// </summary>
        public Visibility EnableCommunicationErrorIndicator
        {
            get
            {
                return enableCommunicationErrorIndicator;
            }

            set
            {
                enableCommunicationErrorIndicator = value;
                base.OnPropertyChanged("EnableCommunicationErrorIndicator");
            }
        }

        /// <summary>
        /// Gets the User Site url
        /// </summary>
        public ICommand UserSiteCommand
        {
            get
            {
                if (userSiteCommand == null)
                {
                    userSiteCommand = new RelayCommand(ExecuteUserSiteCommand);
                }

                return userSiteCommand;
            }
        }

        /// <summary>
        /// Gets the sample program license dialog
        /// </summary>
        public ICommand LicenseCommand
        {
            get
            {
                if (licenseCommand == null)
                {
                    licenseCommand = new RelayCommand(ExecuteLicenseCommand);
                }

                return licenseCommand;
            }
        }

        #endregion

        #region -- Constructor --

        /// <summary>
        /// Initializes a new instance of FlowCoefficientViewModel class
        /// </summary>
        /// <param name="uiDataAccessProxyAgent">UI data access proxy agent</param>
        /// <param name="ofcUiFunction">UI function</param>
        public FlowCoefficientViewModel(IUiDataAccessProxyAgent uiDataAccessProxyAgent, IOfcUiFunction ofcUiFunction)
        {
            // Only stored here; OfcContext wraps these two objects when it is first read.
            this.proxyAgent = uiDataAccessProxyAgent;
            this.ofcUiFunction = ofcUiFunction;

            // Initialize the Input Data.
            this.input = new InputViewModel();
            // Output gets a null argument, and neither view model has a dispatcher until
            // Initialize runs.
            this.output = new OutputViewModel(null);
            // The input starts reset before any request has been sent to the device.
            this.input.Reset();
        }

        #endregion

        #region -- Methods --

        /// <summary>
        /// Initialize Dispatcher for View and ViewModel
        /// </summary>
        /// <param name="dispatcher">Dispatcher of View</param>
        public void Initialize(Dispatcher dispatcher)
        {
            // Must run before ExecuteLicenseCommand or the communication error path in
            // OnGetOutputsCompleted, because both post work through Dispatcher.
            this.Dispatcher = dispatcher;
            this.input.Dispatcher = dispatcher;
            this.output.Dispatcher = dispatcher;
        }

        /// <summary>
        /// Reset view
        /// </summary>
        public void Reset()
        {
            // Clears input and output, including the viscosity output; InputTypeChanged calls this
            // on every change of input type.
            this.Input.Reset();
            this.Output.Reset();
            this.Output.ResetViscosity();
        }

        /// <summary>
        /// Execute calculation
        /// </summary>
        public void Execute()
        {
            // Nothing is sent when the input fails validation; the user only sees an information
            // message.
            if (Input.IsValid())
            {
                // Old results are cleared before any request, so a refused confirmation also
                // leaves the output empty.
                this.Output.Reset();
                if (selectedInputType == FlowCoefficientInputType.SensorData)
                {
                    // For SensorData the user must answer Yes; any other answer returns without
                    // disabling actions or sending a request.
                    MessageBoxResult result = OfcContext.OfcUiFunction.ShowMessageBox(Resource.Properties.Errors.ErrorMessage1, Resource.Properties.Resources.DeviceName, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK);
                    if (result == MessageBoxResult.Yes)
                    {
                        FunctionProvider.DisableActions();
                        OpenSimulation();
                    }
                }
                else
                {
                    // Every other input type skips the question and sends CloseSimulation with the
                    // stored sensor units.
                    FunctionProvider.DisableActions();
                    CloseSimulation();
                }
            }
            else
            {
                OfcContext.OfcUiFunction.ShowMessageBox(Resource.Properties.Errors.ErrorMessage2, Resource.Properties.Resources.DeviceName, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
            }
        }

        /// <summary>
        /// Execute closing
        /// </summary>
        public void Close()
        {
            // Actions stay disabled until OnCloseCompleted runs. That callback reads the
            // functionProvider and ofcContext fields directly, and the property reads here and
            // below are what create them.
            FunctionProvider.DisableActions();
            List<OfcRequestMessage> requests = new List<OfcRequestMessage>()
            {
                new CancelSimulationRequestMessage()
                {
                    // Only standard values go with the cancel request, without units. Empty text
                    // becomes 0, and other text is parsed with the current culture, so "12.5"
                    // gives 12.5f under a culture using a dot separator, while a comma culture
                    // expects "12,5".
                    SimulateInfo = new SimulateInformation()
                    {
                        DifferentialPressure= string.IsNullOrEmpty(input.DifferentialPressure.StandardInputValue) ? 0.0f : Convert.ToSingle(input.DifferentialPressure.StandardInputValue, System.Globalization.CultureInfo.CurrentCulture),
                        StaticPressure = string.IsNullOrEmpty(input.StaticPressure.StandardInputValue) ? 0.0f : Convert.ToSingle(input.StaticPressure.StandardInputValue, System.Globalization.CultureInfo.CurrentCulture),
                        ExternalTemperature = string.IsNullOrEmpty(input.ExternalTemperature.StandardInputValue) ? 0.0f : Convert.ToSingle(input.ExternalTemperature.StandardInputValue, System.Globalization.CultureInfo.CurrentCulture)
                    }
                }
            };
            // OnCloseCompleted runs when the batch is processed, whatever the responses contain.
            OfcContext.UiDataAccessProxyAgent.ProcessMessage(requests, OnCloseCompleted);
        }

        /// <summary>
        /// Open user site
        /// </summary>
        /// <param name="obj">not used</param>
        private void ExecuteUserSiteCommand(object obj)
        {
            // The URL comes from the resources and is handed to Process.Start; obj is ignored.
            System.Diagnostics.Process.Start(Resource.Properties.Resources.UserSiteUrl);
        }

        /// <summary>
        /// Open license
        /// </summary>
        /// <param name="obj">not used</param>
        private void ExecuteLicenseCommand(object obj)
        {
            // The license window is built and shown on the UI thread through the dispatcher set by
            // Initialize, and BeginInvoke returns before the dialog opens.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                // Topmost keeps the dialog above the main screen, and ShowDialog below makes it
                // modal.
                MainView mainView = new MainView() { Topmost = true };
                MainViewViewModel mainViewViewModel = new MainViewViewModel()
                {
                    CloseAction = new Action(() =>
                    {
                        // The dialog's view model closes the window only through this action,
                        // which captures mainView.
                        mainView.Close();
                    })
                };
                mainView.DataContext = mainViewViewModel;
                mainView.ShowDialog();
            }));
        }

        /// <summary>
        /// Execute Help function
        /// </summary>
        public void Help()
        {
            // Like the user site command, this passes a resource string to Process.Start.
            System.Diagnostics.Process.Start(Resource.Properties.Resources.ImSite);
        }

        /// <summary>
        /// Execute Protocol function
        /// </summary>
        public void GetProtocol()
        {
            // First link of the start-up chain: protocol, then units and current units, then
            // absolute pressure, then close-simulation units; OnGetAbsolutePressureCompleted
            // enables actions again.
            FunctionProvider.DisableActions();
            List<OfcRequestMessage> requests = new List<OfcRequestMessage>()
            {
                new GetProtocolRequestMessage()
            };
            OfcContext.UiDataAccessProxyAgent.ProcessMessage(requests, OnGetProtocolCompleted);
        }

        /// <summary>
        /// Get device units
        /// </summary>
        private void GetUnits()
        {
            // Both requests go in one batch. ProcessGetCurrentUnitsResponse looks current unit
            // indexes up in the lists that ProcessGetUnitsResponse fills, so it relies on the
            // units response being handled first in OnGetUnitsCompleted.
            List<OfcRequestMessage> requests = new List<OfcRequestMessage>()
            {
                new GetUnitsRequestMessage(),
                new GetCurrentUnitsRequestMessage()
            };
            OfcContext.UiDataAccessProxyAgent.ProcessMessage(requests, OnGetUnitsCompleted);
        }

        /// <summary>
        /// Open simulation or measured
        /// </summary>
        private void OpenSimulation()
        {
            // Sends the raw entry values with the units the user selected. Unlike CloseSimulation
            // it does not replace empty text with 0; it is called only after Input.IsValid passes
            // in Execute.
            List<OfcRequestMessage> requests = new List<OfcRequestMessage>()
            {
                new OpenSimulationRequestMessage()
                {
                    SimulateInfo = new SimulateInformation()
                    {
                        DifferentialPressure = Convert.ToSingle(input.DifferentialPressure.InputValue, System.Globalization.CultureInfo.CurrentCulture),
                        DifferentialPressureUnit = input.DifferentialPressure.SelectedUnit.Index,
                        StaticPressure = Convert.ToSingle(input.StaticPressure.InputValue, System.Globalization.CultureInfo.CurrentCulture),
                        StaticPressureUnit = input.StaticPressure.SelectedUnit.Index,
                        ExternalTemperature = Convert.ToSingle(input.ExternalTemperature.InputValue, System.Globalization.CultureInfo.CurrentCulture),
                        ExternalTemperatureUnit = input.ExternalTemperature.SelectedUnit.Index
                    }
                }
            };
            OfcContext.UiDataAccessProxyAgent.ProcessMessage(requests, OnExecuteCompleted);
        }

        /// <summary>
        /// Close simulation or measured
        /// </summary>
        private void CloseSimulation()
        {
            // Empty standard values become 0 here, as in Close; for example, an empty static
            // pressure text sends 0.0f.
            float differentialPressure = string.IsNullOrEmpty(input.DifferentialPressure.StandardInputValue) ? 0.0f : Convert.ToSingle(input.DifferentialPressure.StandardInputValue, System.Globalization.CultureInfo.CurrentCulture);
            float staticPressure = string.IsNullOrEmpty(input.StaticPressure.StandardInputValue) ? 0.0f : Convert.ToSingle(input.StaticPressure.StandardInputValue, System.Globalization.CultureInfo.CurrentCulture);
            float externalTemperature = string.IsNullOrEmpty(input.ExternalTemperature.StandardInputValue) ? 0.0f : Convert.ToSingle(input.ExternalTemperature.StandardInputValue, System.Globalization.CultureInfo.CurrentCulture);
            // The units are the sensor unit indexes from GetDefaultUnitItem, not the combo
            // selections, so they are 0 if no such reply has arrived yet.
            List<OfcRequestMessage> requests = new List<OfcRequestMessage>()
            {
                new CloseSimulationRequestMessage()
                {
                    SimulateInfo = new SimulateInformation()
                    {
                        DifferentialPressure = differentialPressure,
                        DifferentialPressureUnit = this.sensorDifferentialPressureUnit,
                        StaticPressure = staticPressure,
                        StaticPressureUnit = this.sensorStaticPressureUnit,
                        ExternalTemperature = externalTemperature,
                        ExternalTemperatureUnit = this.sensorExternalTemperatureUnit
                    }
                }
            };
            OfcContext.UiDataAccessProxyAgent.ProcessMessage(requests, OnExecuteCompleted);
        }

        /// <summary>
        /// Get output calculated value and show
        /// </summary>
        private void GetOutputs()
        {
            List<OfcRequestMessage> requests = new List<OfcRequestMessage>();
            // SensorData means OpenSimulation ran before this call, so the simulated output is
            // requested; any other type reads the sensor output.
            if (selectedInputType == FlowCoefficientInputType.SensorData)
            {
                requests.Add(new GetSimulatedOutputRequestMessage());
                // Blocks the calling thread for 5000 ms before the simulated output request is
                // sent.
                Thread.Sleep(5000);
            }
            else
            {
                requests.Add(new GetSensorOutputRequestMessage());
            }

            OfcContext.UiDataAccessProxyAgent.ProcessMessage(requests, OnGetOutputsCompleted);
        }

        /// <summary>
        /// Get Absolute Pressure
        /// </summary>
        private void GetAbsolutePressure()
        {
            // Part of the start-up chain, sent by ProcessGetCurrentUnitsResponse once the current
            // units are set.
            List<OfcRequestMessage> requests = new List<OfcRequestMessage>()
            {
                new GetAbsoluteRequestMessage()
            };
            OfcContext.UiDataAccessProxyAgent.ProcessMessage(requests, OnGetAbsolutePressureCompleted);
        }

        /// <summary>
        /// Add to static pressure
        /// </summary>
        private void AppendStaticPressure()
        {
            // Asks whether the static pressure unit label needs a pressure type suffix;
            // OnAppendStaticPressureCompleted handles the answer and ends the Execute chain.
            List<OfcRequestMessage> requests = new List<OfcRequestMessage>()
            {
                new GetStaticPressureRequestMessage()
            };
            OfcContext.UiDataAccessProxyAgent.ProcessMessage(requests, OnAppendStaticPressureCompleted);
        }

        /// <summary>
        /// Get Simulated Sensor units
        /// </summary>
        private void GetDefaultUnitItem()
        {
            // The reply sets the sensor unit fields used by CloseSimulation; this is sent at the
            // end of start-up and when SimulatedValue is chosen.
            List<OfcRequestMessage> requests = new List<OfcRequestMessage>()
            {
                new GetCloseSimulationUnitsRequestMessage()
            };
            OfcContext.UiDataAccessProxyAgent.ProcessMessage(requests, OnGetDefaultUnitItemCompleted);
        }

        /// <summary>
        /// Callback function when previous messages were processed.
        /// </summary>
        /// <param name="responses">Response messages</param>
        private void OnExecuteCompleted(List<OfcResponseMessage> responses)
        {
            // A null or empty response list stops the chain here, so no outputs are requested.
            if (responses != null && responses.Count > 0)
            {
                // After OpenSimulation, the units used for the simulation become the current units
                // before the values are converted to standard form.
                if (selectedInputType == FlowCoefficientInputType.SensorData)
                {
                    // Set the Simulation Unit to the Current Unit
                    input.DifferentialPressure.CurrentUnit = input.DifferentialPressure.SelectedUnit;
                    input.StaticPressure.CurrentUnit = input.StaticPressure.SelectedUnit;
                    input.ExternalTemperature.CurrentUnit = input.ExternalTemperature.SelectedUnit;
                }

                input.ConvertToStandardValue();
                // GetOutputs follows only on this success path.
                GetOutputs();
            }
        }

        /// <summary>
        /// Callback function when previous messages were processed.
        /// </summary>
        /// <param name="responses">Response messages</param>
        private void OnGetOutputsCompleted(List<OfcResponseMessage> responses)
        {
            // A null first response is treated as a communication failure and goes to the else
            // branch.
            if (responses[0] != null)
            {
                OutputInformation outputInfo;
                // Either response type can arrive, depending on the request GetOutputs chose; the
                // simulated type is tried first and the sensor type is the fallback.
                GetSimulatedOutputResponseMessage simulatedOutputResponse = responses[0] as GetSimulatedOutputResponseMessage;
                if (simulatedOutputResponse == null)
                {
                    GetSensorOutputResponseMessage sensorOutputResponse = responses[0] as GetSensorOutputResponseMessage;
                    outputInfo = sensorOutputResponse.OutputInfo;
                }
                else
                {
                    outputInfo = simulatedOutputResponse.OutputInfo;
                }
                // Each unit index is looked up in the matching input unit list, and an index that
                // is not in the list gives an empty label rather than an error.
                output.DifferentialPressure = outputInfo.DifferentialPressure;
                UnitItemModel unitDP = input.DifferentialPressure.GetUnit(outputInfo.DifferentialPressureUnit);
                output.DifferentialPressureUnit = unitDP == null ? string.Empty : unitDP.Label;
                output.StaticPressure = outputInfo.StaticPressure;
                UnitItemModel unitSP = input.StaticPressure.GetUnit(outputInfo.StaticPressureUnit);
                output.StaticPressureUnit = unitSP == null ? string.Empty : unitSP.Label;
                output.ExternalTemperature = outputInfo.ExternalTemperature;
                UnitItemModel unitET = input.ExternalTemperature.GetUnit(outputInfo.ExternalTemperatureUnit);
                output.ExternalTemperatureUnit = unitET == null ? string.Empty : unitET.Label;
                output.FlowRate = outputInfo.FlowRate;
                UnitItemModel unitFlw = input.FlowRate.GetUnit(outputInfo.FlowRateUnit);
                output.FlowRateUnit = unitFlw == null ? string.Empty : unitFlw.Label;
                UnitItemModel unitDensity = input.Density.GetUnit(outputInfo.DensityUnit);
                output.DensityUnit = unitDensity == null ? string.Empty : unitDensity.Label;
                output.Density = outputInfo.Density;
                output.DischargeCofficient = outputInfo.DischargeCofficient;
                output.GasExpansionFactor = outputInfo.GasExpansionFactor;
                output.ReynoldsNumber = outputInfo.ReynoldsNumber;
                output.Viscosity = outputInfo.Viscosity;
                // Viscosity is stored both as the shown value and as the standard copy, and then
                // ViscosityUnitChanged is called.
                output.ViscosityStandard = outputInfo.Viscosity;
                output.ViscosityUnitChanged();
                // Moves the input combo boxes to the units the device reported with the output.
                input.SetCurrentUnitToComboBoxItem(outputInfo.DifferentialPressureUnit, outputInfo.StaticPressureUnit, outputInfo.ExternalTemperatureUnit);
                string viscosityType = string.Empty;
                // Viscosity unit text for the log is mPa only when the data unit is mPa; any other
                // unit is logged as cP.
                if (output.ViscosityData.DataValue.Unit == ViscosityUnits.mPa)
                {
                    viscosityType = EnumUtil.ToEnumString(ViscosityUnits.mPa);
                }
                else
                {
                    viscosityType = EnumUtil.ToEnumString(ViscosityUnits.cP);
                }

                // Get the property of FlowCoefficient
                ModLog.WriteFlowCoefficientLog(Resource.Properties.Resources.DeviceName, output.FlowRate, output.FlowRateUnit, output.DifferentialPressure, output.DifferentialPressureUnit, output.StaticPressure, output.StaticPressureUnit, output.ExternalTemperature, output.ExternalTemperatureUnit, output.DischargeCofficient, output.GasExpansionFactor, output.ReynoldsNumber, output.Density, output.DensityUnit, output.Viscosity, viscosityType);
                // Continues the chain; actions are enabled again only when the static pressure
                // response returns.
                AppendStaticPressure();
            }
            else
            {
                // On failure the log entry gets empty strings for every value, the error box is
                // shown and actions are enabled again, all on the UI thread through Dispatcher.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Get the property of FlowCoefficient
                    ModLog.WriteFlowCoefficientLog(Resource.Properties.Resources.DeviceName, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                    MessageBox.Show(Resource.Properties.Resources.CommunicationError, Resource.Properties.Resources.DeviceName, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                    FunctionProvider.EnableActions();
                }));
            }
        }

        /// <summary>
        /// Callback function when previous messages were processed.
        /// </summary>
        /// <param name="responses">Response messages</param>
        private void OnCloseCompleted(List<OfcResponseMessage> responses)
        {
            // Enable function panel
            this.functionProvider.EnableActions();

            // Send closing signal to OFC
            ofcContext.OfcUiFunction.SendCloseRequest();
        }

        /// <summary>
        /// Callback function when previous messages were processed.
        /// </summary>
        /// <param name="responses">Response messages</param>
        private void OnGetUnitsCompleted(List<OfcResponseMessage> responses)
        {
            if (responses != null && responses.Count > 0)
            {
                foreach (OfcResponseMessage response in responses)
                {
                    GetUnitsResponseMessage getUnitsResponseMessage = response as GetUnitsResponseMessage;
                    if (getUnitsResponseMessage != null)
                    {
                        ProcessGetUnitsResponse(getUnitsResponseMessage.UnitInfo);
                        continue;
                    }

                    GetCurrentUnitsResponseMessage getCurrentUnitsResponseMessage = response as GetCurrentUnitsResponseMessage;
                    if (getCurrentUnitsResponseMessage != null)
                    {
                        ProcessGetCurrentUnitsResponse(getCurrentUnitsResponseMessage.CurrentUnitInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Callback function when previous messages were processed.
        /// </summary>
        /// <param name="responses">Response messages</param>
        private void OnAppendStaticPressureCompleted(List<OfcResponseMessage> responses)
        {
            // A missing, empty or other-typed response leaves the label unchanged, but actions are
            // still enabled below.
            GetStaticPressureResponseMessage staticPressureResponseMessage = (responses != null && responses.Count > 0) ? responses[0] as GetStaticPressureResponseMessage : null;
            if (staticPressureResponseMessage != null && staticPressureResponseMessage.Append)
            {
                // The suffix follows the last absolute pressure read. A label such as kPa becomes
                // kPa, a space, and the text EnumUtil gives for Abs or Gauge.
                if (absolutePressure)
                {
                    output.StaticPressureUnit = output.StaticPressureUnit + " " + EnumUtil.ToEnumString(PressureType.Abs);
                }
                else
                {
                    output.StaticPressureUnit = output.StaticPressureUnit + " " + EnumUtil.ToEnumString(PressureType.Gauge);
                }
            }

            // Last step of the Execute chain.
            FunctionProvider.EnableActions();
        }

        /// <summary>
        /// Callback function when previous messages were processed.
        /// </summary>
        /// <param name="responses">Response messages</param>
        private void OnGetDefaultUnitItemCompleted(List<OfcResponseMessage> responses)
        {
            // With unit data, the device's sensor units are stored, and only on the first such
            // response are the combo boxes also moved to the current units.
            GetCloseSimulationUnitsResponseMessage getCloseSimulationUnitsResponseMessage = responses[0] as GetCloseSimulationUnitsResponseMessage;
            if (getCloseSimulationUnitsResponseMessage.CurrentUnitInfo != null)
            {
                sensorDifferentialPressureUnit = getCloseSimulationUnitsResponseMessage.CurrentUnitInfo.DifferentialPressureUnit;
                sensorStaticPressureUnit = getCloseSimulationUnitsResponseMessage.CurrentUnitInfo.StaticPressureUnit;
                sensorExternalTemperatureUnit = getCloseSimulationUnitsResponseMessage.CurrentUnitInfo.ExternalTemperatureUnit;
                if (isInitialLaunch)
                {
                    input.SetCurrentUnitToComboBoxItem();
                    isInitialLaunch = false;
                }
            }
            else
            {
                // Without unit data, the combo boxes are moved to the current units and each
                // selected unit index is copied; a field whose combo has no selection keeps its
                // old value.
                input.SetCurrentUnitToComboBoxItem();
                if (input.DifferentialPressure.SelectedUnit != null)
                {
                    sensorDifferentialPressureUnit = input.DifferentialPressure.SelectedUnit.Index;
                }

                if (input.StaticPressure.SelectedUnit != null)
                {
                    sensorStaticPressureUnit = input.StaticPressure.SelectedUnit.Index;
                }

                if (input.ExternalTemperature.SelectedUnit != null)
                {
                    sensorExternalTemperatureUnit = input.ExternalTemperature.SelectedUnit.Index;
                }
            }
        }

        /// <summary>
        /// Callback function when previous messages were processed.
        /// </summary>
        /// <param name="responses">Response messages</param>
        private void OnGetAbsolutePressureCompleted(List<OfcResponseMessage> responses)
        {
            // A null or empty response list ends the start-up chain here.
            if (responses != null && responses.Count() > 0)
            {
                GetAbsoluteResponseMessage absoluteResponseMessage = responses[0] as GetAbsoluteResponseMessage;
                if (absoluteResponseMessage.AbsoluteInfo != null)
                {
                    // Any nonzero value marks absolute pressure, and 0 means gauge. With no
                    // AbsoluteInfo, the unit items keep their pressure type and absolutePressure
                    // is unchanged.
                    if (absoluteResponseMessage.AbsoluteInfo.Value != 0)
                    {
                        absolutePressure = true;
                        RefreshStaticPressureComboBox(PressureType.Abs);
                    }
                    else
                    {
                        RefreshStaticPressureComboBox(PressureType.Gauge);
                    }
                }

                // End of the start-up chain: the close-simulation units are requested and actions
                // are enabled.
                GetDefaultUnitItem();
                FunctionProvider.EnableActions();
            }
        }

        /// <summary>
        /// Process GetUnitsResponse
        /// </summary>
        /// <param name="unitInfo">Unit information</param>
        private void ProcessGetUnitsResponse(UnitInformation unitInfo)
        {
            // A null unit info leaves all five unit lists as they were.
            if (unitInfo != null)
            {
                input.SetUnits(input.DifferentialPressure.Units, unitInfo.DifferentialPressureUnits);
                input.SetUnits(input.StaticPressure.Units, unitInfo.StaticPressureUnits);
                input.SetUnits(input.ExternalTemperature.Units, unitInfo.ExternalTemperatureUnits);
                input.SetUnits(input.FlowRate.Units, unitInfo.FlowRateUnits);
                input.SetUnits(input.Density.Units, unitInfo.DensityUnits);
            }
        }

        /// <summary>
        /// Process GetCurrentUnitsResponse
        /// </summary>
        /// <param name="currentUnitInfo">Current unit information</param>
        private void ProcessGetCurrentUnitsResponse(CurrentUnitInformation currentUnitInfo)
        {
            if (currentUnitInfo != null)
            {
                // GetUnit searches the lists filled by ProcessGetUnitsResponse, so this must run
                // after it.
                input.DifferentialPressure.CurrentUnit = input.DifferentialPressure.GetUnit(currentUnitInfo.DifferentialPressureUnit);
                input.StaticPressure.CurrentUnit = input.StaticPressure.GetUnit(currentUnitInfo.StaticPressureUnit);
                input.ExternalTemperature.CurrentUnit = input.ExternalTemperature.GetUnit(currentUnitInfo.ExternalTemperatureUnit);
                // Absolute pressure is requested only when current unit info is present.
                GetAbsolutePressure();
            }
        }

        /// <summary>
        /// Callback function when previous messages were processed.
        /// </summary>
        /// <param name="responses">Response messages</param>
        private void OnGetProtocolCompleted(List<OfcResponseMessage> responses)
        {
            if (responses != null && responses.Count > 0)
            {
                // The protocol is stored on the input before the units are requested.
                GetProtocolResponseMessage protocolResponseMessage = responses[0] as GetProtocolResponseMessage;
                Input.SelectedProtocol = protocolResponseMessage.TargetProtocol;
                GetUnits();
            }
        }

        /// <summary>
        /// Re-binding static pressure combobox data
        /// </summary>
        /// <param name="pressureType">Pressure type</param>
        private void RefreshStaticPressureComboBox(PressureType pressureType)
        {
            // Every static pressure unit item gets the same pressure type.
            foreach (UnitItemModel item in this.input.StaticPressure.Units)
            {
                item.PressureType = pressureType;
            }
        }

        /// <summary>
        /// Input type chaged action.
        /// </summary>
        private void InputTypeChanged()
        {
            // Any change of type clears input and output first.
            Reset();
            // SimulatedValue fetches the sensor units from the device, while SensorData only moves
            // the combos to the current units; the input's own type is set afterwards in both
            // cases.
            if (selectedInputType == FlowCoefficientInputType.SimulatedValue)
            {
                GetDefaultUnitItem();
                input.SelectedInputType = FlowCoefficientInputType.SimulatedValue;
            }
            else
            {
                input.SetCurrentUnitToComboBoxItem();
                input.SelectedInputType = FlowCoefficientInputType.SensorData;
            }
        }

        #endregion
    }
}

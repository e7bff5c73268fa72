/*
 * Wizard page view model that reads verification parameters from the device and renders their
 * values as text. Upload reads the customer list in one request and, only if that succeeds, enters
 * service mode, reads the service parameters and leaves service mode. UploadOne reads just
 * CurrentName, wrapping the read in enter and leave when the name is a service parameter. Each
 * step starts the next from its asynchronous callback, and the chain finishes by raising
 * SequenceCompleted with Done, Stoped or Error. The values are not held here: VariableNames and
 * CurrentParameter format whatever ReadWriteUtility.StandardVariables contains when they are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Input;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.VerificationTool.Resources;
using System.Windows; 
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.VerificationTool.UI;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.VerificationTool.Datatypes.Parameters;
using DeclareVariablesInfo = System.Collections.Generic.List< System.Collections.Generic.List<Welbetor.IA.VerificationTool.Datatypes.Parameters.VerificationToolParameter> >;
using System.Diagnostics;
using System.Windows.Controls;
using Welbetor.IA.VerificationTool.Datatypes.Messages;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.VerificationTool.UI.ViewModel;
using Welbetor.IA.AdvanceFunction.UI;

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.ViewModel
{
    public class VerificationParameterViewModel : WizardPageBase
    {
     

        #region Command

        /// <summary>
        /// Both commands are created lazily on first get and cached, so repeated reads of the
        /// property share one instance.
        /// </summary>
        private RelayCommand uploadCommand;
        private RelayCommand uploadOneCommand;

        public ICommand UploadCommand
        {
            get
            {
                return uploadCommand ?? (uploadCommand = new RelayCommand(p =>
                {
                    // Assigning with = replaces any handler already on SequenceCompleted, so only
                    // the most recently started command's completion runs; setting it before the
                    // read starts means a fast callback is not dropped by the null check in
                    // RaiseSequenceCompleted.
                    SequenceCompleted = (s1, e1) =>
                    {
                        RaisePropertyChanged("VariableNames");
                    };
                    ReadCustomerParameter();
                }));

            }
        }

        public ICommand UploadOneCommand
        {
            get
            {
                return uploadOneCommand ?? (uploadOneCommand = new RelayCommand(p =>
                {
                    // Also refreshes CurrentParameter, the one-line view of the parameter named by
                    // CurrentName.
                    SequenceCompleted = (s1, e1) =>
                    {
                        RaisePropertyChanged("VariableNames");
                        RaisePropertyChanged("CurrentParameter");
                    };
                    ReadOneParameter();
                }));

            }
        }

        #endregion Command

        #region Property
        private string currentName = string.Empty;
        public string CurrentName
        {
            get
            {
                return currentName;
            }
            set
            {
                currentName = value;
                RaisePropertyChanged("CurrentName");
            }
        }

        private List<string> allParameterNames;

        /// <summary>
        /// Built once on first access from the customer names followed by the service parameter
        /// names, then cached; later changes to either source are not reflected.
        /// </summary>
        public List<string> AllParameterNames
        {
            get
            {
                if (allParameterNames == null)
                {
                    allParameterNames = new List<string>();
                    allParameterNames.AddRange(GetCustomerVFVariables());
                    allParameterNames.AddRange(VerificationToolServiceParameter.ServiceParameters);
                }
                return allParameterNames;
            }
        }

        private List<string> customerVFVariables;
        /// <summary>
        /// Returns the same cached list instance on every call, so changes made to the returned
        /// list carry into later customer uploads.
        /// </summary>
        public List<string> GetCustomerVFVariables()
        {
            if (customerVFVariables == null)
            {
                customerVFVariables = new List<string>()
                {
                    "Verification Execution",
"Verification mode",
"VF execution max time",
"VF execution progress",
"VF execution status",
"Verification No",
"VF check result",
"VF Operation time",
"Diagnostic output",
"Magnetic circuit result",
"Exciting circuit result",
"Calculation circuit result",
"Device status result",
"Connection status result",
"Coil insulation threshold",
"IEX Compare",
"IO Type",
"IO8 Switch",
"IO Type AO1","IO Type AO2","IO Type PLS1","IO Type PLS2","IO Type AI","AO2 select",
 "Transmitter type", 
 "Loop Current Mode",
        "Test release time", 
         "Test mode",
       
"AO1 test value",
"AO2 test value",
"Pulse status output 1 mod",

 "P1 test value",
"Pulse status output 2 mod",
"P2 test value",
"Pulse status out 2 active pulse mode",
"Pulse output 2 select",
"Pulse output 2 rate unit",

"Pulse output 2 rate value",
"Pulse output 2 width",
"AI function",
"AI value",
 "Velocity Check",
"Basic model code","Write protect",
 
"Suffix Config 1",
"Suffix Config 2",

"Option 1",
"Option 2",
"Option 3",
"Option 4",

"Remote sensor basic model code",


"Remote sensor suffix Config 1",
"Remote sensor suffix Config 2",

"Remote sensor option 1",
"Remote sensor option 2",
"Remote sensor option 3",
"Remote sensor option 4",

"Low MF",
"High MF",
"Low MF(EDF)",
"High MF(EDF)",
"Measure mode",
"Nominal size unit",
"Nominal size",
"Zero",
"Main board revision",
"Sensor board revision",
"Indicator board revision",

"Tag number",
"Transmitter serial NO",
 
"Flow sensor serial NO",
"Operation time",
"PV flow select",
"Velocity flow span",
"Velocity flow unit",
"Velocity flow damping AO/frequency",
"Volume flow span",
"Volume flow unit",
"Time unit",
"Volume flow damping AO/frequency",
"Mass flow span",
"Mass flow unit",
"Mass flow damping AO/frequency",
"Flow noise damping",
"Flow noise span",
"Velocity Check"
             };
            }
            return customerVFVariables;
        }
        #endregion Property

        #region Method

        public VerificationParameterViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
        }

        #region Write
        
          /// <summary>
        /// Raise SequenceCompleted event
        /// </summary>
        /// <param name="result"></param>
        private void RaiseSequenceCompleted(SequenceResultType result)
        {
            // With no handler attached the result is dropped; the sender is always this view
            // model.
            if (SequenceCompleted != null)
                SequenceCompleted(this, new SequenceCompletedEventArgs<SequenceResultType>(result));
        }
        #endregion Write

        #region Read
          /// <summary>
        /// read one vf variables
        /// </summary>
        private void ReadOneParameter()
        {
            // Names in the service list are read inside service mode, so the read is wrapped in
            // enter and leave; any other name is read directly.
            if (VerificationToolServiceParameter.ServiceParameters.Contains(CurrentName))
            {
                ServiceModeOperationUtility.EnterServiceMode((retWP, retWriteServiceModel) =>
                {
                    // The read proceeds only when the enter sequence finished as Done and its
                    // boolean result is true; Stoped is passed on as Stoped, and anything else
                    // becomes Error.
                    if (retWP.Result == SequenceResultType.Done)
                    {
                        if (retWriteServiceModel)
                        {
                            // read parameter
                            ReadParameterRequestMessage request = new ReadParameterRequestMessage()
                            {
                                Parameters = new List<string>()
                            };
                            request.Parameters.Add(CurrentName);
                            var list = new List<AdvanceFunctionRequestMessage>()
                            {
                                request
                            };
                            // ready to read, waiting for feeding back.
                            ReadWriteUtility.ReadParameter(list, (ret, error) =>
                            {
                                try
                                {
                                    // Service mode is left whether or not the read succeeded.
                                    // After a failed read, the leave result is ignored and Error
                                    // is reported. After a good read, OnLeaveServiceMode turns the
                                    // leave result into the final status.
                                    if (ret)
                                        ServiceModeOperationUtility.LeaveServiceMode(OnLeaveServiceMode);
                                    else
                                        ServiceModeOperationUtility.LeaveServiceMode((r, w) => RaiseSequenceCompleted(SequenceResultType.Error));
                                }
                                catch
                                {
                                }
                            }, 3);
                        }
                        else
                        {
                            RaiseSequenceCompleted(SequenceResultType.Error);
                        }
                    }
                    else if (retWP.Result == SequenceResultType.Stoped)
                    {
                        RaiseSequenceCompleted(SequenceResultType.Stoped);
                    }
                    else
                    {
                        RaiseSequenceCompleted(SequenceResultType.Error);
                    }
                });
            }
            else
            {
                // Non-service names take the short path: one request holding just CurrentName,
                // with no mode change.
                ReadParameterRequestMessage request = new ReadParameterRequestMessage()
                {
                    Parameters = new List<string>()
                };
                request.Parameters.Add(CurrentName);
                var list = new List<AdvanceFunctionRequestMessage>()
                {
                    request
                };
                // ready to read, waiting for feeding back.
                ReadWriteUtility.ReadParameter(list, (ret, error) =>
                {
                    try
                    {
                        // Here the read result maps straight to Done or Error; no Stoped outcome
                        // is possible because no mode sequence runs.
                        if (ret)
                        {
                            RaiseSequenceCompleted(SequenceResultType.Done);
                        }
                        else
                        {
                            RaiseSequenceCompleted(SequenceResultType.Error);
                        }
                    }
                    catch
                    {
                    }
                }, 3);
            }

        }
        /// <summary>
        /// First stage of Upload: all customer names go out in a single request. Only a successful
        /// read moves on to service mode; a failed read ends with Error without entering it.
        /// </summary>
        public void ReadCustomerParameter()
        {
            ReadParameterRequestMessage request = new ReadParameterRequestMessage()
            {
                Parameters = new List<string>()
            };
            request.Parameters.AddRange(GetCustomerVFVariables());
            var list = new List<AdvanceFunctionRequestMessage>()
            {
                request
            };
            // ready to read, waiting for feeding back.
            ReadWriteUtility.ReadParameter(list, (ret, error) =>
            {
                try
                {
                    if (ret)
                    {
                        // go to enter service mode
                        ServiceModeOperationUtility.EnterServiceMode(OnEnterServiceMode);
                    }
                    else
                    {
                        RaiseSequenceCompleted(SequenceResultType.Error);
                    }
                }
                catch
                {
                }
            }, 3);
        }
        /// <summary>
        /// Runs only while in service mode. On a failed read it leaves service mode and reports
        /// Error.
        /// </summary>
        public void ReadServiceParameter()
        {
            // read parameter
            ReadParameterRequestMessage request = new ReadParameterRequestMessage()
            {
                Parameters = new List<string>()
            };
            // Second stage of Upload, reached from OnEnterServiceMode, sending all service
            // parameter names as one request.
            request.Parameters.AddRange(VerificationToolServiceParameter.ServiceParameters);
            var list = new List<AdvanceFunctionRequestMessage>()
            {
                request
            };
            // ready to read, waiting for feeding back.
            ReadWriteUtility.ReadParameter(list, (ret, error) =>
            {
                try
                {
                    if (ret)
                    {
                        ServiceModeOperationUtility.LeaveServiceMode(OnLeaveServiceMode);
                    }
                    else
                    {
                        ServiceModeOperationUtility.LeaveServiceMode((r, w) => RaiseSequenceCompleted(SequenceResultType.Error));
                    }
                }
                catch
                {
                }
            }, 3);
        }
        /// <summary>
        /// Decides whether Upload continues: Done with a true flag starts ReadServiceParameter,
        /// Stoped reports Stoped, and any other outcome reports Error.
        /// </summary>
        private void OnEnterServiceMode(SequenceReadWriteResult retWP, bool retWriteServiceModel)
        {
            if (retWP.Result == SequenceResultType.Done)
            {
                if (retWriteServiceModel)
                {
                    ReadServiceParameter();
                }
                else
                {
                    RaiseSequenceCompleted(SequenceResultType.Error);
                }
            }
            else if (retWP.Result == SequenceResultType.Stoped)
            {
                RaiseSequenceCompleted(SequenceResultType.Stoped);
            }
            else
            {
                RaiseSequenceCompleted(SequenceResultType.Error);
            }
        }
        /// <summary>
        /// Final step of each successful read inside service mode. Done is reported only when the
        /// leave sequence is Done and its flag is true, so a good read followed by a failed leave
        /// still ends as Error.
        /// </summary>
        private void OnLeaveServiceMode(SequenceReadWriteResult retWP, bool retWrite)
        {
            if (retWP.Result == SequenceResultType.Done)
            {
                if (retWrite)
                {
                    RaiseSequenceCompleted(SequenceResultType.Done);
                }
                else
                {
                    RaiseSequenceCompleted(SequenceResultType.Error);
                }
            }
            else if (retWP.Result == SequenceResultType.Stoped)
            {
                RaiseSequenceCompleted(SequenceResultType.Stoped);
            }
            else
            {
                RaiseSequenceCompleted(SequenceResultType.Error);
            }
        }
        #endregion Read

        #region Define Method
        /// <summary>
        /// A public delegate field rather than an event, which lets the commands overwrite it with
        /// = and lets any caller invoke or clear it.
        /// </summary>
        public EventHandler<SequenceCompletedEventArgs<SequenceResultType>> SequenceCompleted; 

        #endregion Define Method
        #endregion Method

        /// <summary>
        /// Formats each entry of StandardVFVariables on its own line; for example an entry named
        /// Zero with a null Value yields "VariableName = Zero, DataValue = " with nothing after it.
        /// </summary>
        public string VariableNames
        {
            get
            {
                StringBuilder builder = new StringBuilder();

                foreach (var element in ReadWriteUtility.StandardVariables.StandardVFVariables)
                {
                    builder.AppendLine(string.Format("VariableName = {0}, DataValue = {1}",
                        element.ParameterName, ConverParamValue(element)));
                }

                return builder.ToString();
            }
        }
        /// <summary>
        /// Null values become an empty string; otherwise ParameterConverter formats the value
        /// according to its ValueType.
        /// </summary>
        private string ConverParamValue(VerificationToolParameter v)
        {
            string valueToString = string.Empty;

            try
            {
                if (v.Value != null)
                {
                    valueToString = ParameterConverter.ConverToValueString(v.Value, v.ValueType);

                }
            }
            catch
            {
                // A conversion exception is caught so one bad value does not stop the whole
                // listing, and the marker text appears in its place.
                valueToString = "HAS ERROR !!!!!!!";
            }

            return valueToString;
        }
        /// <summary>
        /// Returns the line for the first entry whose name equals CurrentName exactly (ordinal,
        /// case-sensitive), or an empty string when no entry matches.
        /// </summary>
        public string CurrentParameter
        {
            get
            {
                StringBuilder builder = new StringBuilder();

                foreach (var element in ReadWriteUtility.StandardVariables.StandardVFVariables)
                {
                    if (element.ParameterName == CurrentName)
                    {
                        builder.AppendLine(string.Format("VariableName = {0}, DataValue = {1}",
                            CurrentName, ConverParamValue(element)));
                        break;
                    }
                }

                return builder.ToString();
            }
        }

        public override string Name
        {
            get { throw new NotImplementedException(); }
        }

    }
}

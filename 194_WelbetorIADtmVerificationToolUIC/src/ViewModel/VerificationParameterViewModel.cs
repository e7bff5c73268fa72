using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Welbetor.IA.VerificationTool.Datatypes.Messages;
using Welbetor.IA.VerificationTool.Datatypes.Parameters;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.UI.ViewModel;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.ViewModel
{
    public class VerificationParameterViewModel : WizardPageBase
    {
        public VerificationParameterViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
        }

        private RelayCommand uploadCommand;
        public ICommand UploadCommand
        {
            get
            {
                if (null == this.uploadCommand)
                {
                    this.uploadCommand = new RelayCommand(p =>
                    {
                        // Register command completed event.
                        SequenceCompleted = (s1, e1) =>
                        {
                            // Refresh parameter combo box.
                            this.RaisePropertyChanged("VariableNames");
                        };

                        this.ReadCustomerParameter();
                    });
                }

                return this.uploadCommand;
            }
        }

        private RelayCommand uploadOneCommand;
        public ICommand UploadOneCommand
        {
            get
            {
                if (null == this.uploadOneCommand)
                {
                    this.uploadOneCommand = new RelayCommand(p =>
                    {
                        // Register command completed event.
                        SequenceCompleted = (s1, e1) =>
                        {
                            // Refresh parameter combo box.
                            this.RaisePropertyChanged("VariableNames");

                            // Refresh current parameter.
                            this.RaisePropertyChanged("CurrentParameter");
                        };

                        this.ReadOneParameter();
                    });
                }

                return this.uploadOneCommand;
            }
        }

        private string currentName = string.Empty;
        public string CurrentName
        {
            get
            {
                return this.currentName;
            }
            set
            {
                this.currentName = value;
                this.RaisePropertyChanged("CurrentName");
            }
        }

        private List<string> allParameterNames;
        public List<string> AllParameterNames
        {
            get
            {
                if (null == this.allParameterNames)
                {
                    this.allParameterNames = new List<string>();
                    this.allParameterNames.AddRange(GetCustomerVFVariables());
                    this.allParameterNames.AddRange(VerificationToolServiceParameter.ServiceParameters);
                }

                return this.allParameterNames;
            }
        }

        private List<string> customerVFVariables;
        public List<string> GetCustomerVFVariables()
        {
            if (null == this.customerVFVariables)
            {
                this.customerVFVariables = new List<string>();

                // HART variables.
                this.customerVFVariables.Add("Verification Execution");
                this.customerVFVariables.Add("Verification mode");
                this.customerVFVariables.Add("VF execution max time");
                this.customerVFVariables.Add("VF execution progress");
                this.customerVFVariables.Add("VF execution status");
                this.customerVFVariables.Add("Verification No");
                this.customerVFVariables.Add("VF check result");
                this.customerVFVariables.Add("VF Operation time");
                this.customerVFVariables.Add("Diagnostic output");
                this.customerVFVariables.Add("Magnetic circuit result");
                this.customerVFVariables.Add("Exciting circuit result");
                this.customerVFVariables.Add("Calculation circuit result");
                this.customerVFVariables.Add("Device status result");
                this.customerVFVariables.Add("Connection status result");
                this.customerVFVariables.Add("Coil insulation threshold");
                this.customerVFVariables.Add("IEX Compare");
                this.customerVFVariables.Add("IO Type");
                this.customerVFVariables.Add("IO8 Switch");
                this.customerVFVariables.Add("IO Type AO1");
                this.customerVFVariables.Add("IO Type AO2");
                this.customerVFVariables.Add("IO Type PLS1");
                this.customerVFVariables.Add("IO Type PLS2");
                this.customerVFVariables.Add("IO Type AI");
                this.customerVFVariables.Add("AO2 select");
                this.customerVFVariables.Add("Transmitter type");
                this.customerVFVariables.Add("Loop Current Mode");
                this.customerVFVariables.Add("Test release time");
                this.customerVFVariables.Add("Test mode");
                this.customerVFVariables.Add("AO1 test value");
                this.customerVFVariables.Add("AO2 test value");
                this.customerVFVariables.Add("Pulse status output 1 mod");
                this.customerVFVariables.Add("P1 test value");
                this.customerVFVariables.Add("Pulse status output 2 mod");
                this.customerVFVariables.Add("P2 test value");
                this.customerVFVariables.Add("Pulse status out 2 active pulse mode");
                this.customerVFVariables.Add("Pulse output 2 select");
                this.customerVFVariables.Add("Pulse output 2 rate unit");
                this.customerVFVariables.Add("Pulse output 2 rate value");
                this.customerVFVariables.Add("Pulse output 2 width");
                this.customerVFVariables.Add("AI function");
                this.customerVFVariables.Add("AI value");
                this.customerVFVariables.Add("Velocity Check");
                this.customerVFVariables.Add("Basic model code");
                this.customerVFVariables.Add("Write protect");
                this.customerVFVariables.Add("Suffix Config 1");
                this.customerVFVariables.Add("Suffix Config 2");
                this.customerVFVariables.Add("Option 1");
                this.customerVFVariables.Add("Option 2");
                this.customerVFVariables.Add("Option 3");
                this.customerVFVariables.Add("Option 4");
                this.customerVFVariables.Add("Remote sensor basic model code");
                this.customerVFVariables.Add("Remote sensor suffix Config 1");
                this.customerVFVariables.Add("Remote sensor suffix Config 2");
                this.customerVFVariables.Add("Remote sensor option 1");
                this.customerVFVariables.Add("Remote sensor option 2");
                this.customerVFVariables.Add("Remote sensor option 3");
                this.customerVFVariables.Add("Remote sensor option 4");
                this.customerVFVariables.Add("Low MF");
                this.customerVFVariables.Add("STD MF");
                this.customerVFVariables.Add("Low MF(EDF)");
                this.customerVFVariables.Add("FNR MF");
                this.customerVFVariables.Add("Measure mode");
                this.customerVFVariables.Add("Nominal size unit");
                this.customerVFVariables.Add("Nominal size");
                this.customerVFVariables.Add("Zero");
                this.customerVFVariables.Add("Main board revision");
                this.customerVFVariables.Add("Sensor board revision");
                this.customerVFVariables.Add("Indicator board revision");
                this.customerVFVariables.Add("Tag number");
                this.customerVFVariables.Add("Transmitter serial NO");
                this.customerVFVariables.Add("Flow sensor serial NO");
                this.customerVFVariables.Add("Operation time");
                this.customerVFVariables.Add("PV flow select");
                this.customerVFVariables.Add("Velocity flow span");
                this.customerVFVariables.Add("Velocity flow unit");
                this.customerVFVariables.Add("Velocity flow damping AO/frequency");
                this.customerVFVariables.Add("Volume flow span");
                this.customerVFVariables.Add("Volume flow unit");
                this.customerVFVariables.Add("Time unit");
                this.customerVFVariables.Add("Volume flow damping AO/frequency");
                this.customerVFVariables.Add("Mass flow span");
                this.customerVFVariables.Add("Mass flow unit");
                this.customerVFVariables.Add("Mass flow damping AO/frequency");
                this.customerVFVariables.Add("Flow noise damping");
                this.customerVFVariables.Add("Flow noise span");
                this.customerVFVariables.Add("Velocity Check");
            }

            return this.customerVFVariables;
        }

        /// <summary>
        /// Sequence completed.
        /// </summary>
        public EventHandler<SequenceCompletedEventArgs<SequenceResultType>> SequenceCompleted;

        private void RaiseSequenceCompleted(SequenceResultType result)
        {
            if (null != this.SequenceCompleted)
            {
                this.SequenceCompleted(this, new SequenceCompletedEventArgs<SequenceResultType>(result));
            }
        }

        /// <summary>
        /// Read one parameter.
        /// </summary>
        private void ReadOneParameter()
        {
            // Read current service parameter.
            if (VerificationToolServiceParameter.ServiceParameters.Contains(this.CurrentName))
            {
                ServiceModeOperationUtility.EnterServiceMode(
                    this.VerificationContext,
                    (retWP, retWriteServiceModel) =>
                    {
                        if (retWP.Result == SequenceResultType.Success)
                        {
                            if (retWriteServiceModel)
                            {
                                var requestMessage = new ReadVFParameterRequestMessage
                                                     {
                                                         Parameters = new List<string>()
                                                     };

                                requestMessage.Parameters.Add(this.CurrentName);

                                var requestMessages = new List<ReadVFParameterRequestMessage>
                                                      {
                                                          requestMessage
                                                      };

                                this.ReadWriteUtility.ReadVFParameter(
                                    requestMessages,
                                    (ret, error) =>
                                    {
                                        try
                                        {
                                            if (ret)
                                                ServiceModeOperationUtility.LeaveServiceMode(
                                                    this.VerificationContext,
                                                    this.OnLeaveServiceMode);
                                            else
                                                ServiceModeOperationUtility.LeaveServiceMode(
                                                    this.VerificationContext,
                                                    (r, w) => RaiseSequenceCompleted(SequenceResultType.False));
                                        }
                                        catch
                                        {
                                        }
                                    },
                                    3);
                            }
                            else
                            {
                                RaiseSequenceCompleted(SequenceResultType.False);
                            }
                        }
                        else if (retWP.Result == SequenceResultType.Cancel)
                        {
                            RaiseSequenceCompleted(SequenceResultType.Cancel);
                        }
                        else
                        {
                            RaiseSequenceCompleted(SequenceResultType.False);
                        }
                    });
            }
            else
            {
                var requestMessage = new ReadVFParameterRequestMessage
                                     {
                                         Parameters = new List<string>()
                                     };

                requestMessage.Parameters.Add(this.CurrentName);

                var requestMessages = new List<ReadVFParameterRequestMessage>
                                      {
                                          requestMessage
                                      };

                this.ReadWriteUtility.ReadVFParameter(
                    requestMessages,
                    (ret, error) =>
                    {
                        try
                        {
                            if (ret)
                            {
                                // Raise sequence.
                                RaiseSequenceCompleted(SequenceResultType.Success);
                            }
                            else
                            {
                                RaiseSequenceCompleted(SequenceResultType.False);
                            }
                        }
                        catch
                        {
                        }
                    },
                    3);
            }
        }

        /// <summary>
        /// Read customer parameter.
        /// </summary>
        public void ReadCustomerParameter()
        {
            var requestMessage = new ReadVFParameterRequestMessage
                                 {
                                     Parameters = new List<string>()
                                 };

            requestMessage.Parameters.AddRange(this.GetCustomerVFVariables());

            var requestMessages = new List<ReadVFParameterRequestMessage>
                                  {
                                      requestMessage
                                  };

            this.ReadWriteUtility.ReadVFParameter(
                requestMessages,
                (ret, error) =>
                {
                    try
                    {
                        if (ret)
                        {
                            ServiceModeOperationUtility.EnterServiceMode(this.VerificationContext, this.OnEnterServiceMode);
                        }
                        else
                        {
                            RaiseSequenceCompleted(SequenceResultType.False);
                        }
                    }
                    catch
                    {
                    }
                },
                3);
        }

        /// <summary>
        /// Read service parameter.
        /// </summary>
        public void ReadServiceParameter()
        {
            var requestMessage = new ReadVFParameterRequestMessage
                                 {
                                     Parameters = new List<string>()
                                 };

            requestMessage.Parameters.AddRange(VerificationToolServiceParameter.ServiceParameters);

            var requestMessages = new List<ReadVFParameterRequestMessage>
                                  {
                                      requestMessage
                                  };

            this.ReadWriteUtility.ReadVFParameter(
                requestMessages,
                (ret, error) =>
                {
                    try
                    {
                        if (ret)
                        {
                            ServiceModeOperationUtility.LeaveServiceMode(this.VerificationContext, this.OnLeaveServiceMode);
                        }
                        else
                        {
                            ServiceModeOperationUtility.LeaveServiceMode(this.VerificationContext, (r, w) => RaiseSequenceCompleted(SequenceResultType.False));
                        }
                    }
                    catch
                    {
                    }
                },
                3);
        }

        /// <summary>
        /// Handler of on enter service mode.
        /// </summary>
        /// <param name="retWP">Write execution result.</param>
        /// <param name="retWriteServiceModel">Write execution result.</param>
        private void OnEnterServiceMode(SequenceReadWriteResult retWP, bool retWriteServiceModel)
        {
            if (retWP.Result == SequenceResultType.Success)
            {
                // Read service parameter
                if (retWriteServiceModel)
                {
                    this.ReadServiceParameter();
                }
                else
                {
                    RaiseSequenceCompleted(SequenceResultType.False);
                }
            }
            else if (retWP.Result == SequenceResultType.Cancel)
            {
                // Raise sequence.
                RaiseSequenceCompleted(SequenceResultType.Cancel);
            }
            else
            {
                RaiseSequenceCompleted(SequenceResultType.False);
            }
        }

        /// <summary>
        /// Handler of on leave service mode.
        /// </summary>
        /// <param name="retWP">Write execution result.</param>
        /// <param name="retWrite">Write execution result.</param>
        private void OnLeaveServiceMode(SequenceReadWriteResult retWP, bool retWrite)
        {
            if (retWP.Result == SequenceResultType.Success)
            {
                if (retWrite)
                {
                    // Raise sequence.
                    RaiseSequenceCompleted(SequenceResultType.Success);
                }
                else
                {
                    RaiseSequenceCompleted(SequenceResultType.False);
                }
            }
            else if (retWP.Result == SequenceResultType.Cancel)
            {
                RaiseSequenceCompleted(SequenceResultType.Cancel);
            }
            else
            {
                RaiseSequenceCompleted(SequenceResultType.False);
            }
        }

        public override string Name
        {
            get
            {
                return string.Empty;
            }
        }
    }
}

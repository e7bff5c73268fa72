/*
 * Drives a wizard page that reads verification parameters from the device and shows them as text.
 * UploadCommand reads the whole customer list, then enters service mode, reads the service list
 * and leaves service mode. UploadOneCommand reads only the parameter named by CurrentName, and
 * wraps that read in service mode only when the name is in the service list. Every path ends by
 * invoking the SequenceCompleted delegate with True or False. Each command first replaces that
 * delegate so the ending raises change notices that make VariableNames and CurrentParameter
 * rebuild their text from the values held by ReadWriteUtility.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.SELVATRA.Verification.UI.Model;
using Welbetor.IA.SELVATRA.Verification.UI.Utility;
using Welbetor.IA.SELVATRA.Verification.UI.ViewModel;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.SELVATRA.Verification.Datatypes.VFMessage;
using System.Text;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;

namespace Welbetor.IA.Dtm.SELVATRA.Verification.UI.HART.ViewModel
{
    /// <summary>
    /// 定义VerificationParameterViewModel
    /// </summary>
    /// <remarks>
    /// VerificationParameterViewModel
    /// </remarks>
    public class VerificationParameterViewModel : WizardPageBase
    {
        

        /// <summary>
        /// 保存设备上传的响应命令
        /// </summary>
        private RelayCommand uploadCommand;

        /// <summary>
        /// This is a public delegate field, not an event: each command assigns it with =, so a
        /// handler set from outside is replaced the next time either command runs, and only the
        /// last assigned handler is called by RaiseSequenceCompleted.
        /// </summary>
        public EventHandler<SequenceCompletedEventArgs<SequenceResultType>> SequenceCompleted;

        /// <summary>
        /// uploadParameter
        /// </summary>
        private RelayCommand uploadOneCommand;

        /// <summary>
        /// Holds a copy of the customer names followed by the service names. It is built once, so
        /// names added to either source list afterwards do not appear here.
        /// </summary>
        private List<string> allParameterNames;

        public VerificationParameterViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
           
        }

        public ICommand UploadCommand
        {
            get
            {
                if (this.uploadCommand == null)
                {
                    this.uploadCommand = new RelayCommand(
                        p =>  
                        {
                            // The handler must be stored before the read starts, because the
                            // completion callbacks call whatever delegate is in the field at the
                            // moment they finish.
                            this.SequenceCompleted = (s1, e1) =>
                            {
                                this.RaisePropertyChanged("VariableNames");
                            };
                            // Starts the chain customer read, enter service mode, service read,
                            // leave service mode; each step is started from the previous step's
                            // callback.
                            this.ReadCustomerParameter();                            
                            
                        });
                }

                return this.uploadCommand;
            }
        }

        public ICommand UploadOneCommand
        {
            get
            {
                if (this.uploadOneCommand == null)
                {
                    this.uploadOneCommand = new RelayCommand(
                        p =>
                        {
                            // Both notices are raised on success and on failure alike, so the
                            // display refreshes even after a failed read.
                            this.SequenceCompleted = (s1, e1) =>
                            {
                                this.RaisePropertyChanged("VariableNames");
                                this.RaisePropertyChanged("CurrentParameter");
                            };
                            this.ReadOneParameter();
                        });
                }

                return this.uploadOneCommand;
            }
        }

        /// <summary>
        /// Name of the parameter for the single read. It starts empty and is not checked against
        /// AllParameterNames, so whatever text is set goes into the request as is.
        /// </summary>
        private string currentName = string.Empty;
        public string CurrentName {
            get
            {
                return this.currentName;
            }
            set {
                this.currentName = value;
                this.RaisePropertyChanged("CurrentName");
            }
        }

        public List<string> AllParameterNames
        {
            get {
                if (this.allParameterNames == null)
                {
                    this.allParameterNames = new List<string>();
                    this.allParameterNames.AddRange(this.GetCustomerVFVariables());
                    this.allParameterNames.AddRange(this.GetServiceVFVariables());
                }
                return this.allParameterNames;
            }
        }

        private List<string> customerVFVariables = null;
        /// <summary>
        /// Creates the list on the first call and returns the same instance afterwards, so a caller
        /// that changes the returned list changes what later reads request. The order of these
        /// names is the order of names in the full upload request.
        /// </summary>
        public List<string> GetCustomerVFVariables()
        {
            if (customerVFVariables == null)
            {
                customerVFVariables = new List<string>();
                customerVFVariables.Add(("Option built-in verification"));
                customerVFVariables.Add(("Option display"));
                customerVFVariables.Add(("Communication type"));
                customerVFVariables.Add(("Pulse/Status output mode"));
                customerVFVariables.Add(("Option analog input"));
                customerVFVariables.Add(("Model type"));
                customerVFVariables.Add(("Built-in verification target"));
                customerVFVariables.Add(("Built-in verification exe"));
                customerVFVariables.Add(("Built-in verification status"));
                customerVFVariables.Add(("Built-in verification select"));
                customerVFVariables.Add(("Sensor circuit result"));
                customerVFVariables.Add(("Signal processing circuit result"));
                customerVFVariables.Add(("Calculation circuit result"));
                customerVFVariables.Add(("Alarm check result"));
                customerVFVariables.Add(("Alarm history check result"));
                customerVFVariables.Add(("Display test"));
                customerVFVariables.Add(("Test exe"));
                customerVFVariables.Add(("Analog output test"));
                customerVFVariables.Add(("Pulse output test"));
                customerVFVariables.Add(("Status output test"));
                customerVFVariables.Add(("Sensor MS code 1"));
                customerVFVariables.Add(("Sensor MS code 2"));
                customerVFVariables.Add(("Sensor MS code 3"));
                customerVFVariables.Add(("Sensor MS code 4"));
                customerVFVariables.Add(("Sensor MS code 5"));
                customerVFVariables.Add(("Sensor MS code 6"));
                customerVFVariables.Add(("Transmitter MS code 1"));
                customerVFVariables.Add(("Transmitter MS code 2"));
                customerVFVariables.Add(("Transmitter MS code 3"));
                customerVFVariables.Add(("Transmitter MS code 4"));
                customerVFVariables.Add(("Transmitter MS code 5"));
                customerVFVariables.Add(("Transmitter MS code 6"));
                customerVFVariables.Add(("Tag"));
                customerVFVariables.Add(("Long tag"));
                customerVFVariables.Add(("Sensor style code"));
                customerVFVariables.Add(("Transmitter style code"));
                customerVFVariables.Add(("Sensor serial no."));
                customerVFVariables.Add(("Transmitter serial no."));
                customerVFVariables.Add(("Main assy part no. "));
                customerVFVariables.Add(("Sensor assy part no."));
                customerVFVariables.Add(("HMI assy part no."));
                customerVFVariables.Add(("Detector assy part no."));
                customerVFVariables.Add(("Nominal size"));
                customerVFVariables.Add(("Body type"));
                customerVFVariables.Add(("Sensor type"));
                customerVFVariables.Add(("K factor"));
                customerVFVariables.Add(("K factor unit"));
                customerVFVariables.Add(("Release date"));
                customerVFVariables.Add(("Operation time"));
                customerVFVariables.Add(("Software revision"));
                customerVFVariables.Add(("Hardware revision"));
                customerVFVariables.Add(("Aux input (mA)"));
                customerVFVariables.Add(("Write protect"));
                customerVFVariables.Add(("Enable write"));
                customerVFVariables.Add(("Current role"));
                customerVFVariables.Add(("Loop Current Mode"));
                customerVFVariables.Add(("PV Fixed Current Level"));           
            }
            return customerVFVariables;
        }

        private List<string> serviceVFVariables = null;
        /// <summary>
        /// Creates the list lazily but adds no names, so it stays empty unless a caller adds to the
        /// returned instance. While it is empty, ReadServiceParameter requests no names and
        /// ReadOneParameter always takes the customer branch.
        /// </summary>
        public List<string> GetServiceVFVariables()
        {
            if (serviceVFVariables == null)
            {
                serviceVFVariables = new List<string>();
            }
            return serviceVFVariables;
        }

        /// <summary>
        /// The null check lets the read paths finish when no handler has been set, for example when
        /// ReadCustomerParameter is called directly rather than through a command.
        /// </summary>
        private void RaiseSequenceCompleted(SequenceResultType result)
        {
            if (this.SequenceCompleted != null)
            {
                this.SequenceCompleted(this, new SequenceCompletedEventArgs<SequenceResultType>(result));
            }
        }

        /// <summary>
        /// Looked up from the page context on each access, so the page must be initialized with a
        /// context before any read. VariableNames and CurrentParameter take their values from its
        /// VFVariables.
        /// </summary>
        public ReadWriteUtility ReadWriteUtility
        {
            get {
                return Context.ReadWriteUtility;
            }
        }

        /// <summary>
        /// Single-parameter read. A name from the service list requires service mode first: both
        /// the result flag and the communication-error flag must pass before the read is sent. Any
        /// other name is read directly. Like every read here, it passes 3 as the last argument.
        /// </summary>
        private void ReadOneParameter()
        {
            if (this.GetServiceVFVariables().Contains(this.CurrentName))
            {
                Context.ServiceModeOperation.EnterServiceMode(
                    (resutl, args) =>
                    {
                        if (resutl)
                        {
                            if (!args.HasCommunicatinError)
                            {
                                // The request is built inside the callback, so it is only sent
                                // after entering service mode has reported success without a
                                // communication error.
                                var names = new List<string>() { CurrentName };
                                var reqGroup = new ReadVFParameterRequestMessage()
                                {
                                    Parameters = names
                                };
                                var messages = new List<ReadVFParameterRequestMessage>() { reqGroup };
                                this.ReadWriteUtility.ReadVFParameter(messages, (retResult, error) =>
                                {
                                    if (retResult)
                                    {
                                        // Success is reported only through OnLeaveServiceMode, so
                                        // a good read still ends as False if leaving service mode
                                        // fails.
                                        Context.ServiceModeOperation.LeaveServiceMode(OnLeaveServiceMode);
                                    }
                                    else
                                    {
                                        RaiseSequenceCompleted(SequenceResultType.False);
                                    }
                                }, 3);
                            }
                            else
                            {
                                RaiseSequenceCompleted(SequenceResultType.False);
                            }
                        }
                        else
                        {
                            RaiseSequenceCompleted(SequenceResultType.False);
                        }
                    });
            }
            else
            {
                ////Read Customer(VF)
                var names = new List<string>() { CurrentName };
                var reqGroup = new ReadVFParameterRequestMessage()
                {
                    Parameters = names
                };
                var messages = new List<ReadVFParameterRequestMessage>() { reqGroup };
                // Customer names are read without switching modes, and the read result maps
                // straight to True or False.
                this.ReadWriteUtility.ReadVFParameter(messages, (retResult, error) =>
                {
                    if (retResult)
                    {
                        RaiseSequenceCompleted(SequenceResultType.True);
                    }
                    else
                    {
                        RaiseSequenceCompleted(SequenceResultType.False);
                    }
                }, 3);
            }
        }

        /// <summary>
        /// First stage of the full upload. The empty list created on the first line is replaced by
        /// the cached customer list itself, so the request refers to that shared instance. Only a
        /// successful read goes on to enter service mode.
        /// </summary>
        public void ReadCustomerParameter()
        {
            var names = new List<string>();
            names = GetCustomerVFVariables();
            var reqGroup = new ReadVFParameterRequestMessage()
            {
                Parameters = names
            };
            var messages = new List<ReadVFParameterRequestMessage>() { reqGroup };
            this.ReadWriteUtility.ReadVFParameter(messages, (retResult, error) =>
            {
                if (retResult)
                {
                    // OnEnterServiceMode continues the chain by starting the service read.
                    Context.ServiceModeOperation.EnterServiceMode(this.OnEnterServiceMode);
                }
                else
                {
                    RaiseSequenceCompleted(SequenceResultType.False);
                }
            }, 3);
        }

        /// <summary>
        /// Third stage of the full upload, reached from OnEnterServiceMode after service mode was
        /// entered. It reads the service list and, on success, leaves service mode through
        /// OnLeaveServiceMode, which raises the final result.
        /// </summary>
        public void ReadServiceParameter()
        {
            var names = new List<string>();
            names = GetServiceVFVariables();
            var reqGroup = new ReadVFParameterRequestMessage()
            {
                Parameters = names
            };
            var messages = new List<ReadVFParameterRequestMessage>() { reqGroup };
            this.ReadWriteUtility.ReadVFParameter(messages, (retResult, error) =>
            {
                if (retResult)
                {
                    Context.ServiceModeOperation.LeaveServiceMode(this.OnLeaveServiceMode);
                }
                else
                {
                    RaiseSequenceCompleted(SequenceResultType.False);
                }
            }, 3);
        }

        /// <summary>
        /// Only executeResult decides whether the service read starts; args and its
        /// communication-error flag are not looked at.
        /// </summary>
        private void OnEnterServiceMode(bool executeResult, ExecuteActionCallbackArgs args)
        {
            if (executeResult)
            {
                ReadServiceParameter();
            }
            else
            {
                RaiseSequenceCompleted(SequenceResultType.False);
            }
        }

        /// <summary>
        /// Final step of both service-mode paths; the result of leaving service mode becomes the
        /// sequence result directly.
        /// </summary>
        private void OnLeaveServiceMode(bool executeResult, ExecuteActionCallbackArgs args)
        {
            if (executeResult)
            {
                RaiseSequenceCompleted(SequenceResultType.True);
            }
            else
            {
                RaiseSequenceCompleted(SequenceResultType.False);
            }
        }

        /// <summary>
        /// Rebuilt on every get, with one line per variable in collection order, for example
        /// "VariableName = Tag, DataValue = ..."; it lists every variable in the collection,
        /// whether or not this page requested it.
        /// </summary>
        public string VariableNames
        {
            get
            {
                var value = new StringBuilder();
                foreach (var p in ReadWriteUtility.VFVariables.Variables)
                {
                    value.AppendLine(string.Format("VariableName = {0}, DataValue = {1}", p.Name, this.ConverParamValue(p)));
                }
                return value.ToString();
            }
        }

        /// <summary>
        /// Returns an empty string for a null value and the marker text for any exception from the
        /// converter, so one bad value shows up in the list instead of failing the whole property
        /// getter.
        /// </summary>
        private string ConverParamValue(Variable v)
        {
            var result = string.Empty;
            try
            {
                if (v.Value != null)
                {
                    result = ParameterConverter.ConverToValueString(v.Value, v.ValueType, (int)(v.DataSize),false);
                }
            }
            catch
            {
                result = "HAS ERROR !!!!!!!";
            }

            return result;
        }

        /// <summary>
        /// Formats only the first variable whose name equals CurrentName exactly, using
        /// case-sensitive ==. Returns an empty string when nothing matches, such as before any read
        /// has filled the collection.
        /// </summary>
        public string CurrentParameter
        {
            get {
                var value = new StringBuilder();
                foreach (var p in ReadWriteUtility.VFVariables.Variables)
                {
                    if (p.Name==this.CurrentName)
                    {
                        value.AppendLine(string.Format("VariableName = {0}, DataValue = {1}", this.CurrentName, this.ConverParamValue(p)));
                        break;
                    }
                }

                return value.ToString(); 
            }
        }

        /// <summary>
        /// Name
        /// </summary>
        /// <remarks>
        /// Name
        /// </remarks>
        public override string Name
        {
            // Both Name and Header return empty strings for this page.
            get { return string.Empty; }
        }

        /// <summary>
        /// Header
        /// </summary>
        /// <remarks>
        /// Header
        /// </remarks>
        public override string Header
        {
            get { return string.Empty; }
        }

    }
}

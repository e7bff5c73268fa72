using QualeNor.Model.Variables;
using QualeNor.Service.EJX910.Model;
using QualeNor.Service.EJX910.Model.Operations;
using QualeNor.Service.EJX910.Resource;
using QualeNor.Service.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

namespace QualeNor.Service.EJX910.ViewModel
{
    /// <summary>
    /// Service 2 view model.
    /// </summary>
    public class Service2ViewModel : ServiceViewModel
    {
        /// <summary>
        /// Created in the constructor and never replaced there; the event wiring in the constructor
        /// is bound to this instance, so assigning another device through the setter leaves the
        /// completion handler on the old worker.
        /// </summary>
        private EJX910Service2 device;

        /// <summary>
        /// Gets or sets the device
        /// </summary>
        /// <value>The device.</value>
        public EJX910Service2 Device
        {
            get { return this.device; }
            set
            {
                this.device = value;
                this.RaisePropertyChanged("Device");
            }
        }

        public List<DisplayVariable> detailedDeviceInfo = null;

        /// <summary>
        /// Gets the formatted detailed device information.
        /// </summary>
        /// <value>The formatted detailed device information.</value>
        public List<DisplayVariable> DetailedDeviceInfo
        {
            get
            {
                // Built once on first read and cached, so later reads return the same list even
                // after the device refreshes; a null Device here throws on first binding.
                if (detailedDeviceInfo == null)
                {
                    detailedDeviceInfo = this.detailedDeviceInfo = DisplayVariableFactory.Create(this.Device.DetailedDeviceInfo);
                }
                return detailedDeviceInfo;
            }
        }

        public List<DisplayVariable> internalData = null;

        /// <summary>
        /// Gets the formatted internal informations.
        /// </summary>
        /// <value>The formatted internal informations.</value>
        public List<DisplayVariable> InternalData
        {

            get
            {
                if (internalData == null)
                {
                    // Cached after the first call, like the detailed info list.
                    internalData = DisplayVariableFactory.Create(this.Device.InternalData);
                }
                return internalData;
            }
        }

        DisplayVariable autoRecoverCount = null;

        /// <summary>
        /// Gets or sets the automatic recover count.
        /// </summary>
        /// <value>The automatic recover count.</value>
        public DisplayVariable AutoRecoverCount
        {
            get
            {
                if (autoRecoverCount == null)
                {
                    // Wraps the device's variable once; the same DisplayVariable is returned on
                    // every later read.
                    autoRecoverCount = DisplayVariableFactory.Create(this.Device.AutoRecoverCount);
                }
                return autoRecoverCount;
            }
        }

        /// <summary>
        /// Service2ViewModel constructor.
        /// </summary>
        public Service2ViewModel()
        {
            this.device = new EJX910Service2();
            // Assigned, not added, so this replaces any earlier comm-error handler on the device.
            this.device.CommErrorChanged = new CommErrorChangedDelegate(this.OnDeviceCommErrorChanged);
            // IsBusy is only cleared on completion, so every command that starts the worker relies
            // on this handler to unlock the UI.
            this.device.Worker.RunWorkerCompleted += this.OnReadWriteCompleted;
        }

        /// <summary>
        /// Executes the read write command.
        /// </summary>
        /// <param name="e">The e.</param>
        protected override void OnReadWriteCommand(object e)
        {
            // Set before dispatch; every branch that does not start the worker must clear it again
            // or the screen stays busy.
            this.IsBusy = true;

            if (e.ToString() == "ReadInternalData")
            {
                this.Device.ReadInternalData();
            }
            else if (e.ToString() == "ClearRecoverCount")
            {
                this.device.ClearRecoverCount();
            }
            else if (e.ToString() == "ReadMemory")
            {
                // Invalid address or length input blocks the read without touching the device.
                if (this.ReadMemoryInfo.HasError)
                {
                    this.IsBusy = false;
                    return;
                }
                this.device.ReadMemory();
            }
            else if (e.ToString() == "ReadFlowData")
            {
                this.device.ReadFlowData();
            }
            else
            {
                // Unknown command names do nothing and just release the busy flag.
                this.IsBusy = false;
                return;
            }
        }

        /// <summary>
        /// Initializes the service.
        /// </summary>
        /// <returns></returns>
        public override bool InitializeService()
        {
            if (this.Device != null)
            {
                this.IsBusy = false;
                // IsBusy is forced false here so a fresh session never starts locked by a previous
                // one.
                return this.Device.InitializeService();
            }
            return false;
        }

        /// <summary>
        /// Closes the service.
        /// </summary>
        public override void CloseService()
        {
            base.CloseService();
            if (this.Device != null)
            {
                this.Device.CloseService();
            }
        }

        /// <summary>
        /// Cancels the operations.
        /// </summary>
        public override void CancelOperations()
        {
            base.CancelOperations();

            // Blocks the UI thread until the worker stops; DoEvents keeps messages pumping so the
            // worker's completion callback can still run, and Sleep(0) yields the time slice
            // between polls.
            this.Device.Worker.CancelAsync();
            while (this.Device.Worker.IsBusy)
            {
                Application.DoEvents();
                Thread.Sleep(0);
            }
        }

        /// <summary>
        /// Handles the <see cref="E:ReadWriteCompleted" /> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RunWorkerCompletedEventArgs"/> instance containing the event data.</param>

        private void OnReadWriteCompleted(Object sender, RunWorkerCompletedEventArgs e)
        {
            this.IsBusy = false;
        }

        /// <summary>
        /// Gets the print text data.
        /// </summary>
        /// <returns></returns>
        public override string GetPrintTextData()
        {
            // Printing with no device yields an empty report rather than throwing.
            if (Device == null)
                return string.Empty;
            return Device.CreateServiceInfo();
        }

        public List<FlowDisplayVariable> flowVariable = null;

        /// <summary>
        /// Gets the flow variable.
        /// </summary>
        /// <value>The flow variable.</value>
        public List<FlowDisplayVariable> FlowVariable
        {
            get
            {
                if (flowVariable == null)
                {
                    // The list is created even when the device has no flow variables, so the
                    // binding gets an empty list, not null, and the empty result stays cached.
                    flowVariable = new List<FlowDisplayVariable>();
                    if (Device != null && Device.FlowVariable != null)
                    {
                        foreach (var v in Device.FlowVariable)
                        {
                            // LabelInfo is null when no label has a matching Name; Find returns
                            // the first match when names repeat.
                            FlowDisplayVariable d = new FlowDisplayVariable() { Item = v, LabelInfo = Device.FlowLabelInfos.Find(l => l.Name == v.Name) };
                            flowVariable.Add(d);
                        }
                    }
                }
                return flowVariable;
            }
        }

        /// <summary>
        /// Gets the read memory information.
        /// </summary>
        /// <value>The read memory information.</value>
        public ReadMemoryInfo ReadMemoryInfo
        {
            get
            {
                // Throws if Device is null; callers rely on the constructor having set it.
                return Device.ReadMemoryInfo;
            }
        }

        /// <summary>
        /// Updates all variables.
        /// </summary>
        public override void UploadAllVariables()
        {
            // Skipped while another read or write is running, so overlapping uploads are not
            // queued.
            if (Device != null && !IsBusy)
            {
                IsBusy = true;
                this.Device.ReadAllVariables();
            }
        }
    }
}

/*
 * Presents the first service to its view. It owns a DYFRev3Service1, wraps its variable groups in
 * DisplayVariable lists on demand, and maps command strings to the service's read and write
 * methods. IsBusy is set while a device read or write is pending and is cleared when the device
 * worker completes. Initializing, closing and cancelling go to both the ServiceViewModel base and
 * the device, and print text comes from the device's CreateServiceInfo.
 */
using System.Collections.Generic;
using QualeNor.Service.DYF.Model;
using QualeNor.Service.ViewModel;
using System.ComponentModel;
using System.IO;
using QualeNor.Service.DYF.Resource;
using System.Windows;
using System.Windows.Forms;
using System.Threading;

namespace QualeNor.Service.DYF.ViewModel
{
    public class Service1ViewModel : ServiceViewModel
    {
        //Fields
        #region Fields
        private DYFRev3Service1 device;
        private List<DisplayVariable> signalProcessingControl = null;
        private List<DisplayVariable> signalProcessingData = null;
        private DisplayVariable sensorDataLatch;

        private List<DisplayVariable> sensorData = null;
        private List<DisplayVariable> ampsensorData = null;
        private List<DisplayVariable> bandSensorData = null;
        #endregion

        public Service1ViewModel()
            : base()
        {
            // Assigning CommErrorChanged replaces any earlier handler. The completion handler is
            // what clears IsBusy after every worker run.
            device = new DYFRev3Service1();
            device.CommErrorChanged = OnDeviceCommErrorChanged;
            device.Worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnReadWriteCompleted);

        }

        public DYFRev3Service1 Device
        {
            get { return device; }
        }

        /// <summary>
        /// Each wrapper list is created from the device group on first get and cached, so every
        /// later get returns the same list.
        /// </summary>
        public List<DisplayVariable> SignalProcessingControl
        {
            get
            {
                if (this.signalProcessingControl == null)
                {
                    this.signalProcessingControl = DisplayVariableFactory.Create(Device.SignalProcessingControl);
                }
                return this.signalProcessingControl;
            }
        }
        public List<DisplayVariable> SignalProcessingData
        {
            get
            {

                if (this.signalProcessingData == null)
                {
                    this.signalProcessingData = DisplayVariableFactory.Create(Device.SignalProcessingData);
                }
                return this.signalProcessingData;
            }
        }

        public DisplayVariable SensorDataLatch
        {
            get
            {
                if (this.sensorDataLatch == null)
                {
                    this.sensorDataLatch = DisplayVariableFactory.Create(Device.SensorDataLatch);
                }
                return this.sensorDataLatch;
            }
        }

        public List<DisplayVariable> SensorData
        {
            get
            {
                if (this.sensorData == null)
                {
                    this.sensorData = DisplayVariableFactory.Create(Device.SensorData);
                }
                return this.sensorData;
            }
        }

        public List<DisplayVariable> AmpSensorData
        {
            get
            {
                if (this.ampsensorData == null)
                {
                    this.ampsensorData = DisplayVariableFactory.Create(Device.AmpSensorData);
                }
                return this.ampsensorData;
            }
        }

        public List<DisplayVariable> BandSensorData
        {
            get
            {
                if (this.bandSensorData == null)
                {
                    this.bandSensorData = DisplayVariableFactory.Create(Device.BandSensorData);
                }
                return this.bandSensorData;
            }
        }

        /// <summary>
        /// Initializes the base first, then returns only the device's result.
        /// </summary>
        public override bool InitializeService()
        {
            if (Device != null)
            {
                base.InitializeService();
                return Device.InitializeService();
            }
            return false;
        }

        public override void CloseService()
        {
            base.CloseService();

            if (Device != null)
            {
                Device.CloseService();
            }

        }
        
        
        
        /// <summary>
        /// Runs after every worker run, whether it succeeded, failed or was cancelled.
        /// </summary>
        private void OnReadWriteCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            IsBusy = false;
        }
        /// <summary>
        /// Ignored while busy. IsBusy is set before the read starts and is cleared by
        /// OnReadWriteCompleted.
        /// </summary>
        public override void UploadAllVariables()
        {
            if (Device != null && !IsBusy)
            {
                IsBusy = true;
                Device.ReadAllVariables();
            }

        }

        /// <summary>
        /// Cancel Read Write
        /// </summary>
        public override void CancelOperations()
        {
            base.CancelOperations();
            // CancelAsync only requests a stop, so the loop waits for the worker to finish. On
            // each turn it processes pending window messages with DoEvents and yields with
            // Sleep(0).
            Device.Worker.CancelAsync();
            while (Device.Worker.IsBusy)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(0);
                
            }
        }

        /// <summary>
        /// Compares the argument's text with five command names, and an unknown name leaves result
        /// false. IsBusy takes the device call's return value, so a call that returns false, such
        /// as a write refused for an invalid value, leaves the view model idle at once.
        /// </summary>
        protected override void OnReadWriteCommand(object e)
        {
            bool result = false;
            if (e.ToString() == "ReadSignalProcessingControl")
            {
                result = Device.ReadSignalProcessingControl();
            }
            else if (e.ToString() == "WriteSignalProcessingControl")
            {
                result = Device.WriteSignalProcessingControl();
            }
            else if (e.ToString() == "ReadSignalProcessingData")
            {
                result = Device.ReadSignalProcessingData();
            }
            else if (e.ToString() == "WriteSensorDataLatch")
            {
                result = Device.WriteSensorDataLatch();
            }
            else if (e.ToString() == "ReadSensorData")
            {
                result = Device.ReadSensorData();
            }
            IsBusy = result;
        }


        /// <summary>
        /// Returns an empty string when there is no device.
        /// </summary>
        public override string GetPrintTextData()
        {
            if (Device == null)
            {
                return string.Empty;
            }
            return Device.CreateServiceInfo();
        }
    }



}

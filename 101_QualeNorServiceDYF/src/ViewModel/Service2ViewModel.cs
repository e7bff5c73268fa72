/*
 * Connects Service2 views to the DYFRev3Service2 device. The constructor routes device
 * communication errors and worker completion into view-model state. The properties wrap device
 * variables as DisplayVariables for binding. IsBusy guards the work: UploadAllVariables sets it
 * before reading and starting cyclic reads, read/write commands set it when they start, and worker
 * completion clears it.
 */
using System.Threading;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using QualeNor.Model;
using QualeNor.Service.DYF.Model;
using QualeNor.Service.ViewModel;
using QualeNor.Service.Operations;
using WinFormsTimer = System.Windows.Forms.Timer;

namespace QualeNor.Service.DYF.ViewModel
{
    public class Service2ViewModel : ServiceViewModel
    {
        DYFRev3Service2 device;

        DisplayVariable vortexFrequencySimulation;
        DisplayVariable sensorSerialNumber;
        List<DisplayVariable> checkFlowData;

        public Service2ViewModel()
            : base()
        {
            device = new DYFRev3Service2();
            device.CommErrorChanged = OnDeviceCommErrorChanged;
            device.Worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(OnReadWriteCompleted);
            device.CyclicReadHasErrorChanged = CyclicReadHasErrorChanged;
        }
        public override bool InitializeService()
        {
            return (Device != null) && Device.InitializeService();
        }
        public override void CloseService()
        {
            base.CloseService();
            if (Device != null)
            {
                Device.StopCyclicRead();
                Device.CloseService();
            }
        }

        /// <summary>
        /// Stops cyclic reads, asks the worker to cancel, then waits for it to finish while still
        /// processing window messages so the UI thread stays responsive. Device is not checked for
        /// null here; the constructor assigns it.
        /// </summary>
        public override void CancelOperations()
        {
            base.CancelOperations();
            Device.StopCyclicRead();
            Device.Worker.CancelAsync();
            while (Device.Worker.IsBusy)
            {
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(0);
            }
        }

        /// <summary>
        /// Runs when the worker finishes a read or write, and ends the busy state that started it.
        /// </summary>
        void OnReadWriteCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            IsBusy = false;
        }

        protected override void OnReadWriteCommand(object e)
        {

            bool ret = false;


            // Commands are matched by their text; an unknown command leaves ret false and so
            // clears IsBusy.
            if (e.ToString() == "WriteVortexFrequencySimulation")
            {
                ret = Device.WriteVortexFrequencySimulation();
            }
            else if (e.ToString() == "ReadSensorSerialNumber")
            {
                ret = Device.ReadSensorSerialNumber();
            }
            else if (e.ToString() == "WriteSensorSerialNumber")
            {
                ret = Device.WriteSensorSerialNumber();
            }
            // IsBusy stays true only when the device call returns true; OnReadWriteCompleted
            // clears it later.
            IsBusy = ret;
        }

        public DYFRev3Service2 Device
        {
            get
            {
                return device;
            }
        }

        public DisplayVariable VortexFrequencySimulation
        {
            get
            {
                // The wrapper is created once from the device variable and reused for later
                // bindings.
                if (vortexFrequencySimulation == null)
                {
                    vortexFrequencySimulation = DisplayVariableFactory.Create(Device.VortexFrequencySimulation);
                }
                return vortexFrequencySimulation;
            }
        }

        public DisplayVariable SensorSerialNumber
        {
            get
            {
                if (sensorSerialNumber == null)
                {
                    sensorSerialNumber = DisplayVariableFactory.Create(Device.SensorSerialNumber);
                }
                return sensorSerialNumber;
            }
        }

        public List<DisplayVariable> CheckFlowData
        {
            get
            {
                if (checkFlowData == null)
                {
                    checkFlowData = DisplayVariableFactory.Create(Device.CheckFlowData);
                }
                return checkFlowData;
            }
        }

        public override void UploadAllVariables()
        {
            // Skipped while busy, so a second upload cannot start before the worker completes.
            if (Device != null && !IsBusy)
            {
                IsBusy = true;
                Device.ReadAllVariables();
                Device.StartCyclicRead();
            }
        }

        /// <summary>
        /// Assigned to the device in the constructor; it copies the cyclic-read error state into
        /// ShowCommError.
        /// </summary>
        public void CyclicReadHasErrorChanged(bool hasError)
        {
            ShowCommError = hasError;
        }
    }
}

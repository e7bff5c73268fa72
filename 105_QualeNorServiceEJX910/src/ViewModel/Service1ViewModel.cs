/*
 * Runs the upload of all device variables and exposes its progress and resulting report as
 * bindable properties. The constructor creates the device service and hooks its comm-error,
 * progress and completion events. UploadAllVariables resets progress and starts the read, and
 * progress events update the count and message. Completion either replaces TextMessage with the
 * device's generated report or shows an error. Maximum is set only in InitializeService, so the
 * progress text shows the real total only if that runs first.
 */
using System;
using System.Linq;
using QualeNor.Model.Variables;
using QualeNor.Model;
using System.Threading;
using System.ComponentModel;
using System.Windows;
using QualeNor.Service.EJX910.Model;
using System.Windows.Forms;
using QualeNor.Service.EJX910.Resource;

namespace QualeNor.Service.EJX910.ViewModel
{
    public class Service1ViewModel : ServiceViewModel
    {
        private DeviceService device;
        private string textMessage;
        private bool showProgress;
        private int maximum;
        private int uploadedNum;
        public Service1ViewModel()
        {
            device = new EJX910Service1();
            // CommErrorChanged is assigned, which replaces any earlier handler, while the progress
            // and completion events are added with +=.
            device.CommErrorChanged = OnDeviceCommErrorChanged;
            device.ProgressChanged += OnProgressChanged;
            device.RunWorkerCompleted += OnUploadCompleted;
        }

        public DeviceService Device
        {
            get { return device; }
            // Event handlers are attached only in the constructor, so a service assigned here does
            // not get them.
            set
            {
                device = value;
                RaisePropertyChanged("Device");
            }
        }

        public virtual string TextMessage
        {
            get { return textMessage; }
            set
            {
                textMessage = value;
                RaisePropertyChanged("TextMessage");
            }
        }

        public bool ShowProgress
        {
            get { return showProgress; }
            set
            {
                showProgress = value;
                RaisePropertyChanged("ShowProgress");
            }
        }

        public int Maximum
        {
            get { return maximum; }
            set
            {
                maximum = value;
                RaisePropertyChanged("Maximum");
            }
        }

        public int UploadedNum
        {
            get { return uploadedNum; }
            set
            {
                uploadedNum = value;
                RaisePropertyChanged("UploadedNum");
            }
        }

        public override string GetPrintTextData()
        {
            return TextMessage;
        }

        public override bool InitializeService()
        {
            bool initializeSuccess = false;
            if (Device != null)
            {
                IsBusy = false;
                initializeSuccess = Device.InitializeService();
                // Maximum becomes the number of read operations, which serves as the total in the
                // progress message.
                Maximum = Device.ReadVariablesOperations.Count();
            }
            return initializeSuccess;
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
        /// CancelAsync only asks the worker to stop. The loop pumps the message queue with DoEvents
        /// until the worker is no longer busy, so events raised on the UI thread can still run
        /// while it waits.
        /// </summary>
        public override void CancelOperations()
        {
            base.CancelOperations();
            Device.Worker.CancelAsync();
            while (Device.Worker.IsBusy)
            {
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(0);
            }
        }

        /// <summary>
        /// Progress state is reset only when the device is idle, but the base upload with the delay
        /// is called either way.
        /// </summary>
        public override void UploadAllVariables(int delayTime)
        {
            if (Device != null && !Device.IsBusy)
            {
                IsBusy = true;
                UploadedNum = 0;
                ShowProgress = true;
                TextMessage = string.Format( Strings.Msg_UploadingProgressMsg, UploadedNum, Maximum);
            }
            base.UploadAllVariables(delayTime);
        }
        /// <summary>
        /// Starts the read only when the device exists and is idle; otherwise the call does
        /// nothing.
        /// </summary>
        public override void UploadAllVariables()
        {
            if (Device != null && !Device.IsBusy)
            {
                IsBusy = true;
                UploadedNum = 0;
                ShowProgress = true;
                TextMessage = string.Format(Strings.Msg_UploadingProgressMsg, UploadedNum, Maximum);
                Device.ReadAllVariables();
            }
        }

        /// <summary>
        /// Busy and progress flags are cleared on every outcome. A cancel leaves the message as it
        /// was, and an error shows its message. A true result shows the report, false shows a
        /// failure and sets ShowCommError, and a missing or non-bool result shows a failure without
        /// changing ShowCommError.
        /// </summary>
        private void OnUploadCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ShowProgress = false;
            IsBusy = false;
            if (e.Cancelled)
            {
                return;
            }
            if (e.Error != null)
            {
                TextMessage = e.Error.Message;
                return;
            }
            if (e.Result != null && e.Result is bool)
            {
                if ((bool)e.Result)
                {
                    ShowCommError = false;
                    TextMessage = Device.CreateServiceInfo();
                }
                else
                {
                    TextMessage = Strings.Error_FailedToUploadParameters;
                    ShowCommError = true;
                }
            }
            else
            {
                TextMessage = Strings.Error_FailedToUploadParameters;
            }
        }

        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // ProgressPercentage is used as the count of uploaded items, not as a percentage. For
            // example, 12 and a Maximum of 40 are passed as the message's two arguments.
            UploadedNum = e.ProgressPercentage;
            TextMessage = string.Format(Strings.Msg_UploadingProgressMsg, UploadedNum, Maximum);
        }
    }
}

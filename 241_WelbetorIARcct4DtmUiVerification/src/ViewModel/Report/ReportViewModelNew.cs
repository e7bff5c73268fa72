/*
 * Holds the data shown in a verification report, plus the few fields the user edits on it. Device
 * identification, measured values and results are plain properties that a subscriber to
 * OnUpdateModel can fill when the public OnRefresh() is called. The collection, image and
 * text-model properties create themselves on first read, so readers never get null from them. The
 * refresh command updates nothing itself: it raises RefreshRequestEvent for an outside listener.
 * Only Drawer, Comments and ReportDate raise PropertyChanged, and DrawerValue and CommentsValue
 * return their text with full-width characters narrowed to ASCII.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using System.Globalization;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.Model;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Model;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Report
{
    // Delegate for updating the view model before refresh
    public delegate void UpdateModel(ReportViewModel reportViewModel);

    // Report Setting View Model
    public class ReportViewModel : INotifyPropertyChanged
    {
        // Model Suffix
        public CultureInfo UICultureInfo { get; set; } = CultureInfo.CurrentUICulture;
        public string ModelSuffixCode { get; set; }

        // Report Text Model
        private ReportTextModelNew reportTextModel;
        /// <summary>
        /// Created on first read and never replaced, since there is no setter; callers change its
        /// contents, not the instance.
        /// </summary>
        public ReportTextModelNew ReportTextModel
        {
            get
            {
                if (reportTextModel == null)
                {
                    reportTextModel = new ReportTextModelNew();
                }
                return reportTextModel;
            }
        }

        // Vertification Device
        public int VerificationDeviceType { get; set; }



        /// <summary>
        /// These item properties are plain field wrappers without change notification, so a binding
        /// is not told when a refresh replaces a value. Each starts null until assigned.
        /// </summary>
        private VerificationItemNew transmitterSerialNumber; // Transmitter Serial Number
        public VerificationItemNew TransmitterSerialNumber
        {
            get { return transmitterSerialNumber; }
            set { transmitterSerialNumber = value; }
        }

        private VerificationItemNew mainSoftwareRevision; // Main Software Revision
        public VerificationItemNew MainSoftwareRevision
        {
            get { return mainSoftwareRevision; }
            set { mainSoftwareRevision = value; }
        }

        private VerificationItemNew indicatiorSoftwareRevision; // Indicatior Software Revision
        public VerificationItemNew IndicatiorSoftwareRevision
        {
            get { return indicatiorSoftwareRevision; }
            set { indicatiorSoftwareRevision = value; }
        }

        private VerificationItemNew tag; // Tag
        public VerificationItemNew Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        private VerificationItemNew operationtime; // Operationtime
        public VerificationItemNew Operationtime
        {
            get { return operationtime; }
            set { operationtime = value; }
        }

        private VerificationItemNew sensorSerialNumber; // Sensor Serial Number
        public VerificationItemNew SensorSerialNumber
        {
            get { return sensorSerialNumber; }
            set { sensorSerialNumber = value; }
        }

        private VerificationItemNew sensorSoftwareRevision; // Sensor Software Revision
        public VerificationItemNew SensorSoftwareRevision
        {
            get { return sensorSoftwareRevision; }
            set { sensorSoftwareRevision = value; }
        }

        private VerificationItemNew sK20; // SK20
        public VerificationItemNew SK20
        {
            get { return sK20; }
            set { sK20 = value; }
        }

        private VerificationItemNew kD; // KD
        public VerificationItemNew KD
        {
            get { return kD; }
            set { kD = value; }
        }

        private VerificationItemNew fl20; // FL20
        public VerificationItemNew Fl20
        {
            get { return fl20; }
            set { fl20 = value; }
        }

        private VerificationItemNew customerStiffnessDeviationLimit; // Customer Stiffness Deviation Limit
        public VerificationItemNew CustomerStiffnessDeviationLimit
        {
            get { return customerStiffnessDeviationLimit; }
            set { customerStiffnessDeviationLimit = value; }
        }

        private VerificationItemNew numberOfAccomplishedChecks; // Number Of Accomplished Checks
        public VerificationItemNew NumberOfAccomplishedChecks
        {
            get { return numberOfAccomplishedChecks; }
            set { numberOfAccomplishedChecks = value; }
        }

        private VerificationItemNew operationTimeOfLastValidCheck; // Operation Time of Last Valid Check
        public VerificationItemNew OperationTimeOfLastValidCheck
        {
            get { return operationTimeOfLastValidCheck; }
            set { operationTimeOfLastValidCheck = value; }
        }

        private VerificationItemNew operationTimeOfLastReference; // Operation Time of Last Reference
        public VerificationItemNew OperationTimeOfLastReference
        {
            get { return operationTimeOfLastReference; }
            set { operationTimeOfLastReference = value; }
        }

        private VerificationItemNew referenceTemperture; // Reference Temperture
        public VerificationItemNew ReferenceTemperture
        {
            get { return referenceTemperture; }
            set { referenceTemperture = value; }
        }

        private VerificationItemNew referenceDensity; // Reference Density
        public VerificationItemNew ReferenceDensity
        {
            get { return referenceDensity; }
            set { referenceDensity = value; }
        }

        private VerificationItemNew referencePressure; // Reference Pressure
        public VerificationItemNew ReferencePressure
        {
            get { return referencePressure; }
            set { referencePressure = value; }
        }

        private VerificationItemNew indicatorTemperture; // Indicator Temperture
        public VerificationItemNew IndicatorTemperture
        {
            get { return indicatorTemperture; }
            set { indicatorTemperture = value; }
        }

        private VerificationItemNew density; // Density
        public VerificationItemNew Density
        {
            get { return density; }
            set { density = value; }
        }

        private VerificationItemNew pressure; // Pressure
        public VerificationItemNew Pressure
        {
            get { return pressure; }
            set { pressure = value; }
        }

        /// <summary>
        /// Held as text rather than as a date, so any formatting happens before it is assigned.
        /// </summary>
        private string lastCheckDate;
        public string LastCheckDate
        {
            get { return lastCheckDate; }
            set { lastCheckDate = value; }
        }

        /// <summary>
        /// The four state results use VerificationResultItemNew, like the list entries below. Like
        /// the items above, they start null and raise no notification.
        /// </summary>
        private VerificationResultItemNew deviceState; // Device State
        public VerificationResultItemNew DeviceState
        {
            get { return deviceState; }
            set { deviceState = value; }
        }

        private VerificationResultItemNew hardwareFailure; // Hardware Failure
        public VerificationResultItemNew HardwareFailure
        {
            get { return hardwareFailure; }
            set { hardwareFailure = value; }
        }

        private VerificationResultItemNew sensorState; // Sensor State
        public VerificationResultItemNew SensorState
        {
            get { return sensorState; }
            set { sensorState = value; }
        }

        private VerificationResultItemNew configurationState; // Configuration State
        public VerificationResultItemNew ConfigurationState
        {
            get { return configurationState; }
            set { configurationState = value; }
        }

        /// <summary>
        /// Readers never see null here: the getter creates an empty list on first read, or after
        /// the setter is given null, so the list can be enumerated before any data arrives.
        /// </summary>
        private List<VerificationResultItemNew> stiffnessDeviation; // Stiffness Deviation
        public List<VerificationResultItemNew> StiffnessDeviation
        {
            get
            {
                if (stiffnessDeviation == null)
                {
                    stiffnessDeviation = new List<VerificationResultItemNew>();
                }
                return stiffnessDeviation;
            }
            set { stiffnessDeviation = value; }
        }

        private VerificationItemNew registeredEvent; // Registered Event
        public VerificationItemNew RegisteredEvent
        {
            get { return registeredEvent; }
            set { registeredEvent = value; }
        }

        /// <summary>
        /// Follows the same lazy rule as StiffnessDeviation: after null is assigned, the next read
        /// returns a fresh empty list.
        /// </summary>
        private List<VerificationResultItemNew> standardVerificationResult; // Standard Verification Result
        public List<VerificationResultItemNew> StandardVerificationResult
        {
            get
            {
                if (standardVerificationResult == null)
                {
                    standardVerificationResult = new List<VerificationResultItemNew>();
                }
                return standardVerificationResult;
            }
            set { standardVerificationResult = value; }
        }

        /// <summary>
        /// Created empty on first read; after null is assigned, the next read creates a new one.
        /// </summary>
        private ReportImageItem reportImageItems;
        public ReportImageItem ReportImageItems // ReportImageItem
        {
            get
            {
                if (reportImageItems == null)
                {
                    reportImageItems = new ReportImageItem();
                }
                return reportImageItems;
            }
            set { reportImageItems = value; }
        }

        /// <summary>
        /// Plain text set from outside; neither status string raises change notification.
        /// </summary>
        public string OverallStatusResult { get; set; }

        public string OverallStatusMessage { get; set; }

        #region Commands
        private RelayCommand refreshCommand;
        /// <summary>
        /// The command is built once on first read and then reused. Running it ignores its
        /// parameter and only raises RefreshRequestEvent.
        /// </summary>
        public ICommand RefreshCommand
        {
            get
            {
                if (refreshCommand == null)
                {
                    refreshCommand = new RelayCommand(p => OnRefresh(p));
                }
                return refreshCommand;
            }
        }

        /// <summary>
        /// Private overload used by the command. It differs from the public parameterless
        /// OnRefresh, which raises OnUpdateModel instead.
        /// </summary>
        private void OnRefresh(object parameter)
        {
            RaiseRefreshRequestEvent();
        }
        #endregion Commands


        /// <summary>
        /// Raised when RefreshRequestEvent's command runs; what a refresh means is left to the
        /// listeners.
        /// </summary>
        public event EventHandler RefreshRequestEvent;

        private void RaiseRefreshRequestEvent()
        {
            if (RefreshRequestEvent != null)
            {
                RefreshRequestEvent(this, new EventArgs());
            }
        }


        /// <summary>
        /// Subscribers receive this view model and may assign its properties; with no subscriber,
        /// OnRefresh() changes nothing.
        /// </summary>
        public event UpdateModel OnUpdateModel;

        private void UpdateReportModel()
        {
            if (OnUpdateModel != null)
            {
                OnUpdateModel(this);
            }
        }

        /// <summary>
        /// Raises OnUpdateModel synchronously, so the properties hold the subscriber's values when
        /// it returns. It raises no PropertyChanged for them.
        /// </summary>
        public void OnRefresh()
        {
            UpdateReportModel();
        }

        /// <summary>
        /// Read-only projections of Drawer and Comments with full-width ASCII forms turned into
        /// half-width ones; for example, full-width "ＡＢ１" becomes "AB1", and a null source gives
        /// null. Bindings are not notified when Drawer or Comments change, because only those names
        /// are announced.
        /// </summary>
        public string DrawerValue
        {
            get { return StringUtility.SBCToDBC(Drawer); }
        }

        public string CommentsValue
        {
            get { return StringUtility.SBCToDBC(Comments); }
        }

        private string drawer;
        /// <summary>
        /// Setting Drawer or Comments always raises PropertyChanged, even when the new value equals
        /// the old one.
        /// </summary>
        public string Drawer
        {
            get
            {
                return drawer;
            }
            set
            {
                drawer = value;
                NotifyPropertyChanged("Drawer");
            }
        }

        private string comments;
        public string Comments
        {
            get
            {
                return comments;
            }
            set
            {
                comments = value;
                NotifyPropertyChanged("Comments");
            }
        }

        private string reportDateStr;
        /// <summary>
        /// Filled only by ReportDate's getter or setter, so it is null until one of them runs.
        /// </summary>
        public string ReportDateStr
        {
            get
            {
                return this.reportDateStr;
            }
        }

        private DateTime? reportDate;
        public DateTime? ReportDate
        {
            get
            {
                // The first read of an unset date fixes it to the current date and time and
                // formats the text with the current culture's short date pattern; this raises no
                // PropertyChanged.
                if (!this.reportDate.HasValue)
                {
                    this.reportDate = DateTime.Now;
                    this.reportDateStr = this.reportDate.Value.ToShortDateString();
                }
                return this.reportDate;
            }
            set
            {
                // Adds the current time of day to the chosen date, replacing any time it holds.
                // For example, 5 May 00:00 picked at 14:30:10 gives 5 May 14:30:10. A null value
                // clears the date.
                this.reportDate = value?.Date.AddHours(DateTime.Now.Hour).AddMinutes(DateTime.Now.Minute).AddSeconds(DateTime.Now.Second);
                // The text follows the adjusted value, or becomes null when the date is cleared.
                // Only "ReportDate" is announced, not "ReportDateStr".
                this.reportDateStr = this.reportDate?.ToShortDateString();

                NotifyPropertyChanged("ReportDate");
            }
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The name passed must match the property name exactly for WPF bindings to pick up the
        /// change. Because the method is public, callers can also announce properties that have no
        /// notifying setter.
        /// </summary>
        public void NotifyPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}

/*
 * Holds the values shown in a device verification report and exposes them to a bound view: single
 * items, result items and lists of results, plus a text model, a font picked from the UI culture,
 * a report date, and the drawer and comments the user types. Most values are set from outside
 * through plain setters that raise no change event. Only Drawer, Comments and ReportDate raise
 * PropertyChanged. Refresh leaves through two separate events: executing RefreshCommand raises
 * RefreshRequestEvent, while the public OnRefresh() raises OnUpdateModel with this view model.
 * DrawerValue and CommentsValue pass the typed text through StringUtility.SBCToDBC, which maps
 * full-width characters to their ASCII forms; DBCToSBC does the reverse mapping.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Model;
using System.ComponentModel;
using System.Globalization;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Report
{
    /// <summary>
    /// The properties fall into three kinds. Plain pass-through fields have setters that notify no
    /// one, so a view bound before they are filled sees the new values only when it reads them
    /// again. Lazily created objects and lists are never returned as null. The three user-edited
    /// values, Drawer, Comments and ReportDate, raise PropertyChanged from their setters.
    /// </summary>
    public class ReportViewModel : INotifyPropertyChanged
    {
        #region
        private string modelSuffixCode;
        private ReportTextModelNew reportTextModel;

        private VerificationItemNew transmitterSerialNumber;

        private VerificationItemNew mainSoftwareRevision;

        private VerificationItemNew indicatiorSoftwareRevision;

        private VerificationItemNew tag;

        /// <summary>
        /// Starts at 0 and is only stored and returned here; no code in this class interprets the
        /// number.
        /// </summary>
        private int verificationDeviceType = 0;

        private VerificationItemNew operationtime;

        private VerificationItemNew sensorSerialNumber;

        private VerificationItemNew sensorSoftwareRevision;

        private VerificationItemNew sK20;

        private VerificationItemNew kD;

        private VerificationItemNew fl20;

        private VerificationItemNew customerStiffnessDeviationLimit;

        private VerificationItemNew numberOfAccomplishedChecks;

        private string reportFontStyle;

        private VerificationItemNew operationTimeOfLastValidCheck;

        private VerificationItemNew operationTimeOfLastReference;

        private VerificationItemNew referenceTemperture;

        private VerificationItemNew referenceDensity;

        private VerificationItemNew referencePressure;

        private VerificationItemNew indicatorTemperture;

        private VerificationItemNew density;

        private VerificationItemNew pressure;
        
        /// <summary>
        /// Captured once, when the instance is created, so a later change to the thread's UI
        /// culture is not seen unless UICultureInfo is set; ReportFont reads it only on its first
        /// access.
        /// </summary>
        private CultureInfo uICultureInfo = CultureInfo.CurrentUICulture;
        private string lastCheckDate;

        /// <summary>
        /// get cultureinfo
        /// </summary>
        public CultureInfo UICultureInfo
        {
            get
            {
                return uICultureInfo;
            }
            // Any value is stored as given, including null; ReportFont reads Name from it on its
            // first access, so a null culture must not be in place at that moment.
            set
            {
                uICultureInfo = value;
            }
        }

        /// <summary>
        /// Model suffix code
        /// </summary>
        public string ModelSuffixCode
        {
            get
            {
                return modelSuffixCode;
            }
            set
            {
                modelSuffixCode = value;
            }
        }
       
        /// <summary>
        ///Report of PDF text 
        /// </summary>
        public ReportTextModelNew ReportTextModel
        {
            get
            {
                // Created on first read and kept, so every caller shares the same instance; there
                // is no setter to replace it.
                if (reportTextModel == null)
                {
                    reportTextModel = new ReportTextModelNew();
                }

                return reportTextModel;
            }
        }

        /// <summary>
        /// Verification Device Type
        /// </summary>
        public int VerificationDeviceType
        {
            get
            {
                return verificationDeviceType;
            }
            set
            {
                verificationDeviceType = value;
            }
        }

        /// <summary>
        /// Transmit Serial Number
        /// </summary>
        public VerificationItemNew TransmitterSerialNumber
        {
            get
            {
                return transmitterSerialNumber;
            }
            set
            {
                transmitterSerialNumber = value;
            }
        }

        /// <summary>
        /// MainSoftware Revision
        /// </summary>
        public VerificationItemNew MainSoftwareRevision
        {
            get
            {
                return mainSoftwareRevision;
            }
            set
            {
                mainSoftwareRevision = value;
            }
        }

        /// <summary>
        /// Indicatior Software uRevision
        /// </summary>
        public VerificationItemNew IndicatiorSoftwareRevision
        {
            get
            {
                return indicatiorSoftwareRevision;
            }
            set
            {
                indicatiorSoftwareRevision = value;
            }
        }

        /// <summary>
        /// Tag
        /// </summary>
        public VerificationItemNew Tag
        {
            get
            {
                return tag;
            }
            set
            {
                tag = value;
            }
        }

        /// <summary>
        /// Operation Time
        /// </summary>
        public VerificationItemNew Operationtime
        {
            get
            {
                return operationtime;
            }
            set
            {
                operationtime = value;
            }
        }

        /// <summary>
        /// SensorSerial Number
        /// </summary>
        public VerificationItemNew SensorSerialNumber
        {
            get
            {
                return sensorSerialNumber;
            }
            set
            {
                sensorSerialNumber = value;
            }
        }

        /// <summary>
        /// SensorSoftware Revision
        /// </summary>
        public VerificationItemNew SensorSoftwareRevision
        {
            get
            {
                return sensorSoftwareRevision;
            }
            set
            {
                sensorSoftwareRevision = value;
            }
        }

        /// <summary>
        /// SK20
        /// </summary>
        public VerificationItemNew SK20
        {
            get
            {
                return sK20;
            }
            set
            {
                sK20 = value;
            }
        }

        /// <summary>
        /// KD
        /// </summary>
        public VerificationItemNew KD
        {
            get
            {
                return kD;
            }
            set
            {
                kD = value;
            }
        }

        /// <summary>
        /// Fl20
        /// </summary>
        public VerificationItemNew Fl20
        {
            get
            {
                return fl20;
            }
            set
            {
                fl20 = value;
            }
        }

        /// <summary>
        /// CustomerStiffnessDeviationLimit
        /// </summary>
        public VerificationItemNew CustomerStiffnessDeviationLimit
        {
            get
            {
                return customerStiffnessDeviationLimit;
            }
            set
            {
                customerStiffnessDeviationLimit = value;
            }
        }

        /// <summary>
        /// NumberOfAccomplishedChecks
        /// </summary>
        public VerificationItemNew NumberOfAccomplishedChecks
        {
            get
            {
                return numberOfAccomplishedChecks;
            }
            set
            {
                numberOfAccomplishedChecks = value;
            }
        }

        /// <summary>
        /// get  Report font Style
        /// </summary>
        public String ReportFont
        {
            get
            {
                // The font name is worked out once and cached in reportFontStyle. Setting
                // UICultureInfo after the first read does not change the returned font, so the
                // culture must be set before ReportFont is first read.
                if (reportFontStyle == null)
                {
                    String fontStr = String.Empty;
                    // This is a substring test on the culture name: "ja-JP" or plain "ja" gives MS
                    // Mincho, "en-US" gives Arial, and the invariant culture, whose name is empty,
                    // also gives Arial. The text "ja" is matched anywhere in the name, not only at
                    // its start.
                    if (UICultureInfo.Name.Contains("ja"))
                    {
                        fontStr = "MS Mincho";
                    }
                    else
                    {
                        fontStr = "Arial";
                    }
                    reportFontStyle = fontStr;
                }
                return reportFontStyle;
            }
        }

        /// <summary>
        /// OperationTimeOfLastValidCheck
        /// </summary>
        public VerificationItemNew OperationTimeOfLastValidCheck
        {
            get
            {
                return operationTimeOfLastValidCheck;
            }
            set
            {
                operationTimeOfLastValidCheck = value;
            }
        }

        /// <summary>
        /// OperationTimeOfLastReference
        /// </summary>
        public VerificationItemNew OperationTimeOfLastReference
        {
            get
            {
                return operationTimeOfLastReference;
            }
            set
            {
                operationTimeOfLastReference = value;
            }
        }

        /// <summary>
        /// ReferenceTemperture
        /// </summary>
        public VerificationItemNew ReferenceTemperture
        {
            get
            {
                return referenceTemperture;
            }
            set
            {
                referenceTemperture = value;
            }
        }

        /// <summary>
        /// ReferenceDensity
        /// </summary>
        public VerificationItemNew ReferenceDensity
        {
            get
            {
                return referenceDensity;
            }
            set
            {
                referenceDensity = value;
            }
        }
        /// <summary>
        ///  ReferencePressure
        /// </summary>
        public VerificationItemNew ReferencePressure
        {
            get
            {
                return referencePressure;
            }
            set
            {
                referencePressure = value;
            }
        }

        /// <summary>
        /// IndicatorTemperture
        /// </summary>
        public VerificationItemNew IndicatorTemperture
        {
            get
            {
                return indicatorTemperture;
            }
            set
            {
                indicatorTemperture = value;
            }
        }

        /// <summary>
        /// Density
        /// </summary>
        public VerificationItemNew Density
        {
            get
            {
                return density;
            }
            set
            {
                density = value;
            }
        }

        /// <summary>
        /// Pressure
        /// </summary>
        public VerificationItemNew Pressure
        {
            get
            {
                return pressure;
            }
            set
            {
                pressure = value;
            }
        }

        /// <summary>
        /// LastCheckDate
        /// </summary>
        public string LastCheckDate
        {
            // The date is held as text, not as a DateTime, and stored as given with no parsing and
            // no change notice.
            get
            {
                return lastCheckDate;
            }
            set
            {
                lastCheckDate = value;
            }
        }

        /// <summary>
        /// These are result items, kept apart from the plain VerificationItemNew values above;
        /// callers can fill the two lists through their getters without assigning them first.
        /// </summary>
        private VerificationResultItemNew deviceState;
        private VerificationResultItemNew hardwareFailure;
        private VerificationResultItemNew sensorState;
        private VerificationResultItemNew configurationState;
        private List<VerificationResultItemNew> stiffnessDeviation;
        private VerificationItemNew registeredEvent;
        private List<VerificationResultItemNew> standardVerificationResult;

        private ReportImageItem reportImageItems;

        /// <summary>
        /// DeviceState
        /// </summary>
        public VerificationResultItemNew DeviceState
        {
            get
            {
                return deviceState;
            }
            set
            {
                deviceState = value;
            }
        }

        /// <summary>
        /// HardwareFailure
        /// </summary>
        public VerificationResultItemNew HardwareFailure
        {
            get
            {
                return hardwareFailure;
            }
            set
            {
                hardwareFailure = value;
            }
        }

        /// <summary>
        /// SensorState
        /// </summary>
        public VerificationResultItemNew SensorState
        {
            get
            {
                return sensorState;
            }
            set
            {
                sensorState = value;
            }
        }

        /// <summary>
        /// ConfigurationState
        /// </summary>
        public VerificationResultItemNew ConfigurationState
        {
            get
            {
                return configurationState;
            }
            set
            {
                configurationState = value;
            }
        }

        /// <summary>
        /// StiffnessDeviation
        /// </summary>
        public List<VerificationResultItemNew> StiffnessDeviation
        {
            get
            {
                // Assigning null through the setter is allowed, because the next read replaces it
                // with a new empty list. Readers can therefore iterate without a null check, but
                // items added to an earlier list are not carried over.
                if (stiffnessDeviation == null)
                {
                    stiffnessDeviation = new List<VerificationResultItemNew>();
                }
                return stiffnessDeviation;
            }
            set
            {
                stiffnessDeviation = value;
            }
        }

        /// <summary>
        /// RegisteredEvent
        /// </summary>
        public VerificationItemNew RegisteredEvent
        {
            get
            {
                return registeredEvent;
            }
            set
            {
                registeredEvent = value;
            }
        }

        /// <summary>
        /// StandardVerificationResult
        /// </summary>
        public List<VerificationResultItemNew> StandardVerificationResult
        {
            get
            {
                // Same lazy rule as StiffnessDeviation: a null field becomes a new empty list when
                // it is read.
                if (standardVerificationResult == null)
                {
                    standardVerificationResult = new List<VerificationResultItemNew>();
                }
                return standardVerificationResult;
            }
            set
            {
                standardVerificationResult = value;
            }
        }

        /// <summary>
        /// get reportImageItems
        /// </summary>
        public ReportImageItem ReportImageItems
        {
            get
            {
                // Created on first read when nothing was assigned; a null assigned through the
                // setter is also replaced on the next read.
                if (reportImageItems == null)
                {
                    reportImageItems = new ReportImageItem();
                }
                return reportImageItems;
            }
            set
            {
                reportImageItems = value;
            }
        }

        /// <summary>
        /// OverallStatusResult
        /// </summary>
        public string OverallStatusResult
        {
            // Auto-property with no change notice; it stays null until a caller sets it.
            get;
            set;
        }

        /// <summary>
        /// OverallStatusMessage
        /// </summary>
        public string OverallStatusMessage
        {
            get;
            set;
        }

        /// <summary>
        /// These hold the stiffness reference record and the latest stiffness result; each getter
        /// and setter pair below only stores and returns its field.
        /// </summary>
        private VerificationItemNew stiffnessReferenceDate;
        private VerificationItemNew stiffnessReferenceTime;
        private VerificationItemNew stiffnessReferenceDateTime;
        private VerificationItemNew stiffnessRefenrenceOperationTime;
        private VerificationItemNew stiffnessReferenceSensorTemperature;
        private VerificationItemNew stiffnessReferenceDensity;
        private VerificationItemNew stiffnessReferencePressure;
        private VerificationItemNew stiffnessReferenceStiffnessInletFactory;
        private VerificationItemNew stiffnessReferenceStiffnessOutletFactory;
        private VerificationItemNew stiffnessReferenceStiffnessInlet;
        private VerificationItemNew stiffnessReferenceStiffnessOutlet;

        private VerificationItemNew stiffnessResultOperationTime;
        private VerificationItemNew stiffnessResultSensorTemperature;
        private VerificationItemNew stiffnessResultDensity;
        private VerificationItemNew stiffnessResultPressure;

        /// <summary>
        /// StiffnessReferenceDate
        /// </summary>
        public VerificationItemNew StiffnessReferenceDate
        {
            get
            {
                return stiffnessReferenceDate;
            }
            set
            {
                stiffnessReferenceDate = value;
            }
        }

        /// <summary>
        /// StiffnessReferenceTime
        /// </summary>
        public VerificationItemNew StiffnessReferenceTime
        {
            get
            {
                return stiffnessReferenceTime;
            }
            set
            {
                stiffnessReferenceTime = value;
            }
        }

        /// <summary>
        /// StiffnessReferenceDateTime
        /// </summary>
        public VerificationItemNew StiffnessReferenceDateTime
        {
            get
            {
                return stiffnessReferenceDateTime;
            }
            set
            {
                stiffnessReferenceDateTime = value;
            }
        }

        /// <summary>
        /// StiffnessRefenrenceOperationTime
        /// </summary>
        public VerificationItemNew StiffnessRefenrenceOperationTime
        {
            get
            {
                return stiffnessRefenrenceOperationTime;
            }
            set
            {
                stiffnessRefenrenceOperationTime = value;
            }
        }

        /// <summary>
        /// StiffnessReferenceSensorTemperature
        /// </summary>
        public VerificationItemNew StiffnessReferenceSensorTemperature
        {
            get
            {
                return stiffnessReferenceSensorTemperature;
            }
            set
            {
                stiffnessReferenceSensorTemperature = value;
            }
        }

        /// <summary>
        /// StiffnessReferenceDensity
        /// </summary>
        public VerificationItemNew StiffnessReferenceDensity
        {
            get
            {
                return stiffnessReferenceDensity;
            }
            set
            {
                stiffnessReferenceDensity = value;
            }
        }

        /// <summary>
        /// StiffnessReferencePressure
        /// </summary>
        public VerificationItemNew StiffnessReferencePressure
        {
            get
            {
                return stiffnessReferencePressure;
            }
            set
            {
                stiffnessReferencePressure = value;
            }
        }

        /// <summary>
        /// StiffnessReferenceStiffnessInletFactory
        /// </summary>
        public VerificationItemNew StiffnessReferenceStiffnessInletFactory
        {
            get
            {
                return stiffnessReferenceStiffnessInletFactory;
            }
            set
            {
                stiffnessReferenceStiffnessInletFactory = value;
            }
        }

        /// <summary>
        /// StiffnessReferenceStiffnessOutletFactory
        /// </summary>
        public VerificationItemNew StiffnessReferenceStiffnessOutletFactory
        {
            get
            {
                return stiffnessReferenceStiffnessOutletFactory;
            }
            set
            {
                stiffnessReferenceStiffnessOutletFactory = value;
            }
        }

        /// <summary>
        /// StiffnessReferenceStiffnessInlet
        /// </summary>
        public VerificationItemNew StiffnessReferenceStiffnessInlet
        {
            get
            {
                return stiffnessReferenceStiffnessInlet;
            }
            set
            {
                stiffnessReferenceStiffnessInlet = value;
            }
        }

        /// <summary>
        /// StiffnessReferenceStiffnessOutlet
        /// </summary>
        public VerificationItemNew StiffnessReferenceStiffnessOutlet
        {
            get
            {
                return stiffnessReferenceStiffnessOutlet;
            }
            set
            {
                stiffnessReferenceStiffnessOutlet = value;
            }
        }

        /// <summary>
        /// StiffnessResultOperationTime
        /// </summary>
        public VerificationItemNew StiffnessResultOperationTime
        {
            get
            {
                return stiffnessResultOperationTime;
            }
            set
            {
                stiffnessResultOperationTime = value;
            }
        }

        /// <summary>
        /// StiffnessResultSensorTemperature
        /// </summary>
        public VerificationItemNew StiffnessResultSensorTemperature
        {
            get
            {
                return stiffnessResultSensorTemperature;
            }
            set
            {
                stiffnessResultSensorTemperature = value;
            }
        }

        /// <summary>
        /// StiffnessResultDensity
        /// </summary>
        public VerificationItemNew StiffnessResultDensity
        {
            get
            {
                return stiffnessResultDensity;
            }
            set
            {
                stiffnessResultDensity = value;
            }
        }

        /// <summary>
        /// StiffnessResultPressure
        /// </summary>
        public VerificationItemNew StiffnessResultPressure
        {
            get
            {
                return stiffnessResultPressure;
            }
            set
            {
                stiffnessResultPressure = value;
            }
        }

        /// <summary>
        /// Built on the first read of RefreshCommand and reused after that.
        /// </summary>
        private RelayCommand refreshCommand;
        public ICommand RefreshCommand
        {
            get
            {
                if (refreshCommand == null)
                {
                    // The command parameter is passed on to OnRefresh(object), which ignores it,
                    // so any parameter value, or null, has the same effect.
                    refreshCommand = new RelayCommand(p => this.OnRefresh(p));
                }

                return refreshCommand;
            }
        }

        /// <summary>
        /// The command path raises RefreshRequestEvent only. It does not raise OnUpdateModel, which
        /// the parameterless OnRefresh() does.
        /// </summary>
        private void OnRefresh(object parameter)
        {
            this.RaiseRefreshRequestEvent();
        }

        public event EventHandler RefreshRequestEvent;
        /// <summary>
        /// With no handler attached the call does nothing; handlers receive this view model as
        /// sender and an empty EventArgs.
        /// </summary>
        private void RaiseRefreshRequestEvent()
        {
            if (RefreshRequestEvent != null)
            {
                RefreshRequestEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// Raised only by the public OnRefresh(), and each handler receives this instance as its
        /// argument.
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
        /// Public entry that raises OnUpdateModel; unlike the RefreshCommand path, it does not
        /// raise RefreshRequestEvent. The two OnRefresh overloads differ only by parameter list, so
        /// inside this class a call with an argument reaches the command handler instead.
        /// </summary>
        public void OnRefresh()
        {
            this.UpdateReportModel();
        }
        private string drawer;
        private string comments;
        /// <summary>
        /// reportDate and reportDateStr change together. Both are filled by the ReportDate getter
        /// on first read, both are set by its setter, and both are cleared when null is set.
        /// </summary>
        private DateTime? reportDate = null;
        private String reportDateStr = null;
        
        public string DrawerValue
        {
            get
            {
                // Returns Drawer with full-width characters turned into half-width ones, for
                // example full-width 'A' (65313) into 'A' (65); a null Drawer gives null. The
                // Drawer setter raises only "Drawer", so a binding to DrawerValue is not told of
                // edits and must read it again.
                return StringUtility.SBCToDBC(this.Drawer);
            }
        }

        public string CommentsValue
        {
            get
            {
                // Applies the same conversion as DrawerValue to Comments; null stays null, and no
                // change notice is raised under this name.
                return StringUtility.SBCToDBC(this.Comments);
            }
        }

        public string Drawer
        {
            get
            {
                return this.drawer;
            }

            set
            {
                this.drawer = value;
                // Raised on every assignment, including one that stores the same value again.
                NotifyPropertyChanged("Drawer");
            }
        }

        public string Comments
        {
            get
            {
                return this.comments;
            }

            set
            {
                this.comments = value;
                NotifyPropertyChanged("Comments");
            }
        }

        public string ReportDateStr
        {
            get
            {
                // Null until ReportDate is first read or set. The text follows the current
                // culture's short date pattern at the moment it was made, so it is not rebuilt if
                // the culture changes later.
                return reportDateStr;
            }
           
        }

        public DateTime? ReportDate
        {
            get
            {
                // A missing date is filled on read with the current date and time, time of day
                // included, and no PropertyChanged is raised for this fill. The getter therefore
                // never returns null: after ReportDate is set to null, the next read gives the
                // current moment again.
                if (!this.reportDate.HasValue)
                {
                    this.reportDate = DateTime.Now;
                    reportDateStr = reportDate.Value.ToShortDateString();
                }
                
                return this.reportDate;
            }

            set
            {
                // A null value clears the date. The date passed in is treated as a calendar day:
                // the current hour, minute and second are added to it, so a pick of midnight at
                // 14:05:09 becomes that day at 14:05:09. If the value already has a time of day,
                // the current time replaces it.
                if (value == null)
                {
                    this.reportDate = null;
                    this.reportDateStr = null;
                    NotifyPropertyChanged("ReportDate");
                    return;
                }
                // The .Date step drops the time part first, so the three additions always start
                // from midnight. For a value holding 09:30 set at 14:05:09, dt goes through 00:00,
                // 14:00, 14:05 and 14:05:09 on the same day. Milliseconds are not added, so the
                // stored time has no fraction of a second, unlike the getter's fill, which keeps
                // DateTime.Now in full.
                DateTime dt = ((DateTime)value).Date;
                dt = dt.AddHours(DateTime.Now.Hour);
                dt = dt.AddMinutes(DateTime.Now.Minute);
                dt = dt.AddSeconds(DateTime.Now.Second);
                this.reportDate = dt;
                // The string is rebuilt from the value just stored, so the two always agree after
                // a set.
                this.reportDateStr = this.reportDate.Value.ToShortDateString();
                NotifyPropertyChanged("ReportDate");
            }
        }
        #endregion
        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Public, so other code can raise a change notice for any property name; with no handler
        /// attached nothing happens.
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
    
    /// <summary>
    /// Static conversions between half-width ASCII and the Unicode full-width block. Both methods
    /// return null for null and an empty string for an empty string. In every other case they build
    /// a new string and leave characters outside their ranges unchanged.
    /// </summary>
    public class StringUtility
    {

        public static string DBCToSBC(string input)
        {
            if (input == null)
            {
                return input;
            }

            char[] array = input.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                // 32 is the ASCII space and maps to 12288, the ideographic space, because the
                // space lies outside the fixed-offset range handled next.
                if (array[i] == 32)
                {
                    array[i] = (char)12288;
                }
                else if (array[i] > 32 && array[i] <= 126)
                {
                    // Printable ASCII from 33 ('!') to 126 ('~') is shifted up by 65248 into 65281
                    // to 65374, so 'A' (65) becomes 65313. The largest result, 126 + 65248 =
                    // 65374, fits in a char, so the compound addition cannot overflow. Control
                    // characters below 32 and anything above 126 are left as they are.
                    array[i] += (char)65248;
                }
            }

            return new String(array);
        }

        public static string SBCToDBC(string input)
        {
            if (input == null)
            {
                return input;
            }

            char[] array = input.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                // The ideographic space is handled first, and continue skips the range test, since
                // 12288 lies outside 65281 to 65374 anyway. Together with the range below, this
                // undoes DBCToSBC for every character that DBCToSBC changes.
                if (array[i] == 12288)
                {
                    array[i] = (char)32;
                    continue;
                }
                // Characters from 65281 to 65374 are shifted down by 65248 to their ASCII forms,
                // so full-width 'A' (65313) becomes 'A' (65), and full-width '1' (65297) becomes
                // '1' (49).
                if (array[i] >= 65281 && array[i] <= 65374)
                {
                    // The smallest value reached here is 65281 - 65248 = 33, so the subtraction
                    // never goes below the char range.
                    array[i] -= (char)65248;
                }
            }

            return new String(array);
        }
    }
}

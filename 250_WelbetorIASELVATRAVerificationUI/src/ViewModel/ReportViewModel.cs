/*
 * Holds what the verification report prints: style and text settings, descriptive strings, one
 * result object per check, and the user-entered drawer, signature, comments and report date. The
 * result and settings getters create empty objects on first read, so report expressions never meet
 * null, while the string and flag properties are plain storage. Only the drawer, signature,
 * comments and date setters raise PropertyChanged. To rebuild the report after other changes,
 * callers use OnRefresh, which raises OnUpdateModel for the view that has subscribed. A small list
 * extension returns an item, or the type's default for a null list or an index past the end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Welbetor.IA.SELVATRA.Verification.UI.Report.Model;
using System.Globalization;

namespace Welbetor.IA.SELVATRA.Verification.UI.Report.ViewModel
{
    public static class ReportViewModelExtension
    {
        /// <summary>
        /// Returns items[index] when the list is non-null and index is below Count, otherwise
        /// default(T). For a 2-item list, index 1 gives the second item and index 2 gives null for
        /// reference types. A negative index passes the check, and the indexer then throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static T GetSpecificItem<T>(this List<T> items, int index)
        {
            if (items != null && items.Count > 0 && items.Count > index)
            {
                return items[index];
            }
            return default(T);
        }
    }

    /// <summary>
    /// PropertyChanged is raised only by the Drawer, Signature, Comments and ReportDate setters.
    /// All other properties change silently, so bound UI does not update for them unless
    /// NotifyPropertyChanged is called with their name.
    /// </summary>
    public class ReportViewModel : IDisposable,INotifyPropertyChanged
    {
        #region Members
        /// <summary>
        /// Backing fields start null; the matching getters fill them on first read.
        /// </summary>
        private ReportStyleDefineModel reportStyleDefine;
        private ReportTextModel reportTextModel;
        private List<DeviceInfoItem> modelSuffixCode;

        /// <summary>
        /// These fields back the properties that the report view hands to subreports by data source
        /// name.
        /// </summary>
        private StandardVerificationResult circuitResult;
        private StandardVerificationResult sigCircuitResult;
        private StandardVerificationResult calculationCircuitResult;
        private StandardVerificationResult totalCircuitResult;
        private StandardVerificationResult alarmCheckResult;
        private StandardVerificationResult alarmHistoryResult;
        private StandardVerificationResult deviceStatusResult;
        private StandardVerificationResult detectorResult;
        private StandardVerificationResult transmitterResult;
        private StandardVerificationResult physicalAppearanceResult;
        private StandardVerificationResult displayResult;

        /// <summary>
        /// The AO and SO groups hold separate point results as EnhancedVerificationResult and their
        /// totals as StandardVerificationResult; PO and AI have only an enhanced total.
        /// </summary>
        private EnhancedVerificationResult aoResult4mA;
        private EnhancedVerificationResult aoResult12mA;
        private EnhancedVerificationResult aoResult20mA;
        private StandardVerificationResult aoTotalResult;

        private EnhancedVerificationResult poTotalResult;

        private EnhancedVerificationResult aiTotalResult;

        private EnhancedVerificationResult soResultOpen;
        private EnhancedVerificationResult soResultClose;
        private StandardVerificationResult soTotalResult;

        private EnhancedVerificationResult aoTestDateTime;
        private EnhancedVerificationResult poTestDateTime;
        private EnhancedVerificationResult soTestDateTime;
        private EnhancedVerificationResult aiTestDateTime;

        /// <summary>
        /// Raw user-entered texts. The report reads them through DrawerValue, SignatureValue and
        /// CommentsValue.
        /// </summary>
        private string drawer;
        private string signature;
        private string comments;
        /// <summary>
        /// Null until ReportDate is first read, which stores the current time here.
        /// </summary>
        private DateTime? reportDate;

        /// <summary>
        /// Captured when the object is created. Later changes to the thread's UI culture do not
        /// affect ReportDateStr unless this is reassigned.
        /// </summary>
        public CultureInfo UICultureInfo { get; set; } = CultureInfo.CurrentUICulture;

        #endregion

        #region Properties

        /// <summary>
        /// Report Style
        /// </summary>
        public ReportStyleDefineModel ReportStyleDefine
        {
            get
            {
                // The default point sizes apply only when no style exists yet. There is no setter,
                // so callers change sizes on the returned object.
                if (null == reportStyleDefine)
                {
                    reportStyleDefine = new ReportStyleDefineModel()
                    {
                        LargeFontSize = "24pt",
                        MediumFontSize = "9pt",
                        NormalFontSize = "6pt",
                        SmallFontSize = "5pt"
                    };
                }
                return reportStyleDefine;
            }
        }

        /// <summary>
        /// Report Text
        /// </summary>
        public ReportTextModel ReportTextModel
        {
            get
            {
                if (null == reportTextModel)
                {
                    // Created empty on first read and kept. With no setter, the same instance is
                    // returned each time.
                    reportTextModel = new ReportTextModel();
                }
                return reportTextModel;
            }
        }
        /// <summary>
        /// Remote or Local
        /// </summary>
        public bool IsRemote { get; set; }

        /// <summary>
        /// Plain flags without change notification; nothing in this class sets or reads them.
        /// </summary>
        public bool IsAOValid { get; set; }

        public bool IsPOValid { get; set; }

        public bool IsSOValid { get; set; }

        public bool IsAIValid { get; set; }

        public bool IsDispInstall { get; set; }

        public bool IsAOSelectedVoltmeter { get; set; }
        /// <summary>
        /// Device ModelSuffix Code Information
        /// </summary>
        public List<DeviceInfoItem> ModelSuffixCode
        {
            get
            {
                // An empty list is created on first read. Callers fill it in place, since the
                // property has no setter.
                if (null == modelSuffixCode)
                {
                    modelSuffixCode = new List<DeviceInfoItem>();
                }
                return modelSuffixCode;
            }
        }

        /// <summary>
        /// Plain string storage with no default value and no change notification; each stays null
        /// until assigned.
        /// </summary>
        public string StyleValue { get; set; }

        public string StyleCodeTransmitterValue { get; set; }

        public string TagValue { get; set; }

        public string NominalSize { get; set; }

        public string SerialNoDetectorValue { get; set; }

        public string SerialNoTransmitterValue { get; set; }

        public string BodyTypeValue { get; set; }

        public string SensorTypeValue { get; set; }

        public string OperationTimeValue { get; set; }

        public string KFactorValue { get; set; }

        public string AmpUnitAssyPNValue { get; set; }

        public string PreAmpAssyPNValue { get; set; }

        public string DisplayAssyPNValue { get; set; }

        public string MainFirmRevValue { get; set; }

        public string PreAmpFirmRevValue { get; set; }

        public string CommunicationTypeValue { get; set; }

        public string LoadResistanceValue { get; set; }

        public string SensorAssyPNValue { get; set; }

        public string ReleaseDate { get; set; }

        public StandardVerificationResult CircuitResult
        {
            get {
                // Lazy creation shared by every result property below: the getter never returns
                // null. Assigning null through the setter only resets the field, so the next read
                // creates a new empty result.
                if (null == circuitResult)
                {
                    circuitResult = new StandardVerificationResult();
                }
                return circuitResult;
            }
            set
            {
                circuitResult = value;
            }
        }

        public StandardVerificationResult SigCircuitResult
        {
            get
            {
                if (null == sigCircuitResult)
                {
                    sigCircuitResult = new StandardVerificationResult();
                }
                return sigCircuitResult;
            }
            set
            {
                sigCircuitResult = value;
            }
        }

        public StandardVerificationResult CalculationCircuitResult
        {
            get
            {
                if (null == calculationCircuitResult)
                {
                    calculationCircuitResult = new StandardVerificationResult();
                }
                return calculationCircuitResult;
            }
            set
            {
                calculationCircuitResult = value;
            }
        }

        public StandardVerificationResult TotalCircuitResult
        {
            get
            {
                if (null == totalCircuitResult)
                {
                    totalCircuitResult = new StandardVerificationResult();
                }
                return totalCircuitResult;
            }
            set
            {
                totalCircuitResult = value;
            }
        }

        public StandardVerificationResult AlarmCheckResult
        {
            get
            {
                if (null == alarmCheckResult)
                {
                    alarmCheckResult = new StandardVerificationResult();
                }
                return alarmCheckResult;
            }
            set
            {
                alarmCheckResult = value;
            }
        }

        public StandardVerificationResult AlarmHistoryResult
        {
            get
            {
                if (null == alarmHistoryResult)
                {
                    alarmHistoryResult = new StandardVerificationResult();
                }
                return alarmHistoryResult;
            }
            set
            {
                alarmHistoryResult = value;
            }
        }

        public StandardVerificationResult DeviceStatusResult
        {
            get
            {
                if (null == deviceStatusResult)
                {
                    deviceStatusResult = new StandardVerificationResult();
                }
                return deviceStatusResult;
            }
            set
            {
                deviceStatusResult = value;
            }
        }

        public StandardVerificationResult DetectorResult
        {
            get
            {
                if (null == detectorResult)
                {
                    detectorResult = new StandardVerificationResult();
                }
                return detectorResult;
            }
            set
            {
                detectorResult = value;
            }
        }

        public StandardVerificationResult TransmitterResult
        {
            get
            {
                if (null == transmitterResult)
                {
                    transmitterResult = new StandardVerificationResult();
                }
                return transmitterResult;
            }
            set
            {
                transmitterResult = value;
            }
        }

        public StandardVerificationResult PhysicalAppearanceResult
        {
            get
            {
                if (null == physicalAppearanceResult)
                {
                    physicalAppearanceResult = new StandardVerificationResult();
                }
                return physicalAppearanceResult;
            }
            set
            {
                physicalAppearanceResult = value;
            }
        }

        public StandardVerificationResult DisplayResult
        {
            get
            {
                if (null == displayResult)
                {
                    displayResult = new StandardVerificationResult();
                }
                return displayResult;
            }
            set
            {
                displayResult = value;
            }
        }

        public EnhancedVerificationResult AOResult4mA
        {
            get
            {
                // A setter call with a new object replaces the instance the report reads the next
                // time a subreport is processed; references handed out earlier still point to the
                // old object.
                if (null == aoResult4mA)
                {
                    aoResult4mA = new EnhancedVerificationResult();
                }
                return aoResult4mA;
            }
            set
            {
                aoResult4mA = value;
            }
        }

        public EnhancedVerificationResult AOResult12mA
        {
            get
            {
                if (null == aoResult12mA)
                {
                    aoResult12mA = new EnhancedVerificationResult();
                }
                return aoResult12mA;
            }
            set
            {
                aoResult12mA = value;
            }
        }

        public EnhancedVerificationResult AOResult20mA
        {
            get
            {
                if (null == aoResult20mA)
                {
                    aoResult20mA = new EnhancedVerificationResult();
                }
                return aoResult20mA;
            }
            set
            {
                aoResult20mA = value;
            }
        }

        /// <summary>
        /// AOTotalResult is stored independently of the three AO point results; nothing in this
        /// class derives it from them.
        /// </summary>
        public StandardVerificationResult AOTotalResult
        {
            get
            {
                if (null == aoTotalResult)
                {
                    aoTotalResult = new StandardVerificationResult();
                }
                return aoTotalResult;
            }
            set
            {
                aoTotalResult = value;
            }
        }

        public EnhancedVerificationResult POTotalResult
        {
            get
            {
                if (null == poTotalResult)
                {
                    poTotalResult = new EnhancedVerificationResult();
                }
                return poTotalResult;
            }
            set
            {
                poTotalResult = value;
            }
        }

        public EnhancedVerificationResult AITotalResult
        {
            get
            {
                if (null == aiTotalResult)
                {
                    aiTotalResult = new EnhancedVerificationResult();
                }
                return aiTotalResult;
            }
            set
            {
                aiTotalResult = value;
            }
        }

        /// <summary>
        /// The open and close results are separate objects; nothing here combines them into
        /// SOTotalResult.
        /// </summary>
        public EnhancedVerificationResult SOResultOpen
        {
            get
            {
                if (null == soResultOpen)
                {
                    soResultOpen = new EnhancedVerificationResult();
                }
                return soResultOpen;
            }
            set
            {
                soResultOpen = value;
            }
        }

        public EnhancedVerificationResult SOResultClose
        {
            get
            {
                if (null == soResultClose)
                {
                    soResultClose = new EnhancedVerificationResult();
                }
                return soResultClose;
            }
            set
            {
                soResultClose = value;
            }
        }

        public StandardVerificationResult SOTotalResult
        {
            get
            {
                if (null == soTotalResult)
                {
                    soTotalResult = new StandardVerificationResult();
                }
                return soTotalResult;
            }
            set
            {
                soTotalResult = value;
            }
        }

        /// <summary>
        /// The test time stamps are result objects, not DateTime values. Reading one before it is
        /// set yields an empty EnhancedVerificationResult rather than null.
        /// </summary>
        public EnhancedVerificationResult AoTestDateTime
        {
            get
            {
                if (null == aoTestDateTime)
                {
                    aoTestDateTime = new EnhancedVerificationResult();
                }
                return aoTestDateTime;
            }
            set
            {
                aoTestDateTime = value;
            }
        }

        public EnhancedVerificationResult PoTestDateTime
        {
            get
            {
                if (null == poTestDateTime)
                {
                    poTestDateTime = new EnhancedVerificationResult();
                }
                return poTestDateTime;
            }
            set
            {
                poTestDateTime = value;
            }
        }

        public EnhancedVerificationResult SoTestDateTime
        {
            get
            {
                if (null == soTestDateTime)
                {
                    soTestDateTime = new EnhancedVerificationResult();
                }
                return soTestDateTime;
            }
            set
            {
                soTestDateTime = value;
            }
        }

        public EnhancedVerificationResult AiTestDateTime
        {
            get
            {
                if (null == aiTestDateTime)
                {
                    aiTestDateTime = new EnhancedVerificationResult();
                }
                return aiTestDateTime;
            }
            set
            {
                aiTestDateTime = value;
            }
        }

        /// <summary>
        /// Overall status text and message have no default and stay null until set.
        /// </summary>
        public string OverallStatusResult { get; set; }

        public string OverallStatusMessage { get; set; }

        #endregion

        #region UpdateModel

        /// <summary>
        /// Raised by OnRefresh with this instance. The report view subscribes to it when this
        /// object becomes its DataContext.
        /// </summary>
        public event UpdateModel OnUpdateModel;
        private void UpdateReportModel()
        {
            // Skips raising when nobody has subscribed, so OnRefresh before the view attaches does
            // nothing.
            if (OnUpdateModel != null)
            {
                OnUpdateModel(this);
            }
        }

        /// <summary>
        /// Public trigger for a report rebuild after callers change result properties, since those
        /// setters raise no PropertyChanged.
        /// </summary>
        public void OnRefresh()
        {
            this.UpdateReportModel();
        }
        #endregion

        #region Drawer,Signature,Comments

        public string DrawerValue
        {
            // Computed on every read by passing Drawer through StringUtility.SBCToDBC. It is not
            // stored, and no change event names this property; the same holds for SignatureValue
            // and CommentsValue.
            get { return StringUtility.SBCToDBC(this.Drawer); }
        }

        public string SignatureValue
        {
            get { return StringUtility.SBCToDBC(this.Signature); }
        }

        public string CommentsValue
        {
            get { return StringUtility.SBCToDBC(this.Comments); }
        }

        public string Drawer
        {
            get
            {
                return drawer;
            }
            set
            {
                drawer = value;
                // Raises PropertyChanged even when the new text equals the old one.
                NotifyPropertyChanged("Drawer");
            }
        }

        public string Signature
        {
            get
            {
                return signature;
            }
            set
            {
                signature = value;
                NotifyPropertyChanged("Signature");
            }
        }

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


        /// <summary>
        /// Formats ReportDate with UICultureInfo through DateTime.ToString(IFormatProvider), which
        /// applies that culture's general date and time pattern. Reading it goes through the
        /// ReportDate getter, so it also fixes an unset date to the current time.
        /// </summary>
        public string ReportDateStr
        {
            get
            {
                if (ReportDate.HasValue)
                {
                    return ReportDate.Value.ToString(this.UICultureInfo);
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public DateTime? ReportDate
        {
            get
            {
                // The first read stores the current time, so later reads return that same moment.
                // After null is assigned, the next read stores a fresh current time.
                if (!reportDate.HasValue)
                {
                    reportDate = DateTime.Now;
                }
                return reportDate;
            }
            set
            {
                // Adds the current clock time to the given date. A date at 00:00:00 set at
                // 14:05:09 becomes that date at 14:05:09. Any time already in the value is
                // replaced. Milliseconds are not added. Null clears the date.
                reportDate = value?.Date.AddHours(DateTime.Now.Hour)
                                          .AddMinutes(DateTime.Now.Minute)
                                          .AddSeconds(DateTime.Now.Second);
                NotifyPropertyChanged("ReportDate");
            }
        }
        #endregion

        #region Notify

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public so other code can announce changes to properties whose setters stay silent. With
        /// no subscribers, nothing happens.
        /// </summary>
        public void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        public void Dispose()
        {
        }
    }
}

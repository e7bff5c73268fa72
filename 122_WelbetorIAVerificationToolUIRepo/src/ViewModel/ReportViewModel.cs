/*
 * Holds the values of one verification report: identification strings such as tag, serial numbers
 * and board revisions, validity flags, sensor items and several lists of check results, plus a
 * drawer name, comment text and a report date. Most lists are created empty on first read and
 * filled by callers. Fixed-position properties then pick single rows out of those lists, and
 * Display properties turn stored codes and sensor items into text. Once the model is filled,
 * OnRefresh raises OnUpdateModel with this same instance, so subscribers can read it or update it
 * further.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.VerificationTool.UI.Report.Model;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Welbetor.IA.VerificationTool.UI.Report.ViewModel
{
    /// <summary>
    /// Only three setters raise PropertyChanged: Drawer, ReportDate and Comments. Every other
    /// property changes without notice, so a view sees those other changes only when it re-reads
    /// them, for example in response to OnRefresh and the OnUpdateModel event.
    /// </summary>
    public class ReportViewModel : IDisposable, INotifyPropertyChanged
    {
        /// <summary>
        /// Nothing is set up here. Each list, the text model and the style model stay null until
        /// their property is first read, and each property then creates it.
        /// </summary>
        public ReportViewModel()
        {
        }

        /// <summary>
        /// Default value is current UI Culture info. Modify this value if do application localization.
        /// </summary>
        public CultureInfo UICultureInfo
        {
            get
            {
                return uICultureInfo;
            }
            set
            {
                // A null culture is accepted. ReportDateStr passes it to
                // DateTime.ToString(IFormatProvider), which then formats with the current culture.
                uICultureInfo = value;
            }
        }

        /// <summary>
        /// The current UI culture is read once, when the instance is constructed. Later changes to
        /// the thread's UI culture are not picked up unless UICultureInfo is assigned again, and
        /// ReportDateStr formats with whatever culture is held here.
        /// </summary>
        private CultureInfo uICultureInfo = System.Globalization.CultureInfo.CurrentUICulture;

        public ReportTextModel ReportTextModel
        {
            get
            {
                // The model is created on first read and kept. With no setter, every caller gets
                // and shares the same instance.
                if (reportTextModel == null)
                {
                    reportTextModel = new ReportTextModel();
                }
                return reportTextModel;
            }
        }

        private ReportTextModel reportTextModel;

        /// <summary>
        /// Only the values 1, 2 and 3 have a display text in DisplayFlowCondition. Any other value
        /// can be stored but shows as an empty string.
        /// </summary>
        public int FlowCondition { get; set; }

        public string DisplayFlowCondition
        {
            get
            {
                string displayText = string.Empty;
                // Values 1, 2 and 3 each select a resource string. Any other value, including the
                // default 0, matches no case and returns the empty string set above. For example,
                // FlowCondition = 3 returns Report_Label_NoFlowFlow, and FlowCondition = 7 returns
                // "".
                switch (this.FlowCondition)
                {
                    case 1:
                        displayText = Resources.Resources.Report_Label_Flow;
                        break;
                    case 2:
                        displayText = Resources.Resources.Report_Label_NoFlow;
                        break;
                    case 3:
                        displayText = Resources.Resources.Report_Label_NoFlowFlow;
                        break;
                }
                return displayText;
            }
        }

        public bool IsRemote { get; set; }

        public bool IsNoDisp { get; set; }

        public List<VerificationItem> ModelSuffixCode
        {
            get
            {
                // The list is created on the first read and never replaced, because the property
                // has no setter. Callers fill it through Add on the returned reference, and a list
                // nobody filled reads as empty rather than null. The same pattern holds for every
                // list property in this class.
                if (modelSuffixCode == null)
                {
                    modelSuffixCode = new List<VerificationItem>();
                }
                return modelSuffixCode;
            }
        }

        private List<VerificationItem> modelSuffixCode;

        public int TransmitterType { get; set; }

        public string IOType { get; set; }

        public VerificationItem LowHighMF1 { get; set; }

        public VerificationItem LowHighMF2 { get; set; }

        public SensorItem NominalSize { get; set; }

        public string DisplayNominalSize
        {
            get
            {
                // GetSensorItemDisplay is called on NominalSize directly, so NominalSize must be
                // assigned before this is read. DisplayZero, DisplayPVSpan, DisplayPVDamping and
                // DisplayVelocityCheck have the same precondition on their own sensor item.
                return NominalSize.GetSensorItemDisplay();
            }
        }

        public SensorItem Zero { get; set; }

        public string DisplayZero
        {
            get
            {
                // The text is built from Zero on every read, so assigning a new SensorItem to Zero
                // changes the next result. No change notification is raised.
                return Zero.GetSensorItemDisplay();
            }
        }

        public string MainBoardRevision { get; set; }

        public string SensorBoardRevision { get; set; }

        public string IndicatorBoardRevision { get; set; }

        public string Tag { get; set; }

        public string SerialNoTransmitter { get; set; }

        public string SerialNoFlowSensor { get; set; }

        public string OperationTime { get; set; }

        public SensorItem PVSpan { get; set; }

        public string DisplayPVSpan
        {
            get
            {
                // Like the other Display properties, this recomputes from PVSpan on each access
                // and stores nothing.
                return this.PVSpan.GetSensorItemDisplay();
            }
        }

        public SensorItem PVDamping { get; set; }

        public string DisplayPVDamping
        {
            get
            {
                return this.PVDamping.GetSensorItemDisplay();
            }
        }

        public SensorItem VelocityCheck { get; set; }

        public string DisplayVelocityCheck
        {
            get
            {
                return this.VelocityCheck.GetSensorItemDisplay();
            }
        }

        public List<VerificationItem> Circuit
        {
            get
            {
                if (circuit == null)
                {
                    circuit = new List<VerificationItem>();
                }
                return circuit;
            }
        }

        public VerificationItem Circuit0
        {
            get
            {
                // Circuit0, Circuit1 and Circuit2 read positions 0, 1 and 2 of Circuit through
                // GetSpecificItem. What each row means therefore depends on the order in which
                // items were added to the list.
                return this.Circuit.GetSpecificItem(0);
            }
        }

        public VerificationItem Circuit1
        {
            get
            {
                return this.Circuit.GetSpecificItem(1);
            }
        }

        public VerificationItem Circuit2
        {
            get
            {
                return this.Circuit.GetSpecificItem(2);
            }
        }

        private List<VerificationItem> circuit;

        public List<VerificationItem> DeviceStatus
        {
            get
            {
                if (deviceStatus == null)
                {
                    deviceStatus = new List<VerificationItem>();
                }
                return deviceStatus;
            }
        }

        public VerificationItem DeviceStatus0
        {
            get
            {
                // DeviceStatus0 and DeviceStatus1 read positions 0 and 1 of DeviceStatus, so
                // callers must add the rows in that order.
                return this.DeviceStatus.GetSpecificItem(0);
            }
        }

        public VerificationItem DeviceStatus1
        {
            get
            {
                return this.DeviceStatus.GetSpecificItem(1);
            }
        }

        private List<VerificationItem> deviceStatus;

        public List<VerificationItem> ConnectionStatus
        {
            get
            {
                // ConnectionStatus is created the same way, but no fixed-position properties are
                // offered for it, so it is read only as a whole list.
                if (connectionStatus == null)
                {
                    connectionStatus = new List<VerificationItem>();
                }
                return connectionStatus;
            }
        }

        private List<VerificationItem> connectionStatus;

        public List<VerificationItem> IndicatorBCheck
        {
            get
            {
                if (indicatorBCheck == null)
                {
                    indicatorBCheck = new List<VerificationItem>();
                }
                return indicatorBCheck;
            }
        }

        public VerificationItem IndicatorBCheck0
        {
            get
            {
                // Positions 0 and 1 of IndicatorBCheck are read through GetSpecificItem.
                return this.IndicatorBCheck.GetSpecificItem(0);
            }
        }

        public VerificationItem IndicatorBCheck1
        {
            get
            {
                return this.IndicatorBCheck.GetSpecificItem(1);
            }
        }

        private List<VerificationItem> indicatorBCheck;

        public List<VerificationItem> PhysicalAppearance
        {
            get
            {
                if (physicalAppearance == null)
                {
                    physicalAppearance = new List<VerificationItem>();
                }
                return physicalAppearance;
            }
        }

        public VerificationItem PhysicalAppearance0
        {
            get
            {
                // Positions 0 and 1 of PhysicalAppearance are read through GetSpecificItem.
                return this.PhysicalAppearance.GetSpecificItem(0);
            }
        }

        public VerificationItem PhysicalAppearance1
        {
            get
            {
                return this.PhysicalAppearance.GetSpecificItem(1);
            }
        }

        private List<VerificationItem> physicalAppearance;

        /// <summary>
        /// Get or set the overall status.
        /// </summary>
        public string OverallCircuit { get; set; }

        /// <summary>
        /// Get or set the overall status.
        /// </summary>
        public string OverallDeviceStatus { get; set; }

        /// <summary>
        /// Get or set the overall status.
        /// </summary>
        public string OverallConnectionStatus { get; set; }

        /// <summary>
        /// Get or set the overall status.
        /// </summary>
        public string OverallIndicatorBCheck { get; set; }

        /// <summary>
        /// Get or set the overall status.
        /// </summary>
        public string OverallPhysicalAppearance { get; set; }

        public bool IsAllAOInvalid
        {
            get
            {
                // This is true only when both AO1IsValid and AO2IsValid are true. For example,
                // AO1IsValid = true with AO2IsValid = false gives false. It is recomputed from the
                // two flags on each read.
                return this.AO1IsValid && this.AO2IsValid;
            }
        }

        public bool IsAllPOInvalid
        {
            get
            {
                // This is true only when both PO1IsValid and PO2IsValid are true, and it is
                // recomputed on each read.
                return this.PO1IsValid && this.PO2IsValid;
            }
        }

        public bool IsAIInvalid
        {
            get
            {
                // This returns AIIsValid unchanged, so the two always agree.
                return this.AIIsValid;
            }
        }

        public bool AO1IsValid { get; set; }

        public bool AO2IsValid { get; set; }

        public bool PO1IsValid { get; set; }

        public bool PO2IsValid { get; set; }

        public bool AIIsValid { get; set; }

        public List<EnhancedVerificationItem> AnalogOutputAO1
        {
            get
            {
                if (analogOutputAO1 == null)
                {
                    analogOutputAO1 = new List<EnhancedVerificationItem>();
                }
                return analogOutputAO1;
            }
        }

        public EnhancedVerificationItem AnalogOutputAO1_0
        {
            get
            {
                // AnalogOutputAO1_0 to AnalogOutputAO1_2 read positions 0 to 2 of AnalogOutputAO1.
                // Rows added beyond the third are not reached through these properties.
                return this.AnalogOutputAO1.GetSpecificItem(0);
            }
        }

        public EnhancedVerificationItem AnalogOutputAO1_1
        {
            get
            {
                return this.AnalogOutputAO1.GetSpecificItem(1);
            }
        }

        public EnhancedVerificationItem AnalogOutputAO1_2
        {
            get
            {
                return this.AnalogOutputAO1.GetSpecificItem(2);
            }
        }

        private List<EnhancedVerificationItem> analogOutputAO1;

        public List<EnhancedVerificationItem> AnalogOutputAO2
        {
            get
            {
                if (analogOutputAO2 == null)
                {
                    analogOutputAO2 = new List<EnhancedVerificationItem>();
                }
                return analogOutputAO2;
            }
        }

        public EnhancedVerificationItem AnalogOutputAO2_0
        {
            get
            {
                // Positions 0 to 2 of AnalogOutputAO2 are read the same way as for AO1.
                return this.AnalogOutputAO2.GetSpecificItem(0);
            }
        }

        public EnhancedVerificationItem AnalogOutputAO2_1
        {
            get
            {
                return this.AnalogOutputAO2.GetSpecificItem(1);
            }
        }

        public EnhancedVerificationItem AnalogOutputAO2_2
        {
            get
            {
                return this.AnalogOutputAO2.GetSpecificItem(2);
            }
        }

        private List<EnhancedVerificationItem> analogOutputAO2;

        public List<EnhancedVerificationItem> PulseOutputPO1
        {
            get
            {
                // The pulse output lists and the analog input list have no fixed-position
                // properties, so they are read only as whole lists.
                if (pulseOutputPO1 == null)
                {
                    pulseOutputPO1 = new List<EnhancedVerificationItem>();
                }
                return pulseOutputPO1;
            }
        }

        private List<EnhancedVerificationItem> pulseOutputPO1;

        public List<EnhancedVerificationItem> PulseOutputPO2
        {
            get
            {
                if (pulseOutputPO2 == null)
                {
                    pulseOutputPO2 = new List<EnhancedVerificationItem>();
                }
                return pulseOutputPO2;
            }
        }

        private List<EnhancedVerificationItem> pulseOutputPO2;

        public List<EnhancedVerificationItem> AnalogInput
        {
            get
            {
                if (analogInput == null)
                {
                    analogInput = new List<EnhancedVerificationItem>();
                }
                return analogInput;
            }
        }

        private List<EnhancedVerificationItem> analogInput;

        public List<EnhancedVerificationItem> TransmitterAO1
        {
            get
            {
                if (transmitterAO1 == null)
                {
                    transmitterAO1 = new List<EnhancedVerificationItem>();
                }
                return transmitterAO1;
            }
        }

        public EnhancedVerificationItem TransmitterAO1_0
        {
            get
            {
                // TransmitterAO1_0 to TransmitterAO1_4 read five positions, 0 to 4, the most of
                // any list here.
                return this.TransmitterAO1.GetSpecificItem(0);
            }
        }

        public EnhancedVerificationItem TransmitterAO1_1
        {
            get
            {
                return this.TransmitterAO1.GetSpecificItem(1);
            }
        }

        public EnhancedVerificationItem TransmitterAO1_2
        {
            get
            {
                return this.TransmitterAO1.GetSpecificItem(2);
            }
        }

        public EnhancedVerificationItem TransmitterAO1_3
        {
            get
            {
                return this.TransmitterAO1.GetSpecificItem(3);
            }
        }

        public EnhancedVerificationItem TransmitterAO1_4
        {
            get
            {
                return this.TransmitterAO1.GetSpecificItem(4);
            }
        }

        private List<EnhancedVerificationItem> transmitterAO1;

        public List<EnhancedVerificationItem> InsulationResistance
        {
            get
            {
                if (insulationResistance == null)
                {
                    insulationResistance = new List<EnhancedVerificationItem>();
                }
                return insulationResistance;
            }
        }

        public EnhancedVerificationItem InsulationResistance0
        {
            get
            {
                // InsulationResistance0 to InsulationResistance2 read positions 0 to 2. The three
                // OverallInsulationResistance strings are set separately and are not derived from
                // these items.
                return this.InsulationResistance.GetSpecificItem(0);
            }
        }

        public EnhancedVerificationItem InsulationResistance1
        {
            get
            {
                return this.InsulationResistance.GetSpecificItem(1);
            }
        }

        public EnhancedVerificationItem InsulationResistance2
        {
            get
            {
                return this.InsulationResistance.GetSpecificItem(2);
            }
        }

        private List<EnhancedVerificationItem> insulationResistance;

        /// <summary>
        /// Each Overall...Name string pairs with the Overall... result string that follows it. Both
        /// are plain storage filled by the caller, and none of them is computed from the lists.
        /// </summary>
        public string OverallAO1Name { get; set; }

        public string OverallAnalogOutputAO1 { get; set; }

        public string OverallAO2Name { get; set; }

        public string OverallAnalogOutputAO2 { get; set; }

        public string OverallPO1Name { get; set; }

        public string OverallPulseOutputPO1 { get; set; }

        public string OverallPO2Name { get; set; }

        public string OverallPulseOutputPO2 { get; set; }

        public string OverallAnalogInput { get; set; }

        public string OverallTransmitterAO1Name { get; set; }

        public string OverallTransmitterAO1 { get; set; }

        public string OverallTransmitterAO2Name { get; set; }

        public string OverallTransmitterAO2 { get; set; }

        public string OverallInsulationResistanceEX1C { get; set; }

        public string OverallInsulationResistanceAC { get; set; }

        public string OverallInsulationResistanceBC { get; set; }

        /// <summary>
        /// The overall result and message are stored as given. Nothing in this class derives them
        /// from the per-section Overall strings.
        /// </summary>
        public string OverallStatusResult { get; set; }

        public string OverallStatusMessage { get; set; }

        public List<VerificationItem> StanadVFTestDate
        {
            get
            {
                if (stanadVFTestDate == null)
                {
                    stanadVFTestDate = new List<VerificationItem>();
                }
                return stanadVFTestDate;
            }
        }

        public VerificationItem StanadVFTestDate0
        {
            get
            {
                VerificationItem item = this.StanadVFTestDate.GetSpecificItem(0);
                if (item == null)
                {
                    item = new VerificationItem(string.Empty, string.Empty);
                }
                return item;
            }
        }

        public VerificationItem StanadVFTestDate1
        {
            get
            {
                // Position 1 uses the same blank-item fallback as position 0.
                VerificationItem item = this.StanadVFTestDate.GetSpecificItem(1);
                if (item == null)
                {
                    item = new VerificationItem(string.Empty, string.Empty);
                }
                return item;
            }
        }

        public VerificationItem StanadVFTestDate2
        {
            get
            {
                VerificationItem item = this.StanadVFTestDate.GetSpecificItem(2);
                if (item == null)
                {
                    item = new VerificationItem(string.Empty, string.Empty);
                }
                return item;
            }
        }

        public VerificationItem StanadVFTestDate3
        {
            get
            {
                // Position 3 uses the same blank-item fallback, and the fallback is not stored in
                // the list.
                VerificationItem item = this.StanadVFTestDate.GetSpecificItem(3);
                if (item == null)
                {
                    item = new VerificationItem(string.Empty, string.Empty);
                }
                return item;
            }
        }

        public VerificationItem StanadVFTestDate4
        {
            get
            {
                VerificationItem item = this.StanadVFTestDate.GetSpecificItem(4);
                if (item == null)
                {
                    item = new VerificationItem(string.Empty, string.Empty);
                }
                return item;
            }
        }

        public VerificationItem StanadVFTestDate5
        {
            get
            {
                VerificationItem item = this.StanadVFTestDate.GetSpecificItem(5);
                if (item == null)
                {
                    item = new VerificationItem(string.Empty, string.Empty);
                }
                return item;
            }
        }

        private List<VerificationItem> stanadVFTestDate;

        public List<VerificationItem> EnhancedVFTestDate
        {
            get
            {
                if (enhancedVFTestDate == null)
                {
                    enhancedVFTestDate = new List<VerificationItem>();
                }
                return enhancedVFTestDate;
            }
        }

        public VerificationItem EnhancedVFTestDate0
        {
            get
            {
                // EnhancedVFTestDate0 to EnhancedVFTestDate5 use the same blank-item fallback for
                // positions 0 to 5. Each read that hits the fallback returns a different object.
                VerificationItem item = this.EnhancedVFTestDate.GetSpecificItem(0);
                if (item == null)
                {
                    item = new VerificationItem(string.Empty, string.Empty);
                }
                return item;
            }
        }

        public VerificationItem EnhancedVFTestDate1
        {
            get
            {
                VerificationItem item = this.EnhancedVFTestDate.GetSpecificItem(1);
                if (item == null)
                {
                    item = new VerificationItem(string.Empty, string.Empty);
                }
                return item;
            }
        }

        public VerificationItem EnhancedVFTestDate2
        {
            get
            {
                VerificationItem item = this.EnhancedVFTestDate.GetSpecificItem(2);
                if (item == null)
                {
                    item = new VerificationItem(string.Empty, string.Empty);
                }
                return item;
            }
        }

        public VerificationItem EnhancedVFTestDate3
        {
            get
            {
                VerificationItem item = this.EnhancedVFTestDate.GetSpecificItem(3);
                if (item == null)
                {
                    item = new VerificationItem(string.Empty, string.Empty);
                }
                return item;
            }
        }

        public VerificationItem EnhancedVFTestDate4
        {
            get
            {
                VerificationItem item = this.EnhancedVFTestDate.GetSpecificItem(4);
                if (item == null)
                {
                    item = new VerificationItem(string.Empty, string.Empty);
                }
                return item;
            }
        }

        public VerificationItem EnhancedVFTestDate5
        {
            get
            {
                VerificationItem item = this.EnhancedVFTestDate.GetSpecificItem(5);
                if (item == null)
                {
                    item = new VerificationItem(string.Empty, string.Empty);
                }
                return item;
            }
        }

        private List<VerificationItem> enhancedVFTestDate;

        public ReportStyleDefineModel ReportStyleDefine
        {
            get
            {
                if (reportStyleDefine == null)
                {
                    // The style model is created on first read with fixed sizes: 24pt, 9pt, 6pt
                    // and 5pt from largest to smallest. There is no setter, so other sizes are
                    // applied by changing the properties of the returned instance, and those
                    // changes then hold for every later read.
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

        private ReportStyleDefineModel reportStyleDefine;

        /// <summary>
        /// Update report model event.
        /// </summary>
        public event UpdateModel OnUpdateModel;

        /// <summary>
        /// Update the report model.
        /// </summary>
        private void UpdateReportModel()
        {
            // The event is raised only when there are subscribers, so with none the call has no
            // effect. Each subscriber receives this instance itself and can read or fill its lists
            // and properties.
            if (OnUpdateModel != null)
            {
                OnUpdateModel(this);
            }
        }

        /// <summary>
        /// Refresh the report.
        /// </summary>
        public void OnRefresh()
        {
            // OnRefresh is the public way to raise OnUpdateModel. The subscribers run on the
            // calling thread, and all of them finish before OnRefresh returns.
            this.UpdateReportModel();
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Report drawer
        /// </summary>
        public string ReportDrawer
        {
            get
            {
                // The text is built from Drawer on every read through SBCToDBC. Setting Drawer
                // raises a notification for "Drawer" only, not for "ReportDrawer", so a view bound
                // to this property must re-read it.
                return this.Drawer.SBCToDBC();
            }
        }

        /// <summary>
        /// Report comments
        /// </summary>
        public string ReportComments
        {
            get
            {
                // The text is built from Comments on every read through SBCToDBC. Only "Comments"
                // is announced when the text changes.
                return this.Comments.SBCToDBC();
            }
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
                // The notification is raised on every set, even when the new value equals the old
                // one.
                this.NotifyPropertyChanged("Drawer");
            }
        }

        public string ReportDateStr
        {
            get
            {
                if (this.ReportDate.HasValue)
                {
                    // ToString with a format provider uses that culture's general date and time
                    // pattern, so one date renders differently under different UICultureInfo
                    // values. The ReportDate getter stores a date when none is held, so the value
                    // read here is set.
                    return this.ReportDate.Value.ToString(this.UICultureInfo);
                }
                return string.Empty;
            }
        }

        public DateTime? ReportDate
        {
            get
            {
                // With nothing stored, the current time is stored and returned. The first read
                // therefore fixes the report date, and later reads return the same moment.
                if (!reportDate.HasValue)
                {
                    reportDate = DateTime.Now;
                }
                return reportDate;
            }
            set
            {
                if (value.HasValue)
                {
                    // The time of day is taken from the clock when the value is set and replaces
                    // whatever time the value already holds. A date at midnight set while the clock
                    // reads 14:05:30 is stored as that date at 14:05:30. A value that already
                    // carries a time has that time replaced by the current one, so the date
                    // itself is kept.
                    reportDate = value.Value.Date.AddHours(DateTime.Now.Hour).AddMinutes(DateTime.Now.Minute).AddSeconds(DateTime.Now.Second);
                }
                else
                {
                    // Clearing lasts only until the next read, because the getter replaces null
                    // with the current time. Callers therefore never receive null from ReportDate.
                    reportDate = null;
                }
                // The notification is raised for both setting and clearing, even when the stored
                // value does not change.
                this.NotifyPropertyChanged("ReportDate");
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
                // As with Drawer, the notification fires on every assignment, including null and
                // unchanged text.
                this.NotifyPropertyChanged("Comments");
            }
        }

        private string drawer;

        private DateTime? reportDate;

        private string comments;

        #region INotifyPropertyChanged Interface Members

        /// <summary>
        /// Occurs when property changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notify property changed.
        /// </summary>
        /// <param name="propertyName"></param>
        public void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // The event is raised on the calling thread with this instance as sender. The name
                // is passed through without being checked against real properties, so a misspelled
                // name raises an event that no binding matches.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

    }
}

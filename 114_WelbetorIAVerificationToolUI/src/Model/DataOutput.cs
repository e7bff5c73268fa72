/*
 * Builds a verification report from the view model passed to the constructor and writes it as an
 * XML file in the user's Documents folder. The nested serializable classes define the shape of the
 * XML: a VerificationReport root with sections for versioning, device information, standard and
 * enhanced checks, test dates, overall status, comments, date and drawer. ExportReportModel
 * creates the root and fills each section through the private Creat* builders, all of which read
 * the shared reportViewModel field. It then hands the result to the static XmlSerializer class at
 * the end of the file, which wraps the framework serializer for saving and loading.
 */
using System;
using System.Collections.Generic; 
using Welbetor.IA.VerificationTool.UI.Report.Model;
using Welbetor.IA.VerificationTool.UI.Report.ViewModel;
using Welbetor.IA.VerificationTool.UI.ViewModel;
using System.Xml.Serialization;
using System.IO;

namespace Welbetor.IA.VerificationTool.UI.Model 
{
    /// <summary>
    /// Holds the XML contract types as nested classes and, through the inherited base constructor,
    /// a verification context; the export logic below turns view model values into instances of
    /// those types.
    /// </summary>
    public class VerificationToolResultOutputXml : VerificationModelBase
    {
        #region Class

        #region Captital Version XML class
        /// <summary>
        /// The XmlRoot attribute names the top element VerificationReport. Each property becomes a
        /// child element named by its XmlElement attribute, and XmlSerializer writes them in
        /// declaration order and omits any property that is null.
        /// </summary>
        [Serializable]
        [XmlRoot("VerificationReport")]
        public class VerificationReportInfo
        {
            [XmlElement ("VersionInfo")]
            public ReportVersionInfo ReportVersion{get;set;}

            [XmlElement("DeviceInformation")]
            public DeviceInformation DeviceInformations{get;set;}

            [XmlElement("StandardVerification")]
            public StandardVerification StandardVerificationItem{get;set;}

            [XmlElement("EnhancedVerification")]
            public EnhancedVerificationInfo EnhancedVerificationItem{get;set;}

            [XmlElement("DetailOfTestDate")]
            public DetailOfTestDate DetailOfTestDate{get;set;}

            [XmlElement("OverallStatus")]
            public OverallStatus OverallStatus{get;set;}

            [XmlElement("Comments")]
            public Comments Comments{get;set;}

            [XmlElement("DateInfo")]
            public DateInfo DateInfo{get;set;}

            [XmlElement("DrawerInfo")]
            public DrawerInfo DrawerInfo{get;set;}
        }

        /// <summary>
        /// Both members are attributes, so version data is written as attributes on one VersionInfo
        /// element rather than as child elements.
        /// </summary>
        [Serializable]
        public class ReportVersionInfo
        {
            [XmlAttribute ("Title")]
            public string Title{get;set;}

            [XmlAttribute("Version")]
            public string Version{get;set;}
        }
        #endregion
        #region  Primary Variables List
        [Serializable]
        public class DeviceInformation
        {
             ///<summary>
             ///Device information items, written as an XML array.
             ///</summary>
             [XmlArray("DeviceInformationItems")]
             [XmlArrayItem("DeviceInformationItem", typeof(DeviceInformationItem))]
             public List<DeviceInformationItem> Items { get; set; }
        }


        /// <summary>
        /// Each entry becomes a DeviceInformationItem element with Name, Value and Unit attributes.
        /// A null string attribute is not written at all, while an empty string is written as an
        /// empty attribute such as Unit="".
        /// </summary>
        [Serializable]
        public class DeviceInformationItem
        {
            [XmlAttribute("Name")]
            public string Name {get;set;}

            [XmlAttribute("Value")]
            public string Value { get; set; }

            [XmlAttribute("Unit")]
            public string Unit { get; set; }
        }                
       #endregion
        #region  Standard List
        /// <summary>
        /// Groups the five standard checks. Each property has its own VerificationItemInfo
        /// subclass, so the element names differ while every section has the same shape.
        /// </summary>
        [Serializable]
        public class StandardVerification
        {
            [XmlElement("Circuit")]
            public Circuit CircuitItem{get;set;}

            [XmlElement("DeviceStatus")]
            public DeviceStatus DeviceStatusItem{get;set;}

            [XmlElement("ConnectionStatus")]
            public ConnectionStatus ConnectionStatusItem{get;set;}

            [XmlElement("IndicatorBCheck")]
            public Indicatorcheck IndicatorcheckItem{get;set;}

            [XmlElement("PhysicalAppearance")]
            public PhysicalAppearance PhysicalAppearanceItem{get;set;}
        }

        /// <summary>
        /// Shared shape for a standard check: Name and TotalResult attributes plus a
        /// VerificationItems wrapper that holds one VerificationItem child per list entry.
        /// </summary>
        [Serializable]
        public class VerificationItemInfo
        {
            [XmlAttribute("Name")]
            public string Name{get;set;}

            [XmlAttribute("TotalResult")]
            public string TotalResult{get;set;}

            [XmlArray("VerificationItems")]
            [XmlArrayItem("VerificationItem", typeof(VFItem))]
            public List<VFItem> VerificationItems {get;set;}
        }

        /// <summary>
        /// A name/value pair written as two attributes; it is used both for standard check lines
        /// and for the test date entries in DetailOfTestDate.
        /// </summary>
        [Serializable]
        public class VFItem
        {
            [XmlAttribute("Value")]
            public string Value { get; set; }

            [XmlAttribute("Name")]
            public string Name { get; set; }
        }
            #region 5 varieties of XML verifications
        /// <summary>
        /// These subclasses add no members, so each one serializes exactly like
        /// VerificationItemInfo under the element name chosen in StandardVerification.
        /// </summary>
        [Serializable]
        public class Circuit : VerificationItemInfo  // Standard List
        {
        }
        [Serializable]
        public class DeviceStatus : VerificationItemInfo
        {
        }
        [Serializable]
        public class ConnectionStatus : VerificationItemInfo
        {
        }
        [Serializable]
        public class Indicatorcheck : VerificationItemInfo
        {
        }
        [Serializable]
        public class PhysicalAppearance : VerificationItemInfo
        {
        }
        #endregion

                /// <summary>
                /// Groups the enhanced checks in the same way StandardVerification groups the
                /// standard ones, with one EnhancedVerificationItemInfo subclass per section.
                /// </summary>
                [Serializable]
        public class EnhancedVerificationInfo 
        {
            [XmlElement("Analog Output")]
            public AnalogOutput AnalogOutputItem{get;set;}
            
            [XmlElement("PulseOutput")]
            public PulseOutput PulseOutputItem{get;set;}

            [XmlElement("AnalogInput")]
            public AnalogInput AnalogInputItem{get;set;}

            [XmlElement("Transmitter")]
            public Transmitter TransmitterItem{get;set;}
            
            [XmlElement("InsulationResistance")]
            public InsulationResistance InsulationResistanceItem{get;set;}

        }

        /// <summary>
        /// Same shape as VerificationItemInfo, except that its list holds EnhancedVFItem entries
        /// inside an EnhancedVFItems wrapper.
        /// </summary>
        [Serializable]
        public class EnhancedVerificationItemInfo
        {
            [XmlAttribute("Name")]
            public string Name{get;set;}

            [XmlAttribute("TotalResult")]
            public string TotalResult{get;set;}

            [XmlArray("EnhancedVFItems")]
            [XmlArrayItem("EnhancedVFItem", typeof(EnhancedVFItem))]
            public List<EnhancedVFItem> VerificationItems {get;set;}
        }

        /// <summary>
        /// One enhanced measurement line. The setting, measured and error values are plain strings
        /// copied from the view model, and nothing is calculated here.
        /// </summary>
        [Serializable]
        public class EnhancedVFItem
        {
            [XmlAttribute("SettingValue")]
            public string SettingValue {get;set;}

            [XmlAttribute("MeasuredValue")]
            public string MeasuredValue{get;set;}

            [XmlAttribute("ErrorValue")]
            public string ErrorValue { get;set;}

          
        }
        
         #region 5 Varieties of XML enhanced verification
        /// <summary>
        /// Like the standard subclasses, these add no members; only the type and the element name
        /// that EnhancedVerificationInfo assigns to it differ.
        /// </summary>
        [Serializable]
        public class AnalogOutput : EnhancedVerificationItemInfo
        {
        
        }
        [Serializable]
        public class PulseOutput : EnhancedVerificationItemInfo
        {

        }
        public class AnalogInput : EnhancedVerificationItemInfo
        {
           
        }
        [Serializable]
        public class Transmitter : EnhancedVerificationItemInfo
        {

        }
        [Serializable]
        public class InsulationResistance : EnhancedVerificationItemInfo
        {

        }
        #endregion


         /// <summary>
         /// With a bare XmlArray attribute, the wrapper element takes the property name
         /// VerificationItemDates, and each list entry is written as a DateItem element.
         /// </summary>
         [Serializable]
         public class DetailOfTestDate
         {
            [XmlArrayItem("DateItem", typeof(VFItem))]
            [XmlArray]
            public List<VFItem> VerificationItemDates {get;set;}
         }

        /// <summary>
        /// This class and the three after it write a single element whose values are all
        /// attributes. XmlSerializer does not need [Serializable], so these classes serialize the
        /// same way as the marked ones.
        /// </summary>
        public class OverallStatus
        {
            [XmlAttribute("OverallStatus")]
            public string OverallStatusName {get;set;}
            
            [XmlAttribute("Result")]
            public string Result {get;set;}

            [XmlAttribute("Message")]
            public string Message {get;set;}
        }

        public class Comments
        {
            [XmlAttribute("Comments")]
            public string CommentsValue{get;set;}
        }

        public class DateInfo
        {
            [XmlAttribute("Date")]
            public string DateValue {get;set;}
        }

        public class DrawerInfo
        {
            [XmlAttribute("DrawerInfo")]
            public string DrawerValue {get;set;}
        }
        #endregion

        /// <summary>
        /// The source of every value in the report. It is set once in the constructor and read by
        /// all the Creat* builders when ExportReportModel runs.
        /// </summary>
        private ReportViewModel reportViewModel;

        /// <summary>
        /// Initialize a new instance of the VerificationToolResultOutputXml class.
        /// </summary>
        public VerificationToolResultOutputXml(VerificationFunctionContext context,ReportViewModel reportViewModel)
            : base(context)
        {
            // Only the reference is stored. No data is read until ExportReportModel runs, so the
            // report reflects the state of the view model at export time.
            this.reportViewModel = reportViewModel;
        }

        /// <summary>
        /// Returns the VerificationResult inherited from the base class as it is.
        /// </summary>
        private VerificationToolResult GetVerificationToolResult()
        {
            return this.VerificationResult;
        }

        /// <summary>
        /// Builds the whole report and writes it in one pass. The order of the assignments below
        /// does not affect the XML: element order comes from the property declarations in
        /// VerificationReportInfo.
        /// </summary>
        public void ExportReportModel()
        {
            VerificationReportInfo resource = new VerificationReportInfo();
            
            #region 2. Versioning
            // The version element uses fixed literal values; nothing here is read from the view
            // model or from the assembly.
            ReportVersionInfo versionInfo = new ReportVersionInfo();
            versionInfo.Title = "Verison";
            versionInfo.Version = "1.0.0.0";
            resource.ReportVersion = versionInfo;
            #endregion
            #region 3. CreatDeviceConfigInfo
            // Every builder below catches its own exceptions and returns a section that may be
            // only partly filled. A failure in one section therefore does not stop the later
            // sections or the file write.
            resource.DeviceInformations = this.CreatDeviceConfigInfo();
            #endregion
            #region 4. StandardVerification
            resource.StandardVerificationItem = this.CreatStandardVerificationInfo();
            #endregion
            #region 5.  Enhanced Verification Info
            resource.EnhancedVerificationItem = this.CreatEnhancedVerificationInfo();
            #endregion
            #region 6.  Detailed of date info
            resource.DetailOfTestDate = this.CreatDetailOfTestDateInfo();
            #endregion
            #region 7. Overall info
            resource.OverallStatus = this.CreatOverallStatusInfo();
            #endregion
            #region 8.  User comment
            resource.Comments = this.CreatUserCommentInfo();
            #endregion
            #region 9. Date
            resource.DateInfo = this.CreatDateInfo();
            #endregion
            #region 10. Drawer value
            resource.DrawerInfo = this.CreatDrawerInfo();
            #endregion


            // The unqualified XmlSerializer here resolves to the static class in this namespace,
            // not the framework type. Passing null as the root name lets VerificationReportInfo's
            // XmlRoot decide the root. The file name is fixed, and an existing file with that name
            // is overwritten. Errors from writing are rethrown to the caller.
            XmlSerializer.SaveToXml(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "output003.xml"), resource, typeof(VerificationReportInfo),null);

        }

   
        #region 3. CreatDeviceConfigInfo
        /// <summary>
        /// Collects the device entries in the order they will appear in the XML. Items are added
        /// one by one inside the try block, so an exception partway through keeps the entries
        /// already added and drops the rest.
        /// </summary>
        private DeviceInformation CreatDeviceConfigInfo()
        {
            DeviceInformation deviceInformation = new DeviceInformation();
            List<DeviceInformationItem> Informations = new List<DeviceInformationItem>();
            try
            {
                Informations.Add(this.CreatDeviceType());
                // Inserts a run of zero or more entries, one for each model suffix code, between
                // the surrounding single entries.
                Informations.AddRange(this.CreatModelSuffixCode());
                Informations.Add(this.CreatDeviceType());
                Informations.Add(this.CreatStringtemValue(Resources.Resources.Report_Label_IOType, reportViewModel.IOType));
                // CreatSensorItemValue returns an empty item for a null sensor value, so a missing
                // value still takes a slot in the list, as an element with no attributes.
                Informations.Add(this.CreatSensorItemValue(reportViewModel.NominalSize));
                // Verification items become entries with an empty Unit, which is written as
                // Unit="" rather than omitted.
                Informations.Add( this.CreatVerificationItem(reportViewModel.LowHighMF1));
                Informations.Add(this.CreatVerificationItem(reportViewModel.LowHighMF2));

                Informations.Add(this.CreatSensorItemValue(reportViewModel.Zero));

                Informations.Add(this.CreatStringtemValue(Resources.Resources.Report_Label_MainBoardRev, reportViewModel.MainBoardRevision));
                Informations.Add(this.CreatStringtemValue(Resources.Resources.Report_Label_SensorBoardRev, reportViewModel.SensorBoardRevision));

                Informations.Add(this.CreatStringtemValue(Resources.Resources.Report_Label_IndicatorBoardRev, reportViewModel.IndicatorBoardRevision));
                Informations.Add(this.CreatStringtemValue(Resources.Resources.Report_Label_Tag, reportViewModel.Tag));

                Informations.Add(this.CreatStringtemValue(Resources.Resources.Report_Label_SerialNo_Transmitter, reportViewModel.SerialNoTransmitter));
                Informations.Add(this.CreatStringtemValue(Resources.Resources.Report_Label_SerialNo_FlowSensor, reportViewModel.SerialNoFlowSensor));

                Informations.Add(this.CreatStringtemValue(Resources.Resources.Report_Label_OperationTime, reportViewModel.OperationTime));

                Informations.Add(this.CreatSensorItemValue(reportViewModel.PVSpan));
                Informations.Add(this.CreatSensorItemValue(reportViewModel.PVDamping));
                Informations.Add(this.CreatSensorItemValue(reportViewModel.VelocityCheck));
            }
            catch (System.Exception)
            {
                // it's no worry in here
            }
            // This runs after the try block, so the list is attached even when adding stopped
            // early, and the DeviceInformationItems wrapper is always written.
            deviceInformation.Items = Informations;
            return deviceInformation;
        }
        #endregion
        
        #region 4. Standard Verification
        /// <summary>
        /// Builds the five standard sections with the same steps: a resource label, the overall
        /// result from the view model, and converted line items. A section is attached only after
        /// its list is set. If one conversion throws, that section and every later one stay null
        /// and are left out of the XML, while the earlier sections remain.
        /// </summary>
        private StandardVerification CreatStandardVerificationInfo ()
        {
              StandardVerification standardVerification = new StandardVerification();
            try 
            {
                Circuit circuit = new Circuit();
                circuit.Name = Resources.Resources.Report_Label_Circuit;
                circuit.TotalResult = reportViewModel.OverallCircuit;
                List<VFItem> lists_Circuit = new List<VFItem>();
                lists_Circuit.AddRange(this.ConvertorVerificationItemToVFItem(reportViewModel.Circuit));
                circuit.VerificationItems = lists_Circuit;
                standardVerification.CircuitItem = circuit;

                DeviceStatus deviceStatus = new DeviceStatus();
                deviceStatus.Name = Resources.Resources.Report_Label_DeviceStatus;
                deviceStatus.TotalResult = reportViewModel.OverallDeviceStatus;
                List<VFItem> lists_DeviceStatus = new List<VFItem>();
                lists_DeviceStatus.AddRange(this.ConvertorVerificationItemToVFItem(reportViewModel.DeviceStatus));
                deviceStatus.VerificationItems = lists_DeviceStatus;
                standardVerification.DeviceStatusItem = deviceStatus;

                ConnectionStatus connectionStatus = new ConnectionStatus();
                connectionStatus.Name = Resources.Resources.Report_Label_ConnectionStatus;
                connectionStatus.TotalResult = reportViewModel.OverallConnectionStatus;
                List<VFItem> lists_ConnectionStatus = new List<VFItem>();
                lists_ConnectionStatus.AddRange(this.ConvertorVerificationItemToVFItem(reportViewModel.ConnectionStatus));
               connectionStatus.VerificationItems =lists_ConnectionStatus;
                standardVerification.ConnectionStatusItem =connectionStatus;

                Indicatorcheck indicatorcheck = new Indicatorcheck();
                indicatorcheck.Name = Resources.Resources.Report_Label_IndicatorBCheck;
                indicatorcheck.TotalResult = reportViewModel.OverallIndicatorBCheck;
                List<VFItem> lists_Indicatorcheck= new List<VFItem>();
                lists_Indicatorcheck.AddRange(this.ConvertorVerificationItemToVFItem(reportViewModel.IndicatorBCheck));
               indicatorcheck.VerificationItems = lists_Indicatorcheck;
                standardVerification.IndicatorcheckItem = indicatorcheck;


                PhysicalAppearance physicalAppearance = new PhysicalAppearance();
                physicalAppearance.Name = Resources.Resources.Report_Label_PhysicalAppearance;
                physicalAppearance.TotalResult = reportViewModel.OverallPhysicalAppearance;
                List<VFItem> lists_PhysicalAppearance= new List<VFItem>();
                lists_PhysicalAppearance.AddRange(this.ConvertorVerificationItemToVFItem(reportViewModel.PhysicalAppearance));
               physicalAppearance.VerificationItems =lists_PhysicalAppearance;
                standardVerification.PhysicalAppearanceItem = physicalAppearance;
            }
            catch (System.Exception)
            {
                // it doesn't matter.
            }
            return standardVerification;
        }

        #endregion
        #region 5.  Enhancement Verification
        /// <summary>
        /// Follows the same pattern for the enhanced sections. Each section reads one overall
        /// result and one EnhancedVerificationItem list from the view model. A throw leaves that
        /// section and all later ones null, so they do not appear in the XML.
        /// </summary>
        private EnhancedVerificationInfo CreatEnhancedVerificationInfo()
        {
           EnhancedVerificationInfo enhancedVerificationInfo = new  EnhancedVerificationInfo ();
            try
            {
                AnalogOutput analogOutput = new AnalogOutput();
                analogOutput.Name = Resources.Resources.Report_Label_AnalogOutput;
                analogOutput.TotalResult = reportViewModel.OverallAnalogOutputAO1;
                List<EnhancedVFItem> lists_AnalogOutput = new List<EnhancedVFItem>();
                lists_AnalogOutput.AddRange(this.ConvertorEnhancedVerificationItemToEVFItem(reportViewModel.AnalogOutputAO1));
                analogOutput.VerificationItems = lists_AnalogOutput;
               enhancedVerificationInfo.AnalogOutputItem = analogOutput;

               PulseOutput pulseOutput = new PulseOutput();
               pulseOutput.Name = Resources.Resources.Report_Label_PulseOutput;
               pulseOutput.TotalResult = reportViewModel.OverallPulseOutputPO1;    
               List<EnhancedVFItem> lists_PulseOutput = new List<EnhancedVFItem>();
               lists_PulseOutput.AddRange(this.ConvertorEnhancedVerificationItemToEVFItem(reportViewModel.PulseOutputPO1));
               pulseOutput.VerificationItems = lists_PulseOutput;
               enhancedVerificationInfo.PulseOutputItem = pulseOutput;


               AnalogInput analogInput = new AnalogInput();
               analogInput.Name = Resources.Resources.Report_Label_AnalogInput;
               analogInput.TotalResult = reportViewModel.OverallAnalogInput;
               List<EnhancedVFItem> lists_AnalogInput = new List<EnhancedVFItem>();
               lists_AnalogInput.AddRange(this.ConvertorEnhancedVerificationItemToEVFItem(reportViewModel.AnalogInput));
               analogInput.VerificationItems = lists_AnalogInput;
               enhancedVerificationInfo.AnalogInputItem = analogInput;

               
               Transmitter transmitter = new Transmitter();
               transmitter.Name = Resources.Resources.Report_Label_Transmitter;
               transmitter.TotalResult = reportViewModel.OverallTransmitterAO1;
               List<EnhancedVFItem> lists_Transmitter = new List<EnhancedVFItem>();
               lists_Transmitter.AddRange(this.ConvertorEnhancedVerificationItemToEVFItem(reportViewModel.TransmitterAO1));
               transmitter.VerificationItems = lists_Transmitter;
               enhancedVerificationInfo.TransmitterItem = transmitter;

               InsulationResistance insulationResistance = new InsulationResistance();
               insulationResistance.Name = Resources.Resources.Report_Label_InsulationResistance;
               insulationResistance.TotalResult = reportViewModel.OverallInsulationResistanceEX1C;
               List<EnhancedVFItem> lists_InsulationResistance = new List<EnhancedVFItem>();
               lists_InsulationResistance.AddRange(this.ConvertorEnhancedVerificationItemToEVFItem(reportViewModel.InsulationResistance));
               insulationResistance.VerificationItems = lists_InsulationResistance;
               enhancedVerificationInfo.InsulationResistanceItem = insulationResistance;

            }
            catch (System.Exception)
            {
                //it's no worry in here
            }
            return enhancedVerificationInfo;
        }
        #endregion
        #region 6. Detailed Of Test Date
        /// <summary>
        /// The list is created before the conversion runs. If the conversion throws,
        /// VerificationItemDates stays as an empty list rather than null, and an empty wrapper
        /// element is still written.
        /// </summary>
        private DetailOfTestDate CreatDetailOfTestDateInfo()
        {
             DetailOfTestDate detailOfTestDate = new DetailOfTestDate();
             try 
             {
                 detailOfTestDate.VerificationItemDates = new List<VFItem>();
                 detailOfTestDate.VerificationItemDates.AddRange(this.ConvertorVerificationItemToVFItem(reportViewModel.StanadVFTestDate));
             }
             catch
             {
                 // it's no worry in here
             }
             return detailOfTestDate;
        }
        #endregion 
        #region 7.  Overall status verfication
        /// <summary>
        /// The label comes from resources, and the result and message are copied as they are. A
        /// null result or message is simply not written as an attribute.
        /// </summary>
        private OverallStatus CreatOverallStatusInfo()
        {
            OverallStatus overallStatus =new OverallStatus();
            try 
            {
                overallStatus.OverallStatusName =  Resources.Resources.Report_Label_OverallStatus;
                overallStatus.Result = reportViewModel.OverallStatusResult;
                overallStatus.Message = reportViewModel.OverallStatusMessage;
            }
            catch
            {
                //it's no worry type of error.
            }
            return overallStatus;
        }
        #endregion
        #region 8. User comment
        /// <summary>
        /// When ReportComments is null, CommentsValue stays null and the Comments element is
        /// written with no attribute.
        /// </summary>
        private Comments CreatUserCommentInfo()
        {
            Comments comments = new Comments();
            try
            {
                if (reportViewModel.ReportComments != null)
                {
                    comments.CommentsValue = reportViewModel.ReportComments;
                }
            }
            catch
            {
                //it's no worry type of error.
            }
            return comments;
        }
        #endregion
        #region 9. Date
        /// <summary>
        /// When ReportDateStr is null, the DateInfo element appears with no Date attribute;
        /// otherwise the string is copied exactly as it is, without parsing or formatting.
        /// </summary>
        private DateInfo CreatDateInfo()
        {
            DateInfo dateinfo = new DateInfo();
            try
            {
                if (reportViewModel.ReportDateStr != null)
                {
                    dateinfo.DateValue = reportViewModel.ReportDateStr;
                }
            }
            catch
            {
                //it's no worry type of error.
            }
            return dateinfo;
        }
        #endregion
        #region 10. Drawer
        /// <summary>
        /// The drawer string is copied unchanged when present; a null value leaves a bare
        /// DrawerInfo element.
        /// </summary>
        private DrawerInfo CreatDrawerInfo()
        {
            DrawerInfo drawerinfo = new DrawerInfo();
            try
            {
                if (reportViewModel.Drawer != null)
                {
                    drawerinfo.DrawerValue = reportViewModel.Drawer;
                }
            }
            catch
            {
                //it's no worry type of error.
            }
            return drawerinfo;
        }
        #endregion

        /// <summary>
        /// Returns the report header string from the resource file.
        /// </summary>
        private string ReportTitle()
        {
            return Resources.Resources.Report_Header;
        }
        /// <summary>
        /// The Name is a fixed English literal, while the Value comes from resources. IsRemote
        /// chooses the label: true gives Report_Label_Remote and false gives Report_Label_Integral.
        /// Unit is always an empty string.
        /// </summary>
        private DeviceInformationItem CreatDeviceType ()
        {
            DeviceInformationItem item = new DeviceInformationItem();
            item.Name = "Device Type";
            item.Unit = string.Empty;
            if (reportViewModel.IsRemote)
            {
                item.Value = Resources.Resources.Report_Label_Remote;
            }
            else
            {
                item.Value = Resources.Resources.Report_Label_Integral;
            }
            return item;
        }
        /// <summary>
        /// Copies each suffix code's Name and Value with an empty Unit, keeping the order of the
        /// list. An empty ModelSuffixCode yields an empty list, so nothing is inserted into the
        /// device information.
        /// </summary>
        private List<DeviceInformationItem> CreatModelSuffixCode()
        {
            List<DeviceInformationItem> items = new List<DeviceInformationItem>();
            if (reportViewModel.ModelSuffixCode.Count > 0)
            {
                foreach (VerificationItem item in reportViewModel.ModelSuffixCode)
                {
                    DeviceInformationItem ad = new DeviceInformationItem();
                    ad.Name = item.Name;
                    ad.Value = item.Value;
                    ad.Unit = string.Empty;
                    items.Add(ad);
                }
            }
            return items;
        }
        
        /// <summary>
        /// Builds a label/value entry straight from two strings. Unit is set to an empty string, so
        /// it is written as Unit="", while a null strValue leaves out the Value attribute.
        /// </summary>
        private DeviceInformationItem CreatStringtemValue(string strNAame,string strValue)
        {
             DeviceInformationItem Iteminfo = new DeviceInformationItem
                {
                    Name = strNAame,
                    Value = strValue,
                    Unit = string.Empty
                };
             return Iteminfo;
        }
        /// <summary>
        /// A null argument returns an item with all three properties null, which serializes as a
        /// DeviceInformationItem element with no attributes. Otherwise Name, Value and Unit are
        /// copied as they are, including the sensor's own unit.
        /// </summary>
        private DeviceInformationItem CreatSensorItemValue(SensorItem sensorConstantMode)
        {
            DeviceInformationItem item = new DeviceInformationItem();
            if (sensorConstantMode != null)
            {
                item.Name = sensorConstantMode.Name;
                item.Value = sensorConstantMode.Value;
                item.Unit = sensorConstantMode.Unit;
            }
            return item;
        }
        /// <summary>
        /// Null is handled the same way as in CreatSensorItemValue. For non-null input, Unit is
        /// forced to an empty string because verification items carry no unit here.
        /// </summary>
        private DeviceInformationItem CreatVerificationItem(VerificationItem verificationItem)
        {
            DeviceInformationItem item = new DeviceInformationItem();
            if (verificationItem != null)
            {
                item.Name = verificationItem.Name;
                item.Value = verificationItem.Value;
                item.Unit = string.Empty;
            }
            return item;
        }

        /// <summary>
        /// Converts verification items to name/value items for the XML report.
        /// </summary>
        private List<VFItem> ConvertorVerificationItemToVFItem(List<VerificationItem> items)
        {
            // The output matches the input one to one, in the same order. A null list makes
            // foreach throw, and the try block in each caller catches it.
            List<VFItem> listsItems = new List<VFItem>();
            foreach (VerificationItem obj in items)
            {
                VFItem item = new VFItem();
                item.Name = obj.Name;
                item.Value = obj.Value;
                listsItems.Add(item);
            }
            return listsItems;
        }

        private List<EnhancedVFItem> ConvertorEnhancedVerificationItemToEVFItem(List<EnhancedVerificationItem> items)
        {
            // Copies the three value strings of each entry in order; no name is carried over
            // because EnhancedVFItem has none. A null list throws in foreach, and the calling
            // builder catches it.
            List<EnhancedVFItem> listsItems = new List<EnhancedVFItem>();
            foreach (EnhancedVerificationItem obj in items)
            {
                EnhancedVFItem item = new EnhancedVFItem();
                item.SettingValue = obj.SettingValue;
                item.MeasuredValue =obj.MeasuredValue;
                item.ErrorValue = obj.ErrorValue;
                listsItems.Add(item);
            }
            return listsItems;

        }
        #endregion
        }
    /// <summary>
    /// Because this static class lives in this namespace, unqualified uses of XmlSerializer inside
    /// the namespace, such as the one in ExportReportModel, bind to it ahead of the imported
    /// framework type. That is why the framework serializer is written with its full name below.
    /// </summary>
    public static class XmlSerializer
    {
        /// <summary>
        /// Does nothing when filePath is null or empty or sourceObj is null. A null type falls back
        /// to the object's runtime type. A non-empty xmlRootName replaces the root element name
        /// through an XmlRootAttribute; otherwise the type's own root applies. For example,
        /// ExportReportModel passes null, so the root is VerificationReport.
        /// </summary>
        public static void SaveToXml(string filePath, object sourceObj, Type type, string xmlRootName)
        {
            if (!string.IsNullOrEmpty(filePath) && sourceObj != null)
            {
                type = type ?? sourceObj.GetType();
                try
                {
                    // StreamWriter creates the file or truncates an existing one. The using block
                    // closes it even when Serialize throws, though the file may then hold partial
                    // output.
                    using (var writer = new StreamWriter(filePath))
                    {
                        var serializer = string.IsNullOrEmpty(xmlRootName) ?
                            new System.Xml.Serialization.XmlSerializer(type) :
                            new System.Xml.Serialization.XmlSerializer(type, new XmlRootAttribute(xmlRootName));

                        serializer.Serialize(writer, sourceObj);
                    }
                }
                catch
                {
                    // The exception is rethrown unchanged, so file and serialization errors reach
                    // the caller of SaveToXml.
                    throw;
                }

            }
        }

        /// <summary>
        /// Returns null when the file does not exist; otherwise it returns the deserialized object,
        /// which the caller must cast. No root-name override is applied, so the file's root must
        /// match the root that the given type expects, or Deserialize throws.
        /// </summary>
        public static object LoadFromXml(string filePath, Type type)
        {
            object sourceObj = null;
            if (File.Exists(filePath))
            {
                using (var reader = new StreamReader(filePath))
                {
                    var serializer = new System.Xml.Serialization.XmlSerializer(type);
                    sourceObj = serializer.Deserialize(reader);
                }
            }

            return sourceObj;
        }

    }
}

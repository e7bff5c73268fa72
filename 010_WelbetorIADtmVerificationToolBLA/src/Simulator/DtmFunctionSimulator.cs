/*
 * Simulates a HART device in memory through one lazily created shared instance. That instance
 * holds the known device parameters, a list of written or loaded values, and a separate list of
 * dataset values. A read looks first in the written values and then falls back to the default in
 * HartParameters. A write updates an existing entry, or adds one only for an ID that
 * HartParameters knows. Writing a first byte of 1 to "Verification Execution" starts a simulated
 * run, and each read of "VF execution progress" advances it. The state round-trips through XML
 * with DeviceInfo, Parameters and DatasetParameters sections.
 */
using Fdt.Dtm;
using Fdt.Dtm.DataAccess;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.Parameters;
using Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.Utilities;
using Welbetor.IA.Dtm.VerificationTool.BL.CA.HART;
using Welbetor.IA.Dtm.VerificationTool.Common;
using Welbetor.IA.VerificationTool.Datatypes.Parameters;


namespace Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.Simulator
{
    public class DtmFunctionSimulator
    {
        private bool isConnected = true;
        private static DtmFunctionSimulator instance;
        /// <summary>
        /// Entries written or loaded for the device. They take priority over the HartParameters
        /// defaults when a value is read.
        /// </summary>
        private List<SimulatorParameter> parameters = new List<SimulatorParameter>();
        private bool isSimulateMode;
        private string simulateFilePath = "";
        /// <summary>
        /// Values saved to or loaded from the dataset. They are kept apart from the device
        /// parameters and looked up by parameter name.
        /// </summary>
        private List<SimulatorParameter> datasetParameters = new List<SimulatorParameter>();



        #region Execution Information
        /// <summary>
        /// In-memory copies of the simulated run's figures. Each change is also written to the
        /// matching "VF execution ..." parameter so that readers see it.
        /// </summary>
        private float vfExecutionMaxTime;
        private float vfExecutionProgress;
        private byte vfExecutionStatus;

        public string DefaultSimulteFileName { get { return "AXG_Simulate_Parameters.xml"; } }

        #endregion


        public bool IsConnected { get { return isConnected; } set { isConnected = value; } }
        
        
        public static DtmFunctionSimulator Instance
        {
            get
            {

                // The first access creates the instance and fills HartParameters. Later accesses
                // return the same object, and no locking is done around this check.
                if (instance == null)
                {
                    instance = new DtmFunctionSimulator();
                    instance.HartParameters = new StandardVFParameters().GetParameters();
                }

                return instance;
            }
        }

        private DtmFunctionSimulator()
        {
            
        }

        public List<HartDeviceParameter> HartParameters { get; set; }
         
        internal void SaveHartParameters(List<HartDeviceParameter> hartParameters)
        {

            // Only IDs that already have a simulator entry are updated. Device parameters without
            // one are skipped, so no new entries are created here.
            foreach (HartDeviceParameter hp in hartParameters)
            {
                SimulatorParameter se = parameters.Find(x => x.ID == hp.ID);
                if (se != null)
                {
                    se.Value = hp.Value;
                }
            }

        }

        public bool IsSimulateMode { get { return isSimulateMode; } set { isSimulateMode = value; } }


        public void LoadDefaultSimulateFile()
        {
            LoadSpecificSimulateFile(FilePahUtility.GetGetExecutingRelatedPath(DefaultSimulteFileName));
        }


        public void LoadSpecificSimulateFile(string path)
        {
            // A missing file is ignored silently and leaves the current state unchanged.
            if (System.IO.File.Exists(path))
            {
                LoadSimulatorParameterFromDefinedFile(path);
            }
        }

        public void SaveToSpecificSimulateFile(string path)
        {
            SaveParameterDefinedFile(path);
        }

        public bool SetParameterDefineXml(string xml)
        {
            // Returns false on malformed XML or a missing Parameters section. Because
            // ParseParameterDocument clears the list first, a failure after that point can leave
            // the parameter list empty or partly filled.
            try
            {
                //Load file to XML
                XDocument xmlDoc = XDocument.Parse(xml);

                //Parse and fill values(XmlDoc++)
                ParseParameterDocument(xmlDoc);

                return true;
            }
            catch
            {
            }

            return false;

        }

        public string GetParameterDefineXml()
        {
            // Any failure while building the document gives String.Empty rather than an exception.
            try
            {
                XDocument xmlDoc = CreateXml();

                return xmlDoc.ToString();

            }
            catch
            {

            }
            return String.Empty;


        }



        /// <summary>
        /// Each section is parsed in its own try, so a missing or bad DeviceInfo, Parameters or
        /// DatasetParameters section skips only that section. Loaded entries replace the current
        /// lists.
        /// </summary>
        private bool LoadSimulatorParameterFromDefinedFile(string path)
        {
            // The path is recorded even when loading it fails.
            simulateFilePath = path;

            try
            {

                // Only a failure here, such as an unreadable file or bad XML, makes the method
                // return false. Failures inside a section are caught per section.
                XDocument xmlDoc = XDocument.Load(path);

                try
                {
                    // get device infomations
                    XElement elementDeviceInfo = xmlDoc.Root.Element(XName.Get("DeviceInfo"));
                    instance.IsConnected = bool.Parse(elementDeviceInfo.Attribute(XName.Get("OnlineState")).Value);


                }
                catch
                {
                }





                try
                {
                    // get parameters
                    XElement elementParameters = xmlDoc.Root.Element(XName.Get("Parameters"));
                    // The list is cleared only when the section exists. If it is missing, the
                    // foreach below throws, the catch swallows it, and the old entries stay.
                    if (elementParameters != null)
                    {
                        parameters.Clear();
                    }
                    foreach (XElement e in elementParameters.Elements(XName.Get("Parameter")))
                    {
                        SimulatorParameter p = SimulatorParameter.LoadFromElement(e);
                        if (p != null)
                        {
                            parameters.Add(p);
                        }
                    }
                }
                catch
                {
                }


                // parse datasetparameter
                try
                {
                    XElement elementDatasetParameters = xmlDoc.Root.Element(XName.Get("DatasetParameters"));
                    // A missing or unparsable IsValid attribute throws into the catch, and a value
                    // of false keeps the current dataset list.
                    bool isValid = bool.Parse(elementDatasetParameters.Attribute(XName.Get("IsValid")).Value);
                    if (isValid)
                    {
                        datasetParameters.Clear();
                        foreach (XElement e in elementDatasetParameters.Elements(XName.Get("Parameter")))
                        {
                            SimulatorParameter p = SimulatorParameter.LoadFromElement(e);
                            if (p != null)
                            {
                                datasetParameters.Add(p);
                            }
                        }
                    }
                }
                catch
                {
                }


                return true;

            }
            catch
            {
                return false;
            }



        }

       


        private void ParseParameterDocument(XDocument xmlDoc)
        {
            // Clearing before the read means the new document replaces every earlier entry rather
            // than merging with it.
            parameters.Clear();

            XElement elementParameters = xmlDoc.Root.Element(XName.Get("Parameters"));
            foreach (XElement e in elementParameters.Elements(XName.Get("Parameter")))
            {
                SimulatorParameter p = SimulatorParameter.LoadFromElement(e);
                if (p != null)
                {
                    parameters.Add(p);
                }
            }
        }


        private bool SaveParameterDefinedFile(string path)
        {


            try
            {
                XDocument xmlDoc = CreateXml();

                // save parameter to file.
                xmlDoc.Save(path);

                return true;

            }
            catch
            {

            }
            return false;
        }

        /// <summary>
        /// The child order is FileInfo, DeviceInfo, Parameters, DatasetParameters. The loader finds
        /// each section by name, so a file saved here loads back in.
        /// </summary>
        public XDocument CreateXml()
        {
            XDocument xmlDoc = new XDocument();


            // Create XML
            XElement root = CreateRoot();
            root.Add(CreateXMLFileInfo());
            root.Add(CreateDeviceInfo());

            // creater parameters
            root.Add(CreaterParameters());
            // creater dataset parameters
            root.Add(CreaterDataParameters());

            xmlDoc.Add(root);
            return xmlDoc;
        }

        private XElement CreateRoot()
        {


            return new XElement(XName.Get("root"), new XAttribute(XName.Get("Title"), "AXG Simulate data"));
        }


        private XElement CreateXMLFileInfo()
        {
            return new XElement(XName.Get("FileInfo"),
                new XAttribute(XName.Get("Date"), DateTime.Now),
                new XAttribute(XName.Get("Comment"), "For Test AXG read/write data"),
                new XAttribute(XName.Get("Maker"), "Sample Author")
                );
        }



        private XElement CreaterParameters()
        {
            var element = new XElement(XName.Get("Parameters"));

            
            foreach (SimulatorParameter p in parameters)
            {

                element.Add(p.GetElement());
            }

            return element;
        }


        private XElement CreateDeviceInfo()
        {
            var element = new XElement(XName.Get("DeviceInfo"),
                new XAttribute(XName.Get("OnlineState"), instance.IsConnected)
                );

           

            return element;
        }


        private XElement CreaterDataParameters()
        {

            // IsValid is written as true, so reloading a saved file always replaces the dataset
            // list.
            var element = new XElement(XName.Get("DatasetParameters"),new XAttribute(XName.Get("IsValid"),true));
            foreach (SimulatorParameter p in datasetParameters)
            {
                // Each dataset element is built with the current device parameter list passed in.
                element.Add(p.GetDatasetElement(instance.parameters));
            }
            
            return element;
        }


        private DataValue GetParameterDataValue(string id)
        {
            SimulatorParameter p = parameters.Find(x => x.ID == id);
            return p != null ? p.Value : null;
        }


        private bool ReadParameter(string id)
        {
            // IDs unknown to HartParameters fail. A known ID with no simulator entry succeeds, and
            // otherwise the result is whatever HitRead returns for the entry.
            HartDeviceParameter hp = HartParameters.Find(p => p.ID == id);

            if (hp != null)
            {
                SimulatorParameter p = parameters.Find(x => x.ID == id);
                return ((p == null) || (p.HitRead()));
            }
            return false;
        }



        public bool ReadParameter(List<String> ids)
        {
            // While disconnected, nothing is read. Otherwise every ID is tried even after one
            // fails, and an empty list gives true.
            if (!IsConnected)
                return false;

            bool ok = true;
            foreach (string id in ids)
            {
                if (!ReadParameter(id))
                {
                ok = false;
                }
            }

            return ok;
        }

        public WriteResult WriteParameter(string id, DataValue dataValue)
        {
            WriteResult wr = new WriteResult() { IsSucceed = true };

            // For the special IDs below, the passed value is discarded and a fixed byte is written
            // to "Write protect" instead. "Enable write 10min" and "Adj Exe" write 0, and "New
            // password" writes 1.
            if (!IsConnected)
            {
                wr.IsSucceed = false;
            }
            else if (id == "Verification Execution")
            {
                wr.IsSucceed = SetVerificationExecution(dataValue);
            }
            else if (id == "Enable write 10min")
            {
                wr.IsSucceed = WriteParameterData("Write protect", new BinaryByteArrayValue(new byte[] { 0 }));
            }
            else if (id == "New password")
            {
                wr.IsSucceed = WriteParameterData("Write protect", new BinaryByteArrayValue(new byte[] { 1 }));
            }
            else if (id == "Adj Exe")
            {
                wr.IsSucceed = WriteParameterData("Write protect", new BinaryByteArrayValue(new byte[] { 0 }));
            }
            else
            {
                wr.IsSucceed = (WriteParameterData(id, dataValue));
            }

            return wr;
        }

        public bool WriteParameterData(string id, DataValue dataValue)
        {
            // An existing entry must pass both HitWrite and WriteData. Otherwise a new entry is
            // added only for an ID that HartParameters knows, and any other ID returns false.
            SimulatorParameter p = parameters.Find(p2 => p2.ID == id);
            if (p != null)
            {
                return (p.HitWrite() && p.WriteData(dataValue));
            }
            else
            {

                HartDeviceParameter hp = HartParameters.Find(p1 => p1.ID == id);

                if (hp != null)
                {
                    var sp = new SimulatorParameter { ID = id, Value = dataValue };
                    parameters.Add(sp);
                    return true;    
                }


            }

            return false;
        }

        private bool IsVerficating()
        {

            // A missing or empty value counts as not running, and only a first byte of exactly 1
            // counts as running. For example, a first byte of 2 gives false.
            BinaryByteArrayValue v = GetParameterDataValue("Verification Execution") as BinaryByteArrayValue;

            byte r = 0;

            if ((v != null) && (v.Value != null) && (v.Value.Count() > 0))
            {
                r = v.Value[0];
            }

            return r == 1;

        }

        private bool SetVerificationExecution(DataValue value)
        {
            // The run starts only on a change from not running to running. Writing 1 while a run
            // is already going does not reset its progress.
            bool orig = IsVerficating();
            bool isOk = WriteParameterData("Verification Execution", value);
            bool now = IsVerficating();

            if (!orig)
            {
                if (now)
                {
                    StartVerificating();
                }
            }


            


            return isOk;
        }

        private bool IsFlowVerificating()
        {
            // Uses the same rule as IsVerficating but applies it to "Verification mode".
            BinaryByteArrayValue v = GetParameterDataValue("Verification mode") as BinaryByteArrayValue;

            byte r = 0;

            if ((v != null) && (v.Value != null) && (v.Value.Count() > 0))
            {
                r = v.Value[0];
            }

            return r == 1;
        }

        private void StartVerificating()
        {
            // Each run starts with max time 600, progress 0 and status 0. The floats are stored as
            // BitConverter bytes, and each write's result is ignored.
            vfExecutionMaxTime = 600;
            vfExecutionProgress = 0;
            vfExecutionStatus = 0;

            WriteParameterData("VF execution max time", new BinaryByteArrayValue(BitConverter.GetBytes(vfExecutionMaxTime)));
            WriteParameterData("VF execution progress", new BinaryByteArrayValue(BitConverter.GetBytes(vfExecutionProgress)));
            WriteParameterData("VF execution status", new BinaryByteArrayValue(new byte[] { vfExecutionStatus }));
        }


        private void ChangeVerificatingValues()
        {
            if (!IsVerficating())
                return;

            // Each call adds 30 and caps the result at 100. From 0 the reads give 30, 60, 90 and
            // then 100. The next call, with progress already at 100, finishes the run: max time 0,
            // status 1, and "Verification Execution" set back to 0.
            if (vfExecutionProgress < 100)
            {
                vfExecutionProgress += 30;
                vfExecutionProgress = vfExecutionProgress > 100 ? 100 : vfExecutionProgress;
            
                WriteParameterData("VF execution progress", new BinaryByteArrayValue(BitConverter.GetBytes(vfExecutionProgress)));
            }else{
            
                vfExecutionMaxTime = 0;
                vfExecutionProgress = 100;
                vfExecutionStatus = 1;

                WriteParameterData("VF execution max time", new BinaryByteArrayValue(BitConverter.GetBytes(vfExecutionMaxTime)));
                WriteParameterData("VF execution progress", new BinaryByteArrayValue(BitConverter.GetBytes(vfExecutionProgress)));
                WriteParameterData("VF execution status", new BinaryByteArrayValue(new byte[] { vfExecutionStatus }));
                WriteParameterData("Verification Execution", new BinaryByteArrayValue(new byte[] { 0 }));
            }
        }


        public bool SaveParemeterToDataset(List<VerificationToolParameter> datas,Dictionary<string,string> symbollds)
        {
            // Indexing this dictionary throws KeyNotFoundException for a name without a symbol ID.
            // In that case earlier parameters have already been saved and the caller's dictionary
            // is partly filled.
            Dictionary<string, string> dic = new DatasetSymbolIdDictionary().GetSymbolIdDictionay();
            foreach (VerificationToolParameter p in datas)
            {
                // update symbollids.
                string symbolId = dic[p.ParameterName];
                // A name already in the caller's dictionary is overwritten, so a repeated name
                // keeps the last symbol ID.
                if (symbollds.ContainsKey(p.ParameterName))
                {
                    symbollds[p.ParameterName] = symbolId;
                }
                else
                {
                    symbollds.Add(p.ParameterName, symbolId);
                }

                if (!SaveParemeterToDataset(p.ParameterName, p.Value))
                    break;
            }


            // Reaches true whenever the loop completes without throwing.
            return true;

        }

        public bool SaveParemeterToDataset(string name, DataValue dataValue)
        {

            // An existing entry is overwritten, and a new name gets a byte-array entry. The result
            // of WriteData is not checked, and the method returns true in both cases.
            SimulatorParameter p = datasetParameters.Find(x => x.ID == name);
            if (p != null)
            {
                p.WriteData(dataValue);
            }
            else
            {
                SimulatorParameter np = new SimulatorParameter { ID = name };
                np.ValueType = SimulatorParameter.ValueTypes.ByteArray;

                np.WriteData(dataValue);
                datasetParameters.Add(np);
            }


            return true;
        }



        public bool LoadParemeterFromDataset(string name, out DataValue dataValue)
        {
            // An unknown name returns false with dataValue set to null.
            dataValue = null;
            SimulatorParameter p = datasetParameters.Find(x => x.ID == name);
            if (p != null)
            {
                dataValue = p.Value;
                return true;
            }

            return false;
        }




        public DataValue GetParameterValue(string id)
        {
            // The progress step runs before the lookup, so each read returns the value it has just
            // advanced.
            if (id == "VF execution progress")
            {
                ChangeVerificatingValues();
            }
            SimulatorParameter p = parameters.Find(x => x.ID == id);
            if (p != null)
            {
                return p.GetReadData();
            }

            // Without a simulator entry, the HartParameters default is returned for a known ID. An
            // unknown ID gives null, and the connection state is not checked on this path.
            if (ReadParameter(id))
            {
                HartDeviceParameter hp = HartParameters.Find(x => x.ID == id);
                return hp.Value;

            }


            return null;
        }


        public VerificationToolParameter GetParameterData(string id)
        {
            return new VerificationToolParameter(id) { Value = GetParameterValue(id) };
        }

        public DataAccessErrorInfo GetParameterDataErrorInfo(string id)
        {
            // The same busy error is returned whatever the ID.
            return new DataAccessErrorInfo() { ErrorType = DataAccessError.DeviceIsBusy };
        }

        public string GetDeviceTypeID()
        {
            return "AAAA";
        }

        public string GetDeviceSoftwareRevision()
        {
            return "XCCCCCC";
        }
    }



}

/*
 * A COM-registered plugin control that hosts a parameter view, an error/warning filter and a
 * device status tree. Initialize reads the XML configuration named by the init string from the SDK
 * data path, with the reader built on a schema file there. It builds the shared parameter list and
 * hands each area named "parameter_list" or "tree_view" to the matching view, together with the
 * label list. After the parameter set is initialised, both views are attached as listeners and the
 * filter's event is routed to the status tree. InstallHelper registers or unregisters the assembly
 * for COM when an installer runs.
 */
using System.Collections;
using System.Runtime.InteropServices;
using BelneDor;   // for using class PardisArea later
using SDKTYPELIBLib;    // for using SDKTYPELIBLib.ISDKManager later
using ModuleBaseActiveX;    // baseModuleMain

namespace ElteNex {
    //extends UserControl implement IActXObject 
    [
    ComVisible(true),
    ProgId("LANNOVEXHartSdkDevStatus.modDeviceStatus"),
    GuidAttribute("8656FB87-2540-4741-94AD-122256FB49CE")
    ]
    public class modDeviceStatus : baseModuleMain {
        public modDeviceStatus()
            : base() {
            InitializeComponent();
            // Gives Disconnect a list to dispose even if Initialize never runs; Initialize
            // replaces it with the one read from the file.
            m_actXParList = new SdkActXParList();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            if (m_SDKManager != null)
                m_SDKManager = null;
            if (deviceStatus1 != null) {
                deviceStatus1.Dispose();
                deviceStatus1 = null;
            }
            if (ctlParameterView1 != null) {
                ctlParameterView1.Dispose();
                ctlParameterView1 = null;
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.ctlParameterView1 = new ElteNex.ctlParameterView();
            this.checkErrorWarning1 = new ElteNex.CheckErrorWarning();
            this.deviceStatus1 = new ElteNex.DeviceStatus();
            this.SuspendLayout();
            // 
            // ctlParameterView1
            // 
            this.ctlParameterView1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctlParameterView1.Location = new System.Drawing.Point(8, 35);
            this.ctlParameterView1.Name = "ctlParameterView1";
            this.ctlParameterView1.Size = new System.Drawing.Size(280, 277);
            this.ctlParameterView1.TabIndex = 1;
            // 
            // checkErrorWarning1
            // 
            this.checkErrorWarning1.Location = new System.Drawing.Point(8, 330);
            this.checkErrorWarning1.Name = "checkErrorWarning1";
            this.checkErrorWarning1.Size = new System.Drawing.Size(280, 92);
            this.checkErrorWarning1.TabIndex = 2;
            // 
            // deviceStatus1
            // 
            this.deviceStatus1.Location = new System.Drawing.Point(0, 0);
            this.deviceStatus1.Name = "deviceStatus1";
            this.deviceStatus1.Size = new System.Drawing.Size(590, 460);
            this.deviceStatus1.TabIndex = 0;
            // 
            // modDeviceStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.ctlParameterView1);
            this.Controls.Add(this.checkErrorWarning1);
            this.Controls.Add(this.deviceStatus1);
            this.Name = "modDeviceStatus";
            this.Size = new System.Drawing.Size(590, 460);
            this.ResumeLayout(false);
        }

        #region Fields, Constants
        // plugin Class ID
        public const string DTM_CLASSID = "8656FB87-2540-4741-94AD-122256FB49CE";
        // plugin ProgID
        public const string DTM_PROGID = "LANNOVEXHartSdkDevStatus.modDeviceStatus";

        private System.ComponentModel.IContainer components;
        private DeviceStatus deviceStatus1;
        private ctlParameterView ctlParameterView1;
        private CheckErrorWarning checkErrorWarning1;
        private SdkActXParList m_actXParList;
        #endregion Fields, Constants

        #region IActXObject methods
        public override void Initialize(string moduleID, int lFunctionId, string bstrInitialization, ISDKManager pSDKManager) {
            m_SDKManager = pSDKManager;
            m_moduleID = moduleID;
            m_lFunctionId = lFunctionId;

            // File paths are joined onto DataPath with a backslash.
            CXMLReader reader = new CXMLReader(m_SDKManager.DDInformation.DataPath + "\\" + "SdkModuleConf_schema.xsd");
            reader.Open(m_SDKManager.DDInformation.DataPath + "\\" + bstrInitialization);
            reader.Read();
            m_actXParList = (SdkActXParList)reader.GetParList();

            // Areas are read until the reader returns null; areas with other names are skipped.
            PardisArea pardis = reader.GetPardisListNext();
            while (pardis != null) {
                if (pardis.Name == "parameter_list") {
                    ctlParameterView1.Initialize(pSDKManager, m_actXParList, pardis, reader.GetLabelList());
                }
                if (pardis.Name == "tree_view") {
                    deviceStatus1.Initialize(pSDKManager, m_actXParList, pardis, reader.GetLabelList());
                }
                pardis = reader.GetPardisListNext();
            }

            // The views are built before the parameter set is initialised, so their controls exist
            // before any listener update arrives.
            m_actXParList.SDKManager = pSDKManager;
            m_actXParList.InitParamSet(SDKTYPELIBLib.enumSDKAccessType.enSDKAccessNative);

            // handle CheckErrorWarning event
            checkErrorWarning1.checkErrorWarningHandler += new CheckErrorWarningEventHandler(deviceStatus1.onFilterFlagChanged);

            // attach /startup listener
            m_actXParList.AttachListener(deviceStatus1);
            m_actXParList.AttachListener(ctlParameterView1);
        }

        /// <summary>
        /// The shared list is disposed before the views release their references to it.
        /// </summary>
        public override void Disconnect() {
            if (m_actXParList != null)
                m_actXParList.Dispose();

            if (deviceStatus1 != null)
                deviceStatus1.Disconnect();
            if (ctlParameterView1 != null)
                ctlParameterView1.Disconnect();

            base.Disconnect();
        }
        #endregion IActXObject methods
    }//end of class modDeviceStatus

    /// <summary>
    /// RunInstaller makes installer tools run this class. SetCodeBase records the assembly's file
    /// location so COM can load it, and a failed registration aborts the install with
    /// InstallException.
    /// </summary>
    [ComVisibleAttribute(false)]
    [System.ComponentModel.RunInstaller(true)]
    public class InstallHelper : System.Configuration.Install.Installer {
        public InstallHelper()
            : base() {
        }

        public override void Install(IDictionary stateSaver) {
            base.Install(stateSaver);

            RegistrationServices regSrv = new RegistrationServices();
            if (!regSrv.RegisterAssembly(this.GetType().Assembly, AssemblyRegistrationFlags.SetCodeBase)) {
                throw new System.Configuration.Install.InstallException("Failed To Register for COM");
            }
        }

        public override void Uninstall(IDictionary savedState) {
            base.Uninstall(savedState);

            RegistrationServices regSrv = new RegistrationServices();
            if (!regSrv.UnregisterAssembly(this.GetType().Assembly)) {
                throw new System.Configuration.Install.InstallException("Failed To Unregister for COM");
            }
        }
    }
}//end of namespace ElteNex

/*
 * Hosts a COM-visible Windows Forms control that fills itself with a scrollable service panel and
 * writes extra COM keys for its class. The class ID and program ID come from LocalDefinitions in
 * EJX910Reader.cs. ComRegister and ComUnregister are invoked during the assembly's COM
 * registration and unregistration, such as the one InstallHelper performs. Initialize2 either
 * hides the panel or starts user validation, which continues in InitNormalFlow.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using Microsoft.Win32;

using ModuleBaseActiveX;
using BelneDor;



namespace GalvoVex
{
    #region Public type defintions

    #endregion

    [Guid(LocalDefinitions.DTM_CLASSID)]
    [ProgId(LocalDefinitions.DTM_PROGID)]
    [ComVisible(true)]
    public partial class modEJXService1 : baseServiceModuleMain
    {
        //##################################################################
        #region Protected field members

        protected ParList m_parList;
        /// <summary>
        /// Typed as the base reader, so a reader such as EJX910Reader can be held here.
        /// </summary>
        protected baseDeviceReader m_deviceReader;
        public AsyncStatus m_SDKAsyncStatus;

        #endregion

        //##################################################################
        #region Constructor

        public modEJXService1()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            m_parList = new ParList();
        }

        #endregion

        //##################################################################
        #region Designer constructor

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The designer container may be null, so it is disposed only when present and only
                // on explicit disposal.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion
        private System.Windows.Forms.Panel panel1;
        private ctlService1Panel ctlService1Panel1;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code
        /// <summary>
        /// Initializes the controls in the panels of this service DTM.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.ctlService1Panel1 = new GalvoVex.ctlService1Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.ctlService1Panel1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(592, 592);
            this.panel1.TabIndex = 0;
            // 
            // ctlService1Panel1
            // 
            this.ctlService1Panel1.Location = new System.Drawing.Point(0, 0);
            this.ctlService1Panel1.Name = "ctlService1Panel1";
            this.ctlService1Panel1.Size = new System.Drawing.Size(592, 552);
            this.ctlService1Panel1.TabIndex = 0;
            // 
            // modEJXService1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Name = "modEJXService1";
            this.Size = new System.Drawing.Size(592, 592);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        //##################################################################
        #region COM Registration Functions

        /// <summary>
        /// Register THE COM information for Interop
        /// </summary>
        [ComRegisterFunction]
        static void ComRegister(Type t)
        {
            // Builds CLSID\{guid}, using the class GUID in the braced form used for CLSID keys.
            StringBuilder keyName = new StringBuilder("CLSID\\");
            keyName.Append(t.GUID.ToString("B"));

            // Open the CLSID\{guid} key for write access.
            RegistryKey k = Registry.ClassesRoot.OpenSubKey(keyName.ToString(), true);

            // The key is opened for writing and is expected to exist, since standard registration
            // creates it before this function is called. Each subkey is released in its own
            // finally block and the outer key in the last one.
            try
            {
                // Add the Control value.
                k.CreateSubKey("Control").Close();

                // Add the MiscStatus value.
                RegistryKey off = k.CreateSubKey("MiscStatus");
                try
                {
                    off.SetValue("", "131457");
                }
                finally
                {
                    if (off != null)
                        off.Dispose();
                }

                // Add the TypeLib value.
                RegistryKey t1 = k.CreateSubKey("TypeLib");
                try
                {
                    // The TypeLib entry holds the assembly's type library GUID in braced form.
                    Guid g = Marshal.GetTypeLibGuidForAssembly(t.Assembly);
                    t1.SetValue("", g.ToString("B"));
                }
                finally
                {
                    if (t1 != null)
                        t1.Dispose();
                }

                // Add the Version value.
                RegistryKey v = k.CreateSubKey("Version");
                try
                {
                    Version ver = t.Assembly.GetName().Version;
                    string s = String.Format("{0}.{1}", ver.Major, ver.Minor);
                    if (s == "0.0")
                        s = "1.0";
                    v.SetValue("", s);
                }
                finally
                {
                    if (v != null)
                        v.Dispose();
                }
            }
            finally
            {
                if (k != null)
                    k.Dispose();
            }
        }

        /// <summary>
        /// Un-Registers THE COM information for Interop
        /// </summary>
        [ComUnregisterFunction]
        static void ComUnregister(Type t)
        {
            StringBuilder keyName = new StringBuilder(@"CLSID\");
            keyName.Append(t.GUID.ToString("B"));
            // Deleting the whole tree removes the Control, MiscStatus, TypeLib and Version subkeys
            // with the CLSID key. DeleteSubKeyTree throws ArgumentException if the key does not
            // exist.
            Registry.ClassesRoot.DeleteSubKeyTree(keyName.ToString());

        }
        #endregion

        #region baseClientModule interface members
        /// <summary>
        /// Check if the loaded module is allowed to use the IP HART driver on this machine.
        /// If it is, continue with device detection.
        /// </summary>
        public override void Initialize2()
        {
            // When CheckButton fails, the panel is hidden and validation never starts.
            if (!CheckButton())
            {
                this.ctlService1Panel1.Visible = false;
                return;
            }
            // InitNormalFlow is passed as the completion callback, so normal start-up continues
            // only once ValidateUser completes. The second argument is null.
            ValidateUser(new ValidateUserCompleteDelegate(InitNormalFlow), null);
        }
        #endregion
    }
}

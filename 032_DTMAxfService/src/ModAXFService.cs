/*
 * Hosts a parameter panel as a COM-visible service module and drives one exclusive HART exchange
 * with the device. After the user is validated, InitNormalFlow reads the module's XML
 * configuration, has ctlAxfService1 build its controls from the parameter list, rescales them for
 * the screen DPI, creates the communication module and calls InitExclusiveComm. From then on the
 * state field advances in m_SDKAsyncStatus_asyncResult: an accepted status in SVCSTATE_REQ_WRITE
 * moves it to SVCSTATE_WRITE and sends the command, and the next accepted status has its reply
 * checked by OnReceiveResponse. A finished or failed exchange ends in OnReadMemFinished, which
 * returns to idle, releases the exclusive channel and reports on the status bar.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SDKTYPELIBLib;
using BelneDor;
using System.Collections;
using System.Runtime.InteropServices;
using ModuleBaseActiveX;
using ModuleControls;
using Microsoft.Win32;


namespace DTMAxfService
{
    /// <summary>
    /// States of the exchange: IDLE when none is running, REQ_WRITE while waiting for exclusive
    /// access, WRITE while the command's reply is awaited.
    /// </summary>
    public enum EnumAXFServiceState : byte
    {
        SVCSTATE_IDLE = 0,
        SVCSTATE_REQ_WRITE,
        SVCSTATE_WRITE
    };

    /// <summary>
    /// Summary description for ModAXFService.
    /// </summary>
    [Guid("F52312D9-7552-4872-992C-4761BA8CD17B")]
    [ComVisible(true)]
    [ProgId("DTMAxfService.ModAXFService")]
    public class ModAXFService : baseServiceModuleMain
	{
		//for .NET
		public const string DTM_CLASSID  = "F52312D9-7552-4872-992C-4761BA8CD17B";
		public const string DTM_PROGID    = "DTMAxfService.ModAXFService";
		private ctlAxfService ctlAxfService1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Lets OnReadMemFinished re-post itself to the UI thread together with its error code.
		/// </summary>
		private delegate void ReadFinishDelegate(int errorOccured);
		public BelneDor.AsyncStatus m_SDKAsyncStatus;
		private System.Windows.Forms.StatusBar statusBar;
		protected BelneDor.SdkActXParList m_actXParList;		

		//internal
		private ArrayList m_replyPacket;
		/// <summary>
		/// Command last sent; its CommandNum selects the response-message lookup in
		/// OnReadMemFinished, and -1 marks that nothing has been sent yet.
		/// </summary>
		private HARTCommand	m_currentCmd;
		/// <summary>
		/// Step index for WriteServiceCode; only step 0 sends a command, and any other value means
		/// the sequence is done.
		/// </summary>
		protected int	m_readPointer;
		protected EnumAXFServiceState state;

		public ModAXFService()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.ctlAxfService1 = new ctlAxfService();
			this.SuspendLayout();
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 752);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(672, 16);
			this.statusBar.TabIndex = 0;
			// 
			// ctlAxfService1
			// 
			this.ctlAxfService1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctlAxfService1.Location = new System.Drawing.Point(0, 0);
			this.ctlAxfService1.Name = "ctlAxfService1";
			this.ctlAxfService1.Size = new System.Drawing.Size(672, 752);
			this.ctlAxfService1.TabIndex = 1;
			// 
			// ModAXFService
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.ctlAxfService1);
			this.Controls.Add(this.statusBar);
			this.Name = "ModAXFService";
			this.Size = new System.Drawing.Size(672, 768);
			this.ResumeLayout(false);
		}
		#endregion
        
        //for COM control
        [ComRegisterFunction()]
        private static void ComRegister(Type t)
        {
            // Key path under HKEY_CLASSES_ROOT for this class, with the GUID in braces ("B"
            // format).
            string regKey = @"CLSID\" + t.GUID.ToString("B");

            // Opened for writing rather than created, so the CLSID entry is expected to exist
            // already from the assembly's COM registration.
            RegistryKey regKeyRoot = Registry.ClassesRoot.OpenSubKey(regKey, true);
            try
            {
                // We don't need a standard insertable control hosting registry subkey, but do need...
                regKeyRoot.CreateSubKey("Control").Close();

                // MiscStatus
                RegistryKey regKeyMisc = regKeyRoot.CreateSubKey("MiscStatus");
                try
                {
                    // Writes the default (unnamed) value of the MiscStatus subkey.
                    regKeyMisc.SetValue(string.Empty, "131457");
                }
                finally
                {
                    if (regKeyMisc != null) ((IDisposable)regKeyMisc).Dispose();
                }

                // TypeLib
                RegistryKey regKeyTypelib = regKeyRoot.CreateSubKey("TypeLib");
                try
                {
                    // Points the control at the type library GUID of the assembly that defines the
                    // type.
                    Guid clsidTypeLib = Marshal.GetTypeLibGuidForAssembly(t.Assembly);
                    regKeyTypelib.SetValue(string.Empty, clsidTypeLib.ToString("B"));
                }
                finally
                {
                    if (regKeyTypelib != null) ((IDisposable)regKeyTypelib).Dispose();
                }

                // Version
                RegistryKey regKeyVersion = regKeyRoot.CreateSubKey("Version");
                try
                {
                    Version ver = t.Assembly.GetName().Version;
                    string sVersion = string.Format("{0}.{1}", ver.Major, ver.Minor);
                    if (sVersion == "0.0") sVersion = "1.0";

                    regKeyVersion.SetValue(string.Empty, sVersion);
                }
                finally
                {
                    if (regKeyVersion != null) ((IDisposable)regKeyVersion).Dispose();
                }
            }
            finally
            {
                // Each key is disposed in its own finally block so its handle is closed even when
                // a later write throws.
                if (regKeyRoot != null) ((IDisposable)regKeyRoot).Dispose();
            }
        }

        [ComUnregisterFunction()]
        private static void ComUnregister(Type t)
        {
            string regKey = @"CLSID\" + t.GUID.ToString("B");
            // Removes the whole CLSID subtree, including the Control, MiscStatus, TypeLib and
            // Version subkeys that ComRegister added.
            Registry.ClassesRoot.DeleteSubKeyTree(regKey);
        }

        /// <summary>
        /// Starts an exchange in the given state; m_comModule must already exist because it is
        /// called directly here.
        /// </summary>
        public void InitExclusiveComm(EnumAXFServiceState state)
        {
            this.state = state;

            // Command number -1 tells OnReadMemFinished that no command was sent, so a failure
            // before WriteServiceCode skips the response-message lookup.
            m_currentCmd = new BelneDor.HARTCommand(-1, 0, 0);
            m_comModule.ReverseByteOrder = false;
            // Only asks for access; the answer arrives later as an asynchronous status handled in
            // m_SDKAsyncStatus_asyncResult.
            m_comModule.RequestExclusiveCommunication();
        }

        /// <summary>
        /// Returns 0 on success or a positive value on failure, and every failure path has already
        /// called OnReadMemFinished, so the caller only has to stop. A communication error is
        /// reported as -1 and returned as its own code, a nonzero device status is reported and
        /// returned as itself, and an exception while parsing the reply is reported as -1 and
        /// returns 1.
        /// </summary>
        public int OnReceiveResponse()
        {
            int errorCode = 0;

            errorCode = m_comModule.GetErrorCode();
            if (errorCode > 0)
            {
                OnReadMemFinished(-1);
                return errorCode;
            }

            int statusCode = 0;
            statusCode = m_comModule.GetStatusCode();
            if (statusCode > 0)
            {
                OnReadMemFinished(statusCode);
                return statusCode;
            }


            try
            {
                // Parses the reply into m_replyPacket, the item list WriteServiceCode built for
                // this command.
                m_comModule.PostReadAction(m_replyPacket);
            }
            catch (System.Exception)
            {
                OnReadMemFinished(-1);
                return 1;
            }


            return 0;
        }

        public void m_SDKAsyncStatus_asyncResult(object sender, BelneDor.AsyncStatusEventArgs msg)
        {
            SDKTYPELIBLib.enumSDKAsyncStatus pStatus;
            // Only transaction status messages drive the state machine; other status types are
            // ignored.
            if (msg.AsyncStatusType == BelneDor.TAsyncStatusEventArg.ASYNCSTATUS_TRANSACTION)
            {
                pStatus = (SDKTYPELIBLib.enumSDKAsyncStatus)msg.Message;
                // A transaction error ends the exchange whatever the current state.
                if (pStatus == SDKTYPELIBLib.enumSDKAsyncStatus.enumSDKAsyncStatus_TransError)
                {
                    OnReadMemFinished(-1);
                    return;
                }

                switch (state)
                {
                    case EnumAXFServiceState.SVCSTATE_REQ_WRITE:
                        // Statuses other than these three leave the state unchanged, so the
                        // handler waits for the next message.
                        if (pStatus != SDKTYPELIBLib.enumSDKAsyncStatus.enumSDKAsyncStatus_Transacting &&
                            pStatus != SDKTYPELIBLib.enumSDKAsyncStatus.enumSDKAsyncStatus_TransFinished &&
                            pStatus != SDKTYPELIBLib.enumSDKAsyncStatus.enumSDKAsyncStatus_ExclusiveCommOK)
                            break;//case

                        // Resetting m_readPointer makes WriteServiceCode send step 0, the only
                        // step it has.
                        state = EnumAXFServiceState.SVCSTATE_WRITE;
                        m_readPointer = 0;
                        WriteServiceCode();
                        return;//case;                        
                    case EnumAXFServiceState.SVCSTATE_WRITE:
                        if (pStatus != SDKTYPELIBLib.enumSDKAsyncStatus.enumSDKAsyncStatus_Transacting &&
                            pStatus != SDKTYPELIBLib.enumSDKAsyncStatus.enumSDKAsyncStatus_TransFinished)
                            break;

                        //Receive Process
                        int errCode = OnReceiveResponse();
                        // OnReceiveResponse has already reported this failure.
                        if (errCode > 0)
                            return;

                        OnReadMemFinished(0);
                        return;                       
                    default:
                        // A transaction status while idle reports success, which also releases
                        // exclusive access again.
                        OnReadMemFinished(0);
                        break;
                }
            }//if

        } 
      
        /// <summary>
        /// Returns false when a command was sent and true when there was nothing to send, either
        /// because state is not SVCSTATE_WRITE or because m_readPointer is past step 0.
        /// </summary>
        public bool WriteServiceCode()
        {
			if (state != EnumAXFServiceState.SVCSTATE_WRITE) 
				return true;

            ArrayList requestArray = new ArrayList();
            // Kept in a field because OnReceiveResponse parses the reply into it once the
            // transaction finishes.
            m_replyPacket = new ArrayList();

            BelneDor.ParInfo infoItem;
            // The expected reply is a single one-byte boolean item.
            infoItem = new BelneDor.ParInfo("dummy", (BelneDor.TStatusType)8, ":d",
                BelneDor.TValueType.VT_BOOL);
            infoItem.ByteLength = 1;

            switch (m_readPointer)
            {
                case 0:
			    	// The command carries no request data.
			    	requestArray = null;
				    m_replyPacket.Add(infoItem);
				    m_currentCmd = new HARTCommand(190, 0, 1);
                    m_comModule.DHrtPrmCmd(m_currentCmd, requestArray, m_replyPacket);                    
				    break;
                default:
                    return true;
            }
            return false;
        }

        public void OnReadMemFinished(int errorType)
        {
		    // Async results can arrive off the UI thread, so the call is re-posted with
		    // BeginInvoke and the state and status bar are only changed on the control's own
		    // thread.
		    if (this.InvokeRequired)
		    {
			    ReadFinishDelegate d = 
				    new ReadFinishDelegate(OnReadMemFinished);
			    this.BeginInvoke(d,new object[]{errorType});
			    return;
		    }

		    // Set to idle before releasing, so any later transaction status falls into the default
		    // case of the async handler.
		    state = EnumAXFServiceState.SVCSTATE_IDLE;

	        //	Release exclusive communication
            m_comModule.ReleaseExclusiveCommunication();	// SDK execute ReleaseExclusiveCommunication


		    string errMsg;
		    switch(errorType)
		    {
            case -1://Communication error..

                statusBar.Text = "Communication error occured during uploading. Please try again.";
			    break;
		    case 0://Successfully
                statusBar.Text = "Done.";
                break;

		    default:
                errMsg = null;

                // Positive values are device response codes. With command number -1 there is
                // nothing to look up; if the lookup gives no message, code 5 for example yields
                // "HART transaction failed. Response code 5 is returned."
                if (m_currentCmd.CommandNum >= 0)
			    {
				    errMsg = HartRespMsg.GetErrorMsg(m_currentCmd.CommandNum, errorType);
			    }

                if (errMsg == null)
                    errMsg = "HART transaction failed. Response code " + errorType + " is returned.";

                statusBar.Text = errMsg;
			    break;

		    }//switch(errorType)

        }//OnReadMemFinished


        public override void Initialize2()
        {
            // Returns without any setup when CheckButton returns false.
            if (!CheckButton())
                return;

            // InitNormalFlow runs as the callback and receives the validation result.
            ValidateUser(InitNormalFlow, null);
        }

        private void InitNormalFlow(bool bAuthenticatedUser)
        {
	        if (!bAuthenticatedUser)
		        return;
            BelneDor.CXMLReader kReader = new BelneDor.CXMLReader(m_SDKManager.DDInformation.DataPath + "\\SdkModuleConf_schema.xsd");

            kReader.Open(m_SDKManager.DDInformation.DataPath + "\\" + m_bstrInitialization);
            kReader.Read();

            m_actXParList = (BelneDor.SdkActXParList)kReader.GetParList();
            // Must be set before Initialize, which returns early while m_DataSet is null.
            ctlAxfService1.m_DataSet = m_actXParList;

            BelneDor.PardisArea curPardisArea = kReader.GetPardisListNext();
            while (curPardisArea != null)
            {
                // Only the area named "parameter_list" produces controls, and Initialize ignores
                // every call after its first.
                if (curPardisArea.Name == "parameter_list")
                {
                    ctlAxfService1.Initialize(m_SDKManager, m_actXParList, curPardisArea, kReader.GetLabelList());
                }

                curPardisArea = kReader.GetPardisListNext();
            }

            // Runs after the controls exist, since magPosition only adjusts controls that have
            // already been added.
            magPosition(this.ctlAxfService1.Controls);
            m_actXParList.SDKManager = m_SDKManager;

            //For Async Communications
            m_SDKAsyncStatus = new BelneDor.AsyncStatus();
            // The handler is attached before the status object is handed to the communication
            // module that raises its results.
            m_SDKAsyncStatus.asyncResult += new BelneDor.AsyncResultHandler(m_SDKAsyncStatus_asyncResult);
            this.m_comModule = new BelneDor.EJXHartCmm(m_SDKAsyncStatus);
            m_comModuleSDK = this.m_comModule;

            if (m_comModuleSDK != null)
            {
                m_comModuleSDK.Initialize(m_moduleID,
                    (int)m_lFunctionId,
                    m_bstrInitialization,
                    m_SDKManager);
            }

            // Starts the exchange once the communication module is initialized.
            InitExclusiveComm(EnumAXFServiceState.SVCSTATE_REQ_WRITE);
            m_actXParList.InitParamSet(enumSDKAccessType.enumSDKAccessType_Device);
            m_actXParList.AttachListener(this.ctlAxfService1);
        }
		
		/// <summary>
		/// Scales location and size of group boxes and of buttons, labels, text boxes, picture
		/// boxes and combo boxes by the DPI ratio, recursing into group boxes and into the panel
		/// named "panel1". At 120 DPI sx is 120 / 96 = 1.25, so a group at (24, 100) sized 374x121
		/// moves to (30, 125) and becomes 467x151.
		/// </summary>
		private void magPosition(System.Collections.IEnumerable controls)
		{
			float sx, sy;

            // A zero dimension falls back to a factor of 1 instead of shrinking every control to
            // zero size.
            if (base.CurrentAutoScaleDimensions.Width != 0)
                sx = base.CurrentAutoScaleDimensions.Width / 96F;
            else
                sx = 1.0F;

            if (base.CurrentAutoScaleDimensions.Height != 0)
			    sy = base.CurrentAutoScaleDimensions.Height / 96F;
            else
                sy = 1.0F;

			// At 96 DPI nothing would change, so the walk is skipped.
			if(sx == 1.0F && sy == 1.0F)
				return;
			
			foreach (Control c in controls)
			{
				if(c is Panel)
				{
					Panel pn = (Panel)c;
					// Panels are not resized themselves; only the one named "panel1" is searched
					// for children.
					if(pn.Name == "panel1")
					{
						magPosition(pn.Controls);
					}
				}
				else if(c is SCGroupBox)
				{
					SCGroupBox gp = (SCGroupBox)c;
					
					gp.Location = new Point((int)(gp.Location.X*sx), (int)(gp.Location.Y*sy));
					gp.Size = new Size((int)(gp.Size.Width*sx), (int)(gp.Size.Height*sy));

					magPosition(gp.Controls);
				}
                else
                    if (c is SCButton || c is Label || c is TextBox || c is PictureBox || c is ComboBox)
                {
                    c.Location = new Point((int)(c.Location.X * sx), (int)(c.Location.Y * sy));
                    c.Size = new Size((int)(c.Size.Width * sx), (int)(c.Size.Height * sy));
                }
            }

            this.Invalidate();

		}//magPosition
       
	}
}

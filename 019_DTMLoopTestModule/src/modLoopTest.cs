/*
 * A COM-visible module control that opens a modal loop-test dialog for a connected device.
 * Initialize loads a parameter list from an XML configuration, scales the device_value limits,
 * saves the pressure unit enumeration and creates the HART communication object that later
 * receives connection events. Clicking the button builds a three-entry parameter list, picks a
 * DeviceReader subclass by the device_type label, wires the reader's events to the dialog and
 * starts a read before showing it. An observed integer attribute supplies the refresh rate, which
 * is multiplied by 1000 to set the dialog's timer interval.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using BelneDor;
using ModuleBaseActiveX;
using System.Windows.Forms;
using System.ComponentModel;

namespace DTMLoopTestModule
{

	[ProgId("DTMLoopTestModule.modLoopTest"), ComVisible(true), Guid("FC3676EF-AD5C-4dd9-97BE-BDE0EC83BB56")]
	public class modLoopTest : baseModuleMain
	{
		protected EJXHartCmm m_comModule ;
		/// <summary>
		/// Holds the same object as m_comModule, seen through its SDK interface; QueryDisconnect
		/// clears both.
		/// </summary>
		protected SDKTYPELIBLib.ISDKModule m_comModuleSDK ;

		/// <summary>
		/// Shared by the communication object and the current reader: EJXHartCmm is given it, and
		/// its asyncResult event is forwarded to the reader only while the dialog is open.
		/// </summary>
		public AsyncStatus m_SDKAsyncStatus;

		protected DeviceReader m_devReader;

		/// <summary>
		/// Stays 0 until the observer delivers a value through Update.
		/// </summary>
		int m_nRefreshRate;
		ParInfo pRefreshRate ;
		SDKTYPELIBLib.ISDKDDObjectID objIDRefreshRate ; // for Observe label
		/// <summary>
		/// Update compares incoming observer handles against this object ID to recognise
		/// refresh-rate changes.
		/// </summary>
		int RefreshRateRefHandle;
		SDKTYPELIBLib.ISDKObjectObserver objObserverRefreshRate;
		SDKTYPELIBLib.ISDKObserver  attrObserverRefreshRate ;

		/// <summary>
		/// Saved at Initialize and put back on the pressure_units parameter each time the reader
		/// list is rebuilt.
		/// </summary>
		EnumRange unitPVEnum;
		
		ParList m_InitialParamList;

		protected ParList m_parList;

		public ParInfo m_parDeviceInfo;

		public float m_Percentage;		
     
		private System.Windows.Forms.Label label1;

		public winLoopTestPage loopTestForm = null;

		private System.Windows.Forms.Button buttonLoopTest;
		private System.ComponentModel.Container components = null;
     
		public modLoopTest()
		{
			InitializeComponent(); //required for Win Form Designer support
     
			m_parList = new ParList();

			m_UserRole.userRoleChange += new ModuleBaseActiveX.UserRoleHandler(OnUserRoleChange);
			// Looked up by label in InitGetRefreshLevel, so it must exist before Initialize runs.
			pRefreshRate = new ParInfo("__DDC__DynAvailTime", 
									(TStatusType)TStatusType.altObserver, 
									(TVariableType)TVariableType.intVar, 
									(TValueType)TValueType.observeValue);
		}

		delegate void ReadFinishDelegate(int errorOccured);

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		private void InitializeComponent()
		{
			this.buttonLoopTest = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// buttonLoopTest
			// 
			this.buttonLoopTest.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonLoopTest.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold);
			this.buttonLoopTest.Location = new System.Drawing.Point(186, 8);
			this.buttonLoopTest.Name = "buttonLoopTest";
			this.buttonLoopTest.Size = new System.Drawing.Size(184, 18);
			this.buttonLoopTest.TabIndex = 0;
			this.buttonLoopTest.Text = ">>";
			this.buttonLoopTest.Click += new System.EventHandler(this.buttonLoopTest_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.ForeColor = System.Drawing.Color.Black;
			this.label1.Location = new System.Drawing.Point(0, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(60, 15);
			this.label1.TabIndex = 1;
			this.label1.Text = "Loop test:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// modLoopTest
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.buttonLoopTest);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.Name = "modLoopTest";
			this.Size = new System.Drawing.Size(392, 40);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public override void Initialize(string moduleID, int lFunctionId, string bstrInitialization, SDKTYPELIBLib.ISDKManager pSDKManager)
		{ 
			// The base call must come first because it sets m_SDKManager and m_bstrInitialization,
			// which the following lines use.
			base.Initialize(moduleID , lFunctionId, bstrInitialization, pSDKManager);
			InitGetRefreshLevel();
			CXMLReader reader = new CXMLReader(m_SDKManager.DDInformation.DataPath + "\\SdkModuleConf_schema.xsd");
			reader.Open(m_SDKManager.DDInformation.DataPath + "\\" + m_bstrInitialization);
			reader.Read();
			m_InitialParamList = reader.GetParList();
			

			ParInfo tempParam = m_InitialParamList.GetItemByID("device_value");
			// Limits are divided by 100, so a configured Max of 2000 becomes 20.
			tempParam.Max = (float)tempParam.Max/100f;
			tempParam.Min = (float)tempParam.Min/100f;

			tempParam = m_InitialParamList.GetItemByID("pressure_units");
			unitPVEnum = tempParam.EnumRange;
			m_SDKAsyncStatus = new AsyncStatus();
			m_comModule = new EJXHartCmm(m_SDKAsyncStatus);
			m_comModuleSDK = m_comModule ;
			if (null != m_comModuleSDK)
			{
				m_comModuleSDK.Initialize(m_moduleID, (int)m_lFunctionId, m_bstrInitialization, m_SDKManager);
			}
		}
			
		public override void OnConnectionStatusChange(string BusID, SDKTYPELIBLib.enumSDKConnectionState iStatus)
		{
			base.OnConnectionStatusChange(BusID, iStatus);
			// Only the connectionEstablished state is passed on to the communication module.
			if (iStatus == (SDKTYPELIBLib.enumSDKConnectionState.connectionEstablished))
			{
				if (null != m_comModuleSDK)
				{
					m_comModuleSDK.OnConnectionStatusChange(BusID, iStatus);
				}
			}

		}

		public override SDKTYPELIBLib.enumSDKQueryDisconnectResult QueryDisconnect()
		{
			// The base result is ignored and disconnect is always reported as OK.
			base.QueryDisconnect();
			m_comModuleSDK.QueryDisconnect();
			m_comModuleSDK = null;
			m_comModule = null;
			m_SDKManager = null;

			if (loopTestForm != null)
			{
				loopTestForm.OnCloseChangeLabel();
				loopTestForm.Close();
			}
			return SDKTYPELIBLib.enumSDKQueryDisconnectResult.queryDisconnectResultOK;
		}

		
		void InitializeDeviceReader(ref ParList m_InitialParamList)
		{
			// Cleared first so that repeated button clicks do not add duplicate entries.
			m_parList.Clear();

			ParInfo currParam = m_InitialParamList.GetItemByID("pressure_units");
			currParam.EnumRange = unitPVEnum;
			m_parList.AddParameter(currParam);

			m_parDeviceInfo = m_InitialParamList.GetItemByID("device_type");
			m_parList.AddParameter(m_parDeviceInfo);

			currParam = m_InitialParamList.GetItemByID("device_value");
			m_parList.AddParameter(currParam);

			// choose the reader based on the device type retrieved.
			currParam = m_InitialParamList.GetItemByID("device_type");
			// AXFA11 and AXFA14 share one reader, and any unlisted label falls back to the base
			// DeviceReader.
			switch(currParam.Label)
			{
				case "DYF":
					m_devReader = new DYFReader();
					break;
				case "YTA":
					m_devReader = new YTAReader();
					break;
				case "AXFA11":
				case "AXFA14":
					m_devReader = new AXFReader();
					break;
				case "AXR":
					m_devReader = new AXRReader();
					break;
				case "RCCT3":
					m_devReader = new RCCT3Reader();
					break;
				default:
					m_devReader = new DeviceReader();
					break;
			}

			m_SDKAsyncStatus.asyncResult += new AsyncResultHandler(m_devReader.SDKAsyncStatus_asyncResult);

			m_devReader.PupolateParamList(m_parList);
		}		

		private void buttonLoopTest_Click(object sender, System.EventArgs e)
		{		
			SDKTYPELIBLib.ISDKUserInteraction i = (SDKTYPELIBLib.ISDKUserInteraction) m_SDKManager;
			// Nothing happens when the SDK manager reports that private dialogs are disabled.
			if (!i.PrivateDialogEnabled())
				return;
				
			InitializeDeviceReader(ref m_InitialParamList);

			loopTestForm = new winLoopTestPage();
			loopTestForm.AutoScale  = false;
			loopTestForm.Font = this.Font;

			loopTestForm.SetInitialDisplay(m_devReader.ParameterList);
			// Converts the refresh rate by a factor of 1000, so a rate of 5 gives an interval of
			// 5000.
			loopTestForm.nRefreshTimerInterval = m_nRefreshRate*1000;
			loopTestForm.Initialize(m_devReader.ParameterList, this, m_SDKManager);

			// The reader is set up after the dialog is configured, and ReadInitialParameters runs
			// only after the handlers are attached, so the first results reach the dialog.
			m_devReader.Initialize(m_comModuleSDK,m_comModule);

			// tie up the communication class event to catch data from device
			m_devReader.updateParam += new OnUpdateParam(loopTestForm.UpdateParamDisplay);
			m_devReader.updateStatus += new OnUpdateStatus(loopTestForm.OnStatusUpdate);
			m_devReader.writeProtectOn += new OnWriteProtectOn(loopTestForm.WriteProtectEnabled);
			m_devReader.actionFinish += new OnActionFinish(loopTestForm.OnReadActionFinish);
			m_devReader.ReadInitialParameters();

			// ShowDialog blocks until the dialog closes, so the handler removal below runs only
			// after the user leaves the test.
			loopTestForm.ShowDialog();
			loopTestForm.Dispose();

			//release the event
			m_devReader.updateParam -= new OnUpdateParam(loopTestForm.UpdateParamDisplay);
			m_devReader.updateStatus -= new OnUpdateStatus(loopTestForm.OnStatusUpdate);
			m_devReader.writeProtectOn -= new OnWriteProtectOn(loopTestForm.WriteProtectEnabled);
			m_devReader.actionFinish -= new OnActionFinish(loopTestForm.OnReadActionFinish);
			m_SDKAsyncStatus.asyncResult -= new AsyncResultHandler(m_devReader.SDKAsyncStatus_asyncResult);
			// The exclusive communication is closed only after all events are unhooked.
			m_devReader.ForceCloseExclComm();
		}	

		public void RefreshPV()
		{
			if (loopTestForm == null)
			{
				return;
			}
			if (m_devReader == null)
			{
				return;
			}

			// IsBusy also returns true when no reader exists.
			if (!IsBusy())
				m_devReader.ReadInitialParameters();
		}

		public bool IsBusy()
		{
			return ((m_devReader== null) 
					|| m_devReader.IsBusy());
		}

		public void OnEnter_Press() // used when enter key is pressed.
		{
			if (loopTestForm == null)
			{
				return;
			}
			if (m_devReader == null)
			{
				return;
			}

			if (!IsBusy())
			{
				// A single space overwrites any earlier status message before the value is sent.
				loopTestForm.ShowStatusMsg(" ");
				m_devReader.SendValueToDevice();
			}
			else
				loopTestForm.ShowStatusBusy();
		}

		/// <summary>
		/// Unlike the other entry points, this one does not require the dialog to exist.
		/// </summary>
		public void StopLoopTest()
		{
			if (m_devReader != null)
			{
				m_devReader.StopLoopTest();
			}
		}

		public void RefreshProcessVar() // used for RCCT3.
		{
			if (loopTestForm == null)
			{
				return;
			}
			if (m_devReader == null)
			{
				return;
			}
			if (m_devReader is RCCT3Reader)
			{
				RCCT3Reader read = (RCCT3Reader)m_devReader;
				// The AO selection change is applied even when the reader is busy; only the read
				// is skipped.
				read.OnAOSelChanged();
				if (!IsBusy())
				{
					loopTestForm.ShowStatusMsg(" ");
					read.ReadValueFromDevice();
				}
				else
					loopTestForm.ShowStatusBusy();
			}
		}
		
		public override void Update(int hObserver, object varNewValue)
		{
			if (hObserver == RefreshRateRefHandle)
			{
				// The value is parsed from its string form, so a non-integer throws
				// FormatException. Handled values are not passed to the base class.
				m_nRefreshRate = Int32.Parse(varNewValue.ToString());
				return;
			}
			base.Update(hObserver, varNewValue);
		}

		private void InitGetRefreshLevel()
		{
			// observe label
			objIDRefreshRate = m_SDKManager.GetObjectID((SDKTYPELIBLib.enumSDKAccessType)SDKTYPELIBLib.enumSDKAccessType.SDKAT_LABEL, pRefreshRate.NameID);
			// When the label object is not found, no observer is attached, the refresh rate stays
			// 0 and the dialog timer interval becomes 0.
			if (null == objIDRefreshRate) 
				return;

			objObserverRefreshRate = m_SDKManager.GetObjectObserver(objIDRefreshRate);
			attrObserverRefreshRate = objObserverRefreshRate.GetStdAttributeObserver((SDKTYPELIBLib.enumSDKStdAttributeObserver)SDKTYPELIBLib.enumSDKStdAttributeObserver.SDKAO_INTEGER_VALUE);
			if (attrObserverRefreshRate !=  null) 
			{
				// The handle is stored only when an integer attribute observer exists, so Update
				// recognises nothing otherwise.
				RefreshRateRefHandle = objIDRefreshRate.ID; 
				attrObserverRefreshRate.Enable(attrObserverRefreshRate.Attach(objIDRefreshRate.ID, (SDKTYPELIBLib.ISDKObserverCallback)this));
			}
		}

		private void OnUserRoleChange(Object sender, BelneDor.AsyncStatusEventArgs msg) 
		{
			// Users in the observer role cannot start the loop test.
			if (m_UserRole.checkObserverRole())
			{
				buttonLoopTest.Enabled = false;
			}
			else
			{
				buttonLoopTest.Enabled = true;
			}
		}
	}
}

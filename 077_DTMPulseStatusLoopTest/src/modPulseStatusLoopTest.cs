/*
 * Hosts the loop test as a small COM-visible control with a label and a >> button. Initialize
 * builds the contact_output parameter, the HART communication module and a DYFReader, and routes
 * the module's asynchronous results to the reader. The button opens winLoopTestPage as a modal
 * dialog, connects the reader's update, status, write-protect and finish events to it, starts a
 * contact output read, and detaches the handlers once the dialog closes. Users in the observer
 * role get the button disabled, and QueryDisconnect shuts down the communication module and closes
 * an open form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Configuration.Install;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using SDKTYPELIBLib;
using BelneDor;
using ModuleBaseActiveX;

namespace DTMPulseStatusLoopTest
{
	[ComVisibleAttribute(true)]
	[ProgId(LocalDefinitions.DTM_PROGID)]
	[GuidAttribute(LocalDefinitions.DTM_CLASSID)]
	public class modPulseStatusLoopTest : baseModuleMain 
	{
		#region Data member declaration

        // for properties
        private ParList m_List;

		#endregion

		protected DYFReader m_deviceReader;
		protected ParList m_parList;
        protected EJXHartCmm m_comModule;
        protected ISDKModule m_comModuleSDK;

		public winLoopTestPage winForm;

		/// <summary>
		/// Shared by the communication module and the reader, so results raised here reach
		/// DYFReader.SDKAsyncStatus_asyncResult.
		/// </summary>
		public AsyncStatus m_SDKAsyncStatus;

        private Button buttonLoopTest;
        private Label label1;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public modPulseStatusLoopTest()
		{
		
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// From here on, the button's enabled state follows role changes through
			// OnUserRoleChange.
			m_UserRole.userRoleChange += new UserRoleHandler(OnUserRoleChange);
		}	
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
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
            this.buttonLoopTest.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.label1.Size = new System.Drawing.Size(128, 15);
            this.label1.TabIndex = 1;
            this.label1.Text = "Loop test pulse/status:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // modPulseStatusLoopTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonLoopTest);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "modPulseStatusLoopTest";
            this.Size = new System.Drawing.Size(392, 40);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		/// <summary>
		/// Sets up the loop test: the contact output parameter that command 166 reads, its settings in
		/// enumContactOutput order (the order whose index ranges winLoopTestPage maps to pulse and status), the
		/// DYF reader and the HART communication module that the reader's requests go through.
		/// </summary>
		public override void Initialize(string moduleID, int lFunctionId, string bstrInitialization, ISDKManager pSDKManager)
		{
			base.Initialize(moduleID, lFunctionId, bstrInitialization, pSDKManager);

			EnumRange contactOutput = new EnumRange();
			// Enum.GetValues returns the values sorted by numeric value, and each enum name
			// becomes the caption shown for that value.
			foreach (enumContactOutput setting in Enum.GetValues(typeof(enumContactOutput)))
			{
				contactOutput.AddValueCapPair((long)setting, setting.ToString());
			}
			ParInfo parInfo = new ParInfo("contact_output", TStatusType.ParStatusNoSupport, "", TValueType.VALTYPE_BYTE, "Contact Output", 1);
			parInfo.VariableType = TVariableType.VARIABLETYPE_ENUMERATION;
			parInfo.EnumRange = contactOutput;
			m_parList = new ParList();
			m_parList.AddParameter(parInfo);

			m_SDKAsyncStatus = new AsyncStatus();
			m_comModule = new EJXHartCmm(m_SDKAsyncStatus);
			// The same object is used through its ISDKModule interface for SDK calls and directly
			// as EJXHartCmm by the reader.
			m_comModuleSDK = m_comModule;
			m_comModuleSDK.Initialize(m_moduleID, (int)m_lFunctionId, m_bstrInitialization, m_SDKManager);

			m_deviceReader = new DYFReader();
			m_deviceReader.PopulateParamList(m_parList);
			m_deviceReader.Initialize(m_comModuleSDK, m_comModule);
			m_SDKAsyncStatus.asyncResult += new AsyncResultHandler(m_deviceReader.SDKAsyncStatus_asyncResult);
		}

		public override enumSDKQueryDisconnectResult QueryDisconnect()
		{
			base.QueryDisconnect();
			m_comModuleSDK.QueryDisconnect();
			m_comModuleSDK = null;
			m_comModule = null;

			// A form still referenced from the button is told to change its label and is closed;
			// emQD_NoMessageBox then reports the disconnect without a prompt.
			if (winForm != null)
			{
				winForm.OnCloseChangeLabel();
				winForm.Close();
			}

            return enumSDKQueryDisconnectResult.emQD_NoMessageBox;
		}

        private void buttonLoopTest_Click(object sender, System.EventArgs e)
        {
            ISDKUserInteraction userInteraction = (ISDKUserInteraction)(object)m_SDKManager;
            // When the SDK does not allow private dialogs, the click does nothing.
            if (!userInteraction.PrivateDialogEnabled()) return;

			winForm = new winLoopTestPage();
			winForm.AutoScale = false;
			winForm.Font = this.Font;

            winForm.Initialize(m_deviceReader.ParameterList, this, m_deviceReader, m_SDKManager);

            // Handlers are attached on each click, so they are removed below; otherwise each
            // further click would add another set.
            m_deviceReader.updateParam += new OnUpdateParam(winForm.UpdateParamDisplay);
            m_deviceReader.updateStatus += new OnUpdateStatus(winForm.OnStatusUpdate);
            m_deviceReader.writeProtectOn += new OnWriteProtectOn(winForm.OnWriteProtectEnabled);
            m_deviceReader.actionFinish += new OnActionFinish(winForm.OnReadActionFinish);

            // The read is started before ShowDialog, so its results reach the handlers attached
            // above while the dialog is showing.
            m_deviceReader.OnRead_Click();

            winForm.ShowDialog(); // the modal dialog

            winForm.Dispose();

            // Removing with new delegate instances works because delegates compare equal on their
            // target and method.
            m_deviceReader.updateParam -= new OnUpdateParam(winForm.UpdateParamDisplay);
            m_deviceReader.updateStatus -= new OnUpdateStatus(winForm.OnStatusUpdate);
            m_deviceReader.writeProtectOn -= new OnWriteProtectOn(winForm.OnWriteProtectEnabled);
            m_deviceReader.actionFinish -= new OnActionFinish(winForm.OnReadActionFinish);
        }

		private void OnUserRoleChange(object sender, AsyncStatusEventArgs msg)
		{
			// Observers may not run the loop test; any other role gets the button back.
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

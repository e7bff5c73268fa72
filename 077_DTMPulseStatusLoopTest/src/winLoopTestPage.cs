/*
 * Runs a pulse or status loop test on a device's contact output through a DYFReader, using a
 * Windows Forms dialog. The constructor builds the controls and loads the device image. Initialize
 * then stores the parameter list, parent module, reader and SDK manager, and resets the page to
 * the off state. Reader callbacks feed parameter values in, and a contact_output update sets
 * iContactOutput and the caption, whose TextChanged handler picks pulse, status or off mode. The
 * Start button's Tag ("strStart" or "strStop") is the shared state that decides whether a click
 * starts or stops the test and whether the window may close. Start and stop both set flags on the
 * reader and then call OnEnter_Press.
 */
using System.Collections;
using System.Text;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;

using System.Drawing.Imaging;
using System.Drawing;

using BelneDor;
using SDKTYPELIBLib;

namespace DTMPulseStatusLoopTest
{
    public class winLoopTestPage : System.Windows.Forms.Form
	{
		private ModuleControls.SCLabelGradient lblTestStatus;
		private ModuleControls.SCButton buttonStart;

		private System.Collections.ArrayList m_ActXItemList;
		private DYFReader m_deviceReader;
		private SDKTYPELIBLib.ISDKManager m_SDKManager;
		protected modPulseStatusLoopTest m_modParent;
		private System.Windows.Forms.PictureBox pictureBoxDevice;
		private System.Windows.Forms.Label labelHeading;
		private System.Windows.Forms.Label textContactOutput;
		private System.Windows.Forms.Label labelContactOutput;
		
		/// <summary>
		/// Enum index of the contact output, set by UpdateParamDisplay: 0 turns the test off, 1 to
		/// 3 select pulse mode, 4 to 6 select status mode.
		/// </summary>
		private int iContactOutput;
		private int nWrite_protect;
		/// <summary>
		/// The selected test mode; StartLoopTest returns at once while it is OFF.
		/// </summary>
		private PulseStatus m_PulseStatusSelect;
		private System.Drawing.Bitmap imgDevice;
		protected ParList m_parList;
		protected bool bWriteProtect;
		public StatusBar statusBarLoopTest;
		
		public TestOutput testOutputValue;
		/// <summary>
		/// Shown in the status bar when the reader is busy or a read action reports -1.
		/// </summary>
		private string msgLoopTestError = "Communication failed. Please try again later."; 
		private string msgError = "Test output value can be within 0 to 10000.";
		private System.ComponentModel.IContainer components;

		//Component designer generated methods and variables
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(winLoopTestPage));
			this.lblTestStatus = new ModuleControls.SCLabelGradient();
			this.buttonStart = new ModuleControls.SCButton();
			this.pictureBoxDevice = new System.Windows.Forms.PictureBox();
			this.statusBarLoopTest = new System.Windows.Forms.StatusBar();
			this.labelHeading = new System.Windows.Forms.Label();
			this.labelContactOutput = new System.Windows.Forms.Label();
			this.testOutputValue = new DTMPulseStatusLoopTest.TestOutput();
			this.textContactOutput = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxDevice)).BeginInit();
			this.SuspendLayout();
			// 
			// lblTestStatus
			// 
			this.lblTestStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTestStatus.GradientColorOne = System.Drawing.Color.Magenta;
			this.lblTestStatus.GradientColorTwo = System.Drawing.Color.Magenta;
			this.lblTestStatus.Location = new System.Drawing.Point(431, 198);
			this.lblTestStatus.Name = "lblTestStatus";
			this.lblTestStatus.Size = new System.Drawing.Size(192, 29);
			this.lblTestStatus.TabIndex = 21;
			this.lblTestStatus.Text = "Executing";
			this.lblTestStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// buttonStart
			// 
			this.buttonStart.Active = true;
			this.buttonStart.ButtonStyle = ModuleControls.SCButton.ButtonStyles.RoundedSquare;
			this.buttonStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonStart.GradientStyle = ModuleControls.SCButton.GradientStyles.HorizontalCenter;
			this.buttonStart.HoverBorderColor = System.Drawing.Color.White;
			this.buttonStart.HoverColorA = System.Drawing.Color.Gray;
			this.buttonStart.HoverColorB = System.Drawing.Color.WhiteSmoke;
			this.buttonStart.Location = new System.Drawing.Point(224, 444);
			this.buttonStart.Name = "buttonStart";
			this.buttonStart.NormalBorderColor = System.Drawing.Color.Gainsboro;
			this.buttonStart.NormalColorA = System.Drawing.Color.Gray;
			this.buttonStart.NormalColorB = System.Drawing.Color.White;
			this.buttonStart.Size = new System.Drawing.Size(192, 29);
			this.buttonStart.SmoothingQuality = ModuleControls.SCButton.SmoothingQualities.HighQuality;
			this.buttonStart.TabIndex = 10;
			this.buttonStart.Tag = "strStart";
			this.buttonStart.Text = "Start";
			this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
			// 
			// pictureBoxDevice
			// 
			this.pictureBoxDevice.Location = new System.Drawing.Point(528, 7);
			this.pictureBoxDevice.Name = "pictureBoxDevice";
			this.pictureBoxDevice.Size = new System.Drawing.Size(96, 96);
			this.pictureBoxDevice.TabIndex = 12;
			this.pictureBoxDevice.TabStop = false;
			// 
			// statusBarLoopTest
			// 
			this.statusBarLoopTest.Location = new System.Drawing.Point(0, 491);
			this.statusBarLoopTest.Name = "statusBarLoopTest";
			this.statusBarLoopTest.Size = new System.Drawing.Size(635, 21);
			this.statusBarLoopTest.TabIndex = 13;
			this.statusBarLoopTest.Text = "hh";
			// 
			// labelHeading
			// 
			this.labelHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelHeading.Location = new System.Drawing.Point(8, 7);
			this.labelHeading.Name = "labelHeading";
			this.labelHeading.Size = new System.Drawing.Size(512, 180);
			this.labelHeading.TabIndex = 15;
			this.labelHeading.Text = resources.GetString("labelHeading.Text");
			// 
			// labelContactOutput
			// 
			this.labelContactOutput.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelContactOutput.Location = new System.Drawing.Point(16, 205);
			this.labelContactOutput.Name = "labelContactOutput";
			this.labelContactOutput.Size = new System.Drawing.Size(151, 21);
			this.labelContactOutput.TabIndex = 16;
			this.labelContactOutput.Text = "Contact output";
			// 
			// testOutputValue
			// 
			this.testOutputValue.Location = new System.Drawing.Point(16, 237);
			this.testOutputValue.Name = "testOutputValue";
			this.testOutputValue.Size = new System.Drawing.Size(608, 199);
			this.testOutputValue.TabIndex = 19;
			// 
			// textContactOutput
			// 
			this.textContactOutput.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.textContactOutput.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textContactOutput.ForeColor = System.Drawing.SystemColors.ControlText;
			this.textContactOutput.Location = new System.Drawing.Point(164, 198);
			this.textContactOutput.Name = "textContactOutput";
			this.textContactOutput.Size = new System.Drawing.Size(256, 29);
			this.textContactOutput.TabIndex = 20;
			this.textContactOutput.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.textContactOutput.TextChanged += new System.EventHandler(this.TextChangedContact);
			// 
			// winLoopTestPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(635, 512);
			this.Controls.Add(this.textContactOutput);
			this.Controls.Add(this.testOutputValue);
			this.Controls.Add(this.labelContactOutput);
			this.Controls.Add(this.statusBarLoopTest);
			this.Controls.Add(this.pictureBoxDevice);
			this.Controls.Add(this.buttonStart);
			this.Controls.Add(this.lblTestStatus);
			this.Controls.Add(this.labelHeading);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "winLoopTestPage";
			this.Text = "Pulse / Status Loop Test ";
			this.Layout += new System.Windows.Forms.LayoutEventHandler(this.On_FormLayout);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxDevice)).EndInit();
			this.ResumeLayout(false);

		}
		
        public void Initialize( ParList argParList, modPulseStatusLoopTest modParent, DYFReader arg_deviceReader, SDKTYPELIBLib.ISDKManager m_SDKManager )
		{
			m_parList = argParList;
			this.m_SDKManager = m_SDKManager;
            m_modParent = modParent;
            m_deviceReader = arg_deviceReader;

            // The reader and parameter list are stored first so the test output control is
            // initialised with them before PrepareInitialState resets its display.
            testOutputValue.ModuleInitialize(m_deviceReader, argParList);
			
			PrepareInitialState();
		}

		public winLoopTestPage()
		{
			InitializeComponent();

			// The bitmap is read from an embedded resource stream of this assembly.
			imgDevice				= new System.Drawing.Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("DTMPulseStatusLoopTest.DYF.bmp"));
			// The colour of the top-left pixel is treated as background and made transparent.
			imgDevice.MakeTransparent(imgDevice.GetPixel(0,0));
			pictureBoxDevice.Image  =imgDevice;
		}
		
		private void PrepareInitialState()
		{
			m_PulseStatusSelect = PulseStatus.PULSE;
			bWriteProtect = false;

			// The mode ends as OFF, so Start does nothing until a contact_output update selects
			// pulse or status.
			m_PulseStatusSelect = PulseStatus.OFF;

			m_ActXItemList = new ArrayList();
			
			// Pairs the contact_output parameter ID with the label that shows its caption, in
			// refresh mode.
			m_ActXItemList.Add(new ActXItemEntry("contact_output",
				this.textContactOutput,
				null,
				null,
				null,
				TDlgModeType.REFRESH));
			
			statusBarLoopTest.Text ="";
			testOutputValue.PrepareInitialState();
			// Leaves the button showing Start but inactive, with the running label hidden.
			TestOff();
		}

        #region "ButtonHandle_start_click"
		/// <summary>
		/// The button's Tag, not its caption, holds the start/stop state; any other Tag value makes
		/// a click do nothing.
		/// </summary>
		private void buttonStart_Click(object sender, System.EventArgs e)
		{
			if (buttonStart.Tag.ToString() == "strStart")
			{
				StartLoopTest();
			}
			else if (buttonStart.Tag.ToString() == "strStop")
			{
				StopLoopTest(false);
			}
		}
        #endregion

        #region "Start_Loop_Test"
        //!!BEGIN---------start--loop--test-------------!! 
		//======================================================
		// Name:		StartLoopTest
		// Description:	開始循環測試
		//======================================================
		private void StartLoopTest()
		{
			// Start loop test
			if (m_PulseStatusSelect ==PulseStatus.OFF)
			{
				return;
			}
            else if (m_deviceReader.IsBusy())
            {
                // The busy check comes before any reader flag is changed, so a transaction already
                // in progress keeps its flags.
                ShowBusyMessage();
                return;
            }
			
			// Cleared so the reader runs a test rather than a stop when OnEnter_Press is called.
			m_deviceReader.bStopLoopTest = false;

			ParInfo parinfo;
			if (m_PulseStatusSelect == PulseStatus.PULSE)	
			{
				parinfo = m_parList.GetItemByID("test_output_pulse_value");

                // Red text in the pulse value box is taken as a rejected entry, and the start is
                // abandoned before anything is written.
                if (testOutputValue.numTestOPPulseValue.ForeColor == System.Drawing.Color.Red)
                {
                    return;
                }
                else
                {	
				// float.Parse throws if the text is not a number, for example if the box is empty.
				float curTestPulseValue = float.Parse(testOutputValue.numTestOPPulseValue.Text);

				parinfo.EditValue = curTestPulseValue;
                }
				// Adds the EDITING bit and keeps all other status bits.
				parinfo.Status = parinfo.Status  | BelneDor.TStatusType.EDITING;
	
				// Exactly one test flag is set before OnEnter_Press, so the reader knows which
				// value to send.
				m_deviceReader.bTestStatusValue = false;
				m_deviceReader.bTestPulseValue = true;

				statusBarLoopTest.Text = "";
				m_deviceReader.OnEnter_Press();

				// change button label Start -----> Stop  
				LabelAtStop();

			}
			else				
			{
				if (m_PulseStatusSelect == PulseStatus.STATUS)
				{
					parinfo = m_parList.GetItemByID("test_output_status_value");
					// The status value is written as byte 1 for ON and 0 for OFF; if neither radio
					// button is checked, EditValue keeps its previous value.
					if (testOutputValue.radioButtonON.Checked ==System.Convert.ToBoolean("true"))
					{
						parinfo.EditValue = System.Convert.ToByte("1");	
					}
					else
					{
						if (testOutputValue.radioButtonOFF.Checked == System.Convert.ToBoolean("true"))
						{
							parinfo.EditValue = System.Convert.ToByte("0");
						}
					}
					parinfo.Status = parinfo.Status  | BelneDor.TStatusType.EDITING;
	
					m_deviceReader.bTestPulseValue = false;
					m_deviceReader.bTestStatusValue = true;
					statusBarLoopTest.Text="";
					m_deviceReader.OnEnter_Press();
					// change button label Start -----> Stop  
					LabelAtStop();
				}
			}
		}
		//!!END-------Start Loop Test----------------!!

        #region "Stop_Loop_Test"
		//!!BEGIN-------The Stop Loop Test----------------!!
		//======================================================
		// Name:		StopLoopTest
		// Description:	停止循環測試
		//======================================================
		private void StopLoopTest(bool WriteProtectOn)
		{
			//Stop loop test
			if (WriteProtectOn == true)
			{
				// In write protect mode the screen is only reset to off, and no stop command goes
				// to the device.
				TestOff();
				return;
			}

			if (m_deviceReader.IsBusy() != true)
			{
				// The stop flag is set and both test flags are cleared, so OnEnter_Press sends a
				// stop. If the reader is busy, the button stays on Stop and the busy message is
				// shown.
				m_deviceReader.bStopLoopTest = true;
				m_deviceReader.bTestPulseValue = false;
				m_deviceReader.bTestStatusValue = false;

				statusBarLoopTest.Text = "";

				m_deviceReader.OnEnter_Press();

				LabelAtStart();
				// change button label Stop -------> Start  
			}
			else
			{
				ShowBusyMessage();
			}
		}
		//!!END-------The Stop Loop Test----------------!!
        #endregion

        #endregion

		public void OnCloseChangeLabel()
		{
			// Resets only the Tag and caption, not the colours or the running label.
			buttonStart.Tag  = "strStart";
			buttonStart.Text = "Start";
		}

        #region "System_Handle_Func"
		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (buttonStart.Tag.ToString() == "strStop")
			{	// Warning message
                // Closing is cancelled while a test runs. The warning comes from a WinForms
                // MessageBox when private dialogs are enabled, and otherwise from the SDK's own
                // message box.
                e.Cancel = true;
                SDKTYPELIBLib.ISDKUserInteraction sdkInteractionManager = (SDKTYPELIBLib.ISDKUserInteraction)m_SDKManager;
                if (sdkInteractionManager.PrivateDialogEnabled() == true)
                    MessageBox.Show("Please stop loop test before closing!", m_modParent.m_moduleID, MessageBoxButtons.OK, MessageBoxIcon.Warning);                                                                           
                else
                    sdkInteractionManager.MessageBox(m_modParent.m_moduleID, "Please stop loop test before closing!", SDKTYPELIBLib.enumSDKMessageBoxTypes.Warning, SDKTYPELIBLib.enumSDKMessageBoxButtonGroup.OK, SDKTYPELIBLib.enumSDKMessageBoxButton.OK);
			}
		}

		private void On_FormLayout(object sender, LayoutEventArgs e)
		{
			// Centres the form on its screen at every layout pass; only the location changes.
			// Example: a 1920 px wide screen and a 641 px form give x = 960 - 320 = 640 (integer
			// division).
			this.SetBounds((Screen.GetBounds(this).Width/2) - (this.Width/2), (Screen.GetBounds(this).Height/2) - (this.Height/2),
				this.Width, this.Height, BoundsSpecified.Location); 		
		}
        #endregion

		private void TextChangedContact(object sender, System.EventArgs e)
		{
			// Index 0 resets to off. Any other index enables the controls, but only 1 to 6 change
			// the mode: index 2 gives pulse and index 5 gives status.
			if (iContactOutput == 0)
			{
				TestOff();
				m_PulseStatusSelect = PulseStatus.OFF; 
			}
			else
			{	// Enable loop test
				testOutputValue.Enabled = true;
				buttonStart.Active = true;
			}
			
			if (iContactOutput > 0 && iContactOutput <= 3)
			{
				// Output is a pulse type

				m_PulseStatusSelect = PulseStatus.PULSE;
				testOutputValue.PulseTestStandby();
			}
			
			if (iContactOutput >3 && iContactOutput <= 6)
			{
				// Output is a status type

				m_PulseStatusSelect = PulseStatus.STATUS;
				testOutputValue.StatusTestStandby();
			}
		}
		
		#region "Interaction_Events"
		public void UpdateParamDisplay(object sender, BelneDor.ReaderEventArgs msg)
		{

			ParInfo pInfo = (BelneDor.ParInfo)msg.Message;
			if (pInfo==null)
				return;

			string strname = pInfo.NameID;
			if (strname == null)
				return;

			switch (strname)
			{
				case "test_output_pulse_value":
					{
						// The value goes through a string to a decimal before it is assigned to
						// the numeric box.
						testOutputValue.numTestOPPulseValue.Value = System.Convert.ToDecimal(pInfo.Value.ToString());
						UpdatePulseOutputStatusDisplay(pInfo);
						break;
					}
				case "test_output_status_value":
					{
						UpdateStatusOutputStatusDisplay(pInfo);
						break;
					}
				case "contact_output":
					{
						EnumRange pEnumRange;
						pEnumRange=pInfo.EnumRange;

						// A MISSING status zeroes the index and returns without touching the
						// caption, so TextChangedContact is not raised here.
						if ((pInfo.Status & BelneDor.TStatusType.MISSING) == BelneDor.TStatusType.MISSING)
						{
							iContactOutput  = 0;
							return;
						}
						else
						{
							// Setting the caption raises TextChangedContact only if the text
							// differs, and that handler reads the index assigned just before it.
							iContactOutput = pEnumRange.GetIndexByValue(pInfo.Value2Int64());
							textContactOutput.Text = pEnumRange.GetCaptionByValue(pInfo.Value2Int64());
							break;
						}
					}
				default:
					break;
            } //end switch statement
            return;
		}

		public void OnReadActionFinish(object sender, BelneDor.ReaderEventArgs msg)
		{
			// The message is converted to an int; -1 marks a failed read and shows the busy
			// message.
			int	iVal= System.Convert.ToInt32(msg.Message.ToString());
			if (iVal ==-1)
			{
				ShowBusyMessage();
			}
		}

		public void OnStatusUpdate(object sender, BelneDor.ReaderEventArgs msg)
		{
			string strMessage=msg.Message.ToString();
			ShowStatusMsg(strMessage);
		}

		public void OnWriteProtectEnabled(object sender, BelneDor.ReaderEventArgs msg)
		{
            // Only true is acted on; a false value leaves the test state as it is.
            bool bWriteProtectIsOn = (bool)msg.Message;

            if (bWriteProtectIsOn)
            {
                this.ShowStatusMsg("In write protect mode");
                // Passing true takes the write-protect path in StopLoopTest, which resets the
                // screen without commanding the device.
                StopLoopTest(true);
            }
        }
		#endregion

        #region "Update_Parameter_Pulse_Status"
		protected void UpdatePulseOutputStatusDisplay(ParInfo pInfo)
		{
			BelneDor.TStatusType myStatus;
			myStatus = pInfo.Status;

			// EDITING takes precedence over INVALIDBYTHIS, and any other status shows the valid
			// image.
			if ((myStatus & BelneDor.TStatusType.EDITING) == BelneDor.TStatusType.EDITING)
				testOutputValue.pictureBox1.Image = testOutputValue.grTestOutputValue.imgEdit;
			else if ((myStatus & BelneDor.TStatusType.INVALIDBYTHIS) == BelneDor.TStatusType.INVALIDBYTHIS)
				testOutputValue.pictureBox1.Image = testOutputValue.grTestOutputValue.imgError;
			else
				testOutputValue.pictureBox1.Image = testOutputValue.grTestOutputValue.imgValid;
		}

		protected void UpdateStatusOutputStatusDisplay(ParInfo pInfo)
		{
			BelneDor.TStatusType myStatus;

			myStatus = pInfo.Status;

			if ((myStatus & BelneDor.TStatusType.EDITING) == BelneDor.TStatusType.EDITING)
				testOutputValue.pictureBox2.Image = testOutputValue.grTestOutputValue.imgEdit;
			else if ((myStatus & BelneDor.TStatusType.INVALIDBYTHIS) == BelneDor.TStatusType.INVALIDBYTHIS)
				testOutputValue.pictureBox2.Image = testOutputValue.grTestOutputValue.imgError;
			else
				testOutputValue.pictureBox2.Image = testOutputValue.grTestOutputValue.imgValid;
		}

		private void ShowStatusMsg(string message)
		{
			statusBarLoopTest.Text = message;
		} 

		public void ShowBusyMessage()
		{
			statusBarLoopTest.Text = msgLoopTestError;
		}
		#endregion

		//========================================
		private void TestOff()
		{
			testOutputValue.TestOffScreen();
			ButtonAtStart();

			// The button stays inactive until a non-zero contact output index re-enables it in
			// TextChangedContact.
			buttonStart.Active = false;
		}

		private void LabelAtStart()
		{
			// Tells the test output control that the test has stopped, then restyles the button as
			// Start.
			testOutputValue.StopLoopTest();
			ButtonAtStart();
		}

		private void LabelAtStop()
		{
			// Tells the test output control that the test has started, then restyles the button as
			// Stop.
			testOutputValue.StartLoopTest();
			ButtonAtStop();
		}

        #region "Button_Label_Attribute"

		private void ButtonAtStart()
		{
			buttonStart.Tag = "strStart";
			buttonStart.Text = "Start";
			buttonStart.NormalColorA = System.Drawing.Color.Gray;
			buttonStart.NormalColorB = System.Drawing.Color.White;
			buttonStart.HoverColorA = System.Drawing.Color.Gray;
			buttonStart.HoverColorB = System.Drawing.Color.WhiteSmoke;
			buttonStart.NormalBorderColor = System.Drawing.Color.Gainsboro;
			buttonStart.HoverBorderColor = System.Drawing.Color.White;
			lblTestStatus.Visible = false;
		}

		private void ButtonAtStop()
		{
			// Only ColorA and the borders change to the stop style, so ColorB keeps the value
			// ButtonAtStart gave it.
			buttonStart.Tag = "strStop";
			buttonStart.Text = "Stop";
			buttonStart.NormalColorA = System.Drawing.Color.Red;
			buttonStart.HoverColorA = System.Drawing.Color.Red;
			
			buttonStart.NormalBorderColor = System.Drawing.Color.RosyBrown;
			buttonStart.HoverBorderColor = System.Drawing.Color.RosyBrown;
			lblTestStatus.Visible = true;
		}
		#endregion
	}
}

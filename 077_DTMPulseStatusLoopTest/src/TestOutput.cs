/*
 * A WinForms user control for the loop-test output settings, with a pulse-value area on the left
 * and a status ON/OFF area on the right. The nested group box paints the two dashed frames in
 * colours that the state methods set before each Invalidate call. Which mode is active is read
 * from numTestOPPulseValue.Enabled, which is set by PulseTestStandby and StatusTestStandby.
 * ModuleInitialize must supply the reader and parameter list, and StartLoopTest must set m_start,
 * before Enter does anything. On Enter, the typed value is written into the parameter list, the
 * reader's mode flags are set, and DYFReader.OnEnter_Press is called.
 */
namespace DTMPulseStatusLoopTest 
{
	using System;
	using System.Drawing;
    using System.Drawing.Drawing2D;
	using System.ComponentModel;
	using System.Windows.Forms;


	/// <summary>
	/// LoopTest의 Output Setting의 패드메뉴 화면 UI
	/// </summary>
	public class TestOutput : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// group box class
		/// </summary>
		public class testOutputSCGroupBox : ModuleControls.SCGroupBox
		{
			/// <summary>
			/// 입력 완료 이미지
			/// </summary>
			public Bitmap imgEdit = null;
			/// <summary>
			/// 유효 이미지
			/// </summary>
			public Bitmap imgValid = null;
			/// <summary>
			/// 입력 오류 이미지
			/// </summary>
			public Bitmap imgError = null;
			
			/// <summary>
			/// These two alternate valid-state icons are loaded and made transparent in the same
			/// way as the other images.
			/// </summary>
			public Bitmap imgToggle1 = null;
			public Bitmap imgToggle2 = null;

			/// <summary>
			/// group box의 graphics
			/// </summary>
			public System.Drawing.Graphics gr = null;

			/// <summary>
			/// 화살표 이미지
			/// </summary>
			public Bitmap imgArrow = null;
			/// <summary>
			/// Test Output의 Pulse Test영역 group box color
			/// </summary>
			public Color grTestPulseColor = Color.Blue;
			/// <summary>
			/// Test Output의 Status Test영역 group box color
			/// </summary>
			public Color grTestStatusColor = Color.Gray;
            /// <summary>
            /// 디바이스 타입
            /// </summary>
            public string strDeviceType = " ";
			/// <summary>
			/// constructor
			/// </summary>
			public testOutputSCGroupBox() 
			{
				// This overload looks up the resource name under TestOutput's namespace, so the
				// .bmp files must be embedded in that namespace.
				imgEdit = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(typeof(TestOutput), "state_edit.bmp"));
				imgValid = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(typeof(TestOutput), "state_valid.bmp"));
				imgError = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(typeof(TestOutput), "state_error.bmp"));
				imgToggle1 = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(typeof(TestOutput), "state_validToggle1.bmp"));
				imgToggle2 = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(typeof(TestOutput), "state_validToggle2.bmp"));
				
				// The white background of each icon becomes transparent, so the icon sits cleanly
				// on the control's background.
				TransparentImage(ref imgEdit);
				TransparentImage(ref imgValid);
				TransparentImage(ref imgError);
				TransparentImage(ref imgToggle1);
				TransparentImage(ref imgToggle2);
			}
			protected override void OnPaint(PaintEventArgs e)
			{
			
				base.OnPaint (e);
				
				Graphics grx = e.Graphics;
				// A Graphics object from PaintEventArgs is valid only during this paint call.
				gr = e.Graphics;

                // Layout is given at 96 DPI and scaled. At 144 DPI the ratio is 1.5, so the left
                // frame is drawn at (30,45) with size 390x240 and a 3 px pen.
                float scrnRatioX = gr.DpiX / 96;
                float scrnRatioY = gr.DpiY / 96;

                // The left frame is the pulse area and the right frame is the status area.
                // Changing the colour fields shows only after Invalidate.
                Pen objPen = new Pen(grTestPulseColor, (int)(2 * scrnRatioX));
                objPen.DashStyle = DashStyle.DashDot;
                grx.DrawRectangle(objPen, (int)(20 * scrnRatioX), (int)(30 * scrnRatioY), (int)(260 * scrnRatioX), (int)(160 * scrnRatioY));
				
                objPen = new Pen(grTestStatusColor, (int)(2 * scrnRatioX));
                objPen.DashStyle = DashStyle.DashDot;
                grx.DrawRectangle(objPen, (int)(310 * scrnRatioX), (int)(30 * scrnRatioY), (int)(260 * scrnRatioX), (int)(160 * scrnRatioY));
				
                objPen.Dispose();
			}
	
			/// <summary>
			/// Visits every pixel, and for each pure white one (255,255,255) calls MakeTransparent
			/// with that colour.
			/// </summary>
			private void TransparentImage(ref Bitmap bitmap)
			{
				int i = bitmap.Width;
				int j = bitmap.Height;

				for(int x = 0; x < i; x++) 
				{
					for(int y = 0; y < j; y++)
					{
					   if((bitmap.GetPixel(x, y).R == 255) && (bitmap.GetPixel(x, y).B == 255) && (bitmap.GetPixel(x, y).G == 255) )
					   {
						bitmap.MakeTransparent(bitmap.GetPixel(x, y));					
					   }
					}
				}
			}
		}

	
		/// <summary>
		/// group box
		/// </summary>
		public testOutputSCGroupBox grTestOutputValue;
		
		/// <summary>
		///  status test on/off radio button
		/// </summary>
		public System.Windows.Forms.RadioButton radioButtonON;

        public System.Windows.Forms.RadioButton radioButtonOFF;
		#region Label
		/// <summary>
		/// The value box accepts 0 to 10000 with 4 decimals in steps of 2500. Its Enabled flag
		/// selects pulse mode in StartLoopTest, StopLoopTest and OnKeyPress.
		/// </summary>
		public System.Windows.Forms.NumericUpDown numTestOPPulseValue;
		/// <summary>
		/// pictureBox1 shows the edit, valid or error icon for the pulse value, and pictureBox2
		/// shows the icon for the status choice.
		/// </summary>
		public System.Windows.Forms.PictureBox pictureBox1;
		public System.Windows.Forms.PictureBox pictureBox2;
		
		public System.Windows.Forms.Label labelStatus;
		public System.Windows.Forms.Label labelPulse;
		private System.Windows.Forms.Label lblStatusTest;
		private System.Windows.Forms.Label lblPulseTest;
		private System.Windows.Forms.Label labelTestOutputStatus;
		private System.Windows.Forms.Label labelTestMA;
		private System.Windows.Forms.Label labelTestoutputValue;
		
		#endregion

        public bool bExecuteLoopTest = true;
        /// <summary>
        /// OnKeyPress ignores every key unless this flag is true. StartLoopTest sets it, and
        /// StopLoopTest and TestOffScreen clear it.
        /// </summary>
        public bool m_start;

        /// <summary>
		/// Test Output에 저장될 파라메터 정보
		/// </summary>
		private DYFReader m_deviceReader = null;
		/// <summary>
		/// Holds the items "test_output_pulse_value" and "test_output_status_value", which
		/// OnKeyPress edits.
		/// </summary>
		public BelneDor.ParList m_parList;
		/// <summary>
		/// Required designer variable
		/// </summary>
		private System.ComponentModel.Container components = null;		

		/// <summary>
		/// constructor
		/// </summary>
		public TestOutput()
		{
			InitializeComponent();
			this.grTestOutputValue.Invalidate();
		}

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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.grTestOutputValue = new testOutputSCGroupBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.labelStatus = new System.Windows.Forms.Label();
			this.labelPulse = new System.Windows.Forms.Label();
			this.labelTestMA = new System.Windows.Forms.Label();
			this.labelTestOutputStatus = new System.Windows.Forms.Label();
			this.radioButtonOFF = new System.Windows.Forms.RadioButton();
			this.radioButtonON = new System.Windows.Forms.RadioButton();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.labelTestoutputValue = new System.Windows.Forms.Label();
			this.numTestOPPulseValue = new System.Windows.Forms.NumericUpDown();
			this.lblStatusTest = new System.Windows.Forms.Label();
			this.lblPulseTest = new System.Windows.Forms.Label();
			this.grTestOutputValue.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numTestOPPulseValue)).BeginInit();
			this.SuspendLayout();

			// 
			// grTestOutputValue
			// 
            this.grTestOutputValue.BackgroundColor = System.Drawing.SystemColors.Control;
            this.grTestOutputValue.BackgroundGradientColor = System.Drawing.Color.Gray;
            this.grTestOutputValue.BackgroundGradientMode = ModuleControls.SCGroupBox.GroupBoxGradientMode.None;
            this.grTestOutputValue.BorderColor = System.Drawing.Color.Transparent;
            this.grTestOutputValue.BorderThickness = 2F;
            this.grTestOutputValue.Controls.Add(this.pictureBox2);
            this.grTestOutputValue.Controls.Add(this.labelStatus);
            this.grTestOutputValue.Controls.Add(this.labelPulse);
            this.grTestOutputValue.Controls.Add(this.labelTestMA);
            this.grTestOutputValue.Controls.Add(this.labelTestOutputStatus);
            this.grTestOutputValue.Controls.Add(this.radioButtonOFF);
            this.grTestOutputValue.Controls.Add(this.radioButtonON);
            this.grTestOutputValue.Controls.Add(this.pictureBox1);
            this.grTestOutputValue.Controls.Add(this.labelTestoutputValue);
            this.grTestOutputValue.Controls.Add(this.numTestOPPulseValue);
            this.grTestOutputValue.CustomGroupBoxColor = System.Drawing.Color.White;
            this.grTestOutputValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.grTestOutputValue.GroupImage = null;
            this.grTestOutputValue.GroupTitle = "The Grouper";
            this.grTestOutputValue.Location = new System.Drawing.Point(5, 0);
            this.grTestOutputValue.Name = "grTestOutputValue";
            this.grTestOutputValue.PaintGroupBox = false;
            this.grTestOutputValue.RoundCorners = 10;
            this.grTestOutputValue.ShadowColor = System.Drawing.Color.DarkGray;
            this.grTestOutputValue.ShadowControl = false;
            this.grTestOutputValue.ShadowThickness = 3;
            this.grTestOutputValue.Size = new System.Drawing.Size(595, 216);
            this.grTestOutputValue.spTextBox = false;
            this.grTestOutputValue.TabIndex = 1;
            this.grTestOutputValue.TabStop = false;
            this.grTestOutputValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);

			// 
			// pictureBox2
			//
			this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.pictureBox2.Location = new System.Drawing.Point(504, 120);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(24, 16);
			this.pictureBox2.TabIndex = 42;
			this.pictureBox2.TabStop = false;
			// 
			// labelStatus
			//
			this.labelStatus.AutoSize = true;
			this.labelStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelStatus.ForeColor = System.Drawing.Color.Gray;
			this.labelStatus.Location = new System.Drawing.Point(390, 20);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.Size = new System.Drawing.Size(86, 16);
			this.labelStatus.TabIndex = 41;
			this.labelStatus.Text = "Status Test";
			//
			// labelPulse
			//
			this.labelPulse.AutoSize = true;
			this.labelPulse.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelPulse.ForeColor = System.Drawing.Color.Blue;
			this.labelPulse.Location = new System.Drawing.Point(101, 20);
			this.labelPulse.Name = "labelPulse";
			this.labelPulse.Size = new System.Drawing.Size(82, 16);
			this.labelPulse.TabIndex = 40;
			this.labelPulse.Text = "Pulse Test";
			// 
			// labelTestMA
			//
			this.labelTestMA.AutoSize = true;
			this.labelTestMA.Location = new System.Drawing.Point(192, 120);
			this.labelTestMA.Name = "labelTestMA";
			this.labelTestMA.Size = new System.Drawing.Size(31, 16);
			this.labelTestMA.TabIndex = 39;
			this.labelTestMA.Text = "pps";
			// 
			// labelTestOutputStatus
			//
			this.labelTestOutputStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelTestOutputStatus.Location = new System.Drawing.Point(352, 72);
			this.labelTestOutputStatus.Name = "labelTestOutputStatus";
			this.labelTestOutputStatus.Size = new System.Drawing.Size(211, 23);
			this.labelTestOutputStatus.TabIndex = 38;
			this.labelTestOutputStatus.Text = "Test output status";
			// 
			// radioButtonOFF
			//
			this.radioButtonOFF.Location = new System.Drawing.Point(368, 136);
			this.radioButtonOFF.Name = "radioButtonOFF";
			this.radioButtonOFF.Size = new System.Drawing.Size(104, 24);
			this.radioButtonOFF.TabIndex = 37;
			this.radioButtonOFF.Text = "OFF";
			this.radioButtonOFF.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
			this.radioButtonOFF.CheckedChanged += new System.EventHandler(this.radioButtonOFF_CheckedChanged);
			// 
			// radioButtonON
			//
			this.radioButtonON.Checked = true;
			this.radioButtonON.Location = new System.Drawing.Point(368, 104);
			this.radioButtonON.Name = "radioButtonON";
			this.radioButtonON.Size = new System.Drawing.Size(104, 24);
			this.radioButtonON.TabIndex = 36;
			this.radioButtonON.TabStop = true;
			this.radioButtonON.Text = "ON";
			this.radioButtonON.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
			this.radioButtonON.CheckedChanged += new System.EventHandler(this.radioButtonON_CheckedChanged);
			// 
			// pictureBox1
			//
			this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.pictureBox1.Location = new System.Drawing.Point(232, 120);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(24, 16);
			this.pictureBox1.TabIndex = 35;
			this.pictureBox1.TabStop = false;
			// 
			// labelTestoutputValue
			//
			this.labelTestoutputValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelTestoutputValue.Location = new System.Drawing.Point(48, 72);
			this.labelTestoutputValue.Name = "labelTestoutputValue";
			this.labelTestoutputValue.Size = new System.Drawing.Size(231, 24);
			this.labelTestoutputValue.TabIndex = 6;
			this.labelTestoutputValue.Text = "Test output pulse value";
			// 
			// numTestOPPulseValue
			//
			this.numTestOPPulseValue.DecimalPlaces = 4;
			this.numTestOPPulseValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.numTestOPPulseValue.Increment = new System.Decimal(new int[] {
																				  2500,
																				  0,
																				  0,
																				  0});
			this.numTestOPPulseValue.Location = new System.Drawing.Point(48, 120);
			this.numTestOPPulseValue.Maximum = new System.Decimal(new int[] {
																				10000,
																				0,
																				0,
																				0});
			this.numTestOPPulseValue.Name = "numTestOPPulseValue";
			this.numTestOPPulseValue.Size = new System.Drawing.Size(136, 22);
			this.numTestOPPulseValue.TabIndex = 3;
			this.numTestOPPulseValue.TextChanged += new System.EventHandler(this.numTestOPPulseValue_TextChanged);
			this.numTestOPPulseValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
			// 
			// lblStatusTest
			// 
			this.lblStatusTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblStatusTest.ForeColor = System.Drawing.Color.Red;
			this.lblStatusTest.Location = new System.Drawing.Point(352, 24);
			this.lblStatusTest.Name = "lblStatusTest";
			this.lblStatusTest.Size = new System.Drawing.Size(120, 23);
			this.lblStatusTest.TabIndex = 40;
			this.lblStatusTest.Text = "   Status Test";
			// 
			// lblPulseTest
			// 
			this.lblPulseTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblPulseTest.ForeColor = System.Drawing.Color.Blue;
			this.lblPulseTest.Location = new System.Drawing.Point(64, 24);
			this.lblPulseTest.Name = "lblPulseTest";
			this.lblPulseTest.Size = new System.Drawing.Size(120, 23);
			this.lblPulseTest.TabIndex = 39;
			this.lblPulseTest.Text = "    Pulse Test";
			// 
			// TestOutput
			// 
			this.Controls.Add(this.grTestOutputValue);
			this.Name = "TestOutput";
			this.Size = new System.Drawing.Size(608, 224);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
			this.grTestOutputValue.ResumeLayout(false);
			this.grTestOutputValue.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numTestOPPulseValue)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Until this runs, m_deviceReader is null and OnKeyPress returns early.
		/// </summary>
		public void ModuleInitialize(DYFReader arg_devReader, BelneDor.ParList argParList)
		{
			m_deviceReader = arg_devReader;
			m_parList = argParList;
		}
		
		#region user functions

		/// <summary>
		/// Output 화면의 이니셜 스테이트
		/// </summary>
		public void PrepareInitialState() 
		{
			bExecuteLoopTest = false;

			// Setting Text can raise TextChanged, which shows the edit icon. The imgValid
			// assignment after it leaves the valid icon showing.
			numTestOPPulseValue.Text = "0";
            pictureBox1.Image = grTestOutputValue.imgValid;
            pictureBox2.Image = grTestOutputValue.imgValid;
			
			// Ends with the whole control disabled and both areas greyed.
			TestOffScreen();
		}

		/// <summary>
		/// Test output 시작
		/// </summary>
		public void StartLoopTest()
		{
			// Only the colours change here. Nothing is sent to the device until Enter is pressed.
			// Pulse mode takes priority whenever the value box is enabled.
			m_start = true;
            if (numTestOPPulseValue.Enabled)
			{
                PulseTestStart();
			}
            else if (radioButtonON.Enabled || radioButtonON.Enabled)
			{
                StatusTestStart();
			}
		}

		/// <summary>
		/// Test Output 일시정지
		/// </summary>
		public void StopLoopTest()
		{
			// Drops back to the standby of the current mode, which re-enables that mode's input
			// and resets it.
			m_start = false;
            if (numTestOPPulseValue.Enabled)
                PulseTestStandby();
            else if (radioButtonON.Enabled || radioButtonON.Enabled)
                StatusTestStandby();
		}

		/// <summary>
		/// Test Output화면 Off
		/// </summary>
		public void TestOffScreen()
		{
			m_start = false;
            // A disabled UserControl disables its children, so no key presses reach OnKeyPress
            // while it stays off.
            this.Enabled = false;
			this.grTestOutputValue.grTestPulseColor = Color.Gray;
			this.grTestOutputValue.grTestStatusColor = Color.Gray;

            labelPulse.ForeColor = Color.Gray;
            labelStatus.ForeColor = Color.Gray;
            
			grTestOutputValue.Invalidate();
		}

		/// <summary>
		/// Pluse Test 영역과 Status Test 영역의 색깔을 활성화시키고 Test를 시작할수있는 상태로 설정
		/// </summary>
		public void PulseTestStandby()
		{
            // Status inputs are disabled, so the next StartLoopTest and Enter press take the pulse
            // path.
            radioButtonOFF.Enabled = false;
            radioButtonON.Enabled = false;
          
            labelTestOutputStatus.Enabled = false;
            labelTestoutputValue.Enabled = true;

			this.grTestOutputValue.grTestPulseColor = Color.Blue;
			this.grTestOutputValue.grTestStatusColor = Color.Gray;

            labelPulse.ForeColor = Color.Blue;
            labelStatus.ForeColor = Color.Gray;
            
			this.grTestOutputValue.Invalidate();

            numTestOPPulseValue.Enabled = true;
			// The value is reset to 0 before the valid icon is set, so any edit icon raised by
			// TextChanged is overwritten.
			numTestOPPulseValue.Text = "0";
			pictureBox1.Image = grTestOutputValue.imgValid;

		}

		/// <summary>
		/// Pluse Test영역의 rectangle의 color를 빨간색으로 업데이트하고 Status Test영역의 rectange color는 회색으로 업데이트
		/// </summary> 		
		public void PulseTestStart()
		{
			// The colours follow one scheme: red marks the running area, blue the armed area and
			// gray the inactive one.
			this.grTestOutputValue.grTestPulseColor = Color.Red;
            labelPulse.ForeColor = Color.Red;

			this.grTestOutputValue.grTestStatusColor = Color.Gray;
            labelStatus.ForeColor = Color.Gray;
            
            this.grTestOutputValue.Invalidate();
		}

		/// <summary>
		/// Status Test 영역과 Pulse Test 영역의색을 활성화 시키고 Test를 시작할수있는 상태로 설정
		/// </summary>
		public void StatusTestStandby()
		{
			this.radioButtonOFF.Enabled = true;
			this.radioButtonON.Enabled = true;
            // Disabling the value box is what switches StartLoopTest, StopLoopTest and OnKeyPress
            // to status mode.
            numTestOPPulseValue.Enabled = false;

			this.labelTestoutputValue.Enabled = false;
			this.labelTestOutputStatus.Enabled = true;

			this.grTestOutputValue.grTestPulseColor = Color.Gray;
			this.grTestOutputValue.grTestStatusColor = Color.Blue;

            labelPulse.ForeColor = Color.Gray;
            labelStatus.ForeColor = Color.Blue;
		
			this.grTestOutputValue.Invalidate();

			// Changing the checks may raise CheckedChanged and show the edit icon, so the valid
			// icon is assigned last.
			radioButtonOFF.Checked = false;
			radioButtonON.Checked = true;
            pictureBox2.Image = grTestOutputValue.imgValid;
          
		}

		/// <summary>
		/// Pluse Test영역의 rectangle의 color를 회색으로 업데이트하고 Status Test영역의 rectange color는 빨간색으로 업데이트
		/// </summary> 		
		public void StatusTestStart()
		{
            this.grTestOutputValue.grTestPulseColor = Color.Gray;
            labelPulse.ForeColor = Color.Gray;

			this.grTestOutputValue.grTestStatusColor = Color.Red;
			labelStatus.ForeColor = Color.Red;

			this.grTestOutputValue.Invalidate();
		}

		#endregion

		#region event form

		/// <summary>
		///  엔터키만 입력
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// start loop test
			if (!m_start || m_deviceReader == null)
				return;

			// Character 13 is the carriage return that Enter produces, and all other keys are
			// ignored.
			if (e.KeyChar == (char)13)
			{
				BelneDor.ParInfo par;
				this.m_deviceReader.bStopLoopTest = false;

                if (numTestOPPulseValue.Enabled)
                {
					// A red value was marked invalid by numTestOPPulseValue_TextChanged, so Enter
					// is ignored until it is corrected.
					if (this.numTestOPPulseValue.ForeColor == Color.Red)
						return;
					
					// The text has already passed the range check, so for example "2500.0000"
					// parses to 2500.
					float fValue = float.Parse(this.numTestOPPulseValue.Text);
					
					par = (m_parList.GetItemByID("test_output_pulse_value"));
					par.EditValue = fValue;
					m_deviceReader.bTestPulseValue = true;
					m_deviceReader.bTestStatusValue = false;
				}
				else
				{
					// The status is written as byte 1 for ON and byte 0 for OFF.
					par = (m_parList.GetItemByID("test_output_status_value"));
					if (radioButtonON.Checked)
						par.EditValue = byte.Parse("1");
					else if (radioButtonOFF.Checked)
						par.EditValue = byte.Parse("0");
					// Exactly one of the two reader flags is set, matching the chosen mode.
					m_deviceReader.bTestPulseValue = false;
					m_deviceReader.bTestStatusValue = true;
				}

				// The editing flag is ORed in, which keeps the status bits already set.
				par.Status = par.Status | BelneDor.TStatusType.StatusEditing;

				// Called only after the parameter value and mode flags are in place.
				m_deviceReader.OnEnter_Press();
			}
		}
		/// <summary>
		/// A value is valid if it parses and lies within 0 to 10000 inclusive. For example, "2500"
		/// gives black text and the edit icon, while "12000" or "abc" gives red text and the error
		/// icon, which also blocks Enter.
		/// </summary>
		private void numTestOPPulseValue_TextChanged(object sender, System.EventArgs e)
		{
			bool valid = true;
			try
			{
				float value = float.Parse(this.numTestOPPulseValue.Text.ToString());
				if (value < 0 || value > 10000)
					valid =false;
			}
			catch(Exception)
			{
				valid = false;
			}
			if (valid)
			{
				this.numTestOPPulseValue.ForeColor = Color.Black;
				this.pictureBox1.Image = this.grTestOutputValue.imgEdit;
				return;
			}
			else 
			{
				this.numTestOPPulseValue.ForeColor = Color.Red;
				this.pictureBox1.Image = this.grTestOutputValue.imgError;
				return;
			}
		}
		/// <summary>
		/// Any change in either radio button marks the status choice as edited and not yet sent.
		/// </summary>
		private void radioButtonON_CheckedChanged(object sender, System.EventArgs e)
		{
			this.pictureBox2.Image = this.grTestOutputValue.imgEdit;
		}

		private void radioButtonOFF_CheckedChanged(object sender, System.EventArgs e)
		{
			this.pictureBox2.Image = this.grTestOutputValue.imgEdit;
		}
		#endregion

	}
}

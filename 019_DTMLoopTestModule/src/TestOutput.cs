/*
 * Hosts a WinForms loop-test panel where the user sets a test output value in either mA or
 * percent, and shows the device's analog output and primary variable as text, percentage labels
 * and ProgressRectangle bars. SetInitialDisplay applies ranges and device-specific options.
 * Screen_Excecuting, Screen_Standby and Screen_Disabled switch display states, tracked in
 * _InLoopTest and painted by the nested testOutputSCGroupBox. Parameter updates arrive through
 * UpdateParamDisplay, which routes each one by NameID to a dedicated case or to the m_ActXItemList
 * lookup table. The two numeric boxes drive each other through their TextChanged handlers, guarded
 * by bExecuteLoopTest, and pressing Enter during a loop test writes the value into
 * "test_output_value" and calls the parent module's OnEnter_Press.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using BelneDor;

namespace DTMLoopTestModule
{
	/// <summary>
	/// Loop test output display.
	/// </summary>
	[System.ComponentModel.DesignerCategory("UserControl")]
	public class TestOutput : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Guards the two numeric TextChanged handlers against reacting to each other's
		/// programmatic writes: a handler sets it true before writing the other box, so the other
		/// handler returns early while its box lacks focus. Code that writes box text on purpose
		/// clears it first so the write is processed.
		/// </summary>
		public bool bExecuteLoopTest = true;

		/// <summary>
		/// Resource Update entry list. 
		/// </summary>
		ArrayList m_ActXItemList;
		/// <summary>
		/// Members are cast to int and assigned to ProgressRectangle.ScaleSelection, so declaration
		/// order defines the integers 0 to 5 the bars receive; reordering members changes the scale
		/// each bar uses.
		/// </summary>
		private enum ScaleRange
		{
			strScale_10,
			strScale_5,
			strScale_0,
			strScale_2_5,
			strScale_1_25,
			strScale_1_25_103
		}
		/// <summary>
		/// Is device in Loop Test mode
		/// </summary>
		private bool _InLoopTest;

		/// <summary>
		/// Is Auto Test selected as test 
		/// </summary>
		private bool _bAutoTestSelected;
		/// <summary>
		/// Set by SetInitialDisplay when the device_type label is "AXR"; when true,
		/// UpdateParamDisplay keeps applying primary-variable updates even during a loop test.
		/// </summary>
		private bool bIsAXR;

		/// <summary>
		/// parent Loop Test Module  
		/// </summary>
		public modLoopTest m_modParent;
		/// <summary>
		/// Parameter list 
		/// </summary>
		public ParList m_parList;
		/// <summary>
		/// Test output entry in mA; its TextChanged handler mirrors the value into numPerTomA as a
		/// percent, and its red ForeColor is what ValidTestOutputVal and OnKeyPress read as an
		/// invalid entry.
		/// </summary>
		public System.Windows.Forms.NumericUpDown nummAToPer;
		/// <summary>
		/// Percent counterpart of nummAToPer; its handler converts back to mA and writes
		/// nummAToPer, and its Minimum and Maximum also clamp the analog output percentage in
		/// textBoxAnalogmA_TextChanged.
		/// </summary>
		public System.Windows.Forms.NumericUpDown numPerTomA;
		/// <summary>
		/// Holds all other controls, draws the state frames and owns the status bitmaps shown by
		/// every picture box here.
		/// </summary>
		public testOutputSCGroupBox grTestOutputValue;
		/// <summary>
		/// SetInitialDisplay gives these three bars the same minimum, maximum and ScaleSelection;
		/// the handlers set m_fillRect and then repaint them.
		/// </summary>
		public ProgressRectangle progressRectanglePrimary;
		private ProgressRectangle progressRectangleTestOP;
		private ProgressRectangle progressRectangleAnalog;
		public System.Windows.Forms.TextBox textBoxPrimaryKgm3;
		public System.Windows.Forms.TextBox textBoxAnalogmA;
		public System.Windows.Forms.Label labelParimaryValue;
		public System.Windows.Forms.Label lblPrimaryKgm;
		public System.Windows.Forms.Label labelPV;
		private System.Windows.Forms.Label labelTestoutputValue;
		private System.Windows.Forms.Label AnalogOutput;
		private System.Windows.Forms.Label lblAnalogmA;
		private System.Windows.Forms.Label labelTestPer;
		private System.Windows.Forms.Label labelTestMA;
		/// <summary>
		/// pictureBox1 and pictureBox2 are the status icons of the two numeric boxes; every path
		/// that changes one also sets the other to the same image.
		/// </summary>
		public System.Windows.Forms.PictureBox pictureBox1;
		public System.Windows.Forms.PictureBox pictureBox2;
		/// <summary>
		/// Listed as status slots in m_ActXItemList, so DisplayParamStatusByIndex updates them.
		/// </summary>
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.PictureBox pictureBox5;
		private System.Windows.Forms.Label labelPerAO;
		private System.Windows.Forms.Label labelPerPV;
		private System.Windows.Forms.Label labelAO;
		private System.Windows.Forms.Label labelTestOP;
		/// <summary>
		/// Shown only for an "RCCT3" device; index 0 or 1 is written as 1 or 2 into
		/// RCCT_a_output_select.
		/// </summary>
		private System.Windows.Forms.ComboBox cmbAOSelect;
		private System.Windows.Forms.Label lblAOSelect;
		/// <summary>
		/// Stays null here, so Dispose releases nothing through it unless designer code assigns it.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Builds the controls, then fills m_ActXItemList, the table that UpdateParamDisplay's
		/// default branch searches by NameID.
		/// </summary>
		public TestOutput()
		{
			InitializeComponent();
			_bAutoTestSelected = false;

			//Initial Display
			grTestOutputValue.Invalidate();
			// The search takes the first match by NameID, and several IDs share controls, so the
			// pressure and DYF temperature series reuse the same text box, heading label and
			// status icon.
			m_ActXItemList = new ArrayList();
			m_ActXItemList.Add(new ActXItemEntry("test_output_value", nummAToPer, null, 
				null, null, TDlgModeType.dmodeConfig));
			m_ActXItemList.Add(new ActXItemEntry("analog_output_value", textBoxAnalogmA, null,
				pictureBox3, null, TDlgModeType.dmodeOperation));
			// For pressure_value and DYF_temp_value, UpdateParamDisplay also replaces this entry's
			// heading label text with the parameter's Label.
			m_ActXItemList.Add(new ActXItemEntry("pressure_value", textBoxPrimaryKgm3, 
				labelParimaryValue, pictureBox5, null, TDlgModeType.dmodeOperation));
			// Display-mode entries carry no status picture, so DisplayParamStatusByIndex leaves
			// their icons untouched.
			m_ActXItemList.Add(new ActXItemEntry("pressure_units", lblPrimaryKgm, null, 
				null, null, TDlgModeType.dmodeDisplay));
			m_ActXItemList.Add(new ActXItemEntry("PV_percent_range", labelPV, null, 
				null, null, TDlgModeType.dmodeDisplay));
			//YF Series
			m_ActXItemList.Add(new ActXItemEntry("DYF_temp_value", textBoxPrimaryKgm3, 
                labelParimaryValue, pictureBox5, null, TDlgModeType.dmodeOperation));
			m_ActXItemList.Add(new ActXItemEntry("DYF_temp_output_curr", textBoxAnalogmA, 
                null, pictureBox3, null, TDlgModeType.dmodeOperation));
			m_ActXItemList.Add(new ActXItemEntry("AXF_PV_percent_range", labelPV, null, 
                null, null, TDlgModeType.dmodeDisplay)); 
			//AXR
			m_ActXItemList.Add(new ActXItemEntry("AXR_PV_percent_range", labelPV, null,
				null, null, TDlgModeType.dmodeDisplay));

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
		/// <summary>
		/// Afterwards the TextChanged handlers and AO_Sel_indexChanged return early because
		/// m_parList is null, and OnKeyPress skips its write because m_modParent is null.
		/// </summary>
		public void Disconnect()
		{
			m_modParent = null;
			m_parList = null;
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.grTestOutputValue = new DTMLoopTestModule.TestOutput.testOutputSCGroupBox();
			this.cmbAOSelect = new System.Windows.Forms.ComboBox();
			this.lblAOSelect = new System.Windows.Forms.Label();
			this.labelTestOP = new System.Windows.Forms.Label();
			this.labelAO = new System.Windows.Forms.Label();
			this.labelPV = new System.Windows.Forms.Label();
			this.labelPerAO = new System.Windows.Forms.Label();
			this.labelPerPV = new System.Windows.Forms.Label();
			this.pictureBox5 = new System.Windows.Forms.PictureBox();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.textBoxPrimaryKgm3 = new System.Windows.Forms.TextBox();
			this.progressRectanglePrimary = new DTMLoopTestModule.ProgressRectangle();
			this.labelParimaryValue = new System.Windows.Forms.Label();
			this.lblPrimaryKgm = new System.Windows.Forms.Label();
			this.textBoxAnalogmA = new System.Windows.Forms.TextBox();
			this.progressRectangleAnalog = new DTMLoopTestModule.ProgressRectangle();
			this.AnalogOutput = new System.Windows.Forms.Label();
			this.lblAnalogmA = new System.Windows.Forms.Label();
			this.progressRectangleTestOP = new DTMLoopTestModule.ProgressRectangle();
			this.labelTestoutputValue = new System.Windows.Forms.Label();
			this.labelTestPer = new System.Windows.Forms.Label();
			this.labelTestMA = new System.Windows.Forms.Label();
			this.nummAToPer = new System.Windows.Forms.NumericUpDown();
			this.numPerTomA = new System.Windows.Forms.NumericUpDown();
			this.grTestOutputValue.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nummAToPer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPerTomA)).BeginInit();
			this.SuspendLayout();
			// 
			// grTestOutputValue
			// 
			this.grTestOutputValue.BackgroundColor = System.Drawing.SystemColors.Control;
			this.grTestOutputValue.BackgroundGradientColor = System.Drawing.Color.Gray;
			this.grTestOutputValue.BackgroundGradientMode = ModuleControls.SCGroupBox.GroupBoxGradientMode.None;
			this.grTestOutputValue.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			this.grTestOutputValue.BorderThickness = 2.0F;
			this.grTestOutputValue.Controls.Add(this.cmbAOSelect);
			this.grTestOutputValue.Controls.Add(this.lblAOSelect);
			this.grTestOutputValue.Controls.Add(this.labelTestOP);
			this.grTestOutputValue.Controls.Add(this.labelAO);
			this.grTestOutputValue.Controls.Add(this.labelPV);
			this.grTestOutputValue.Controls.Add(this.labelPerAO);
			this.grTestOutputValue.Controls.Add(this.labelPerPV);
			this.grTestOutputValue.Controls.Add(this.pictureBox5);
			this.grTestOutputValue.Controls.Add(this.pictureBox3);
			this.grTestOutputValue.Controls.Add(this.pictureBox2);
			this.grTestOutputValue.Controls.Add(this.pictureBox1);
			this.grTestOutputValue.Controls.Add(this.textBoxPrimaryKgm3);
			this.grTestOutputValue.Controls.Add(this.progressRectanglePrimary);
			this.grTestOutputValue.Controls.Add(this.labelParimaryValue);
			this.grTestOutputValue.Controls.Add(this.lblPrimaryKgm);
			this.grTestOutputValue.Controls.Add(this.textBoxAnalogmA);
			this.grTestOutputValue.Controls.Add(this.progressRectangleAnalog);
			this.grTestOutputValue.Controls.Add(this.AnalogOutput);
			this.grTestOutputValue.Controls.Add(this.lblAnalogmA);
			this.grTestOutputValue.Controls.Add(this.progressRectangleTestOP);
			this.grTestOutputValue.Controls.Add(this.labelTestoutputValue);
			this.grTestOutputValue.Controls.Add(this.labelTestPer);
			this.grTestOutputValue.Controls.Add(this.labelTestMA);
			this.grTestOutputValue.Controls.Add(this.nummAToPer);
			this.grTestOutputValue.Controls.Add(this.numPerTomA);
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
			this.grTestOutputValue.Size = new System.Drawing.Size(680, 344);
			this.grTestOutputValue.spTextBox = false;
			this.grTestOutputValue.TabIndex = 1;
			this.grTestOutputValue.TabStop = false;
			// 
			// cmbAOSelect
			// 
			this.cmbAOSelect.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbAOSelect.Items.AddRange(new object[2]{"AO1", "AO2"});
			this.cmbAOSelect.Location = new System.Drawing.Point(517, 40);
			this.cmbAOSelect.Name = "cmbAOSelect";
			this.cmbAOSelect.Size = new System.Drawing.Size(121, 24);
			this.cmbAOSelect.TabIndex = 47;
			this.cmbAOSelect.SelectedIndexChanged += new System.EventHandler(this.AO_Sel_indexChanged);
			// 
			// lblAOSelect
			// 
			this.lblAOSelect.Location = new System.Drawing.Point(384, 40);
			this.lblAOSelect.Name = "lblAOSelect";
			this.lblAOSelect.Size = new System.Drawing.Size(144, 23);
			this.lblAOSelect.TabIndex = 48;
			this.lblAOSelect.Text = "Select Output:";
			this.lblAOSelect.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// labelTestOP
			// 
			this.labelTestOP.Location = new System.Drawing.Point(176, 120);
			this.labelTestOP.Name = "labelTestOP";
			this.labelTestOP.Size = new System.Drawing.Size(64, 40);
			this.labelTestOP.TabIndex = 46;
			this.labelTestOP.Text = " %";
			this.labelTestOP.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// labelAO
			// 
			this.labelAO.Location = new System.Drawing.Point(550, 184);
			this.labelAO.Name = "labelAO";
			this.labelAO.Size = new System.Drawing.Size(68, 40);
			this.labelAO.TabIndex = 45;
			this.labelAO.Text = "%";
			this.labelAO.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// labelPV
			// 
			this.labelPV.Location = new System.Drawing.Point(175, 272);
			this.labelPV.Name = "labelPV";
			this.labelPV.Size = new System.Drawing.Size(65, 40);
			this.labelPV.TabIndex = 44;
			this.labelPV.Text = "%";
			this.labelPV.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// labelPerAO
			// 
			this.labelPerAO.Location = new System.Drawing.Point(524, 176);
			this.labelPerAO.Name = "labelPerAO";
			this.labelPerAO.Size = new System.Drawing.Size(30, 30);
			this.labelPerAO.TabIndex = 42;
			this.labelPerAO.Text = "%";
			// 
			// labelPerPV
			// 
			this.labelPerPV.Location = new System.Drawing.Point(147, 264);
			this.labelPerPV.Name = "labelPerPV";
			this.labelPerPV.Size = new System.Drawing.Size(30, 30);
			this.labelPerPV.TabIndex = 41;
			this.labelPerPV.Text = "%";
			// 
			// pictureBox5
			// 
			this.pictureBox5.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox5.Location = new System.Drawing.Point(206, 240);
			this.pictureBox5.Name = "pictureBox5";
			this.pictureBox5.Size = new System.Drawing.Size(16, 16);
			this.pictureBox5.TabIndex = 39;
			this.pictureBox5.TabStop = false;
			// 
			// pictureBox3
			// 
			this.pictureBox3.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox3.Location = new System.Drawing.Point(589, 152);
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.Size = new System.Drawing.Size(16, 16);
			this.pictureBox3.TabIndex = 37;
			this.pictureBox3.TabStop = false;
			// 
			// pictureBox2
			// 
			this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox2.Location = new System.Drawing.Point(206, 96);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(24, 16);
			this.pictureBox2.TabIndex = 36;
			this.pictureBox2.TabStop = false;
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox1.Location = new System.Drawing.Point(206, 64);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(24, 16);
			this.pictureBox1.TabIndex = 35;
			this.pictureBox1.TabStop = false;
			// 
			// textBoxPrimaryKgm3
			// 
			this.textBoxPrimaryKgm3.Location = new System.Drawing.Point(32, 240);
			this.textBoxPrimaryKgm3.Name = "textBoxPrimaryKgm3";
			this.textBoxPrimaryKgm3.ReadOnly = true;
			this.textBoxPrimaryKgm3.Size = new System.Drawing.Size(96, 22);
			this.textBoxPrimaryKgm3.TabIndex = 33;
			// 
			// progressRectanglePrimary
			// 
			this.progressRectanglePrimary.Location = new System.Drawing.Point(11, 280);
			this.progressRectanglePrimary.Name = "progressRectanglePrimary";
			this.progressRectanglePrimary.Size = new System.Drawing.Size(165, 40);
			this.progressRectanglePrimary.TabIndex = 32;
			// 
			// labelParimaryValue
			// 
			this.labelParimaryValue.AutoSize = true;
			this.labelParimaryValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelParimaryValue.Location = new System.Drawing.Point(24, 208);
			this.labelParimaryValue.Name = "labelParimaryValue";
			this.labelParimaryValue.Size = new System.Drawing.Size(158, 16);
			this.labelParimaryValue.TabIndex = 30;
			this.labelParimaryValue.Text = "Primary Variable (PV)";
			// 
			// lblPrimaryKgm
			// 
			this.lblPrimaryKgm.Location = new System.Drawing.Point(128, 232);
			this.lblPrimaryKgm.Name = "lblPrimaryKgm";
			this.lblPrimaryKgm.Size = new System.Drawing.Size(82, 32);
			this.lblPrimaryKgm.TabIndex = 28;
			this.lblPrimaryKgm.Text = "Kg/m3";
			this.lblPrimaryKgm.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textBoxAnalogmA
			// 
			this.textBoxAnalogmA.Location = new System.Drawing.Point(408, 152);
			this.textBoxAnalogmA.Name = "textBoxAnalogmA";
			this.textBoxAnalogmA.ReadOnly = true;
			this.textBoxAnalogmA.Size = new System.Drawing.Size(120, 22);
			this.textBoxAnalogmA.TabIndex = 26;
			this.textBoxAnalogmA.TextChanged += new System.EventHandler(this.textBoxAnalogmA_TextChanged);
			// 
			// progressRectangleAnalog
			// 
			this.progressRectangleAnalog.Location = new System.Drawing.Point(388, 192);
			this.progressRectangleAnalog.Name = "progressRectangleAnalog";
			this.progressRectangleAnalog.Size = new System.Drawing.Size(165, 40);
			this.progressRectangleAnalog.TabIndex = 18;
			// 
			// AnalogOutput
			// 
			this.AnalogOutput.AutoSize = true;
			this.AnalogOutput.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.AnalogOutput.Location = new System.Drawing.Point(400, 112);
			this.AnalogOutput.Name = "AnalogOutput";
			this.AnalogOutput.Size = new System.Drawing.Size(140, 16);
			this.AnalogOutput.TabIndex = 16;
			this.AnalogOutput.Text = "Analog Output (AO)";
			// 
			// lblAnalogmA
			// 
			this.lblAnalogmA.Location = new System.Drawing.Point(528, 152);
			this.lblAnalogmA.Name = "lblAnalogmA";
			this.lblAnalogmA.Size = new System.Drawing.Size(65, 23);
			this.lblAnalogmA.TabIndex = 14;
			this.lblAnalogmA.Text = "mA";
			// 
			// progressRectangleTestOP
			// 
			this.progressRectangleTestOP.Location = new System.Drawing.Point(11, 128);
			this.progressRectangleTestOP.Name = "progressRectangleTestOP";
			this.progressRectangleTestOP.Size = new System.Drawing.Size(165, 40);
			this.progressRectangleTestOP.TabIndex = 10;
			// 
			// labelTestoutputValue
			// 
			this.labelTestoutputValue.AutoSize = true;
			this.labelTestoutputValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelTestoutputValue.Location = new System.Drawing.Point(24, 32);
			this.labelTestoutputValue.Name = "labelTestoutputValue";
			this.labelTestoutputValue.Size = new System.Drawing.Size(127, 16);
			this.labelTestoutputValue.TabIndex = 6;
			this.labelTestoutputValue.Text = "Test output value";
			// 
			// labelTestPer
			// 
			this.labelTestPer.Location = new System.Drawing.Point(152, 96);
			this.labelTestPer.Name = "labelTestPer";
			this.labelTestPer.Size = new System.Drawing.Size(30, 30);
			this.labelTestPer.TabIndex = 5;
			this.labelTestPer.Text = "%";
			// 
			// labelTestMA
			// 
			this.labelTestMA.Location = new System.Drawing.Point(152, 64);
			this.labelTestMA.Name = "labelTestMA";
			this.labelTestMA.Size = new System.Drawing.Size(58, 23);
			this.labelTestMA.TabIndex = 4;
			this.labelTestMA.Text = "mA";
			// 
			// nummAToPer
			// 
			this.nummAToPer.DecimalPlaces = 4;
			this.nummAToPer.Increment = new System.Decimal(new int[4] { 4, 0, 0, 0});
			this.nummAToPer.Location = new System.Drawing.Point(32, 64);
			this.nummAToPer.Maximum = new System.Decimal(new int[4] { 216, 0, 0, 65536});
			this.nummAToPer.Minimum = new System.Decimal(new int[4] { 32, 0, 0, 65536});
			this.nummAToPer.Name = "nummAToPer";
			this.nummAToPer.Size = new System.Drawing.Size(120, 22);
			this.nummAToPer.TabIndex = 3;
			this.nummAToPer.Value = new System.Decimal(new int[4] { 4, 0, 0, 0});
			this.nummAToPer.TextChanged += new System.EventHandler(this.nummAToPer_TextChanged);
			this.nummAToPer.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
			// 
			// numPerTomA
			// 
			this.numPerTomA.DecimalPlaces = 2;
			this.numPerTomA.Increment = new System.Decimal(new int[4] { 25, 0, 0, 0});
			this.numPerTomA.Location = new System.Drawing.Point(32, 96);
			this.numPerTomA.Maximum = new System.Decimal(new int[4] { 110, 0, 0, 0});
			this.numPerTomA.Minimum = new System.Decimal(new int[4] { 5, 0, 0, -2147483648});
			this.numPerTomA.Name = "numPerTomA";
			this.numPerTomA.Size = new System.Drawing.Size(120, 22);
			this.numPerTomA.TabIndex = 2;
			this.numPerTomA.TextChanged += new System.EventHandler(this.numPerTomA_TextChanged);
			this.numPerTomA.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
			// 
			// TestOutput
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.grTestOutputValue);
			this.Name = "TestOutput";
			this.Size = new System.Drawing.Size(686, 352);
			this.grTestOutputValue.ResumeLayout(false);
			this.grTestOutputValue.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nummAToPer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPerTomA)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region ScreenMethods
		/// <summary>
		/// This method  sets the initial display 
		/// </summary>
		public void SetInitialDisplay(float fMin, float fMax, ParList argDataSet)
		{
			
			// Resets to the out-of-loop state and clears the guard so the later nummAToPer.Text
			// write is not skipped by the focus check in its TextChanged handler.
			bExecuteLoopTest = false;
			_InLoopTest = false;
			bIsAXR = false;

			// Without a device_type entry the method returns before any range or selector
			// visibility is applied.
			ParInfo pInfo = argDataSet.GetItemByID("device_type");
			if(pInfo == null)
				return;
			lblAOSelect.Visible = false;
			cmbAOSelect.Visible = false;
			// Only "RCCT3" shows the selector; choosing index 0 fires AO_Sel_indexChanged when the
			// index actually changes.
			if (pInfo.Label == "RCCT3")
			{
				lblAOSelect.Visible = true;
				cmbAOSelect.Visible = true;
				cmbAOSelect.SelectedIndex = 0;
				
			}
			else if (pInfo.Label == "AXR")
			{
				bIsAXR = true;
			}


			// All three bars share the percent range given by fMin and fMax.
			progressRectangleTestOP.m_fMaximum = fMax;
			progressRectangleAnalog.m_fMaximum = fMax;
			progressRectanglePrimary.m_fMaximum = fMax;
			progressRectangleTestOP.m_fMinimum = fMin;
			progressRectangleAnalog.m_fMinimum = fMin;
			progressRectanglePrimary.m_fMinimum = fMin;

			// The mA box gets the converted bounds, the percent box the raw ones; the
			// float-to-string-to-decimal round trip formats and parses in the current culture.
			float AOmin = clsUtilities.PercentTomA(fMin);
			float AOmax = clsUtilities.PercentTomA(fMax);

			nummAToPer.Minimum = decimal.Parse(AOmin.ToString());
			nummAToPer.Maximum = decimal.Parse(AOmax.ToString());
			numPerTomA.Minimum = decimal.Parse(fMin.ToString());
			numPerTomA.Maximum = decimal.Parse(fMax.ToString());
			// Because the guard is false, this runs nummAToPer_TextChanged, which rewrites
			// numPerTomA and the test bar when m_parList is set.
			nummAToPer.Text = "4";
			labelTestOP.Text = "0.00%";
			nummAToPer.ForeColor = System.Drawing.Color.Black;
			numPerTomA.ForeColor = System.Drawing.Color.Black;
			// Set after the text write, because the TextChanged handler would otherwise leave the
			// edit image showing.
			pictureBox1.Image = grTestOutputValue.imgValid;
			pictureBox2.Image = grTestOutputValue.imgValid;


			// Scale is chosen by exact float comparison. For example, fMin -1.25 with fMax 103.13f
			// selects strScale_1_25_103 (5), while fMin -1.25 with fMax 100 selects strScale_1_25
			// (4). An fMin matching none of the cases keeps the test bar's previous
			// ScaleSelection, which is then copied to the other two bars.
			if(fMin == -10)
			{
				progressRectangleTestOP.ScaleSelection = (int)ScaleRange.strScale_10;
			}
			if(fMin == 0)
			{
				progressRectangleTestOP.ScaleSelection = (int)ScaleRange.strScale_0;
			}
			if(fMin == -2.5)
			{
				progressRectangleTestOP.ScaleSelection = (int)ScaleRange.strScale_2_5;
			}

			if(fMin == -5)
			{
				progressRectangleTestOP.ScaleSelection = (int)ScaleRange.strScale_5;
			}

			if(fMin == -1.25)
			{
				if(fMax == 103.13f)
				{
					progressRectangleTestOP.ScaleSelection = (int)ScaleRange.strScale_1_25_103;
				}
				else
				{
					progressRectangleTestOP.ScaleSelection = (int)ScaleRange.strScale_1_25;
				}
			}
			// Copying the test bar's scale keeps the three bars in agreement after this call.
			progressRectangleAnalog.ScaleSelection = progressRectangleTestOP.ScaleSelection;
			progressRectanglePrimary.ScaleSelection = progressRectangleTestOP.ScaleSelection;
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// This property sets display when Auto Test is selected
		/// </summary>
		public bool AutoTestSelected
		{
			// Setter-only property. Selecting auto test disables both boxes and resets the mA text
			// with the guard cleared, so the percent box and bar follow; deselecting only
			// re-enables the boxes and keeps their values.
			set
			{
				_bAutoTestSelected = value;
				if(_bAutoTestSelected == true)
				{
					numPerTomA.Enabled = false;
					nummAToPer.Enabled = false;
					bExecuteLoopTest = false;
					nummAToPer.Text = "4";
					// Restores valid icons after the handler triggered by the text reset may have
					// set edit icons.
					pictureBox1.Image = grTestOutputValue.imgValid;
					pictureBox2.Image = grTestOutputValue.imgValid;
				}
				else
				{
					numPerTomA.Enabled = true;
					nummAToPer.Enabled = true;
				}
			}
		}
		/// <summary>
		/// This method sets display when device is in loop test 
		/// </summary>
		public void Screen_Excecuting()
		{
			// Marks the loop test as running: _InLoopTest makes UpdateParamDisplay drop PV updates
			// for non-AXR devices and enables OnKeyPress, and the group box repaints with a red
			// test-output frame and the in-loop-test image.
			_InLoopTest = true;
			bExecuteLoopTest = false;
			if (cmbAOSelect.Visible)
			{
				cmbAOSelect.Enabled = false;
			}
			grTestOutputValue.grTestOutput = Color.Red;
			grTestOutputValue.grPrimaryVar = Color.Black;
			grTestOutputValue.m_bInLoopTest = true;
			grTestOutputValue.Invalidate();

		}
		/// <summary>
		/// This mehtod sets display when device is out of loop test 
		/// </summary>
		public void Screen_Standby()
		{
			// When the parameter list has RCCT_exi_output_select, the selector's enabled state is
			// restored from it before the mA box is reset and the frame colours swap back.
			_InLoopTest = false;
			if (m_parList != null)
			{
				ParInfo parInfo1 = m_parList.GetItemByID("RCCT_exi_output_select");
				if (parInfo1 != null)
				{
					AOSelValidityUpdate(parInfo1);
				}
			}
			bExecuteLoopTest = false;
			nummAToPer.Text = "4";
			nummAToPer.ForeColor = System.Drawing.Color.Black;
			numPerTomA.ForeColor = System.Drawing.Color.Black;
			// Set after the text reset, because the TextChanged handler would otherwise leave the
			// edit image.
			pictureBox1.Image = grTestOutputValue.imgValid;
			pictureBox2.Image = grTestOutputValue.imgValid;
			grTestOutputValue.grTestOutput = Color.Black;
			grTestOutputValue.grPrimaryVar = Color.Red;
			grTestOutputValue.m_bInLoopTest = false;
			grTestOutputValue.Invalidate();
		}
		/// <summary>
		/// This method sets display when device is connected but not ready for test 
		/// </summary>
		public void Screen_Disabled()
		{
			// Locks the inputs without changing their values; in this class only the
			// AutoTestSelected setter given false re-enables the numeric boxes.
			_InLoopTest = false;
			if (cmbAOSelect.Visible)
			{
				cmbAOSelect.Enabled = false;
			}
			nummAToPer.Enabled = false;
			numPerTomA.Enabled = false;
			grTestOutputValue.grTestOutput = Color.Black;
			grTestOutputValue.grPrimaryVar = Color.Red;
			grTestOutputValue.m_bInLoopTest = false;
			grTestOutputValue.Invalidate();
		}
		/// <summary>
		/// This method updates the status of the test output value
		/// </summary>
		private void  UpdateTestOutputStatusDisplay(ParInfo pInfo)
		{	
            
			// Edited takes priority over a validity error when both flags are set; with neither
			// flag, both icons show valid.
			TStatusType bStatus = pInfo.Status;
			if((bStatus & TStatusType.stsEdited) != 0)
			{
				pictureBox1.Image = grTestOutputValue.imgEdit;
				pictureBox2.Image = grTestOutputValue.imgEdit;
			}
			else if((bStatus & TStatusType.stsErrValidity) != 0)
			{
				pictureBox1.Image = grTestOutputValue.imgError;
				pictureBox2.Image = grTestOutputValue.imgError;
			}
			else
			{
				pictureBox1.Image = grTestOutputValue.imgValid;
				pictureBox2.Image = grTestOutputValue.imgValid;
			}		
		}
		/// <summary>
		/// This method updates multiple parameters status using index 
		/// </summary>
		/// <param name="nIndex"> Index </param>  
		/// <param name="pInfo">Parameter Info Object </param>
		private void DisplayParamStatusByIndex(int nIndex, ParInfo pInfo)
		{
			// Returns quietly when the table is missing or the index is beyond its end.
			if(m_ActXItemList == null)
				return;
			if(m_ActXItemList.Count <= nIndex)
				return;
			
			ActXItemEntry pEntry = null;
			pEntry = (ActXItemEntry)m_ActXItemList[nIndex];			
			// Only entries whose status slot is a PictureBox are updated; display-mode entries
			// have null there.
			if (pEntry.StatusResID != null && pEntry.StatusResID is PictureBox)
			{

				PictureBox pPictureBox = (PictureBox)pEntry.StatusResID;
						
				TStatusType bStatus = pInfo.Status;
				// With neither status flag, the icon alternates between the two toggle images on
				// each update, so repeated reads make it blink; an icon showing any other image
				// switches to imgToggle1.
				if((bStatus & TStatusType.stsEdited) != 0)
					pPictureBox.Image = grTestOutputValue.imgEdit;
				else if((bStatus & TStatusType.stsErrValidity) != 0)
					pPictureBox.Image = grTestOutputValue.imgError;
				else
					if(pPictureBox.Image == grTestOutputValue.imgToggle1)
						pPictureBox.Image = grTestOutputValue.imgToggle2;
					else
						pPictureBox.Image = grTestOutputValue.imgToggle1;
			}
		}
		/// <summary>
		/// This method  updates the parameters display
		/// </summary>
		public void UpdateParamDisplay(object sender, ReaderEventArgs msg)
		{
			// The message payload is cast to ParInfo, so a payload of another type throws
			// InvalidCastException here.
			ParInfo pInfo = (ParInfo)msg.Message;
			if(pInfo == null)
				return;
			string strNameID = pInfo.NameID;
			if(strNameID == null)
				return;

			//Ignore updates while in loop test
			if(_InLoopTest && (!bIsAXR))
			{
				// During a loop test, non-AXR devices ignore these PV, pressure and temperature
				// updates, so the related fields and bar keep their pre-test values;
				// AXR_PV_percent_range is not in the list.
				bool bIgnoreParam = false;
				switch(strNameID)
				{
					case "pressure_value": 
					case "AXF_PV_percent_range":
					case "PV_percent_range":
					case "DYF_temp_value":
						bIgnoreParam = true;
						break;
					default:
						break;
				}
				if(bIgnoreParam == true)
					return;
			}
			
			//do not update when connecting
			if ((pInfo.Status & TStatusType.stsUpdateSource) != 0)
				return;


			/* Display parameters always changed by command,
			 * so it is not necessary to check status 
			 * and set it to invalid.
			 */

			switch(strNameID)
			{
				// Enables the selector only when the parameter value converts to 0.
				case "RCCT_exi_output_select": AOSelValidityUpdate(pInfo);
					break;
                case "AXF_PV_percent_range": 
				case "AXR_PV_percent_range":
				case "PV_percent_range":
                    // The bar gets the unrounded percentage and the label a two-place value;
                    // Decimal.Round rounds halves to even, so 12.345 shows as "12.34 %".
                    decimal disp3 = Convert.ToDecimal(pInfo.Value);
					progressRectanglePrimary.m_fillRect = disp3;
					progressRectanglePrimary.Invalidate();
					disp3 = decimal.Round(disp3, 2); // Round off to 2 places
					labelPV.Text = disp3.ToString() + " %";
					break;
				case "test_output_value":
					string strD = pInfo.Value.ToString();
					// The unboxing cast requires a boxed float. Values below 0.000008, including
					// zero and negatives, are shown as "4" instead of the raw reading.
					if((float)pInfo.Value < 0.000008f)
						strD = "4";
					// Clearing the guard lets nummAToPer_TextChanged process this programmatic
					// text and update the percent box and bar.
					bExecuteLoopTest = false;
					nummAToPer.Text = strD; 
					// Runs after the text write so the device's status replaces the edit icon the
					// TextChanged handler sets.
					UpdateTestOutputStatusDisplay(pInfo);
					break;
				// Pressure values
				default:
					// Find item in internal array
					int showIndex = -1;
					ActXItemEntry pEntry = null;
					// Linear first-match search; the first entry with a given NameID wins.
					for(int i=0; i<m_ActXItemList.Count; i++)
					{
						pEntry = (ActXItemEntry)m_ActXItemList[i];
						if(pEntry.NameID == strNameID)
						{
							showIndex = i;
							break;
						}
					}

					// Return if item is not found
					if(showIndex < 0)
						return;

					// Display value
					string strDisplay = "";
					// Enumerations show the caption for the value without touching the status
					// icon; a value that is neither enum nor float leaves the value text as it
					// was.
					if (pInfo.VariableType == TVariableType.vartypEnum)
					{
						EnumRange pEnumRange = new EnumRange();
						pEnumRange = pInfo.EnumRange;
						pEntry.ValResID.Text = pEnumRange.GetCaptionByValue(pInfo.Value2Int64());
					}
					else if(pInfo.Type == TValueType.valTypeFloat)
					{
						// DisplayFormat is spliced into a format item, so ":0.00" yields
						// "{0:0.00}"; it must begin with ':' or ',' to form a valid item.
						if(pInfo.DisplayFormat != "")
							strDisplay = string.Format("{0" + pInfo.DisplayFormat + "}", pInfo.Value);
						else
							strDisplay = DTMDataConverter.Float2String((float)pInfo.Value);
						
						pEntry.ValResID.Text = strDisplay;
						
						DisplayParamStatusByIndex(showIndex, pInfo);
					}
					// Only the pressure and DYF temperature entries take their heading from the
					// parameter's Label.
					if(pInfo.NameID == "DYF_temp_value" || pInfo.NameID == "pressure_value")
					{
						pEntry.LabelResID.Text = pInfo.Label; 
					}
					break;
			}
		}
		/// <summary>
		/// This method check validity of the test output value 
		/// </summary>
		public bool ValidTestOutputVal()
		{
			// Validity is read back from the mA box's colour, which the TextChanged handlers set
			// red on a rejected or unparsable entry.
			if(nummAToPer.ForeColor == Color.Red)
				return false;
			return true;
		}
        /// <summary>
        /// Any nonzero value locks the selector; Convert.ToInt32 throws when the value cannot be
        /// converted.
        /// </summary>
        public void AOSelValidityUpdate(ParInfo pInfo)
		{
				if(Convert.ToInt32(pInfo.Value) == 0) 
				{
					cmbAOSelect.Enabled = true; 
				}
				else
				{
					cmbAOSelect.Enabled = false; 	
				}
		}
		#endregion
		private void nummAToPer_TextChanged(object sender, System.EventArgs e)
		{
			// Skips writes made by numPerTomA's handler, which arrive without focus after the
			// guard is set; with the guard cleared, programmatic writes are processed.
			if(!nummAToPer.ContainsFocus && bExecuteLoopTest)
				return;
			try
			{
				if(m_parList == null)
				{
					return;
				}
				// A missing test_output_value entry, a parse failure or a conversion failure
				// throws, and the catch turns it into the red invalid display.
				ParInfo pInfo = m_parList.GetItemByID("test_output_value");
				bExecuteLoopTest = true;
				decimal dNumA = Decimal.Parse(nummAToPer.Text);
				decimal dVal = clsUtilities.mAToPercent(dNumA);
				// Writing the percent box re-enters numPerTomA_TextChanged, which returns at its
				// guard when that box lacks focus, because the flag is now true.
				numPerTomA.Text = dVal.ToString();
				// A valid mA value marks both icons as edited and moves the test bar; an invalid
				// one turns both boxes red and leaves the bar where it was.
				if (pInfo.IsValidInput(dNumA))
				{
					pictureBox1.Image = grTestOutputValue.imgEdit;
					pictureBox2.Image = grTestOutputValue.imgEdit;
					nummAToPer.ForeColor = System.Drawing.Color.Black;
					numPerTomA.ForeColor = System.Drawing.Color.Black;
					decimal e1 = Decimal.Round(dVal, 2); // Round off to 2 places
					labelTestOP.Text = e1.ToString() + " %";
					progressRectangleTestOP.m_fillRect = dVal;
					progressRectangleTestOP.Invalidate();
				}
				else
				{
					nummAToPer.ForeColor = System.Drawing.Color.Red;
					numPerTomA.ForeColor = System.Drawing.Color.Red;
					pictureBox1.Image = grTestOutputValue.imgInvalid;
					pictureBox2.Image = grTestOutputValue.imgInvalid;
					 
				}
			}
			catch(Exception )
			{
				nummAToPer.ForeColor = System.Drawing.Color.Red;
				numPerTomA.ForeColor = System.Drawing.Color.Red;
				pictureBox1.Image = grTestOutputValue.imgInvalid;
				pictureBox2.Image = grTestOutputValue.imgInvalid;
			}			
		}
		
		private void numPerTomA_TextChanged(object sender, System.EventArgs e)
		{
			// Mirrors nummAToPer_TextChanged in the other direction: converts percent to mA,
			// validates the mA result, and feeds the bar the percentage as typed.
			if(!numPerTomA.ContainsFocus && bExecuteLoopTest)
				return;
			try
			{
				if(m_parList == null)
				{
					return;
				}

				ParInfo pInfo = m_parList.GetItemByID("test_output_value");
				bExecuteLoopTest = true;
				decimal dNumPer = Decimal.Parse(numPerTomA.Text); // Numeric % value
				decimal dVal = clsUtilities.PercentTomA(dNumPer);
				nummAToPer.Text = Convert.ToString(dVal);
				if (pInfo.IsValidInput (dVal))	
				{
					nummAToPer.ForeColor = System.Drawing.Color.Black;
					numPerTomA.ForeColor = System.Drawing.Color.Black;
					pictureBox2.Image = grTestOutputValue.imgEdit;
					pictureBox1.Image = grTestOutputValue.imgEdit;
					decimal e1 = Decimal.Round(dNumPer, 2); // Round off to 2 places
					labelTestOP.Text = e1.ToString() + " %";
					progressRectangleTestOP.m_fillRect = dNumPer;
					progressRectangleTestOP.Invalidate();
				}
				else
				{
					nummAToPer.ForeColor = System.Drawing.Color.Red;
					numPerTomA.ForeColor = System.Drawing.Color.Red;
					pictureBox1.Image = grTestOutputValue.imgInvalid;
					pictureBox2.Image = grTestOutputValue.imgInvalid;
				}
			}
			catch(Exception )
			{
				nummAToPer.ForeColor = System.Drawing.Color.Red;
				numPerTomA.ForeColor = System.Drawing.Color.Red;
				pictureBox1.Image = grTestOutputValue.imgInvalid;
				pictureBox2.Image = grTestOutputValue.imgInvalid;
			}						
		}
		
		private void textBoxAnalogmA_TextChanged(object sender, System.EventArgs e)
		{
			// The percentage is clamped to numPerTomA's range, so with a range of -10 to 110, a
			// reading that converts to 115 shows "110 %" and a full bar.
			if(textBoxAnalogmA.Text != "")
			{
				decimal text = Decimal.Parse(textBoxAnalogmA.Text);
				decimal dVal = clsUtilities.mAToPercent(text);
				if(dVal < numPerTomA.Minimum)
					dVal = numPerTomA.Minimum;
				if(dVal > numPerTomA.Maximum)
					dVal = numPerTomA.Maximum;
				decimal value = Decimal.Round(dVal, 2); // Round off to 2 places
				labelAO.Text = value.ToString() + " %";
                progressRectangleAnalog.m_fillRect = value;
				// Refresh repaints at once, unlike the Invalidate used for the other bars.
				progressRectangleAnalog.Refresh();

			}
			
		}
		
		private void OnKeyPress(object sender, KeyPressEventArgs e)
		{
			// Shared by both numeric boxes; only Enter, during a loop test and with a non-red mA
			// box, commits a value.
			if(!_InLoopTest)
				return;
			if (e.KeyChar == '\r')
			{
				if(nummAToPer.ForeColor == Color.Red)
					return;
				if(m_modParent != null )
				{
					ParInfo pInfo = m_parList.GetItemByID("test_output_value");
					// Validates the mA text even when Enter was pressed in the percent box, since
					// that box's handler keeps the mA text in step.
					if (pInfo.IsValidInput(nummAToPer.Text))	
					{
						// Value and stsEdited flag are set before OnEnter_Press is called, so both
						// are in place when it runs.
						pInfo.EditValue = float.Parse(nummAToPer.Text);
						pInfo.Status |= TStatusType.stsEdited;
						m_modParent.OnEnter_Press();
					}			
				}
				
			}
		}
		
		private void AO_Sel_indexChanged(object sender, EventArgs e)
		{
			// Index 0 writes 1 and index 1 writes 2; any other index, such as -1, leaves the
			// parameter unchanged but still calls RefreshProcessVar.
			if (m_parList == null)
			{
				return;
			}
			ParInfo pInfo = m_parList.GetItemByID("RCCT_a_output_select");
			if (pInfo == null)
			{
				return;
			}
			switch(cmbAOSelect.SelectedIndex.ToString())
			{
				case "0" :
					pInfo.Value = 1;
					break;
				case "1":
					pInfo.Value = 2;
					break;
			}
			m_modParent.RefreshProcessVar();
		}
		/// <summary>
		/// Loads the status and state bitmaps from embedded resources and paints three dashed
		/// frames, the loop-state image and an arrow over the base group box.
		/// </summary>
		public class testOutputSCGroupBox : ModuleControls.SCGroupBox
		{
			/// <summary>
			/// Picks which state image OnPaint draws; the Screen_ methods set it before
			/// invalidating.
			/// </summary>
			public bool m_bInLoopTest;
			public System.Drawing.Bitmap imgEdit;
			public System.Drawing.Bitmap imgValid;
			public System.Drawing.Bitmap imgToggle1;
			public System.Drawing.Bitmap imgToggle2;
			public System.Drawing.Bitmap imgError;
			public System.Drawing.Bitmap imgInvalid;
			private System.Drawing.Bitmap imgArrow, imgInLoopTest, imgOffLoopTest;
			/// <summary>
			/// Overwritten on each paint with that paint's Graphics object, which is only usable
			/// during that OnPaint call.
			/// </summary>
			public System.Drawing.Graphics gr;
			/// <summary>
			/// Frame colours for the test output and primary variable regions; the Screen_ methods
			/// swap them between red and black.
			/// </summary>
			public Color grTestOutput = System.Drawing.Color.Black;
			public Color grPrimaryVar = System.Drawing.Color.Red;
			
			public testOutputSCGroupBox()
			{
				m_bInLoopTest = false;
				grTestOutput = System.Drawing.Color.Black;
				grPrimaryVar =  System.Drawing.Color.Red;
				// GetManifestResourceStream returns null for a name that is not embedded, and the
				// Bitmap constructor then throws, so these names must match the assembly's
				// resources.
				imgEdit = new System.Drawing.Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("DTMLoopTestModule.state_edit.bmp"));
				imgValid = new System.Drawing.Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("DTMLoopTestModule.state_valid.bmp"));
				imgToggle1 = new System.Drawing.Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("DTMLoopTestModule.state_validToggle1.bmp"));
				imgToggle2 = new System.Drawing.Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("DTMLoopTestModule.state_validToggle2.bmp"));
				imgError = new System.Drawing.Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("DTMLoopTestModule.state_error.bmp"));
				imgInvalid = new System.Drawing.Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("DTMLoopTestModule.state_invalid.bmp"));
				// Each image's top-left pixel becomes its transparent colour, except imgInvalid,
				// which uses white.
				imgEdit.MakeTransparent(imgEdit.GetPixel(0, 0));
				imgValid.MakeTransparent(imgValid.GetPixel(0, 0));
				imgToggle1.MakeTransparent(imgToggle1.GetPixel(0, 0));
				imgToggle2.MakeTransparent(imgToggle2.GetPixel(0, 0));
				imgError.MakeTransparent(imgError.GetPixel(0, 0));
				imgInvalid.MakeTransparent(System.Drawing.Color.White);
				imgArrow = new System.Drawing.Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("DTMLoopTestModule.arrow.bmp"));
				imgInLoopTest = new System.Drawing.Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("DTMLoopTestModule.stop_EJX.bmp"));
				imgOffLoopTest= new System.Drawing.Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("DTMLoopTestModule.start_EJX.bmp"));
				imgArrow.MakeTransparent(imgArrow.GetPixel(0, 0));
				imgInLoopTest.MakeTransparent(imgInLoopTest.GetPixel(0, 0));
				imgOffLoopTest.MakeTransparent(imgOffLoopTest.GetPixel(0, 0));
			}
			protected override void OnPaint(PaintEventArgs e)
			{
				base.OnPaint(e);
				// Drawing the In Loop Label1
				Graphics gr = e.Graphics;
				this.gr = gr;
				// Scale factors relative to 96 DPI: at 144 DPI every coordinate and size is
				// multiplied by 1.5, so the state image lands at (367, 192).
				float dpiX = this.gr.DpiX / 96.0F ;
				float dpiY = this.gr.DpiY / 96.0F ;
				if(m_bInLoopTest)
				{
					if(imgInLoopTest != null)
					{
						gr.DrawImage(imgInLoopTest, (int)(245 * dpiX), (int)(128 * dpiY), (int)(imgInLoopTest.Width * dpiX), (int)(imgInLoopTest.Height * dpiY));
					}
				}
				else
				{
					if(imgOffLoopTest != null)
					{
						gr.DrawImage(imgOffLoopTest, (int)(245 * dpiX), (int)(128 * dpiY), (int)(imgOffLoopTest.Width * dpiX), (int)(imgOffLoopTest.Height * dpiY));
					}
				}
				if (imgArrow != null )
				{
					gr.DrawImage(imgArrow, (int)(620 * dpiX), (int)(160 * dpiY), (int)(imgArrow.Width * dpiX), (int)(imgArrow.Height * dpiY));
				} 
				
				// Three frames: the test output region coloured by grTestOutput, the analog output
				// region always red, and the primary variable region coloured by grPrimaryVar.
				Pen p = new Pen(grTestOutput, (int)(2 * dpiX));
				p.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
				gr.DrawRectangle(p, (int)(10 * dpiX), (int)(20 * dpiY), (int)(235 * dpiX), (int)(160 * dpiY));
				
				p = new Pen(Color.Red, (int)(2 * dpiX));
				p.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
				gr.DrawRectangle(p, (int)(385 * dpiX), (int)(100 * dpiY), (int)(235 * dpiX), (int)(140 * dpiY));
				p.Dispose();
				p = new Pen(grPrimaryVar, (int)(2 * dpiX));
				p.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
				gr.DrawRectangle(p, (int)(10 * dpiX), (int)(190 * dpiY), (int)(235 * dpiX), (int)(140 * dpiY));
				p.Dispose();
			}
		}
	}
}

/*
 * Displays four process variable slots (PV, SV, TV and 4V) and an analog output panel as a
 * WinForms user control that is fed by parameter updates. Initialize binds a fixed list of
 * ActXItemEntry slots to the text boxes, labels, units and status pictures, and adds companion
 * controls for the SV, TV and 4V groups at runtime. UpdateParamDisplay routes each update. A
 * change of a variable code runs ReOrganizeViewList, which rebinds slot parameter names through
 * SetToVarID and shows or hides groups through VarGrpNotUsed, and then RefreshView repaints every
 * bound slot and the sensor range texts. The backup state recolours the SV group and disables the
 * PV group. Methods that read the collection need Initialize to have run first, and Disconnect
 * drops the collection.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;

using BelneDor;
using ModuleControls;


namespace DTMYtaProcessVariable
{
	public class ctlYtaPV : System.Windows.Forms.UserControl, BelneDor.IActXDisplayParameter
	{        
        /// <summary>
        /// Variable codes as read from the *_variable_code parameters and used as keys of the
        /// lookup tables; SetToVarID also reuses SENS1..AVG (0..3) as the list index of the PV, SV,
        /// TV and 4V slots.
        /// </summary>
        private const int SENS1     = 0;
        private const int SENS2     = 1;
        private const int DIFF      = 2;
        private const int AVG       = 3;
        private const int S1_TM     = 4;
        private const int S2_TM     = 5;
        private const int TERM      = 6;
        /// <summary>
        /// Code that marks a slot as unassigned: SetToVarID clears its parameter names and
        /// VarGrpNotUsed shows the Not Used caption instead of the slot's controls.
        /// </summary>
        private const int NOT_USED  = 250;
        private const int CONST_SPERATOR = 8;             

        protected float fUSL;
        protected float fLSL;
        protected float fURV;
        protected float fLRV;

        /// <summary>
        /// Maps each variable code 0..6 to the name of its measured-value parameter; SetToVarID
        /// binds a slot's main entry to the looked-up name.
        /// </summary>
        private Hashtable htPVarLookUp;
        /// <summary>
        /// Upper and lower sensor limit parameter names keyed by the same seven codes.
        /// </summary>
        private Hashtable htUslVarLookUp;
        private Hashtable htLslVarLookUp;
       
        /// <summary>
        /// Source for every lookup by name ID; set by Initialize and set to null by Disconnect.
        /// </summary>
        private SdkActXParList m_ParCollection;
        /// <summary>
        /// Slots in a fixed order that other methods index directly: 0-3 are the main PV, SV, TV
        /// and 4V values, 4-7 their companions (txtPV2, txtSVc, txtTVc, txt4Vc), 8 the AO mA value,
        /// 9 the AO lower range and 10 the AO upper range. SetToVarID relies on each companion
        /// sitting exactly four positions after its main slot.
        /// </summary>
        private ArrayList m_ActXItemList;
        private ModuleControls.SCGroupBox grpPV;
        private ModuleControls.SCGroupBox grpSV;
        private ModuleControls.SCGroupBox grpTV;
        private ModuleControls.SCGroupBox grp4V;
        private System.Windows.Forms.Label lblPV;
        private ModuleControls.SCTextBox txtPV1;
        private System.Windows.Forms.Label unitPV1;
        private System.Windows.Forms.PictureBox statusPV1;
        private System.Windows.Forms.PictureBox statusSV;
        private System.Windows.Forms.Label unitSV;
        private ModuleControls.SCTextBox txtSV;
        private System.Windows.Forms.Label lblSV;
        private System.Windows.Forms.PictureBox statusTV;
        private System.Windows.Forms.Label unitTV;
        private ModuleControls.SCTextBox txtTV;
        private System.Windows.Forms.Label lblTV;
        private System.Windows.Forms.PictureBox status4V;
        private System.Windows.Forms.Label unit4V;
        private ModuleControls.SCTextBox txt4V;
        private System.Windows.Forms.Label lbl4V;

        private System.Windows.Forms.Label lblSVc;
        private ModuleControls.SCTextBox txtSVc;
        private System.Windows.Forms.Label lblTVc;
        private ModuleControls.SCTextBox txtTVc;
        private System.Windows.Forms.Label lbl4Vc;
        private ModuleControls.SCTextBox txt4Vc;
        private ModuleControls.SCGroupBox grpAO;
        private ModuleControls.SCTextBox txtPV2;
        private System.Windows.Forms.Label unitAO2;
        private ModuleControls.SCTextBox txtAO2;
        private System.Windows.Forms.PictureBox statusAO1;
        private System.Windows.Forms.Label unitAO1;
        private ModuleControls.SCTextBox txtAO1;
        private System.Windows.Forms.Label lblAO1;

        private System.ComponentModel.Container components = null;        

        /// <summary>
        /// Status icons that DisplayStatusByIndex picks from the parameter state; their white
        /// pixels are made transparent in the constructor.
        /// </summary>
        public Bitmap imgToggle1 = null;
        protected Bitmap imgUndefined = null;
        protected Bitmap imgDefault = null;

        private ProgressRectangle progressRectangle;
        private Label label2;
        public Label labelPrimary;
        public Label label1;
        public Label labelProcessRectangle1;
        public Label labelProcessRectangle2;
        public Label label3;
        public Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private Label label9;
        private Label lblPVc;
        private SCGroupBox scGroupBox1;
        /// <summary>
        /// Large Not Used captions that VarGrpNotUsed shows in place of a group's controls when the
        /// slot's code is NOT_USED.
        /// </summary>
        private Label SV_NotUsed;
        private Label TV_NotUsed;
        private Label FV_NotUsed;
        private Label lblAoUrv;
        private Label lblAoLrv;
        private TextBox txtAoUrv;
        private TextBox txtAoLrv;
        private Label unitAoRV;
        /// <summary>
        /// Backup mode banner inside grpSV; its text, colour and visibility are set by
        /// UpdateBackupMode.
        /// </summary>
        private Label lblBackup;
        private PictureBox pictureBox1;
        /// <summary>
        /// statusAO2 mirrors statusAO1's image; the other pictures are companion status icons, and
        /// the last three are created in Initialize.
        /// </summary>
        private PictureBox statusAO2;
        private PictureBox statusPV2;
        private PictureBox statusSVc;
        private PictureBox statusTVc;
        private PictureBox status4Vc;
        public Bitmap imgToggle2 = null;

        /// <summary>
        /// Builds the designer layout, fills the code-to-name tables and loads the status bitmaps;
        /// no parameter data is read until Initialize.
        /// </summary>
        public ctlYtaPV()
		{
			InitializeComponent();

            this.fUSL = -1;
            this.fLSL = -1;
            this.fURV = -1;
            this.fLRV = -1;

            // Bounds of the progress bar, whose fill DisplayValueByIndex sets to the AO value in
            // percent.
            this.progressRectangle.m_fMaximum = 110f;
            this.progressRectangle.m_fMinimum = 2.5f;
         
			m_ActXItemList = new ArrayList();
            
            htPVarLookUp = new Hashtable();
            htPVarLookUp.Add(SENS1, "sensor1_measure_digital_value");
            htPVarLookUp.Add(SENS2, "sensor2_measure_digital_value");
            htPVarLookUp.Add(DIFF, "diff_measure_digital_value");
            htPVarLookUp.Add(AVG, "avrg_measure_digital_value");
            htPVarLookUp.Add(S1_TM, "s1_tm_measure_digital_value");
            htPVarLookUp.Add(S2_TM, "s2_tm_measure_digital_value");
            htPVarLookUp.Add(TERM, "term_temp_digital_value");

            htUslVarLookUp = new Hashtable();
            htUslVarLookUp.Add(SENS1, "sensor1_upper_sensor_limit");
            htUslVarLookUp.Add(SENS2, "sensor2_upper_sensor_limit");
            htUslVarLookUp.Add(DIFF, "diff_measure_upper_sensor_limit");
            htUslVarLookUp.Add(AVG, "avrg_measure_upper_sensor_limit");
            htUslVarLookUp.Add(S1_TM, "s1_tm_measure_upper_sensor_limit");
            htUslVarLookUp.Add(S2_TM, "s2_tm_measure_upper_sensor_limit");
            htUslVarLookUp.Add(TERM, "term_temp_upper_sensor_limit");

            htLslVarLookUp = new Hashtable();
            htLslVarLookUp.Add(SENS1, "sensor1_lower_sensor_limit");
            htLslVarLookUp.Add(SENS2, "sensor2_lower_sensor_limit");
            htLslVarLookUp.Add(DIFF, "diff_measure_lower_sensor_limit");
            htLslVarLookUp.Add(AVG, "avrg_measure_lower_sensor_limit");
            htLslVarLookUp.Add(S1_TM, "s1_tm_measure_lower_sensor_limit");
            htLslVarLookUp.Add(S2_TM, "s2_tm_measure_lower_sensor_limit");
            htLslVarLookUp.Add(TERM, "term_temp_lower_sensor_limit");

            // The bitmaps are embedded resources looked up by these exact names; a missing one
            // gives a null stream, the Bitmap constructor throws, and construction of the control
            // fails.
            this.imgToggle1 = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("DTMYtaProcessVariable.state_validToggle1.bmp"));
            this.imgToggle2 = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("DTMYtaProcessVariable.state_validToggle2.bmp"));
            this.imgDefault = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("DTMYtaProcessVariable.state_default.bmp"));
            this.imgUndefined = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("DTMYtaProcessVariable.state_undefined.bmp"));

            // Turns pure white into transparency so the icons show the parent background.
            TransparentImage(ref imgToggle1);
            TransparentImage(ref imgToggle2);
            TransparentImage(ref imgDefault);
            TransparentImage(ref imgUndefined);

            // Separator image for pictureBox1 in the AO group, which sizes itself to the image
            // because of AutoSize.
            Bitmap myImage = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("DTMYtaProcessVariable.line.bmp"));
            TransparentImage(ref myImage);
            this.pictureBox1.Image = myImage;            
		}

        /// <summary>
        /// Visits every pixel column by column. Each pure white pixel (R, G and B all 255) calls
        /// MakeTransparent for that colour, which makes all white pixels of the bitmap transparent.
        /// A 24x16 icon costs 384 GetPixel reads. The ref parameter is never reassigned, so the
        /// caller's bitmap is changed in place.
        /// </summary>
        private void TransparentImage(ref Bitmap bitmap)
        {
            
            int ImageSizeX = bitmap.Width;
            int ImageSizeY = bitmap.Height;

            for (int x = 0; x < ImageSizeX; x++)
            {
                for (int y = 0; y < ImageSizeY; y++)
                {
                    Color aColor = bitmap.GetPixel(x, y);
                    if (aColor.R == 255 && aColor.B == 255 && aColor.G == 255)
                    {
                        bitmap.MakeTransparent(bitmap.GetPixel(x, y));
                    }
                }
            }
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

		
		#region Component Designer generated code

		/// <summary>
		/// Designer layout: scGroupBox1 on the left stacks the PV, SV, TV and 4V groups (376x112
		/// each, at y 16, 123, 231 and 340), each holding a label, value box, unit and status
		/// picture at matching positions. grpAO on the right holds the mA and percent boxes, the
		/// progress bar, the range boxes and hidden scale legends. Initialize blanks the
		/// placeholder texts set here.
		/// </summary>
		private void InitializeComponent()
		{
			this.label6 = new System.Windows.Forms.Label();
			this.labelProcessRectangle2 = new System.Windows.Forms.Label();
			this.labelProcessRectangle1 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.labelPrimary = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.grpAO = new ModuleControls.SCGroupBox();
			this.statusAO2 = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.unitAoRV = new System.Windows.Forms.Label();
			this.lblAoUrv = new System.Windows.Forms.Label();
			this.lblAoLrv = new System.Windows.Forms.Label();
			this.txtAoUrv = new System.Windows.Forms.TextBox();
			this.txtAoLrv = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.progressRectangle = new ProgressRectangle();
			this.unitAO2 = new System.Windows.Forms.Label();
			this.txtAO2 = new ModuleControls.SCTextBox();
			this.statusAO1 = new System.Windows.Forms.PictureBox();
			this.unitAO1 = new System.Windows.Forms.Label();
			this.txtAO1 = new ModuleControls.SCTextBox();
			this.lblAO1 = new System.Windows.Forms.Label();
			this.scGroupBox1 = new ModuleControls.SCGroupBox();
			this.grpPV = new ModuleControls.SCGroupBox();
			this.txtPV1 = new ModuleControls.SCTextBox();
			this.statusPV2 = new System.Windows.Forms.PictureBox();
			this.lblPVc = new System.Windows.Forms.Label();
			this.txtPV2 = new ModuleControls.SCTextBox();
			this.statusPV1 = new System.Windows.Forms.PictureBox();
			this.unitPV1 = new System.Windows.Forms.Label();
			this.lblPV = new System.Windows.Forms.Label();
			this.grpSV = new ModuleControls.SCGroupBox();
			this.txtSV = new ModuleControls.SCTextBox();
			this.lblBackup = new System.Windows.Forms.Label();
			this.SV_NotUsed = new System.Windows.Forms.Label();
			this.statusSV = new System.Windows.Forms.PictureBox();
			this.unitSV = new System.Windows.Forms.Label();
			this.lblSV = new System.Windows.Forms.Label();
			this.grpTV = new ModuleControls.SCGroupBox();
			this.TV_NotUsed = new System.Windows.Forms.Label();
			this.statusTV = new System.Windows.Forms.PictureBox();
			this.unitTV = new System.Windows.Forms.Label();
			this.txtTV = new ModuleControls.SCTextBox();
			this.lblTV = new System.Windows.Forms.Label();
			this.grp4V = new ModuleControls.SCGroupBox();
			this.txt4V = new ModuleControls.SCTextBox();
			this.FV_NotUsed = new System.Windows.Forms.Label();
			this.status4V = new System.Windows.Forms.PictureBox();
			this.unit4V = new System.Windows.Forms.Label();
			this.lbl4V = new System.Windows.Forms.Label();
			this.grpAO.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.statusAO2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusAO1)).BeginInit();
			this.scGroupBox1.SuspendLayout();
			this.grpPV.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.statusPV2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusPV1)).BeginInit();
			this.grpSV.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.statusSV)).BeginInit();
			this.grpTV.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.statusTV)).BeginInit();
			this.grp4V.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.status4V)).BeginInit();
			this.SuspendLayout();
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(0, 0);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(100, 23);
			this.label6.TabIndex = 0;
			// 
			// labelProcessRectangle2
			// 
			this.labelProcessRectangle2.Location = new System.Drawing.Point(0, 0);
			this.labelProcessRectangle2.Name = "labelProcessRectangle2";
			this.labelProcessRectangle2.Size = new System.Drawing.Size(100, 23);
			this.labelProcessRectangle2.TabIndex = 0;
			// 
			// labelProcessRectangle1
			// 
			this.labelProcessRectangle1.Location = new System.Drawing.Point(0, 0);
			this.labelProcessRectangle1.Name = "labelProcessRectangle1";
			this.labelProcessRectangle1.Size = new System.Drawing.Size(100, 23);
			this.labelProcessRectangle1.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 23);
			this.label1.TabIndex = 0;
			// 
			// labelPrimary
			// 
			this.labelPrimary.Location = new System.Drawing.Point(0, 0);
			this.labelPrimary.Name = "labelPrimary";
			this.labelPrimary.Size = new System.Drawing.Size(100, 23);
			this.labelPrimary.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(0, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 23);
			this.label2.TabIndex = 0;
			// 
			// label9
			// 
			this.label9.Font = new Font("Microsoft Sans Serif", 11.25f, 
				FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
			this.label9.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			this.label9.Location = new System.Drawing.Point(72, 0);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(258, 16);
			this.label9.TabIndex = 37;
			this.label9.Text = "Process Input";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// grpAO
			// 
			this.grpAO.BackgroundColor = System.Drawing.SystemColors.Control;
			this.grpAO.BackgroundGradientColor = System.Drawing.SystemColors.Control;
			this.grpAO.BackgroundGradientMode = ModuleControls.SCGroupBox.GroupBoxGradientMode.None;
			this.grpAO.BorderColor = System.Drawing.Color.MediumBlue;
			this.grpAO.BorderThickness = 2F;
			this.grpAO.Controls.Add(this.statusAO2);
			this.grpAO.Controls.Add(this.pictureBox1);
			this.grpAO.Controls.Add(this.unitAoRV);
			this.grpAO.Controls.Add(this.lblAoUrv);
			this.grpAO.Controls.Add(this.lblAoLrv);
			this.grpAO.Controls.Add(this.txtAoUrv);
			this.grpAO.Controls.Add(this.txtAoLrv);
			this.grpAO.Controls.Add(this.label8);
			this.grpAO.Controls.Add(this.label7);
			this.grpAO.Controls.Add(this.label5);
			this.grpAO.Controls.Add(this.label4);
			this.grpAO.Controls.Add(this.label3);
			this.grpAO.Controls.Add(this.progressRectangle);
			this.grpAO.Controls.Add(this.unitAO2);
			this.grpAO.Controls.Add(this.txtAO2);
			this.grpAO.Controls.Add(this.statusAO1);
			this.grpAO.Controls.Add(this.unitAO1);
			this.grpAO.Controls.Add(this.txtAO1);
			this.grpAO.Controls.Add(this.lblAO1);
			this.grpAO.CustomGroupBoxColor = System.Drawing.SystemColors.Control;
			this.grpAO.Font = new Font("Arial", 9F, 
				FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			this.grpAO.GroupImage = null;
			this.grpAO.GroupTitle = "The Grouper";
			this.grpAO.Location = new System.Drawing.Point(408, 0);
			this.grpAO.Name = "grpAO";
			this.grpAO.PaintGroupBox = false;
			this.grpAO.RoundCorners = 1;
			this.grpAO.ShadowColor = System.Drawing.SystemColors.ControlDark;
			this.grpAO.ShadowControl = false;
			this.grpAO.ShadowThickness = 3;
			this.grpAO.Size = new System.Drawing.Size(248, 258);
			this.grpAO.spTextBox = false;
			this.grpAO.TabIndex = 20;
			this.grpAO.TabStop = false;
			// 
			// statusAO2
			// 
			this.statusAO2.Location = new System.Drawing.Point(192, 85);
			this.statusAO2.Name = "statusAO2";
			this.statusAO2.Size = new System.Drawing.Size(24, 16);
			this.statusAO2.TabIndex = 43;
			this.statusAO2.TabStop = false;
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox1.Location = new System.Drawing.Point(58, 180);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(101, 11);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 42;
			this.pictureBox1.TabStop = false;
			// 
			// unitAoRV
			// 
			this.unitAoRV.Font = new Font("Microsoft Sans Serif", 9F, 
				FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			this.unitAoRV.Location = new System.Drawing.Point(188, 200);
			this.unitAoRV.Name = "unitAoRV";
			this.unitAoRV.Size = new System.Drawing.Size(58, 23);
			this.unitAoRV.TabIndex = 41;
			this.unitAoRV.Text = "label12";
			// 
			// lblAoUrv
			// 
			this.lblAoUrv.AutoSize = true;
			this.lblAoUrv.Font = new Font("Microsoft Sans Serif", 9F, 
				FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			this.lblAoUrv.Location = new System.Drawing.Point(144, 224);
			this.lblAoUrv.Name = "lblAoUrv";
			this.lblAoUrv.Size = new System.Drawing.Size(32, 15);
			this.lblAoUrv.TabIndex = 40;
			this.lblAoUrv.Text = "URV";
			// 
			// lblAoLrv
			// 
			this.lblAoLrv.AutoSize = true;
			this.lblAoLrv.Font = new Font("Microsoft Sans Serif", 9F, 
				FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			this.lblAoLrv.Location = new System.Drawing.Point(48, 224);
			this.lblAoLrv.Name = "lblAoLrv";
			this.lblAoLrv.Size = new System.Drawing.Size(30, 15);
			this.lblAoLrv.TabIndex = 39;
			this.lblAoLrv.Text = "LRV";
			// 
			// txtAoUrv
			// 
			this.txtAoUrv.BorderStyle = BorderStyle.None;
			this.txtAoUrv.Location = new System.Drawing.Point(120, 200);
			this.txtAoUrv.Name = "txtAoUrv";
			this.txtAoUrv.ReadOnly = true;
			this.txtAoUrv.Size = new System.Drawing.Size(64, 14);
			this.txtAoUrv.TabIndex = 38;
			this.txtAoUrv.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// txtAoLrv
			// 
			this.txtAoLrv.BorderStyle = BorderStyle.None;
			this.txtAoLrv.Location = new System.Drawing.Point(32, 200);
			this.txtAoLrv.Name = "txtAoLrv";
			this.txtAoLrv.ReadOnly = true;
			this.txtAoLrv.Size = new System.Drawing.Size(64, 14);
			this.txtAoLrv.TabIndex = 37;
			this.txtAoLrv.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// label8
			// 
			this.label8.Font = new Font("Microsoft Sans Serif", 11.25f, 
				FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
			this.label8.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			this.label8.Location = new System.Drawing.Point(19, 0);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(209, 24);
			this.label8.TabIndex = 36;
			this.label8.Text = "Analog Output";
			this.label8.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(192, 160);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(18, 15);
			this.label7.TabIndex = 35;
			this.label7.Text = "%";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(192, 120);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(24, 16);
			this.label5.TabIndex = 34;
			this.label5.Text = "mA";
			// 
			// label4
			// 
			this.label4.Font = new Font("Arial", 8F);
			this.label4.Location = new System.Drawing.Point(66, 244);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(176, 11);
			this.label4.TabIndex = 33;
			this.label4.Text = "-2.5 0     25    50    75    100 110";
			this.label4.Visible = false;
			// 
			// label3
			// 
			this.label3.Font = new Font("Arial", 8F);
			this.label3.Location = new System.Drawing.Point(38, 239);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(168, 11);
			this.label3.TabIndex = 32;
			this.label3.Text = "3.6 4      8     12    16    20 21.6";
			this.label3.Visible = false;
			// 
			// progressRectangle
			// 
			this.progressRectangle.Location = new System.Drawing.Point(30, 123);
			this.progressRectangle.Name = "progressRectangle";
			this.progressRectangle.Size = new System.Drawing.Size(168, 52);
			this.progressRectangle.TabIndex = 12;
			// 
			// unitAO2
			// 
			this.unitAO2.AutoSize = true;
			this.unitAO2.Location = new System.Drawing.Point(136, 85);
			this.unitAO2.Name = "unitAO2";
			this.unitAO2.Size = new System.Drawing.Size(18, 15);
			this.unitAO2.TabIndex = 11;
			this.unitAO2.Text = "%";
			// 
			// txtAO2
			// 
			this.txtAO2.BorderColor = System.Drawing.Color.Blue;
			this.txtAO2.BorderStyle = BorderStyle.None;
			this.txtAO2.BorderWidth = 1;
			this.txtAO2.Font = new Font("Microsoft Sans Serif", 9F, 
				FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			this.txtAO2.InnerBorderColor = System.Drawing.Color.White;
			this.txtAO2.Location = new System.Drawing.Point(48, 85);
			this.txtAO2.Name = "txtAO2";
			this.txtAO2.ReadOnly = true;
			this.txtAO2.Size = new System.Drawing.Size(72, 14);
			this.txtAO2.TabIndex = 10;
			// 
			// statusAO1
			// 
			this.statusAO1.Location = new System.Drawing.Point(192, 61);
			this.statusAO1.Name = "statusAO1";
			this.statusAO1.Size = new System.Drawing.Size(24, 16);
			this.statusAO1.TabIndex = 9;
			this.statusAO1.TabStop = false;
			// 
			// unitAO1
			// 
			this.unitAO1.AutoSize = true;
			this.unitAO1.Font = new Font("Microsoft Sans Serif", 9F, 
				FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			this.unitAO1.Location = new System.Drawing.Point(136, 61);
			this.unitAO1.Name = "unitAO1";
			this.unitAO1.Size = new System.Drawing.Size(50, 15);
			this.unitAO1.TabIndex = 8;
			this.unitAO1.Text = "unitAO1";
			// 
			// txtAO1
			// 
			this.txtAO1.BorderColor = System.Drawing.Color.Blue;
			this.txtAO1.BorderStyle = BorderStyle.None;
			this.txtAO1.BorderWidth = 1;
			this.txtAO1.Font = new Font("Microsoft Sans Serif", 9F, 
				FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			this.txtAO1.InnerBorderColor = System.Drawing.Color.White;
			this.txtAO1.Location = new System.Drawing.Point(48, 61);
			this.txtAO1.Name = "txtAO1";
			this.txtAO1.Size = new System.Drawing.Size(72, 14);
			this.txtAO1.TabIndex = 7;
			this.txtAO1.Text = "txtAO1";
			// 
			// lblAO1
			// 
			this.lblAO1.AutoSize = true;
			this.lblAO1.Font = new Font("Microsoft Sans Serif", 9.75F, 
				FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
			this.lblAO1.Location = new System.Drawing.Point(16, 29);
			this.lblAO1.Name = "lblAO1";
			this.lblAO1.Size = new System.Drawing.Size(54, 16);
			this.lblAO1.TabIndex = 6;
			this.lblAO1.Text = "lblAO1";
			// 
			// scGroupBox1
			// 
			this.scGroupBox1.BackgroundColor = System.Drawing.SystemColors.Control;
			this.scGroupBox1.BackgroundGradientColor = System.Drawing.SystemColors.Control;
			this.scGroupBox1.BackgroundGradientMode = ModuleControls.SCGroupBox.GroupBoxGradientMode.None;
			this.scGroupBox1.BorderColor = System.Drawing.Color.MediumBlue;
			this.scGroupBox1.BorderThickness = 2F;
			this.scGroupBox1.Controls.Add(this.grpPV);
			this.scGroupBox1.Controls.Add(this.grpSV);
			this.scGroupBox1.Controls.Add(this.grpTV);
			this.scGroupBox1.Controls.Add(this.grp4V);
			this.scGroupBox1.CustomGroupBoxColor = System.Drawing.SystemColors.Control;
			this.scGroupBox1.GroupImage = null;
			this.scGroupBox1.GroupTitle = "The Grouper";
			this.scGroupBox1.Location = new System.Drawing.Point(8, 0);
			this.scGroupBox1.Name = "scGroupBox1";
			this.scGroupBox1.PaintGroupBox = false;
			this.scGroupBox1.RoundCorners = 1;
			this.scGroupBox1.ShadowColor = System.Drawing.SystemColors.ControlDark;
			this.scGroupBox1.ShadowControl = false;
			this.scGroupBox1.ShadowThickness = 3;
			this.scGroupBox1.Size = new System.Drawing.Size(392, 459);
			this.scGroupBox1.spTextBox = false;
			this.scGroupBox1.TabIndex = 38;
			this.scGroupBox1.TabStop = false;
			// 
			// grpPV
			// 
			this.grpPV.BackgroundColor = System.Drawing.SystemColors.Control;
			this.grpPV.BackgroundGradientColor = System.Drawing.SystemColors.Control;
			this.grpPV.BackgroundGradientMode = ModuleControls.SCGroupBox.GroupBoxGradientMode.None;
			this.grpPV.BorderColor = System.Drawing.Color.MediumBlue;
			this.grpPV.BorderThickness = 1F;
			this.grpPV.Controls.Add(this.txtPV1);
			this.grpPV.Controls.Add(this.statusPV2);
			this.grpPV.Controls.Add(this.lblPVc);
			this.grpPV.Controls.Add(this.txtPV2);
			this.grpPV.Controls.Add(this.statusPV1);
			this.grpPV.Controls.Add(this.unitPV1);
			this.grpPV.Controls.Add(this.lblPV);
			this.grpPV.CustomGroupBoxColor = System.Drawing.SystemColors.Control;
			this.grpPV.Font = new Font("Arial", 9F, 
				FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			this.grpPV.GroupImage = null;
			this.grpPV.GroupTitle = "The Grouper";
			this.grpPV.Location = new System.Drawing.Point(8, 16);
			this.grpPV.Name = "grpPV";
			this.grpPV.PaintGroupBox = false;
			this.grpPV.RoundCorners = 10;
			this.grpPV.ShadowColor = System.Drawing.SystemColors.ControlDark;
			this.grpPV.ShadowControl = false;
			this.grpPV.ShadowThickness = 3;
			this.grpPV.Size = new System.Drawing.Size(376, 112);
			this.grpPV.spTextBox = false;
			this.grpPV.TabIndex = 0;
			this.grpPV.TabStop = false;
			this.grpPV.Text = "Primary Variable (PV)";
			// 
			// txtPV1
			// 
			this.txtPV1.BorderColor = System.Drawing.Color.MediumBlue;
			this.txtPV1.BorderStyle = BorderStyle.None;
			this.txtPV1.BorderWidth = 1;
			this.txtPV1.Font = new Font("Microsoft Sans Serif", 9F, 
				FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			this.txtPV1.InnerBorderColor = System.Drawing.Color.White;
			this.txtPV1.Location = new System.Drawing.Point(56, 52);
			this.txtPV1.Name = "txtPV1";
			this.txtPV1.Size = new System.Drawing.Size(72, 14);
			this.txtPV1.TabIndex = 1;
			this.txtPV1.Text = "txtPV1";
			// 
			// statusPV2
			// 
			this.statusPV2.Location = new System.Drawing.Point(200, 80);
			this.statusPV2.Name = "statusPV2";
			this.statusPV2.Size = new System.Drawing.Size(16, 16);
			this.statusPV2.TabIndex = 6;
			this.statusPV2.TabStop = false;
			// 
			// lblPVc
			// 
			this.lblPVc.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			this.lblPVc.Location = new System.Drawing.Point(224, 18);
			this.lblPVc.Name = "lblPVc";
			this.lblPVc.Size = new System.Drawing.Size(144, 80);
			this.lblPVc.TabIndex = 5;
			this.lblPVc.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// txtPV2
			// 
			this.txtPV2.BorderColor = System.Drawing.Color.Blue;
			this.txtPV2.BorderStyle = BorderStyle.None;
			this.txtPV2.BorderWidth = 1;
			this.txtPV2.Font = new Font("Microsoft Sans Serif", 9F, 
				FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			this.txtPV2.InnerBorderColor = System.Drawing.Color.White;
			this.txtPV2.Location = new System.Drawing.Point(56, 80);
			this.txtPV2.Name = "txtPV2";
			this.txtPV2.ReadOnly = true;
			this.txtPV2.Size = new System.Drawing.Size(128, 14);
			this.txtPV2.TabIndex = 4;
			this.txtPV2.Text = "txtPV2";
			// 
			// statusPV1
			// 
			this.statusPV1.Location = new System.Drawing.Point(200, 52);
			this.statusPV1.Name = "statusPV1";
			this.statusPV1.Size = new System.Drawing.Size(24, 16);
			this.statusPV1.TabIndex = 3;
			this.statusPV1.TabStop = false;
			// 
			// unitPV1
			// 
			this.unitPV1.AutoSize = true;
			this.unitPV1.Font = new Font("Microsoft Sans Serif", 9F, 
				FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			this.unitPV1.Location = new System.Drawing.Point(144, 52);
			this.unitPV1.Name = "unitPV1";
			this.unitPV1.Size = new System.Drawing.Size(49, 15);
			this.unitPV1.TabIndex = 2;
			this.unitPV1.Text = "unitPV1";
			// 
			// lblPV
			// 
			this.lblPV.AutoSize = true;
			this.lblPV.Font = new Font("Microsoft Sans Serif", 9.75F, 
				FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
			this.lblPV.Location = new System.Drawing.Point(24, 22);
			this.lblPV.Name = "lblPV";
			this.lblPV.Size = new System.Drawing.Size(45, 16);
			this.lblPV.TabIndex = 0;
			this.lblPV.Text = "lblPV";
			// 
			// grpSV
			// 
			this.grpSV.BackgroundColor = System.Drawing.SystemColors.Control;
			this.grpSV.BackgroundGradientColor = System.Drawing.SystemColors.Control;
			this.grpSV.BackgroundGradientMode = ModuleControls.SCGroupBox.GroupBoxGradientMode.None;
			this.grpSV.BorderColor = System.Drawing.Color.MediumBlue;
			this.grpSV.BorderThickness = 1F;
			this.grpSV.Controls.Add(this.txtSV);
			this.grpSV.Controls.Add(this.lblBackup);
			this.grpSV.Controls.Add(this.SV_NotUsed);
			this.grpSV.Controls.Add(this.statusSV);
			this.grpSV.Controls.Add(this.unitSV);
			this.grpSV.Controls.Add(this.lblSV);
			this.grpSV.CustomGroupBoxColor = System.Drawing.SystemColors.Control;
			this.grpSV.Font = new Font("Arial", 9F, 
				FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			this.grpSV.GroupImage = null;
			this.grpSV.GroupTitle = "The Grouper";
			this.grpSV.Location = new System.Drawing.Point(8, 123);
			this.grpSV.Name = "grpSV";
			this.grpSV.PaintGroupBox = false;
			this.grpSV.RoundCorners = 10;
			this.grpSV.ShadowColor = System.Drawing.SystemColors.ControlDark;
			this.grpSV.ShadowControl = false;
			this.grpSV.ShadowThickness = 3;
			this.grpSV.Size = new System.Drawing.Size(376, 112);
			this.grpSV.spTextBox = false;
			this.grpSV.TabIndex = 1;
			this.grpSV.TabStop = false;
			this.grpSV.Text = "Secondary Variable (SV)";
			// 
			// txtSV
			// 
			this.txtSV.BorderColor = System.Drawing.Color.Blue;
			this.txtSV.BorderStyle = BorderStyle.None;
			this.txtSV.BorderWidth = 1;
			this.txtSV.Font = new Font("Microsoft Sans Serif", 9F, 
				FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			this.txtSV.InnerBorderColor = System.Drawing.Color.White;
			this.txtSV.Location = new System.Drawing.Point(56, 52);
			this.txtSV.Name = "txtSV";
			this.txtSV.Size = new System.Drawing.Size(72, 14);
			this.txtSV.TabIndex = 5;
			this.txtSV.Text = "txtSV";
			// 
			// lblBackup
			// 
			this.lblBackup.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblBackup.Font = new Font("Microsoft Sans Serif", 9.75F, 
				FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			this.lblBackup.Location = new System.Drawing.Point(216, 24);
			this.lblBackup.Name = "lblBackup";
			this.lblBackup.Size = new System.Drawing.Size(144, 24);
			this.lblBackup.TabIndex = 9;
			this.lblBackup.Text = "Backup Mode Standby";
			this.lblBackup.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// SV_NotUsed
			// 
			this.SV_NotUsed.Font = new Font("Microsoft Sans Serif", 12F, 
				FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
			this.SV_NotUsed.Location = new System.Drawing.Point(104, 48);
			this.SV_NotUsed.Name = "SV_NotUsed";
			this.SV_NotUsed.Size = new System.Drawing.Size(144, 24);
			this.SV_NotUsed.TabIndex = 8;
			this.SV_NotUsed.Text = "Not Used";
			this.SV_NotUsed.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// statusSV
			// 
			this.statusSV.Location = new System.Drawing.Point(200, 52);
			this.statusSV.Name = "statusSV";
			this.statusSV.Size = new System.Drawing.Size(24, 16);
			this.statusSV.TabIndex = 7;
			this.statusSV.TabStop = false;
			// 
			// unitSV
			// 
			this.unitSV.AutoSize = true;
			this.unitSV.Font = new Font("Microsoft Sans Serif", 9F, 
				FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			this.unitSV.Location = new System.Drawing.Point(144, 52);
			this.unitSV.Name = "unitSV";
			this.unitSV.Size = new System.Drawing.Size(42, 15);
			this.unitSV.TabIndex = 6;
			this.unitSV.Text = "unitSV";
			// 
			// lblSV
			// 
			this.lblSV.AutoSize = true;
			this.lblSV.Font = new Font("Microsoft Sans Serif", 9.75F, 
				FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
			this.lblSV.Location = new System.Drawing.Point(24, 22);
			this.lblSV.Name = "lblSV";
			this.lblSV.Size = new System.Drawing.Size(45, 16);
			this.lblSV.TabIndex = 4;
			this.lblSV.Text = "lblSV";
			// 
			// grpTV
			// 
			this.grpTV.BackgroundColor = System.Drawing.SystemColors.Control;
			this.grpTV.BackgroundGradientColor = System.Drawing.SystemColors.Control;
			this.grpTV.BackgroundGradientMode = ModuleControls.SCGroupBox.GroupBoxGradientMode.None;
			this.grpTV.BorderColor = System.Drawing.Color.MediumBlue;
			this.grpTV.BorderThickness = 1F;
			this.grpTV.Controls.Add(this.TV_NotUsed);
			this.grpTV.Controls.Add(this.statusTV);
			this.grpTV.Controls.Add(this.unitTV);
			this.grpTV.Controls.Add(this.txtTV);
			this.grpTV.Controls.Add(this.lblTV);
			this.grpTV.CustomGroupBoxColor = System.Drawing.SystemColors.Control;
			this.grpTV.Font = new Font("Arial", 9F, 
				FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			this.grpTV.GroupImage = null;
			this.grpTV.GroupTitle = "The Grouper";
			this.grpTV.Location = new System.Drawing.Point(8, 231);
			this.grpTV.Name = "grpTV";
			this.grpTV.PaintGroupBox = false;
			this.grpTV.RoundCorners = 10;
			this.grpTV.ShadowColor = System.Drawing.SystemColors.ControlDark;
			this.grpTV.ShadowControl = false;
			this.grpTV.ShadowThickness = 3;
			this.grpTV.Size = new System.Drawing.Size(376, 112);
			this.grpTV.spTextBox = false;
			this.grpTV.TabIndex = 2;
			this.grpTV.TabStop = false;
			this.grpTV.Text = "Tertiary Variable (TV)";
			// 
			// TV_NotUsed
			// 
			this.TV_NotUsed.Font = new Font("Microsoft Sans Serif", 12F, 
				FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
			this.TV_NotUsed.Location = new System.Drawing.Point(104, 48);
			this.TV_NotUsed.Name = "TV_NotUsed";
			this.TV_NotUsed.Size = new System.Drawing.Size(144, 24);
			this.TV_NotUsed.TabIndex = 9;
			this.TV_NotUsed.Text = "Not Used";
			this.TV_NotUsed.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// statusTV
			// 
			this.statusTV.Location = new System.Drawing.Point(200, 52);
			this.statusTV.Name = "statusTV";
			this.statusTV.Size = new System.Drawing.Size(24, 16);
			this.statusTV.TabIndex = 7;
			this.statusTV.TabStop = false;
			// 
			// unitTV
			// 
			this.unitTV.AutoSize = true;
			this.unitTV.Font = new Font("Microsoft Sans Serif", 9F, 
				FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			this.unitTV.Location = new System.Drawing.Point(144, 52);
			this.unitTV.Name = "unitTV";
			this.unitTV.Size = new System.Drawing.Size(41, 15);
			this.unitTV.TabIndex = 6;
			this.unitTV.Text = "unitTV";
			// 
			// txtTV
			// 
			this.txtTV.BorderColor = System.Drawing.Color.Blue;
			this.txtTV.BorderStyle = BorderStyle.None;
			this.txtTV.BorderWidth = 1;
			this.txtTV.Font = new Font("Microsoft Sans Serif", 9F, 
				FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			this.txtTV.InnerBorderColor = System.Drawing.Color.White;
			this.txtTV.Location = new System.Drawing.Point(56, 52);
			this.txtTV.Name = "txtTV";
			this.txtTV.Size = new System.Drawing.Size(72, 14);
			this.txtTV.TabIndex = 5;
			this.txtTV.Text = "txtTV";
			// 
			// lblTV
			// 
			this.lblTV.AutoSize = true;
			this.lblTV.Font = new Font("Microsoft Sans Serif", 9.75F, 
				FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
			this.lblTV.Location = new System.Drawing.Point(24, 22);
			this.lblTV.Name = "lblTV";
			this.lblTV.Size = new System.Drawing.Size(45, 16);
			this.lblTV.TabIndex = 4;
			this.lblTV.Text = "lblTV";
			// 
			// grp4V
			// 
			this.grp4V.BackgroundColor = System.Drawing.SystemColors.Control;
			this.grp4V.BackgroundGradientColor = System.Drawing.SystemColors.Control;
			this.grp4V.BackgroundGradientMode = ModuleControls.SCGroupBox.GroupBoxGradientMode.None;
			this.grp4V.BorderColor = System.Drawing.Color.MediumBlue;
			this.grp4V.BorderThickness = 1F;
			this.grp4V.Controls.Add(this.txt4V);
			this.grp4V.Controls.Add(this.FV_NotUsed);
			this.grp4V.Controls.Add(this.status4V);
			this.grp4V.Controls.Add(this.unit4V);
			this.grp4V.Controls.Add(this.lbl4V);
			this.grp4V.CustomGroupBoxColor = System.Drawing.SystemColors.Control;
			this.grp4V.Font = new Font("Arial", 9F, 
				FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			this.grp4V.GroupImage = null;
			this.grp4V.GroupTitle = "The Grouper";
			this.grp4V.Location = new System.Drawing.Point(8, 340);
			this.grp4V.Name = "grp4V";
			this.grp4V.PaintGroupBox = false;
			this.grp4V.RoundCorners = 10;
			this.grp4V.ShadowColor = System.Drawing.SystemColors.ControlDark;
			this.grp4V.ShadowControl = false;
			this.grp4V.ShadowThickness = 3;
			this.grp4V.Size = new System.Drawing.Size(376, 112);
			this.grp4V.spTextBox = false;
			this.grp4V.TabIndex = 3;
			this.grp4V.TabStop = false;
			this.grp4V.Text = "Fourth Variable (4V)";
			// 
			// txt4V
			// 
			this.txt4V.BorderColor = System.Drawing.Color.Blue;
			this.txt4V.BorderStyle = BorderStyle.None;
			this.txt4V.BorderWidth = 1;
			this.txt4V.Font = new Font("Microsoft Sans Serif", 9F, 
				FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			this.txt4V.InnerBorderColor = System.Drawing.Color.White;
			this.txt4V.Location = new System.Drawing.Point(56, 52);
			this.txt4V.Name = "txt4V";
			this.txt4V.Size = new System.Drawing.Size(72, 14);
			this.txt4V.TabIndex = 5;
			this.txt4V.Text = "txt4V";
			// 
			// FV_NotUsed
			// 
			this.FV_NotUsed.Font = new Font("Microsoft Sans Serif", 12F, 
				FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
			this.FV_NotUsed.Location = new System.Drawing.Point(104, 48);
			this.FV_NotUsed.Name = "FV_NotUsed";
			this.FV_NotUsed.Size = new System.Drawing.Size(144, 24);
			this.FV_NotUsed.TabIndex = 9;
			this.FV_NotUsed.Text = "Not Used";
			this.FV_NotUsed.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// status4V
			// 
			this.status4V.Location = new System.Drawing.Point(200, 52);
			this.status4V.Name = "status4V";
			this.status4V.Size = new System.Drawing.Size(24, 16);
			this.status4V.TabIndex = 7;
			this.status4V.TabStop = false;
			// 
			// unit4V
			// 
			this.unit4V.AutoSize = true;
			this.unit4V.Font = new Font("Microsoft Sans Serif", 9F, 
				FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			this.unit4V.Location = new System.Drawing.Point(144, 52);
			this.unit4V.Name = "unit4V";
			this.unit4V.Size = new System.Drawing.Size(41, 15);
			this.unit4V.TabIndex = 6;
			this.unit4V.Text = "unit4V";
			// 
			// lbl4V
			// 
			this.lbl4V.AutoSize = true;
			this.lbl4V.Font = new Font("Microsoft Sans Serif", 9.75F, 
				FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
			this.lbl4V.Location = new System.Drawing.Point(24, 22);
			this.lbl4V.Name = "lbl4V";
			this.lbl4V.Size = new System.Drawing.Size(43, 16);
			this.lbl4V.TabIndex = 4;
			this.lbl4V.Text = "lbl4V";
			// 
			// ctlYtaPV
			// 
			this.Controls.Add(this.grpAO);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.scGroupBox1);
			this.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			this.Name = "ctlYtaPV";
			this.Size = new System.Drawing.Size(664, 462);
			this.grpAO.ResumeLayout(false);
			this.grpAO.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.statusAO2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusAO1)).EndInit();
			this.scGroupBox1.ResumeLayout(false);
			this.grpPV.ResumeLayout(false);
			this.grpPV.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.statusPV2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusPV1)).EndInit();
			this.grpSV.ResumeLayout(false);
			this.grpSV.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.statusSV)).EndInit();
			this.grpTV.ResumeLayout(false);
			this.grpTV.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.statusTV)).EndInit();
			this.grp4V.ResumeLayout(false);
			this.grp4V.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.status4V)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		
		#region IActXDisplayParameter 成员

		/// <summary>
		/// Builds the eleven slots in the order the rest of the class indexes them, then blanks
		/// every display. The PV, SV, TV and 4V entries start with empty names until
		/// ReOrganizeViewList binds them.
		/// </summary>
		public void Initialize(SDKTYPELIBLib.ISDKManager pSDKManager, BelneDor.SdkActXParList argParList)
		{
            m_ParCollection = argParList;            
           
            ActXItemEntry act = new ActXItemEntry("", this.txtPV1, this.lblPV, this.statusPV1, this.unitPV1, TDlgModeType.TDM_ONLINE);
            m_ActXItemList.Add(act);

            act = new ActXItemEntry("", this.txtSV, this.lblSV, this.statusSV, this.unitSV, TDlgModeType.TDM_ONLINE);
            m_ActXItemList.Add(act);

            act = new ActXItemEntry("", this.txtTV, this.lblTV, this.statusTV, this.unitTV, TDlgModeType.TDM_ONLINE);
            m_ActXItemList.Add(act);

            act = new ActXItemEntry("", this.txt4V, this.lbl4V, this.status4V, this.unit4V, TDlgModeType.TDM_ONLINE);
            m_ActXItemList.Add(act);

            // Index 4 is the PV companion with no label or unit; it is bound to a sensor type
            // parameter when PV holds a sensor code.
            act = new ActXItemEntry("", this.txtPV2, null, this.statusPV2, null, TDlgModeType.TDM_ONLINE);
            m_ActXItemList.Add(act);

            // The SV, TV and 4V companions are created here rather than in the designer. They copy
            // the geometry of txtPV2, statusPV2 and lblPVc so they sit at the same place inside
            // their own group box.
            this.txtSVc = new ModuleControls.SCTextBox();
            this.txtSVc.BorderColor = System.Drawing.Color.Blue;
            this.txtSVc.BorderStyle = BorderStyle.None;
            this.txtSVc.BorderWidth = 1;
            this.txtSVc.InnerBorderColor = System.Drawing.Color.White;
            
            this.txtSVc.Location = txtPV2.Location;
            this.txtSVc.Size = txtPV2.Size;
            txtSVc.Name = "txtSVc";
            
            this.statusSVc = new System.Windows.Forms.PictureBox();
            this.statusSVc.Size = statusPV2.Size;
            this.statusSVc.Location = statusPV2.Location;
                
            this.lblSVc = new System.Windows.Forms.Label();
            this.lblSVc.Name = "lblSVc";
            this.lblSVc.Location = this.lblPVc.Location;
            this.lblSVc.Size = this.lblPVc.Size;
            this.lblSVc.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));

            // All start hidden; VarGrpNotUsed shows the companions when the slot holds SENS1 or
            // SENS2, and UpdateBackupMode governs lblBackup.
            this.lblBackup.Visible = false;
            txtSVc.Visible = false;
            lblSVc.Visible = false;
            statusSVc.Visible = false;
            grpSV.Controls.Add(this.txtSVc);
            grpSV.Controls.Add(this.lblSVc);
            grpSV.Controls.Add(this.statusSVc);
            // Index 5, four after the SV slot as SetToVarID expects; the TV and 4V companions
            // follow at 6 and 7.
            act = new ActXItemEntry("", this.txtSVc, null, this.statusSVc, null, TDlgModeType.TDM_ONLINE);
            m_ActXItemList.Add(act);

            this.txtTVc = new ModuleControls.SCTextBox();
            this.txtTVc.BorderColor = System.Drawing.Color.Blue;
            this.txtTVc.BorderStyle = BorderStyle.None;
            this.txtTVc.BorderWidth = 1;
            this.txtTVc.InnerBorderColor = System.Drawing.Color.White;

            this.txtTVc.Location = txtPV2.Location;
            this.txtTVc.Size = txtPV2.Size;
            txtTVc.Name = "txtTVc";

            this.statusTVc = new System.Windows.Forms.PictureBox();
            this.statusTVc.Size = statusPV2.Size;
            this.statusTVc.Location = statusPV2.Location;
            
            this.lblTVc = new System.Windows.Forms.Label();
            this.lblTVc.Name = "lblTVc";
            this.lblTVc.Location = this.lblPVc.Location;
            this.lblTVc.Size = this.lblPVc.Size;
            this.lblTVc.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));

            txtTVc.Visible = false;
            lblTVc.Visible = false;
            statusTVc.Visible = false;

            grpTV.Controls.Add(this.txtTVc);
            grpTV.Controls.Add(this.lblTVc);
            grpTV.Controls.Add(this.statusTVc);

            act = new ActXItemEntry("", this.txtTVc, null, this.statusTVc, null, TDlgModeType.TDM_ONLINE);
            m_ActXItemList.Add(act);

            this.txt4Vc = new ModuleControls.SCTextBox();
            this.txt4Vc.BorderColor = System.Drawing.Color.Blue;
            this.txt4Vc.BorderStyle = BorderStyle.None;
            this.txt4Vc.BorderWidth = 1;
            this.txt4Vc.InnerBorderColor = System.Drawing.Color.White;

            this.txt4Vc.Location = txtPV2.Location;
            this.txt4Vc.Size = txtPV2.Size;

            txt4Vc.Name = "txt4Vc";
                
            this.status4Vc = new System.Windows.Forms.PictureBox();
            this.status4Vc.Size = statusPV2.Size;
            this.status4Vc.Location = statusPV2.Location;
            
            this.lbl4Vc = new System.Windows.Forms.Label();
            this.lbl4Vc.Name = "lbl4Vc";
            this.lbl4Vc.Location = this.lblPVc.Location;
            this.lbl4Vc.Size = this.lblPVc.Size;
            this.lbl4Vc.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));

            txt4Vc.Visible = false;
            lbl4Vc.Visible = false;
            status4Vc.Visible = false;

            grp4V.Controls.Add(this.txt4Vc);
            grp4V.Controls.Add(this.lbl4Vc);
            grp4V.Controls.Add(this.status4Vc);

            act = new ActXItemEntry("", this.txt4Vc, null, this.status4Vc, null, TDlgModeType.TDM_ONLINE);
            m_ActXItemList.Add(act);

            // Indices 8-10 are bound to fixed parameter names; the mA slot also drives txtAO2,
            // statusAO2 and the progress bar in DisplayValueByIndex.
            act = new ActXItemEntry("analog_out_ma_value", this.txtAO1, this.lblAO1, this.statusAO1, this.unitAO1, TDlgModeType.TDM_ONLINE);
            m_ActXItemList.Add(act);

            // The lower range slot carries the shared range unit label unitAoRV; the upper range
            // slot has only its value box.
            act = new ActXItemEntry("analog_out_lower_range_value", this.txtAoLrv, null, null, unitAoRV, TDlgModeType.TDM_ONLINE);
            m_ActXItemList.Add(act);

            act = new ActXItemEntry("analog_out_upper_range_value", this.txtAoUrv, null, null, null, TDlgModeType.TDM_ONLINE);
            m_ActXItemList.Add(act);

            // Marking the backup state invalid makes UpdateBackupMode hide lblBackup while this
            // flag stays false.
            ParInfo pInfo = m_ParCollection.GetItemByID("sensor_backup_state");
            pInfo.Validity = false;

            // Every slot's value box is made read-only and all captions, units and values are
            // blanked, so designer placeholders such as txtPV1 never show.
            for (int i = 0; i < m_ActXItemList.Count; i++)
            {
                act = (ActXItemEntry)m_ActXItemList[i];
                ((TextBox)act.ValResID).ReadOnly = true;
                if (act.LabelResID != null)
                {
                    act.LabelResID.Text = "";
                }
                if (act.UnitResID != null)
                {
                    act.UnitResID.Text = "";
                }
                if (act.ValResID != null)
                {
                    act.ValResID.Text = "";
                }                
            }
		}
		
		/// <summary>
		/// Drops the parameter source and empties the slot list while the controls stay in place;
		/// anything that reads m_ParCollection afterwards, such as RefreshView, needs Initialize to
		/// set it again.
		/// </summary>
		public void Disconnect() 
		{
			m_ParCollection = null;
			
			m_ActXItemList.Clear();
		}

		public void DisplayParameterByID(string nameID, object varNewValue) 
		{
		}

		/// <summary>
		/// Sets the slot caption to the parameter label plus a colon, e.g. label Output gives
		/// "Output:", and leaves slots built without a label control alone. A negative index, the
		/// not-found value from UpdateParamDisplay, is ignored.
		/// </summary>
		protected void DisplayLabelByIndex( int nCtrlIndex, ParInfo pInfo)
		{
			if (nCtrlIndex < 0)
			{
				return;
			}
			ActXItemEntry act = ((ActXItemEntry)m_ActXItemList[nCtrlIndex]);

			if (act != null && act.LabelResID != null)
			{
				act.LabelResID.Text = pInfo.Label + ":";
			}				
		}

		/// <summary>
		/// Writes the unit text for slots that have a unit label; a negative index is ignored.
		/// </summary>
		protected void DisplayUnitByIndex(int nCtrlIndex, ParInfo pInfo)
		{
			if (nCtrlIndex < 0)
			{
				return;
			}
			ActXItemEntry act = ((ActXItemEntry)m_ActXItemList[nCtrlIndex]);
			if (act!=null && act.UnitResID != null)
			{
				act.UnitResID.Text = pInfo.Unit;
			}
		}

		/// <summary>
		/// Shows the enumeration caption matching the value read as a 64-bit integer, then
		/// refreshes the status icon. Parameters of unspecified type are left to
		/// DisplayValueByIndex.
		/// </summary>
		protected void DisplayValEnumByIndex(int nCtrlIndex, ParInfo pInfo)
		{
			if (nCtrlIndex < 0)
			{
				return;
			}
			if (pInfo.VariableType == TVariableType.TV_UNSPECIFIED)
			{
				return;
			}

			ActXItemEntry act = ((ActXItemEntry)m_ActXItemList[nCtrlIndex]);
			if (act != null && act.ValResID is TextBox )
			{
				act.ValResID.Text = pInfo.EnumRange.GetCaptionByValue(pInfo.Value2Int64());
			}
			DisplayStatusByIndex(nCtrlIndex,pInfo);
		}

		/// <summary>
		/// Maps the parameter state to an icon. Read-only, write-only and unknown get the undefined
		/// icon, actual and automatic get the default icon, and the two manual states get the two
		/// toggle icons. Any other state leaves the current image.
		/// </summary>
		protected void DisplayStatusByIndex( int nCtrlIndex, ParInfo pInfo)
		{
			if (nCtrlIndex < 0)
			{
				return;
			}
			ActXItemEntry act = ((ActXItemEntry)m_ActXItemList[nCtrlIndex]);
			
			if (act != null && act.StatusResID != null)
			{
				switch(pInfo.State)
				{
					case TParamStateType.PS_READ_ONLY:
					case TParamStateType.PS_WRITE_ONLY:
					case TParamStateType.PS_UNKNOWN:
						((PictureBox)act.StatusResID).Image = imgUndefined;
						break;

					case TParamStateType.PS_ACTUAL:
					case TParamStateType.PS_AUTOMATIC:
						((PictureBox)act.StatusResID).Image = imgDefault;
						break;
					case TParamStateType.PS_MANUAL:
						((PictureBox)act.StatusResID).Image = imgToggle1;
						break;
					case TParamStateType.PS_MANUAL2:
						((PictureBox)act.StatusResID).Image = imgToggle2;
						break;
				}
			}
		}

		/// <summary>
		/// Formats the value, copies the unit and the status, and for the AO mA box also derives
		/// the percent view. Slots whose value control is disabled, such as the PV group while
		/// DisablePV(true) holds, are skipped, so their last value stays on screen.
		/// </summary>
		protected void DisplayValueByIndex( int nCtrlIndex, ParInfo pInfo)
		{
			if (nCtrlIndex < 0)
			{
				return;
			}
			ActXItemEntry act = ((ActXItemEntry)m_ActXItemList[nCtrlIndex]);
			if (act != null && act.ValResID.Enabled)
			{                                
                // DisplayFormat is spliced into a composite format item, e.g. ":0.00" gives
                // "{0:0.00}", so the value 12 shows as "12.00".
                act.ValResID.Text = string.Format("{0" + pInfo.DisplayFormat + "}", pInfo.Value);                

				if ( act.UnitResID!=null )
				{
					act.UnitResID.Text=  pInfo.Unit;
				}

				DisplayStatusByIndex(nCtrlIndex,pInfo);

                // The AO box is identified by control name, so renaming txtAO1 would stop the
                // percent and progress bar updates.
                if (act.ValResID.Name == "txtAO1")
                {
                    float fCalc = 0;
                    // Maps 4-20 mA linearly onto 0-100 %: 12 mA gives (12 - 4) * 100 / 16 = 50.00,
                    // 3.6 mA gives -2.5 and 21.6 mA gives 110.
                    fCalc = (((float)pInfo.Value - 4) * 100 / 16);
                    this.txtAO2.Text = string.Format("{0:0.00}", fCalc);

                    // statusAO1 was just set by DisplayStatusByIndex, so the percent box gets the
                    // same status icon.
                    if (this.statusAO1.Image != null)
                    {
                        this.statusAO2.Image = this.statusAO1.Image;
                    }

                    // The float reaches the decimal fill value through its string form; Invalidate
                    // makes the bar repaint.
                    this.progressRectangle.m_fillRect = decimal.Parse(fCalc.ToString());
                    this.progressRectangle.Invalidate();
                }

			}
		}

		/// <summary>
		/// Single entry point for parameter changes. observeItem selects what changed: per the
		/// inline comments, 1 is data, 3 unit, 4 status, 5 first time and 11 label. Array and
		/// collection parameters are ignored.
		/// </summary>
		public void UpdateParamDisplay(string nameID, object varNewValue, int observeItem)
		{
			ParInfo pInfo = (ParInfo)varNewValue;

            if (pInfo is DDArray || pInfo is DDCollection)
            {
                return;
            }
  
            // We must manually reorganize the view display 
            // because the .fm4/5 doesn't support the (Name ID) dynamic enable tag.
            if (pInfo.NameID == "primary_variable_code" ||
                pInfo.NameID == "secondary_variable_code" ||
                pInfo.NameID == "tertiary_variable_code" ||
                pInfo.NameID == "fourth_variable_code")
            {
                // Only data changes of a variable code rebuild the bindings; other observe items
                // for these codes fall through and find no matching slot.
                if (observeItem == 1) // DLG_data
                {
                    ReOrganizeViewList(pInfo);
                    // RefreshView runs after ReOrganizeViewList so that the newly bound names are
                    // read and the range texts land in the right companion labels.
                    RefreshView();
                    return;
                }
            }

            // The backup state never reaches the slot lookup: it always returns here, and it
            // updates only on data and first-time notifications.
            if (pInfo.NameID == "sensor_backup_state")
            {
                switch (observeItem)
                {
                    case 1: // DLG_data
                    case 5: // DLG_FIRST_TIME
                        UpdateBackupMode(); 
                        return;
                }
                return;
            }

            switch (pInfo.NameID)
            { 
                // A sensor limit change only affects the range texts, which RefreshView rebuilds
                // for all four slots.
                case "sensor1_upper_sensor_limit":
                case "sensor2_upper_sensor_limit":
                case "sensor1_lower_sensor_limit":
                case "sensor2_lower_sensor_limit":
                    RefreshView(); 
                    return;
            }

            int nItemIndex = -1;	// main parameter item index
			ActXItemEntry pAct = null;

			// Matches the nameID argument, not pInfo.NameID, and stops at the first hit. When PV
			// and SV are both bound to the same measured value, only the PV slot is updated here,
			// while RefreshView updates both.
			for (int i=0; i<m_ActXItemList.Count; i++ ) 
			{
				pAct = ((ActXItemEntry)m_ActXItemList[i]);
				if ( pAct.NameID == nameID)
				{
					nItemIndex = i;
					break;
				}
			}

			if (nItemIndex == -1)
			{
				return;
			}

			if (observeItem == 11)	// Update the SHOW-LABEL item and its children object's LABEL
			{			
				DisplayLabelByIndex( nItemIndex, pInfo);
			}
			
			if (observeItem == 1)	// Update the SHOW-WRITE item and its children object's DATA
			{
				// Variable types other than unspecified and enum get no value update.
				if (pInfo.VariableType == TVariableType.TV_UNSPECIFIED)
				{
					DisplayValueByIndex(nItemIndex,pInfo);
				}
				else if (pInfo.VariableType == TVariableType.TV_ENUM)
				{
                    DisplayValEnumByIndex(nItemIndex, pInfo);
				}
			}			       
			
			// Unit changes are applied only to parameters of unspecified type.
			if (observeItem == 3 && pInfo.VariableType == TVariableType.TV_UNSPECIFIED)	// Update the SHOW-WRITE item and its children object's UNIT
			{
				// Update the SHOW-WRITE item and its children object's UNIT
				DisplayUnitByIndex( nItemIndex, pInfo );
			}
			if (observeItem == 4)
			{
				// Update the SHOW-WRITE item and its children object's STATUS
				DisplayStatusByIndex( nItemIndex, pInfo);
			}
		}
        #region Reorganization of Ctl_YtaPVS

        /// <summary>
        /// Greys or restores the borders of the PV group and its text boxes and sets Enabled on
        /// every control in grpPV; DisplayValueByIndex then skips the disabled value boxes.
        /// txtPV2's border changes only while it is visible, so a hidden txtPV2 keeps the colour it
        /// had.
        /// </summary>
        protected void DisablePV(bool bDisabled)
        {
            if (bDisabled)
            {
                this.grpPV.BorderColor = System.Drawing.Color.SlateGray;
                this.txtPV1.BorderColor = System.Drawing.Color.SlateGray;

                if (this.txtPV2.Visible)
                {
                    txtPV2.BorderColor = System.Drawing.Color.SlateGray;
                }

                foreach (Control ctl in grpPV.Controls)
                {
                    ctl.Enabled = false;
                }
            }
            else
            {
                this.grpPV.BorderColor = System.Drawing.Color.MediumBlue;
                txtPV1.BorderColor = System.Drawing.Color.MediumBlue;

                if (this.txtPV2.Visible)
                {
                    txtPV2.BorderColor = System.Drawing.Color.MediumBlue;
                }
                foreach (Control ctl in grpPV.Controls)
                {
                    ctl.Enabled = true;
                }
            }

            this.grpPV.Invalidate();
        }

        /// <summary>
        /// Reads sensor_backup_state. When the state is valid, the value 1 shows "Backup Mode
        /// Starting", turns the SV border orange and disables PV, and any other value shows
        /// standby. The orange SV border doubles as the record that PV was disabled here, so PV is
        /// re-enabled only when that border is found orange, both on standby and when the state is
        /// invalid.
        /// </summary>
        protected void UpdateBackupMode()
        {
            ParInfo pInfo = m_ParCollection.GetItemByID("sensor_backup_state");
            if (pInfo.Validity)
            {
                lblBackup.Visible = true;
                if (Convert.ToInt32(pInfo.Value) == 1)
                {
                    lblBackup.Text = "Backup Mode Starting";
                    lblBackup.BackColor = Color.Magenta;
                    grpSV.BorderColor   = Color.Orange;
                    DisablePV(true);
                }
                else
                {
                    lblBackup.Text = "Backup Mode Standby";
                    lblBackup.BackColor = Color.White;
                    if (grpSV.BorderColor == Color.Orange)
                    {
                        grpSV.BorderColor = Color.MediumBlue;
                        DisablePV(false);
                    }
                }
            }
            else
            {
                lblBackup.Visible = false;
                if (grpSV.BorderColor == Color.Orange)
                {
                    grpSV.BorderColor = Color.MediumBlue;
                    DisablePV(false);
                }
            }
 
        }

        /// <summary>
        /// Binds a slot's main and companion entries from a variable code. collID picks the group
        /// and the slot index (PV 0, SV 1, TV 2, 4V 3), and VarGrpNotUsed gets the 1-based slot
        /// number. An unknown collID leaves which null, so the type test fails and nothing changes.
        /// </summary>
        protected void SetToVarID(string collID, int varCode)
        {
            ModuleControls.SCGroupBox which = null;

            int gIdx = 0;
            switch (collID)
            {
                case "primary_variable_code":
                    which = this.grpPV;
                    gIdx = SENS1;
                    break;
                case "secondary_variable_code":
                    which = this.grpSV;
                    gIdx = SENS2;
                    break;
                case "tertiary_variable_code":
                    which = this.grpTV;
                    gIdx = DIFF;
                    break;
                case "fourth_variable_code":
                    which = this.grp4V;
                    gIdx = AVG;
                    break;
                default:
                    which = null;
                    break;
            }

            if (which is System.Windows.Forms.GroupBox)
            {
                ActXItemEntry act = (ActXItemEntry)m_ActXItemList[gIdx];
                // NOT_USED empties both names, so RefreshView and UpdateParamDisplay skip the
                // slot.
                if (varCode == NOT_USED) 
                {
                    VarGrpNotUsed(gIdx+1, varCode);
                    act.NameID = "";

                    act = (ActXItemEntry)m_ActXItemList[gIdx + 4];
                    act.NameID = "";
                    return;
                }
                else
                {
                    VarGrpNotUsed(gIdx+1, varCode);
                    // varCode must be a key of htPVarLookUp (0-6), because the Hashtable indexer
                    // yields null for other codes and ToString then throws. For example,
                    // secondary_variable_code 3 binds slot 1 to avrg_measure_digital_value.
                    act.NameID = htPVarLookUp[varCode].ToString();

                    // The companion entry four positions on shows the sensor type only for sensor
                    // 1 or sensor 2 codes; for any other code its name is cleared.
                    act = (ActXItemEntry)m_ActXItemList[gIdx + 4];
                    if (varCode == SENS1)
                    {
                          act.NameID = "sensor_1_type";
                    }
                    else if (varCode == SENS2)
                    {
                          act.NameID = "sensor_2_type";
                    }
                    else
                        act.NameID = "";
                }
            }
        }

        /// <summary>
        /// Reads all four variable codes, whichever one changed, and rebinds the slots in the order
        /// PV, SV, TV, 4V with layout suspended so the show/hide work is laid out once. Each code
        /// is converted through its string form, e.g. "250" becomes 250, which is NOT_USED.
        /// </summary>
        protected void ReOrganizeViewList(ParInfo v_code)
        {
            this.scGroupBox1.SuspendLayout();
            this.SuspendLayout();

            // Let's see what variable we see now.
            ParInfo pInfo = m_ParCollection.GetItemByID("primary_variable_code");
            int v_PV_value = Convert.ToInt32(pInfo.Value.ToString());
            SetToVarID("primary_variable_code", v_PV_value);

            pInfo = m_ParCollection.GetItemByID("secondary_variable_code");
            int v_SV_value = Convert.ToInt32(pInfo.Value.ToString());
            SetToVarID("secondary_variable_code", v_SV_value);

            pInfo = m_ParCollection.GetItemByID("tertiary_variable_code");
            int v_TV_value = Convert.ToInt32(pInfo.Value.ToString());
            SetToVarID("tertiary_variable_code", v_TV_value);

            pInfo = m_ParCollection.GetItemByID("fourth_variable_code");
            int v_4V_value = Convert.ToInt32(pInfo.Value.ToString());
            SetToVarID("fourth_variable_code", v_4V_value);

            this.scGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Shows or hides a slot's controls for the code v_value, where v_code is the slot number
        /// 1-4; bUsed is true exactly when the value is NOT_USED. The PV slot is never hidden as a
        /// whole: only its companion controls follow whether the code is SENS1 or SENS2.
        /// </summary>
        protected void VarGrpNotUsed(int v_code, int v_value)
        {
            bool bUsed = false;
            if (v_value == NOT_USED)
            {
                bUsed = true;
            }

            ModuleControls.SCGroupBox which = null;

            switch(v_code)
            {
                case 1: // PV
                    which = this.grpPV;
                    if (v_value == SENS1 || v_value == SENS2)
                    {
                        this.txtPV2.Visible = true;
                        this.lblPVc.Visible = true;
                        this.statusPV2.Visible = true;
                    }
                    else
                    {
                        this.txtPV2.Visible = false;
                        this.lblPVc.Visible = false;
                        this.statusPV2.Visible = false;
                    }

                    break;
                case 2: // SV
                    which = this.grpSV;

                    // Setting every child first lets the later lines override it. For NOT_USED all
                    // SV controls vanish and only SV_NotUsed shows. For a used code all become
                    // visible, SV_NotUsed is hidden, and the companions stay visible only for
                    // SENS1 or SENS2.
                    foreach (Control ctl in this.grpSV.Controls)
                    {
                        ctl.Visible = !bUsed;
                    }
                    this.SV_NotUsed.Visible = bUsed;

                    if (v_value == SENS1 || v_value == SENS2)
                    {
                    }
                    else
                    {
                        this.txtSVc.Visible = false;
                        this.lblSVc.Visible = false;
                        this.statusSVc.Visible = false;

                    }
                    // Runs after the loop because the loop sets lblBackup's visibility along with
                    // everything else; UpdateBackupMode then sets it from the backup state, so a
                    // valid state shows the banner even when SV is NOT_USED.
                    UpdateBackupMode();
                    break;
                case 3: // TV
                    which = this.grpTV;
                    // Same pattern as the SV slot, without a backup banner; the 4V slot below
                    // repeats it.
                    foreach (Control ctl in this.grpTV.Controls)
                    {
                        ctl.Visible = !bUsed;
                    }
                    this.TV_NotUsed.Visible = bUsed;
                    if (v_value == SENS1 || v_value == SENS2)
                    {
                    }
                    else
                    {
                        this.txtTVc.Visible = false;
                        this.lblTVc.Visible = false;
                        this.statusTVc.Visible = false;
                    }
                    break;
                case 4: // 4V
                    which = this.grp4V;
                    foreach (Control ctl in this.grp4V.Controls)
                    {
                        ctl.Visible = !bUsed;
                    }
                    this.FV_NotUsed.Visible = bUsed;
                    if (v_value == SENS1 || v_value == SENS2)
                    {
                    }
                    else
                    {
                        this.txt4Vc.Visible = false;
                        this.lbl4Vc.Visible = false;
                        this.status4Vc.Visible = false;
                    }
                    break;

            }
            if (which is System.Windows.Forms.GroupBox)
            {
                ((GroupBox)which).Invalidate();
            }
        }

        /// <summary>
        /// Repaints every bound slot from the collection (value or enum, then label). It then
        /// rebuilds the two sensor range texts and puts them in the companion label of each slot
        /// whose code is SENS1 or SENS2. Needs Initialize first, because the SV, TV and 4V
        /// companion labels are created there.
        /// </summary>
        protected void RefreshView()
        {
            ActXItemEntry pAct= null;
            ParInfo pInfo = null;

            for (int i = 0; i < m_ActXItemList.Count; i++)
            {
                pAct = (ActXItemEntry)m_ActXItemList[i];
                // Empty names mark NOT_USED slots and unbound companions.
                if (pAct.NameID != "")
                {
                    pInfo = m_ParCollection.GetItemByID(pAct.NameID);
                    if (pInfo.VariableType == TVariableType.TV_UNSPECIFIED)
                    {
                        DisplayValueByIndex(i, pInfo);
                    }
                    else if (pInfo.VariableType == TVariableType.TV_ENUM)
                    {
                        DisplayValEnumByIndex(i, pInfo);
                    }
                    DisplayLabelByIndex(i, pInfo);
                }
            }
            // recalculate the span for sensors.
            string strSpan1= "", strSpan2 = "";
            // "..." is shown for a limit whose state is neither actual nor automatic.
            string strSpanUSL = "...", strSpanLSL = "...";

            pInfo = m_ParCollection.GetItemByID("sensor1_upper_sensor_limit");
            ParInfo temp = m_ParCollection.GetItemByID("sensor1_lower_sensor_limit");
            if (pInfo.State == TParamStateType.PS_ACTUAL || pInfo.State == TParamStateType.PS_AUTOMATIC)
            {
                strSpanUSL = String.Format("{0:0.00}", (float)(pInfo.Value));
            }
            if (temp.State == TParamStateType.PS_ACTUAL || temp.State == TParamStateType.PS_AUTOMATIC)
            {
                strSpanLSL = String.Format("{0:0.00}", (float)(temp.Value));
            }
            // The unit comes from the upper limit; limits of -200 and 850 give "Measurement
            // Range:", a new line, then "-200.00 to 850.00" and the unit.
            strSpan1 = String.Format("Measurement Range: \n{0:s} to {1:s} {2:s}", strSpanLSL, strSpanUSL, pInfo.Unit);
            
            strSpanUSL = "...";
            strSpanLSL = "...";

            pInfo = m_ParCollection.GetItemByID("sensor2_upper_sensor_limit");
            temp = m_ParCollection.GetItemByID("sensor2_lower_sensor_limit");
            if (pInfo.State == TParamStateType.PS_ACTUAL || pInfo.State == TParamStateType.PS_AUTOMATIC)
            {
                strSpanUSL = String.Format("{0:0.00}", (float)(pInfo.Value));
            }
            if (temp.State == TParamStateType.PS_ACTUAL || temp.State == TParamStateType.PS_AUTOMATIC)
            {
                strSpanLSL = String.Format("{0:0.00}", (float)(temp.Value));
            }
            strSpan2 = String.Format("Measurement Range: \n{0:s} to {1:s} {2:s}", strSpanLSL, strSpanUSL, pInfo.Unit);

            pInfo = m_ParCollection.GetItemByID("primary_variable_code");
            // A slot holding any other code keeps its old range text, in a label that
            // VarGrpNotUsed has hidden.
            if (Convert.ToInt32(pInfo.Value) == SENS1)
            {
                this.lblPVc.Text = strSpan1;
            }
            else if (Convert.ToInt32(pInfo.Value) == SENS2)
            {
                this.lblPVc.Text = strSpan2;
            }

            pInfo = m_ParCollection.GetItemByID("secondary_variable_code");
            if (Convert.ToInt32(pInfo.Value) == SENS1)
            {
                this.lblSVc.Text = strSpan1;
            }
            else if (Convert.ToInt32(pInfo.Value) == SENS2)
            {
                this.lblSVc.Text = strSpan2;
            }

            pInfo = m_ParCollection.GetItemByID("tertiary_variable_code");
            if (Convert.ToInt32(pInfo.Value) == SENS1)
            {
                this.lblTVc.Text = strSpan1;
            }
            else if (Convert.ToInt32(pInfo.Value) == SENS2)
            {
                this.lblTVc.Text = strSpan2;
            }

            pInfo = m_ParCollection.GetItemByID("fourth_variable_code");
            if (Convert.ToInt32(pInfo.Value) == SENS1)
            {
                this.lbl4Vc.Text = strSpan1;
            }
            else if (Convert.ToInt32(pInfo.Value) == SENS2)
            {
                this.lbl4Vc.Text = strSpan2;
            }
            
        }

        #endregion
		#endregion

    }
}

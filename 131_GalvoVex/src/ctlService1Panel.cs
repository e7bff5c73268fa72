/*
 * Builds a plain-text diagnosis report for an EJX(HART) or EJX910(HART) device in a read-only rich
 * text box, and lets the user copy it to the clipboard. A read-finished handler gets a status
 * code. On 0 it copies the numeric error-record parameters from the public m_parList into an
 * errRec, and the matching Display method then clears the box and writes a timestamped title. It
 * follows with an upload section listing every label-table entry with its row number, and a decode
 * section grouped by topic. Single values are formatted by an OutputFormater that shares the same
 * parameter list, while a Decoder turns the error records and time intervals into text. The two
 * device variants differ only in the label table walked by the upload section and in extra rows in
 * the maximum/minimum group.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
// The error record block and its decoder are those of ServiceCommonUtils.
using errRec = ServiceCommonUtils.ErrRec;
using Decoder = ServiceCommonUtils.Decoder;

namespace GalvoVex
{
	/// <summary>
	/// Summary description for ctlService1Panel.
	/// </summary>
	public class ctlService1Panel : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Row numbers in the upload sections come from each label table's Length, not from this
		/// constant.
		/// </summary>
		private const int NUM_OF_PARAMETERS = 62; // EJX(HART)
		private const string strDecodeHeader = "************************************************************************\nDecode Data\n\n************************************************************************\n\n";
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// The only output surface. SetText replaces its Text and the report methods append to it,
		/// so a status message wipes any report on screen.
		/// </summary>
		private System.Windows.Forms.RichTextBox rTxtMessage;
		/// <summary>
		/// Designer container. InitializeComponent never assigns it, so it stays null and the null
		/// check in Dispose skips it.
		/// </summary>
		private System.ComponentModel.Container components;
		/// <summary>
		/// Error-record block filled by PrepareDecodeStruct and handed to the Decoder. Its reqRec
		/// member is rewritten during a decode pass to pick the record each call reads, so after a
		/// report it holds 7.
		/// </summary>
		protected errRec  m_errRec;
		/// <summary>
		/// Replaced by a new Decoder on every decode pass, so no decoder state carries over between
		/// reports.
		/// </summary>
		protected Decoder decoder;// data decoder class
		// EJX(HART)
		public BelneDor.LabelInfo[] ParLabelLookup = new BelneDor.LabelInfo[]
		{			new BelneDor.LabelInfo("tag", "Tag"),
			new BelneDor.LabelInfo("asc_serial_no", "Serial No"),
			new BelneDor.LabelInfo("mftr_date", "Mftr Date"),
			new BelneDor.LabelInfo("software_revision_2", "Software Rev"),
			new BelneDor.LabelInfo("DP Max Range", "DP Max Range"),
			new BelneDor.LabelInfo("SP Max Range", "SP Max Range"),
			new BelneDor.LabelInfo("alarm_1", "Current Error"),
			new BelneDor.LabelInfo("Runtime", "RunTime"),
			new BelneDor.LabelInfo("Runtime Count", "RunTime Count"),
			new BelneDor.LabelInfo("ErrRec Point", "ErrRec Point"),
			new BelneDor.LabelInfo("ErrRec Count", "ErrRec Count"),
			new BelneDor.LabelInfo("ErrRec User Point", "ErrRec User Point"),
			new BelneDor.LabelInfo("MaxMin Count", "MaxMin Count"),
			new BelneDor.LabelInfo("Runtime@Error(latest)", "Runtime@Err (latest)"),
			new BelneDor.LabelInfo("ErrRec 1A", "ErrRec 1A"),
			new BelneDor.LabelInfo("ErrRec 1B", "ErrRec 1B"),
			new BelneDor.LabelInfo("ErrRec 2A", "ErrRec 2A"),
			new BelneDor.LabelInfo("ErrRec 2B", "ErrRec 2B"),
			new BelneDor.LabelInfo("ErrRec 3A", "ErrRec 3A"),
			new BelneDor.LabelInfo("ErrRec 3B", "ErrRec 3B"),
			new BelneDor.LabelInfo("ErrRec 4A", "ErrRec 4A"),
			new BelneDor.LabelInfo("ErrRec 4B", "ErrRec 4B"),
			new BelneDor.LabelInfo("ErrRec 5A", "ErrRec 5A"),
			new BelneDor.LabelInfo("ErrRec 5B", "ErrRec 5B"),
			new BelneDor.LabelInfo("ErrRec 6A", "ErrRec 6A"),
			new BelneDor.LabelInfo("ErrRec 6B", "ErrRec 6B"),
			new BelneDor.LabelInfo("ErrRec 7A", "ErrRec 7A"),
			new BelneDor.LabelInfo("ErrRec 7B", "ErrRec 7B"),
			new BelneDor.LabelInfo("ErrRec 8A", "ErrRec 8A"),
			new BelneDor.LabelInfo("ErrRec 8B", "ErrRec 8B"),
			new BelneDor.LabelInfo("Interval 1", "Interval 1"),
			new BelneDor.LabelInfo("Interval 2", "Interval 2"),
			new BelneDor.LabelInfo("Interval 3", "Interval 3"),
			new BelneDor.LabelInfo("Interval 4", "Interval 4"),
			new BelneDor.LabelInfo("Interval 5", "Interval 5"),
			new BelneDor.LabelInfo("Interval 6", "Interval 6"),
			new BelneDor.LabelInfo("Interval 7", "Interval 7"),
			new BelneDor.LabelInfo("Interval 8", "Interval 8"),
			new BelneDor.LabelInfo("DPcomp Max", "DPcomp Max"),
			new BelneDor.LabelInfo("DPcomp Min", "DPcomp Min"),
			new BelneDor.LabelInfo("SPcomp Max", "SPcomp Max"),
			new BelneDor.LabelInfo("SPcomp Min", "SPcomp Min"),
			new BelneDor.LabelInfo("CapTemp Max", "CapTemp Max"),
			new BelneDor.LabelInfo("CapTemp Min", "CapTemp Min"),
			new BelneDor.LabelInfo("AmpTemp Max", "AmpTemp Max"),
			new BelneDor.LabelInfo("AmpTemp Min", "AmpTemp Min"),
			new BelneDor.LabelInfo("Fc@Error", "Fc @ Error"),
			new BelneDor.LabelInfo("Fr@Error", "Fr @ Error"),
			new BelneDor.LabelInfo("Fts@Error", "Fts @ Error"),
			new BelneDor.LabelInfo("Fta@Error", "Fta @ Error"),
			new BelneDor.LabelInfo("Fc Unosc Count", "Fc Unosc Count (RAM)"),
			new BelneDor.LabelInfo("Fr Unosc Count", "Fr Unosc Count (RAM)"),
			new BelneDor.LabelInfo("Fc Outside Count", "Fc Outside Count (RAM)"),
			new BelneDor.LabelInfo("Fr Outside Count", "Fr Outside Count (RAM)"),
			new BelneDor.LabelInfo("AL01(Sensor) Recover Cnt", "AL01(Sensor) Recover Cnt"),
			new BelneDor.LabelInfo("BackCal Out Count", "Back cal out count"),
			new BelneDor.LabelInfo("AL01(Unosc) Recover Cnt", "AL01(Unosc) Recover Cnt")};
		// EJX910(HART)
		public BelneDor.LabelInfo[] ParLabelLookupEJX910 = new BelneDor.LabelInfo[]
		{			new BelneDor.LabelInfo("tag", "Tag"),
			new BelneDor.LabelInfo("asc_serial_no", "Serial No"),
			new BelneDor.LabelInfo("mftr_date", "Mftr Date"),
			new BelneDor.LabelInfo("software_revision_2", "Software Rev"),
			new BelneDor.LabelInfo("DP Max Range", "DP Max Range"),
			new BelneDor.LabelInfo("SP Max Range", "SP Max Range"),
			new BelneDor.LabelInfo("alarm_1", "Current Error"),
			new BelneDor.LabelInfo("Runtime", "RunTime"),
			new BelneDor.LabelInfo("Runtime Count", "RunTime Count"),
			new BelneDor.LabelInfo("ErrRec Point", "ErrRec Point"),
			new BelneDor.LabelInfo("ErrRec Count", "ErrRec Count"),
			new BelneDor.LabelInfo("ErrRec User Point", "ErrRec User Point"),
			new BelneDor.LabelInfo("MaxMin Count", "MaxMin Count"),
			new BelneDor.LabelInfo("Runtime@Error(latest)", "Runtime@Err (latest)"),
			new BelneDor.LabelInfo("ErrRec 1A", "ErrRec 1A"),
			new BelneDor.LabelInfo("ErrRec 1B", "ErrRec 1B"),
			new BelneDor.LabelInfo("ErrRec 2A", "ErrRec 2A"),
			new BelneDor.LabelInfo("ErrRec 2B", "ErrRec 2B"),
			new BelneDor.LabelInfo("ErrRec 3A", "ErrRec 3A"),
			new BelneDor.LabelInfo("ErrRec 3B", "ErrRec 3B"),
			new BelneDor.LabelInfo("ErrRec 4A", "ErrRec 4A"),
			new BelneDor.LabelInfo("ErrRec 4B", "ErrRec 4B"),
			new BelneDor.LabelInfo("ErrRec 5A", "ErrRec 5A"),
			new BelneDor.LabelInfo("ErrRec 5B", "ErrRec 5B"),
			new BelneDor.LabelInfo("ErrRec 6A", "ErrRec 6A"),
			new BelneDor.LabelInfo("ErrRec 6B", "ErrRec 6B"),
			new BelneDor.LabelInfo("ErrRec 7A", "ErrRec 7A"),
			new BelneDor.LabelInfo("ErrRec 7B", "ErrRec 7B"),
			new BelneDor.LabelInfo("ErrRec 8A", "ErrRec 8A"),
			new BelneDor.LabelInfo("ErrRec 8B", "ErrRec 8B"),
			new BelneDor.LabelInfo("Interval 1", "Interval 1"),
			new BelneDor.LabelInfo("Interval 2", "Interval 2"),
			new BelneDor.LabelInfo("Interval 3", "Interval 3"),
			new BelneDor.LabelInfo("Interval 4", "Interval 4"),
			new BelneDor.LabelInfo("Interval 5", "Interval 5"),
			new BelneDor.LabelInfo("Interval 6", "Interval 6"),
			new BelneDor.LabelInfo("Interval 7", "Interval 7"),
			new BelneDor.LabelInfo("Interval 8", "Interval 8"),
			new BelneDor.LabelInfo("DPcomp Max", "DPcomp Max"),
			new BelneDor.LabelInfo("DPcomp Min", "DPcomp Min"),
			new BelneDor.LabelInfo("SPcomp Max", "SPcomp Max"),
			new BelneDor.LabelInfo("SPcomp Min", "SPcomp Min"),
			new BelneDor.LabelInfo("CapTemp Max", "CapTemp Max"),
			new BelneDor.LabelInfo("CapTemp Min", "CapTemp Min"),
			new BelneDor.LabelInfo("AmpTemp Max", "AmpTemp Max"),
			new BelneDor.LabelInfo("AmpTemp Min", "AmpTemp Min"),
			new BelneDor.LabelInfo("FlowRate Max", "FlowRate Max"),
			new BelneDor.LabelInfo("FlowRate Min", "FlowRate Min"),
			new BelneDor.LabelInfo("ExtTemp Max", "ExtTemp Max"),
			new BelneDor.LabelInfo("ExtTemp Min", "ExtTemp Min"),
			new BelneDor.LabelInfo("ExtTemp Reg Max", "ExtTemp Reg Max"),
			new BelneDor.LabelInfo("ExtTemp Reg Min", "ExtTemp Reg Min"),
			new BelneDor.LabelInfo("Fc@Error", "Fc @ Error"),
			new BelneDor.LabelInfo("Fr@Error", "Fr @ Error"),
			new BelneDor.LabelInfo("Fts@Error", "Fts @ Error"),
			new BelneDor.LabelInfo("Fta@Error", "Fta @ Error"),
			new BelneDor.LabelInfo("Fc Unosc Count", "Fc Unosc Count (RAM)"),
			new BelneDor.LabelInfo("Fr Unosc Count", "Fr Unosc Count (RAM)"),
			new BelneDor.LabelInfo("Fc Outside Count", "Fc Outside Count (RAM)"),
			new BelneDor.LabelInfo("Fr Outside Count", "Fr Outside Count (RAM)"),
			new BelneDor.LabelInfo("AL01(Sensor) Recover Cnt", "AL01(Sensor) Recover Cnt"),
			new BelneDor.LabelInfo("AL01(Unosc) Recover Cnt", "AL01(Unosc) Recover Cnt")};
		/// <summary>
		/// Enabled only once a Display method has finished writing a report.
		/// </summary>
		private ModuleControls.SCButton btn_copy;
		/// <summary>
		/// Shared formatter. Its ParameterList must point at m_parList before any Update...String
		/// call, and both Display methods set it before calling their helpers.
		/// </summary>
		private OutputFormater m_outputFormater;
		/// <summary>
		/// The caller must assign this before a read-finished handler runs, because
		/// PrepareDecodeStruct reads it through this field before the Display method receives it as
		/// an argument.
		/// </summary>
		public BelneDor.ParList m_parList;

		public ctlService1Panel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Sets the same font the designer sets, so the report stays in MS Gothic 9.75 pt even
			// if the designer setting changes.
			rTxtMessage.Font = new Font( "MS Gothic", 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)) );
			// No report exists yet, so copying stays blocked until a Display method sets this back
			// to true.
			btn_copy.Enabled = false;
			m_outputFormater = new OutputFormater();

		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit Dispose, not on the finalizer
			// path.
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
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.rTxtMessage = new System.Windows.Forms.RichTextBox();
			this.btn_copy = new ModuleControls.SCButton();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.AutoScroll = true;
			this.panel1.AutoScrollMargin = new System.Drawing.Size(10, 10);
			this.panel1.AutoScrollMinSize = new System.Drawing.Size(576, 536);
			this.panel1.Controls.Add(this.rTxtMessage);
			this.panel1.Controls.Add(this.btn_copy);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(576, 528);
			this.panel1.TabIndex = 0;
			// 
			// rTxtMessage
			// 
			this.rTxtMessage.BackColor = System.Drawing.SystemColors.Control;
			this.rTxtMessage.Font = new System.Drawing.Font("MS Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.rTxtMessage.Location = new System.Drawing.Point(16, 16);
			this.rTxtMessage.Name = "rTxtMessage";
			this.rTxtMessage.ReadOnly = true;
			this.rTxtMessage.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.rTxtMessage.Size = new System.Drawing.Size(550, 464);
			this.rTxtMessage.TabIndex = 1;
			this.rTxtMessage.Text = "";
			// 
			// btn_copy
			// 
			this.btn_copy.Active = true;
			this.btn_copy.ButtonStyle = ModuleControls.SCButton.ButtonStyles.Gloss;
			this.btn_copy.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold);
			this.btn_copy.GradientStyle = ModuleControls.SCButton.GradientStyles.EndFaded;
			this.btn_copy.HoverBorderColor = System.Drawing.Color.White;
			this.btn_copy.HoverColorA = System.Drawing.Color.Gray;
			this.btn_copy.HoverColorB = System.Drawing.Color.WhiteSmoke;
			this.btn_copy.Location = new System.Drawing.Point(200, 496);
			this.btn_copy.Name = "btn_copy";
			this.btn_copy.NormalBorderColor = System.Drawing.Color.DarkGray;
			this.btn_copy.NormalColorA = System.Drawing.Color.Gray;
			this.btn_copy.NormalColorB = System.Drawing.Color.White;
			this.btn_copy.Size = new System.Drawing.Size(150, 28);
			this.btn_copy.SmoothingQuality = ModuleControls.SCButton.SmoothingQualities.AntiAlias;
			this.btn_copy.TabIndex = 1;
			this.btn_copy.Text = "Copy to Clipboard";
			this.btn_copy.Click += new System.EventHandler(this.OnClick_Copy);
			// 
			// ctlService1Panel
			// 
			this.Controls.Add(this.panel1);
			this.Name = "ctlService1Panel";
			this.Size = new System.Drawing.Size(576, 528);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
#region decode
		/// <summary>
		/// Copies the numeric error-record parameters out of m_parList into a fresh errRec by
		/// parsing each value's text. Text that is not a plain integer throws FormatException, and
		/// a value outside the target type's range throws OverflowException (for example a negative
		/// number into UInt64). Nothing is caught here, so either exception leaves through the
		/// read-finished handler. The errRecA, errRecB and interval arrays of the new block must
		/// hold at least eight elements, since indexes 0 to 7 are written.
		/// </summary>
		public void PrepareDecodeStruct()
		{
			// A new block on each call, so nothing from a previous read survives.
			m_errRec = new errRec();
			m_errRec.currentErrorA	= UInt64.Parse(this.m_parList.GetItemByID("alarm_1").Value.ToString());
			// alarm_2 is read by ID even though neither label table lists it, so the parameter
			// list must still carry it.
			m_errRec.currentErrorB	= UInt64.Parse(this.m_parList.GetItemByID("alarm_2").Value.ToString());
			m_errRec.runtime		= UInt64.Parse(this.m_parList.GetItemByID("Runtime").Value.ToString());
			m_errRec.runtimeCount	= Int64.Parse(this.m_parList.GetItemByID("Runtime Count").Value.ToString());
			m_errRec.errRecCount	= Int32.Parse(this.m_parList.GetItemByID("ErrRec Count").Value.ToString());
			m_errRec.errRecPoint	= Int32.Parse(this.m_parList.GetItemByID("ErrRec Point").Value.ToString());
			m_errRec.errRecUserPoint	= Int32.Parse(this.m_parList.GetItemByID("ErrRec User Point").Value.ToString());
			// Records 1A to 8A go to slots 0 to 7, so 'ErrRec 3A' lands in errRecA[2]. The B
			// halves below follow the same mapping.
			m_errRec.errRecA[0]		= UInt64.Parse(this.m_parList.GetItemByID("ErrRec 1A").Value.ToString());
			m_errRec.errRecA[1]		= UInt64.Parse(this.m_parList.GetItemByID("ErrRec 2A").Value.ToString());
			m_errRec.errRecA[2]		= UInt64.Parse(this.m_parList.GetItemByID("ErrRec 3A").Value.ToString());
			m_errRec.errRecA[3]		= UInt64.Parse(this.m_parList.GetItemByID("ErrRec 4A").Value.ToString());
			m_errRec.errRecA[4]		= UInt64.Parse(this.m_parList.GetItemByID("ErrRec 5A").Value.ToString());
			m_errRec.errRecA[5]		= UInt64.Parse(this.m_parList.GetItemByID("ErrRec 6A").Value.ToString());
			m_errRec.errRecA[6]		= UInt64.Parse(this.m_parList.GetItemByID("ErrRec 7A").Value.ToString());
			m_errRec.errRecA[7]		= UInt64.Parse(this.m_parList.GetItemByID("ErrRec 8A").Value.ToString());

			m_errRec.errRecB[0]		= UInt64.Parse(this.m_parList.GetItemByID("ErrRec 1B").Value.ToString());
			m_errRec.errRecB[1]		= UInt64.Parse(this.m_parList.GetItemByID("ErrRec 2B").Value.ToString());
			m_errRec.errRecB[2]		= UInt64.Parse(this.m_parList.GetItemByID("ErrRec 3B").Value.ToString());
			m_errRec.errRecB[3]		= UInt64.Parse(this.m_parList.GetItemByID("ErrRec 4B").Value.ToString());
			m_errRec.errRecB[4]		= UInt64.Parse(this.m_parList.GetItemByID("ErrRec 5B").Value.ToString());
			m_errRec.errRecB[5]		= UInt64.Parse(this.m_parList.GetItemByID("ErrRec 6B").Value.ToString());
			m_errRec.errRecB[6]		= UInt64.Parse(this.m_parList.GetItemByID("ErrRec 7B").Value.ToString());
			m_errRec.errRecB[7]		= UInt64.Parse(this.m_parList.GetItemByID("ErrRec 8B").Value.ToString());

			// Interval N lands in slot N-1, parsed as a signed 32-bit value.
			m_errRec.interval[0]	= Int32.Parse(this.m_parList.GetItemByID("Interval 1").Value.ToString());
			m_errRec.interval[1]	= Int32.Parse(this.m_parList.GetItemByID("Interval 2").Value.ToString());
			m_errRec.interval[2]	= Int32.Parse(this.m_parList.GetItemByID("Interval 3").Value.ToString());
			m_errRec.interval[3]	= Int32.Parse(this.m_parList.GetItemByID("Interval 4").Value.ToString());
			m_errRec.interval[4]	= Int32.Parse(this.m_parList.GetItemByID("Interval 5").Value.ToString());
			m_errRec.interval[5]	= Int32.Parse(this.m_parList.GetItemByID("Interval 6").Value.ToString());
			m_errRec.interval[6]	= Int32.Parse(this.m_parList.GetItemByID("Interval 7").Value.ToString());
			m_errRec.interval[7]	= Int32.Parse(this.m_parList.GetItemByID("Interval 8").Value.ToString());
			m_errRec.maxMinCount	= Int32.Parse(this.m_parList.GetItemByID("MaxMin Count").Value.ToString());
			m_errRec.runtimeErr	= UInt64.Parse(this.m_parList.GetItemByID("Runtime@Error(latest)").Value.ToString());
		}
		/// <summary>
		/// Shows each status message from the reader as the whole content of the box, replacing
		/// whatever was there.
		/// </summary>
		public void StatusUpdateHandler(Object sender, BelneDor.ReaderEventArgs msg)
		{
			SetText(msg.Message.ToString());
		}
		/// <summary>
		/// Completion callback for the EJX(HART) layout. The message text is converted to an int. 0
		/// builds the record block and draws the report, -1 shows a retry message, and any other
		/// code leaves the box as it is. Text that is not an integer makes Convert.ToInt32 throw
		/// FormatException.
		/// </summary>
		public void ReadFinishHandler(Object sender, BelneDor.ReaderEventArgs msg)
		{
			int iMsg = Convert.ToInt32(msg.Message.ToString());
			if (iMsg == 0)
			{
				// Replaced almost at once, because DisplayService1Info clears the box before
				// writing the report.
				SetText("Please wait.");
				// Must run before the display call, which is passed the m_errRec built here.
				PrepareDecodeStruct();
				DisplayService1Info(m_parList, m_errRec);		
			}
			else if (iMsg == -1)
			{
				SetText("Communication error occured during uploading. Please try again.");
			}		
		}
		/// <summary>
		/// Writes the full EJX(HART) report. It stores both arguments in the fields, points the
		/// formatter at the list, clears the box and writes the title line with the current time.
		/// It then calls UploadData and DecodeData in that order, separated by two blank lines.
		/// Both helpers read only the fields set here, so they must not run before this method.
		/// </summary>
		public void DisplayService1Info(BelneDor.ParList argParamList, errRec argErrRec)
		{
			m_parList = argParamList;
			m_errRec = argErrRec;

			m_outputFormater.ParameterList = m_parList;

			// Clearing first keeps repeated reads from stacking reports on top of each other.
			rTxtMessage.Text = "";
			// insert download time info
			string dtTemp = "";
			// Month and day are zero-padded to two digits, while year, hour, minute and second are
			// not. Month 3, day 7, hour 9, minute 5 and second 4 give 03/07/ followed by the year,
			// then 9:5:4.
			dtTemp = string.Format("EJX(HART) - Diagnosis Information  {0:00}/{1:00}/{2:d} {3:d}:{4:d}:{5:d}\n", 
				DateTime.Now.Month, 
				DateTime.Now.Day, 
				DateTime.Now.Year,
				DateTime.Now.Hour,
				DateTime.Now.Minute,
				DateTime.Now.Second);
			rTxtMessage.Text += dtTemp;
			rTxtMessage.Text += "\n\n";
			
			// upload section
			UploadData();
			rTxtMessage.Text += "\n\n";

			// decode section
			DecodeData();
			// Copying becomes possible only now that a complete report is in the box.
			btn_copy.Enabled = true;
		}
		protected void UploadData()
		{
			rTxtMessage.Text += "************************************************************************\n";
			rTxtMessage.Text += "Upload Data";
			rTxtMessage.Text += "\n";
			rTxtMessage.Text += "************************************************************************\n";
			rTxtMessage.Text += "\n";
			for (int i = 0; i < ParLabelLookup.Length; i++)
			{
				BelneDor.LabelInfo item = ParLabelLookup[i];
				// Index plus one, padded to two digits: i = 0 gives '01, Tag' and i = 9 gives '10,
				// ErrRec Point'. The EJX table ends at '57, AL01(Unosc) Recover Cnt'.
				string msgTemp = string.Format("{0:00}, {1:s}",i+1, item.Data);
				BelneDor.ParInfo pItem =  m_parList.GetItemByID(item.ID);
				switch(pItem.Type)
				{
					case BelneDor.TValueType.OTVT_BSTR_ASCII:
					case BelneDor.TValueType.OTVT_BSTR_EBCDIC:
						rTxtMessage.Text += m_outputFormater.UpdateBSTRDataString(item.ID, msgTemp);
						break;
					case BelneDor.TValueType.OTVT_DATE:
						rTxtMessage.Text += m_outputFormater.UpdateDATEDataString(item.ID, msgTemp);
						break;
					default:
						rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATUploadString(item.ID, msgTemp);
						break;
				}
			}
			
		}
		/// <summary>
		/// Writes the decode section as fixed groups, each under a dashed heading, in this order:
		/// device information, time information, the current error plus eight records with
		/// intervals, EEPROM counts, RAM error counts, AL.01 recover counts, maximum ranges,
		/// maximum/minimum values and sensor frequencies at error. Values here use the decode
		/// variant of the hex-or-float formatter and short labels instead of the numbered upload
		/// prefixes.
		/// </summary>
		protected void DecodeData()
		{
			rTxtMessage.Text += "************************************************************************\n";
			rTxtMessage.Text += "Decode Data";
			rTxtMessage.Text += "\n";
			rTxtMessage.Text += "************************************************************************\n";
			rTxtMessage.Text += "\n";
#region device info
			rTxtMessage.Text += "------------Device Information -----------------------------------------\n";
			rTxtMessage.Text += m_outputFormater.UpdateBSTRDataString("tag", "Tag");
			
			rTxtMessage.Text += m_outputFormater.UpdateBSTRDataString("asc_serial_no", "Serial No");
			
			rTxtMessage.Text += m_outputFormater.UpdateDATEDataString("mftr_date", "Mftr Date");
			
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("software_revision_2", "Software Rev");

			rTxtMessage.Text += "\n\n";
#endregion
#region decodeData
			rTxtMessage.Text += "------------Time Information--------------------------------------------\n";
			decoder = new Decoder();
			int iRet = 0;// return code from decodeData method.  
			string tmpStr = "";
			string tmpStr2 = "";
			// Decode modes 0 and 1 fill the time block. Their return codes are not checked, so
			// whatever text they leave is appended.
			decoder.decodeData(0, m_errRec, ref tmpStr);
			rTxtMessage.Text += tmpStr;
			rTxtMessage.Text += "\n";
			// Cleared so the second ref call starts from an empty string.
			tmpStr = "";
			decoder.decodeData(1, m_errRec, ref tmpStr);
			rTxtMessage.Text += tmpStr;
			rTxtMessage.Text += "\n\n";
			
			rTxtMessage.Text += "------------Error Record and Time Interval------------------------------\n";
			// Nine passes: i = -1 is the current error and 0 to 7 are stored records 1 to 8.
			// reqRec is set first because every decodeData call in the pass takes its record
			// choice from the block. For -1 only the error record is decoded; for the others the
			// interval comes first. i = 0 prints 'Record 1 (latest):' with 'Time interval
			// (now->1)', and i = 3 prints 'Record 4:' with 'Time interval (3->4)'.
			for (int i = -1; i < 8; i++)
			{
				m_errRec.reqRec = i;
				if (i == -1)
				{
					rTxtMessage.Text += "Current Error:\n";
				}
				else
				{
					if(i == 0)
					{
						tmpStr = string.Format("Record {0:d} (latest):\n", i+1);
					}
					else
					{
						tmpStr = string.Format("Record {0:d}:\n", i+1);
					}
					rTxtMessage.Text += tmpStr;
					tmpStr = "";
					tmpStr2 = "";
					// A non-zero return drops only the interval line; the record header is already
					// written.
					iRet = decoder.decodeData(3, m_errRec, ref tmpStr2);// time interval
					if (iRet == 0)
					{
						if(i == 0)
						{
							tmpStr = string.Format("  Time interval (now->1): {0:s}\n", tmpStr2);
						}
						else
						{//Time interval of 1, 2
							tmpStr = string.Format("  Time interval ({0:d}->{1:d}): {2:s}\n", i, i+1, tmpStr2);
						}
						rTxtMessage.Text += tmpStr;
					}
				}
				tmpStr2 = "";
				// Runs on every pass, including -1. On a non-zero return nothing is appended for
				// this record.
				iRet = decoder.decodeData(2, m_errRec, ref tmpStr2);// error record
				if (iRet == 0)
				{
					rTxtMessage.Text += tmpStr2;
					rTxtMessage.Text += "\n";
				}
			}// end of for loop: i
			rTxtMessage.Text += "\n\n";
#endregion
#region eeprom record
			rTxtMessage.Text += "------------EEPROM Record Count-----------------------------------------\n";
			// Labels differ from IDs in this group: 'Runtime Count' shows as 'RunTime' and 'ErrRec
			// Count' as 'ErrRec ' with a trailing space.
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("Runtime Count", "RunTime");
			
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("ErrRec Count", "ErrRec ");

			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("MaxMin Count", "Max/Min");
			
			rTxtMessage.Text += "\n\n";
#endregion
#region ram record
			rTxtMessage.Text += "------------Sensor Error Count(RAM)-------------------------------------\n";

			// Each RAM count gets an extra newline after its formatted text, which the other
			// groups do not add.
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("Fc Unosc Count", "Fc Unosc");
			rTxtMessage.Text += "\n";
			
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("Fr Unosc Count", "Fr Unosc");
			rTxtMessage.Text += "\n";

			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("Fc Outside Count", "Fc Outside");
			rTxtMessage.Text += "\n";
			
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("Fr Outside Count", "Fr Outside");
			rTxtMessage.Text += "\n\n";
#endregion
#region al.01 recover
			rTxtMessage.Text += "------------AL.01 Recover Count-----------------------------------------\n";
			// 'AL01(Sensor) Recover Cnt' is printed under the label 'Outside Recover'. The Unosc
			// count comes first here, although both tables list the Sensor one first.
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("AL01(Unosc) Recover Cnt", "Unosc Recover");
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("AL01(Sensor) Recover Cnt", "Outside Recover");
			
			rTxtMessage.Text += "\n\n";
#endregion
#region sensor range
			rTxtMessage.Text += "------------Maximum Range-----------------------------------------------\n";
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("DP Max Range", "DP Max Range");
			
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("SP Max Range", "SP Max Range");
			
			rTxtMessage.Text += "\n\n";
#endregion
#region max min
			rTxtMessage.Text += "------------Maximum/Minimum---------------------------------------------\n";
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("DPcomp Max", "DPcomp Max");
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("DPcomp Min", "DPcomp Min");
			
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("SPcomp Max", "SPcomp Max");
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("SPcomp Min", "SPcomp Min");
			
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("CapTemp Max", "CapTemp Max");
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("CapTemp Min", "CapTemp Min");
			
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("AmpTemp Max", "AmpTemp Max");
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("AmpTemp Min", "AmpTemp Min");
			
			rTxtMessage.Text += "\n\n";
#endregion
#region sensor frequency
			// Last group. No trailing blank lines follow it, so the report ends with the final
			// formatted value. 'BackCal Out Count' appears only in the upload section.
			rTxtMessage.Text += "------------Sensor Frequency@ Error-------------------------------------\n";
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("Fc@Error", "Fc @ Error");
			
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("Fr@Error", "Fr @ Error");
			
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("Fts@Error", "Fts @ Error");
			
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("Fta@Error", "Fta @ Error");

#endregion
		}//end of decodeData()
		/////////////////////////EJX910(HART)
		public void ReadFinishHandler_EJX910(Object sender, BelneDor.ReaderEventArgs msg)
		{
			// Same completion handling as ReadFinishHandler, but a 0 code leads to the EJX910
			// report. PrepareDecodeStruct is shared, so the EJX910 list must carry the same
			// error-record IDs, including alarm_2.
			int iMsg = Convert.ToInt32(msg.Message.ToString());
			if (iMsg == 0)
			{
				SetText("Please wait.");
				PrepareDecodeStruct();
				DisplayService1Info_EJX910(m_parList, m_errRec);		
			}
			else if (iMsg == -1)
			{
				SetText("Communication error occured during uploading. Please try again.");
			}		
		}
		/// <summary>
		/// Same order of steps as DisplayService1Info, with the EJX910 title and helpers. The
		/// fields and the formatter are again set before either helper runs.
		/// </summary>
		public void DisplayService1Info_EJX910(BelneDor.ParList argParamList, errRec argErrRec)
		{
			m_parList = argParamList;
			m_errRec = argErrRec;

			m_outputFormater.ParameterList = m_parList;

			rTxtMessage.Text = "";
			// insert download time info
			string dtTemp = "";
			dtTemp = string.Format("EJX910(HART) - Diagnosis Information  {0:00}/{1:00}/{2:d} {3:d}:{4:d}:{5:d}\n", 
				DateTime.Now.Month, 
				DateTime.Now.Day, 
				DateTime.Now.Year,
				DateTime.Now.Hour,
				DateTime.Now.Minute,
				DateTime.Now.Second);
			rTxtMessage.Text += dtTemp;
			rTxtMessage.Text += "\n\n";
			
			// upload section
			UploadData_EJX910();
			rTxtMessage.Text += "\n\n";

			// decode section
			DecodeData_EJX910();
			btn_copy.Enabled = true;
		}
		/// <summary>
		/// Walks ParLabelLookupEJX910, which has no 'BackCal Out Count' but adds flow-rate and
		/// external-temperature rows. Numbering therefore runs from '01, Tag' to '62, AL01(Unosc)
		/// Recover Cnt'. Rows after the AmpTemp pair shift: 'Fc @ Error' is row 47 in the EJX
		/// report and row 53 here.
		/// </summary>
		protected void UploadData_EJX910()
		{
			rTxtMessage.Text += "************************************************************************\n";
			rTxtMessage.Text += "Upload Data";
			rTxtMessage.Text += "\n";
			rTxtMessage.Text += "************************************************************************\n";
			rTxtMessage.Text += "\n";
			for (int i = 0; i < ParLabelLookupEJX910.Length; i++)
			{
				BelneDor.LabelInfo item = ParLabelLookupEJX910[i];
				string msgTemp = string.Format("{0:00}, {1:s}",i+1, item.Data);
				BelneDor.ParInfo pItem =  m_parList.GetItemByID(item.ID);
				switch(pItem.Type)
				{
					case BelneDor.TValueType.OTVT_BSTR_ASCII:
					case BelneDor.TValueType.OTVT_BSTR_EBCDIC:
						rTxtMessage.Text += m_outputFormater.UpdateBSTRDataString(item.ID, msgTemp);
						break;
					case BelneDor.TValueType.OTVT_DATE:
						rTxtMessage.Text += m_outputFormater.UpdateDATEDataString(item.ID, msgTemp);
						break;
					default:
						rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATUploadString(item.ID, msgTemp);
						break;
				}
			}
			
		}
		/// <summary>
		/// Matches DecodeData except for six more rows in the maximum/minimum group. A change to
		/// any shared group has to be made in both methods for the two reports to stay alike.
		/// </summary>
		protected void DecodeData_EJX910()
		{
			rTxtMessage.Text += "************************************************************************\n";
			rTxtMessage.Text += "Decode Data";
			rTxtMessage.Text += "\n";
			rTxtMessage.Text += "************************************************************************\n";
			rTxtMessage.Text += "\n";
#region device info
			rTxtMessage.Text += "------------Device Information -----------------------------------------\n";
			rTxtMessage.Text += m_outputFormater.UpdateBSTRDataString("tag", "Tag");
			
			rTxtMessage.Text += m_outputFormater.UpdateBSTRDataString("asc_serial_no", "Serial No");
			
			rTxtMessage.Text += m_outputFormater.UpdateDATEDataString("mftr_date", "Mftr Date");
			
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("software_revision_2", "Software Rev");

			rTxtMessage.Text += "\n\n";
#endregion
#region decodeData
			rTxtMessage.Text += "------------Time Information--------------------------------------------\n";
			// A new Decoder per report, as in DecodeData.
			decoder = new Decoder();
			int iRet = 0;// return code from decodeData method.  
			string tmpStr = "";
			string tmpStr2 = "";
			decoder.decodeData(0, m_errRec, ref tmpStr);
			rTxtMessage.Text += tmpStr;
			rTxtMessage.Text += "\n";
			tmpStr = "";
			decoder.decodeData(1, m_errRec, ref tmpStr);
			rTxtMessage.Text += tmpStr;
			rTxtMessage.Text += "\n\n";
			
			rTxtMessage.Text += "------------Error Record and Time Interval------------------------------\n";
			// Same nine-pass walk as in DecodeData: -1 for the current error, then records 1 to 8
			// with their intervals.
			for (int i = -1; i < 8; i++)
			{
				m_errRec.reqRec = i;
				if (i == -1)
				{
					rTxtMessage.Text += "Current Error:\n";
				}
				else
				{
					if(i == 0)
					{
						tmpStr = string.Format("Record {0:d} (latest):\n", i+1);
					}
					else
					{
						tmpStr = string.Format("Record {0:d}:\n", i+1);
					}
					rTxtMessage.Text += tmpStr;
					tmpStr = "";
					tmpStr2 = "";
					iRet = decoder.decodeData(3, m_errRec, ref tmpStr2);// time interval
					if (iRet == 0)
					{
						if(i == 0)
						{
							tmpStr = string.Format("  Time interval (now->1): {0:s}\n", tmpStr2);
						}
						else
						{//Time interval of 1, 2
							tmpStr = string.Format("  Time interval ({0:d}->{1:d}): {2:s}\n", i, i+1, tmpStr2);
						}
						rTxtMessage.Text += tmpStr;
					}
				}
				tmpStr2 = "";
				iRet = decoder.decodeData(2, m_errRec, ref tmpStr2);// error record
				if (iRet == 0)
				{
					rTxtMessage.Text += tmpStr2;
					rTxtMessage.Text += "\n";
				}
			}// end of for loop: i
			rTxtMessage.Text += "\n\n";
#endregion
#region eeprom record
			rTxtMessage.Text += "------------EEPROM Record Count-----------------------------------------\n";
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("Runtime Count", "RunTime");
			
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("ErrRec Count", "ErrRec ");

			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("MaxMin Count", "Max/Min");
			
			rTxtMessage.Text += "\n\n";
#endregion
#region ram record
			rTxtMessage.Text += "------------Sensor Error Count(RAM)-------------------------------------\n";

			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("Fc Unosc Count", "Fc Unosc");
			rTxtMessage.Text += "\n";
			
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("Fr Unosc Count", "Fr Unosc");
			rTxtMessage.Text += "\n";

			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("Fc Outside Count", "Fc Outside");
			rTxtMessage.Text += "\n";
			
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("Fr Outside Count", "Fr Outside");
			rTxtMessage.Text += "\n\n";
#endregion
#region al.01 recover
			rTxtMessage.Text += "------------AL.01 Recover Count-----------------------------------------\n";
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("AL01(Unosc) Recover Cnt", "Unosc Recover");
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("AL01(Sensor) Recover Cnt", "Outside Recover");			
			rTxtMessage.Text += "\n\n";
#endregion
#region sensor range
			rTxtMessage.Text += "------------Maximum Range-----------------------------------------------\n";
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("DP Max Range", "DP Max Range");
			
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("SP Max Range", "SP Max Range");
			
			rTxtMessage.Text += "\n\n";
#endregion
#region max min
			rTxtMessage.Text += "------------Maximum/Minimum---------------------------------------------\n";
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("DPcomp Max", "DPcomp Max");
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("DPcomp Min", "DPcomp Min");
			
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("SPcomp Max", "SPcomp Max");
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("SPcomp Min", "SPcomp Min");
			
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("CapTemp Max", "CapTemp Max");
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("CapTemp Min", "CapTemp Min");
			
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("AmpTemp Max", "AmpTemp Max");
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("AmpTemp Min", "AmpTemp Min");
			// Rows only the EJX910 layout has: flow rate, external temperature and its Reg
			// variant, each as a max/min pair.
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("FlowRate Max", "FlowRate Max");
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("FlowRate Min", "FlowRate Min");
	
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("ExtTemp Max", "ExtTemp Max");
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("ExtTemp Min", "ExtTemp Min");
			
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("ExtTemp Reg Max", "ExtTemp Reg Max");
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("ExtTemp Reg Min", "ExtTemp Reg Min");
			
			rTxtMessage.Text += "\n\n";
#endregion
#region sensor frequency
			rTxtMessage.Text += "------------Sensor Frequency@ Error-------------------------------------\n";
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("Fc@Error", "Fc @ Error");
			
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("Fr@Error", "Fr @ Error");
			
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("Fts@Error", "Fts @ Error");
			
			rTxtMessage.Text += m_outputFormater.UpdateHEXorFLOATDecodeString("Fta@Error", "Fta @ Error");

#endregion
		}//end of decodeData()

#endregion
		/// <summary>
		/// Replaces the whole content of the box. It is used for status and error messages, so any
		/// report on screen is lost until the next Display call rewrites it.
		/// </summary>
		public void SetText(string text)
		{
			this.rTxtMessage.Text = text;
		}

		/// <summary>
		/// Selects all text before the RichTextBox copy, so the whole report reaches the clipboard
		/// rather than just the user's selection. The selection stays on all text afterwards.
		/// </summary>
		private void OnClick_Copy(object sender, System.EventArgs e)
		{
			this.rTxtMessage.SelectAll();
			this.rTxtMessage.Copy();
		}

		
	}
}

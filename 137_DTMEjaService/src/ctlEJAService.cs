/*
 * Shows service data read from an EJA device and lets the user clear trim data, read, write and
 * copy the values to the clipboard. Initialize binds parameter IDs from a ParList to text boxes
 * and to a list view, whose four value columns show the bits of four error-record words. It then
 * lays the form out for an EJARev3Reader or for any other reader. The reader drives the display
 * through two events: parameter updates flow through ParamUpdateHandler into UpdateParamDisplay,
 * and communication-state changes enable or disable the buttons. User edits mark a parameter's
 * ParInfo status as modified or invalid, and Write sends the modified values back through the
 * reader.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using ModuleControls;
using BelneDor;
using DTMEjaService;

namespace DTMEjaService
{
	/// <summary>
	/// Summary description for ctlEJAService.
	/// </summary>
	public class ctlEJAService : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>

		#region Variable Declarations
		protected modEJAService m_modParent;
		protected ParList		m_parList;
		/// <summary>
		/// Maps each parameter ID to the control that shows it. Lookups take the first entry whose
		/// ID or control matches.
		/// </summary>
		private ArrayList m_ActXItemList;
		public EJAReader m_deviceReader;
		/// <summary>
		/// True when the reader is an EJARev3Reader. It selects the layout, adds the RecoverCount
		/// entry and gates the Clear button.
		/// </summary>
		private bool bIsRev3;
		Point EJAListLocation = new Point(8, 296);

		private System.Windows.Forms.Panel panel1;
		private ModuleControls.SCGroupBox scGroupBox1;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Label label22;
		private ModuleControls.SCTextBox textBox2;
		private ModuleControls.SCTextBox textBox1;
		private System.Windows.Forms.Label label29;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.Label label24;
		private ModuleControls.SCTextBox textBox4;
		private ModuleControls.SCTextBox textBox3;
		private System.Windows.Forms.ColumnHeader Message;
		private System.Windows.Forms.ColumnHeader Value1;
		private System.Windows.Forms.ColumnHeader Value2;
		private System.Windows.Forms.ColumnHeader Value3;
		private System.Windows.Forms.ColumnHeader Value4;
		private System.ComponentModel.IContainer components;
		private ModuleControls.SCGroupBox scGroupBox2;
		private System.Windows.Forms.Label label40;
		private System.Windows.Forms.Label label39;
		private System.Windows.Forms.Label label38;
		private System.Windows.Forms.Label label37;
		private System.Windows.Forms.Label label36;
		private System.Windows.Forms.Label label35;
		private System.Windows.Forms.Label label34;
		private ModuleControls.SCTextBox textBox7;
		private ModuleControls.SCTextBox textBox9;
		private ModuleControls.SCTextBox textBox11;
		private ModuleControls.SCTextBox textBox13;
		private ModuleControls.SCGroupBox scGroupBox3;
		private ModuleControls.SCTextBox textBox6;
		private System.Windows.Forms.Label label31;
		private System.Windows.Forms.Label label33;
		private System.Windows.Forms.Label label32;
		private ModuleControls.SCTextBox textBox8;
		private ModuleControls.SCTextBox textBox10;
		private ModuleControls.SCTextBox textBox12;

		private ModuleControls.SCTextBox textBox5;
		private System.Windows.Forms.Label label30;
		private ModuleControls.SCListView scListView1;
		private ModuleControls.SCButton btnPrint;
		private ModuleControls.SCButton btnTrimData;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private ModuleControls.SCButton btnWrite;
		private ModuleControls.SCGroupBox grpRecoverCount;
		private ModuleControls.SCTextBox txtRecoverCount;
		private System.Windows.Forms.Label label8;
		private ModuleControls.SCButton btnClear;
		private ModuleControls.SCButton btnRead;
		#endregion

		#region Constructor and Destructor
		public ctlEJAService()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Left empty here; Initialize fills it once the ParList and reader are known, so
			// Initialize must run before any handler or button click.
			m_ActXItemList	= new ArrayList();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only when called through Dispose, not from the
			// finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region General Methods
		/// <summary>
		/// Expects a single call: each call subscribes the handlers again, appends another set of
		/// entries and, through InitGUI, adds the list view columns and rows again.
		/// </summary>
		public void Initialize(ParList argParList, modEJAService modParent, EJAReader argReader)
		{
			m_parList = argParList;
			m_modParent = modParent;
			m_deviceReader = argReader;
			// The reader must be non-null here, because both handlers are attached to its events
			// before anything else is set up.
			m_deviceReader.commStateChange += new OnCommStateChange(btnEnable_Disable);
			m_deviceReader.updateParam += new OnUpdateParam(ParamUpdateHandler);
			if(m_deviceReader is EJARev3Reader)
				bIsRev3 = true;
			else
				bIsRev3 = false;
			
			m_ActXItemList.Add (new ActXItemEntry ("fc", 		textBox1, null, null, null, TDlgModeType.dlgReadOnly) );
			m_ActXItemList.Add (new ActXItemEntry ("fr", 		textBox2, null, null, null, TDlgModeType.dlgReadOnly) );
			m_ActXItemList.Add (new ActXItemEntry ("fts", 		textBox3, null, null, null, TDlgModeType.dlgReadOnly) );
			m_ActXItemList.Add (new ActXItemEntry ("fta", 		textBox4, null, null, null, TDlgModeType.dlgReadOnly) );
			m_ActXItemList.Add (new ActXItemEntry ("ao_range_limit_l", textBox5, null, label1, null, TDlgModeType.dlgReadOnly) );
			m_ActXItemList.Add (new ActXItemEntry ("ao_range_limit_h", textBox6, null, label2, null, TDlgModeType.dlgReadOnly) );

			m_ActXItemList.Add (new ActXItemEntry ("dpmax", textBox7, null, null, null, TDlgModeType.dlgReadOnly) );
			m_ActXItemList.Add (new ActXItemEntry ("dpmin", textBox8, null, null, null, TDlgModeType.dlgReadOnly) );
			m_ActXItemList.Add (new ActXItemEntry ("spmax", textBox9, null, null, null, TDlgModeType.dlgReadOnly) );
			m_ActXItemList.Add (new ActXItemEntry ("tsmax", textBox10, null, null, null, TDlgModeType.dlgReadOnly) );
			m_ActXItemList.Add (new ActXItemEntry ("tsmin", textBox11, null, null, null, TDlgModeType.dlgReadOnly) );
			m_ActXItemList.Add (new ActXItemEntry ("tamax", textBox12, null, null, null, TDlgModeType.dlgReadOnly) );
			m_ActXItemList.Add (new ActXItemEntry ("tamin", textBox13, null, null, null, TDlgModeType.dlgReadOnly) );

			// All four error records share the list view; UpdateParamDisplay routes them to
			// columns 1 to 4 by ID rather than through the control.
			m_ActXItemList.Add(new ActXItemEntry("err_record_1", scListView1, null, null, null, TDlgModeType.dlgListView));
			m_ActXItemList.Add(new ActXItemEntry("err_record_2", scListView1, null, null, null, TDlgModeType.dlgListView));
			m_ActXItemList.Add(new ActXItemEntry("err_record_3", scListView1, null, null, null, TDlgModeType.dlgListView));
			m_ActXItemList.Add(new ActXItemEntry("err_record_4", scListView1, null, null, null, TDlgModeType.dlgListView));
			if (bIsRev3)
				m_ActXItemList.Add(new ActXItemEntry ("RecoverCount", 	txtRecoverCount, null, null, null, TDlgModeType.dlgReadOnly) );
			
			// Puts a placeholder in every text control until the first update arrives. The list
			// view is skipped because its cells are embedded labels set by InitGUI.
			foreach( ActXItemEntry entry in m_ActXItemList)
			{
				if( entry.ValResID!= null && entry.ValResID != this.scListView1)
				{
					entry.ValResID.Text = "---";
				}
			}
			// The Rev3 layout shows the recover-count group and places the list view and buttons
			// 96 pixels lower than the other layout (392 vs 296, 728 vs 632).
			if (bIsRev3)
				InitLayoutRev3();
			else
				InitLayoutRev2();
			this.Paint += new PaintEventHandler(ctlEJAService_Paint);
		}

		protected void InitLayoutRev3()
		{
			grpRecoverCount.Visible = true;
			scListView1.Location = new Point(8, 392);
			btnRead.Location = new Point(184, 728);
			btnWrite.Location = new Point(288, 728);
			btnTrimData.Location = new Point(8, 728);
			btnPrint.Location = new Point(432, 728);
			InitGUI();
		}

		protected void InitLayoutRev2()
		{
			grpRecoverCount.Visible = false;
			scListView1.Location = new Point(8, 296);
			btnRead.Location = new Point(184, 632);
			btnWrite.Location = new Point(288, 632);
			btnTrimData.Location = new Point(8, 632);
			btnPrint.Location = new Point(432, 632);
			InitGUI();

		}
		/// <summary>
		/// Builds a grid of embedded labels addressed as (column, row). Row 0 holds each record's
		/// hex value, and rows 1 onward hold one row per caption of err_record_1's enum range, so
		/// all four records share its captions. If that ID is missing, only the header row is
		/// built.
		/// </summary>
		protected void InitGUI()
		{
			Label		label;
			ListViewItem item;
			int i,j;
			ParInfo itemParInfo;
			scListView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																				  this.Message,
																				  this.Value1,
																				  this.Value2,
																				  this.Value3,
																				  this.Value4 });
			item = new ListViewItem(new string[] {"Error Record Values", "", "", "", ""}, -1);

			scListView1.Items.Add(item);
			for(i=1;i<=4;i++)
			{
				label = new Label() ;
				label.BackColor   = scListView1.BackColor;
				label.FlatStyle   = FlatStyle.Flat;
				label.BorderStyle  = BorderStyle.None;
				label.ImageAlign  = ContentAlignment.MiddleCenter;
				label.TextAlign   = ContentAlignment.MiddleCenter;
				label.Text = "0x0000";
				// Column i of row 0 later receives that record's raw value in hex from
				// UpdateListCol.
				scListView1.AddEmbeddedControl(label,i,0,DockStyle.Fill);
			}
			itemParInfo = m_parList.GetItemByID("err_record_1");
			if(itemParInfo == null)
				return;
			for(i=0;i<itemParInfo.EnumRange.Count;i++)
			{
				item = new ListViewItem(new string[] {itemParInfo.EnumRange.GetCaptionByIndex(i), "", "", "", ""}, -1);
				scListView1.Items.Add(item);
				for(j=1;j<=4;j++)
				{
					label = new Label() ;
					label.BackColor   = scListView1.BackColor;
					label.FlatStyle   = FlatStyle.Flat;
					label.BorderStyle  = BorderStyle.None;
					label.ImageAlign  = ContentAlignment.MiddleCenter;
					label.TextAlign   = ContentAlignment.MiddleCenter;
					label.Text = "--";
					// Rows are offset by one because row 0 is the hex header row.
					scListView1.AddEmbeddedControl(label,j,i+1,DockStyle.Fill);
				}
			}
		}

		/// <summary>
		/// The event message carries a ParInfo, whose NameID selects the display entry.
		/// </summary>
		public void ParamUpdateHandler(object sender, ReaderEventArgs msg)
		{
			ParInfo itemParInfo;

			itemParInfo	= (ParInfo) msg.Message;

			UpdateParamDisplay(itemParInfo.NameID, itemParInfo);
		}
		/// <summary>
		/// Finds the first entry for the ID and updates its status label. It returns without change
		/// when the ID is unknown or the entry has no status label.
		/// </summary>
		public void UpdateParamStatusDisplay(string nameID, ParInfo pInfo)
		{
			int				pIndex = -1;
			ActXItemEntry	entry = null;

			//Find Index of updated Param
			for (int cnt =0; cnt< m_ActXItemList.Count; cnt++ )
			{
				entry= (ActXItemEntry) m_ActXItemList[cnt];
				if (entry.NameID ==nameID)
				{
					pIndex = cnt;
					break;
				}
			}
			if(pIndex < 0 || entry.StatusResID == null)
				return;
			
			// Invalid is tested first, so a value that is both invalid and modified shows the red
			// "!".
			if (((int)pInfo.Status & (int)TStatusType.psInvalid) > 0)
			{
				entry.StatusResID.Text = "!";
				entry.StatusResID.ForeColor = Color.Red;
				entry.ValResID.ForeColor = Color.Red;
			}
			else if (((int)pInfo.Status & (int)TStatusType.psModified) > 0)
			{
				entry.StatusResID.Text = "*";
				entry.StatusResID.ForeColor = Color.Blue;
				entry.ValResID.ForeColor = Color.Black;
			}
			else
			{
				entry.StatusResID.Text = "";
				entry.ValResID.ForeColor = Color.Black;
			}			
		}
		/// <summary>
		/// Skips null and not-supported parameters, then sends error records to their list column
		/// and formats every other value by type into its entry's control.
		/// </summary>
		public void UpdateParamDisplay(string	nameID, ParInfo pInfo)
		{
			if (pInfo == null) return;

			if((((int)pInfo.Status & (int)TStatusType.psNotSupported) != 0))
			{
				return;
			}	
		
			int				pIndex = -1;
			ActXItemEntry	entry = null;

			//Find Index of updated Param
			for (int cnt =0; cnt< m_ActXItemList.Count; cnt++ )
			{
				entry= (ActXItemEntry) m_ActXItemList[cnt];
				if (entry.NameID ==nameID)
				{
					pIndex = cnt;
					break;
				}
			}
			// Without this check, an unknown ID would leave entry pointing at the last list item
			// and would write into that item's control.
			if(pIndex < 0)
				return;
			// err_record_N maps to column N; any other ID keeps col at 0 and is shown as text.
			int col = 0;
			if (nameID =="err_record_1")
				col =1;
			else if (nameID =="err_record_2")
				col =2;
			else if (nameID =="err_record_3")
				col =3;
			else if (nameID =="err_record_4")
				col =4;
			if (col>0)
			{
				UpdateListCol(col, pInfo);
				return;
			}
			string dispStr = "";
			switch (pInfo.Type)
			{
				case TValueType.vtFloat:										
					// DisplayFormat is spliced into a composite format item, so a format of ":F2"
					// gives "{0:F2}" and 1.5 becomes "1.50".
					if (pInfo.DisplayFormat != "")
						dispStr = String.Format("{0" + pInfo.DisplayFormat + "}", pInfo.Value);
					else
						dispStr = DTMDataConverter.Float2String((float)pInfo.Value);
					// Only float values refresh the status marker; the other types leave it as it
					// is.
					UpdateParamStatusDisplay(nameID, pInfo);										
					break;
				case TValueType.vtULONG:
					dispStr = DTMDataConverter.EJAServiceFloat2String((uint)pInfo.Value);
					break;
				case TValueType.vtBYTE:
					dispStr = pInfo.Value.ToString();
					break;
				default:
					dispStr = "not found";
					break;
			}
				
			entry.ValResID.Text		= dispStr;
							
		}
		/// <summary>
		/// Ignores values that are not two bytes long. It writes the value as four hex digits into
		/// row 0, then walks bits 0 to 15 with a doubling mask. Bits 0 to 8 set rows 1 to 9, bit 9
		/// is skipped, and bits 10 to 15 set rows 10 to 15. For 0x0401, bit 0 checks row 1 and bit
		/// 10 checks row 10, while every other row shows "--".
		/// </summary>
		public void UpdateListCol(int col, ParInfo pInfo)
		{
			if(pInfo.ByteLength != 2)
				return;
			ushort aliveData = (ushort)pInfo.Value;
			ushort mask = 1;
			
			Label label = (Label)scListView1.GetEmbeddedControl(col,0);
			label.Text = String.Format("0x{0:X4}", aliveData);
			for (int m=0; m <16; m++)
			{
				bool state = ((mask & aliveData)>0)?true:false;
				mask *= 2;
				if (m<9)
					CellOn(col, m+1, state);
				else if (m != 9)
					CellOn(col, m, state);
			}
		}

		/// <summary>
		/// For a set bit, shows the check bitmap from the assembly's embedded resources, loading it
		/// again on each call. For a clear bit, removes the image and shows "--".
		/// </summary>
		public void CellOn(int col, int row, bool state)
		{
			Label label = (Label)scListView1.GetEmbeddedControl(col,row);
			if (state)
			{
				Bitmap image;
				image = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("DTMEjaService.check.bmp"));      
				label.Image = image;
				label.Text = "";
			}
			else
			{
				label.Image = null;
				label.Text = "--";
			}
		}
		#endregion
		#region GUI Methods
		/// <summary>
		/// Reacts only to communication-state events. A message value of 0 enables all five buttons
		/// and any other value disables them.
		/// </summary>
		private void btnEnable_Disable(object sender, AsyncStatusEventArgs e)
		{
			if(e.AsyncStatusType== TAsyncStatusEventArg.aseCommState)
			{
				if(Convert.ToByte(e.Message) == 0)
				{
					btnPrint.Enabled = true;
					btnRead.Enabled = true;
					btnTrimData.Enabled = true;
					btnWrite.Enabled = true;
					btnClear.Enabled = true;
				}
				else
				{
					btnPrint.Enabled = false;
					btnRead.Enabled = false;
					btnTrimData.Enabled = false;
					btnWrite.Enabled = false;
					btnClear.Enabled = false;
				}
			}
		}
		private void btnTrimData_Click(object sender, System.EventArgs e)
		{
			if(m_deviceReader != null)
			{
				m_deviceReader.OnClick_TrimDataClear();
			}
		}
		/// <summary>
		/// Matches btnPrint_Click's signature so the handler can re-post itself to the UI thread.
		/// </summary>
		delegate void CopyClipboardDelegate(object sender, System.EventArgs e);

		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			// When called off the UI thread, the call is queued with BeginInvoke and this
			// invocation returns at once, so the clipboard is only touched on the control's
			// thread.
			if(this.InvokeRequired)
			{
				object[] args;
				args = new Object[2];
				args[0] = sender;
				args[1] = e;
				BeginInvoke(new CopyClipboardDelegate(btnPrint_Click), args);
				return;
			}
			IDataObject		ido = new DataObject();
			ParInfo itemParInfo;
			ActXItemEntry entry = null;
			string testStr = "";
			// Builds one text block from every entry that has a ParInfo. A bitfield gives a line
			// with its label and hex value, followed by a True or False line per enum caption.
			// Other values use the text currently shown in their control, plus the unit when one
			// is set. Labels are left-aligned in 15 characters.
			for (int cnt = 0; cnt < this.m_ActXItemList.Count; cnt++)
			{
				entry = (ActXItemEntry) m_ActXItemList[cnt];
				itemParInfo	= m_parList.GetItemByID(entry.NameID);
				if(itemParInfo == null) continue;
				if (itemParInfo.VariableType == TVariableType.Bitfield)
				{
					testStr += String.Format("{0,-15:s}\t, 0x{1:X4}\r\n", itemParInfo.Label, itemParInfo.Value);
					EnumRange enumItem = itemParInfo.EnumRange;
				
					for(int i=0;i<enumItem.Count;i++)
					{
						// A caption reads True when its enum value shares any bit with the
						// parameter value.
						if((enumItem.GetValueByIndex(i) & itemParInfo.Value2Int64())>0)
						{
							testStr +=  String.Format("{0,-15:s}\t  {1,-35:s}, {2:s}\r\n", "",enumItem.GetCaptionByIndex(i), "True");						
						}
						else
						{
							testStr +=  String.Format("{0,-15:s}\t  {1,-35:s}, {2:s}\r\n", "",enumItem.GetCaptionByIndex(i), "False");
						}
					}
				}
				else
				{
					if (itemParInfo.Unit != string.Empty)
						testStr += String.Format("{0,-15:s}\t, {1,-13:s}, {2:s}\r\n", itemParInfo.Label,entry.ValResID.Text, itemParInfo.Unit);
					else
						testStr += String.Format("{0,-15:s}\t, {1,-13:s}\r\n", itemParInfo.Label,entry.ValResID.Text);
				}
				
			}
			// Clipboard errors are swallowed, so a failed copy shows no message. Passing true
			// keeps the text on the clipboard after the application exits.
			try
			{
				ido.SetData(DataFormats.Text, true, testStr);
				Clipboard.SetDataObject(ido, true);
			}
			catch(Exception)
			{
				return;
			}
		}

		/// <summary>
		/// Wired to textBox5 and textBox6. It acts only on user edits, since setting Text from code
		/// does not set Modified, and it resets the flag so the next user edit is seen again.
		/// </summary>
		private void OnText_Changed(object sender, System.EventArgs e)
		{
			Control curControl =(Control)sender;

			if (!((TextBox)curControl).Modified )
				return;
			((TextBox)curControl).Modified = false;
			int pIndex = -1;
			ActXItemEntry	entry = null;

			//Find Index of updated Item
			for (int cnt =0; cnt< m_ActXItemList.Count; cnt++ )
			{
				entry= (ActXItemEntry) m_ActXItemList[cnt];
				if (entry.ValResID == curControl)
				{
					pIndex = cnt;
					break;
				}
			}
			if(pIndex < 0)
				return;
			ParInfo itemParInfo = m_parList.GetItemByID(entry.NameID);
			bool parseOk = true;
			//Check: float
			try
			{
				// A value that parses as a float clears Invalid and sets Modified. One that does
				// not parse sets Invalid and leaves Modified as it was.
				float test = float.Parse(entry.ValResID.Text);
			}
			catch(Exception)
			{
				parseOk = false;
			}
			if(parseOk)
			{
				itemParInfo.Status = itemParInfo.Status & ~TStatusType.psInvalid;
				itemParInfo.Status = itemParInfo.Status | TStatusType.psModified;
			}
			else
			{
				itemParInfo.Status = itemParInfo.Status | TStatusType.psInvalid;
			}
			UpdateParamStatusDisplay(entry.NameID, itemParInfo);
			return;
		}

		/// <summary>
		/// Copies every modified writable value into EditValue and asks the reader to write only if
		/// at least one was copied. If any writable entry is invalid, the method returns without
		/// writing, though entries earlier in the list may already have had EditValue set.
		/// </summary>
		private void btnWrite_Click(object sender, System.EventArgs e)
		{
			if(m_deviceReader == null)
				return;

			ActXItemEntry	entry = null;
			ParInfo parInfo;
			bool updated = false;

			for (int cnt =0; cnt< m_ActXItemList.Count; cnt++ )
			{
				entry= (ActXItemEntry) m_ActXItemList[cnt];
				
				parInfo = m_parList.GetItemByID(entry.NameID);
				if(parInfo == null) continue;
				if ( ((int)parInfo.Status & (int)TStatusType.psWritable)>0)
				{
					if(((int)parInfo.Status & (int)TStatusType.psInvalid)>0)
					{
						return;
					}
					if(((int)parInfo.Status & (int)TStatusType.psModified)>0)
					{
						parInfo.EditValue = float.Parse(entry.ValResID.Text);
						updated = true;
					}
					
				}
			}
			if(updated ==true)
				m_deviceReader.OnEnter_Press();
			return;
		}

		private void btnRead_Click(object sender, System.EventArgs e)
		{
			if(m_deviceReader != null) 
				m_deviceReader.OnRead_Click();
			return;
		}
		/// <summary>
		/// Clearing the recover count works only with a Rev3 reader; with any other reader the
		/// click does nothing.
		/// </summary>
		private void btnClear_Click(object sender, System.EventArgs e)
		{
			if(m_deviceReader != null)
			{
				if (bIsRev3)
				{
					EJARev3Reader reader = (EJARev3Reader)m_deviceReader;
					reader.OnRecoverCountClear();
				}
			}
		}
		
		/// <summary>
		/// Refreshes the list view on every paint so its embedded labels are redrawn along with the
		/// control.
		/// </summary>
		private void ctlEJAService_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			scListView1.Refresh();
		}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.grpRecoverCount = new ModuleControls.SCGroupBox();
			this.btnClear = new ModuleControls.SCButton();
			this.txtRecoverCount = new ModuleControls.SCTextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.btnRead = new ModuleControls.SCButton();
			this.btnWrite = new ModuleControls.SCButton();
			this.btnPrint = new ModuleControls.SCButton();
			this.btnTrimData = new ModuleControls.SCButton();
			this.scListView1 = new ModuleControls.SCListView();
			this.scGroupBox3 = new ModuleControls.SCGroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.textBox6 = new ModuleControls.SCTextBox();
			this.label31 = new System.Windows.Forms.Label();
			this.label33 = new System.Windows.Forms.Label();
			this.label32 = new System.Windows.Forms.Label();
			this.textBox5 = new ModuleControls.SCTextBox();
			this.label30 = new System.Windows.Forms.Label();
			this.scGroupBox2 = new ModuleControls.SCGroupBox();
			this.textBox13 = new ModuleControls.SCTextBox();
			this.textBox12 = new ModuleControls.SCTextBox();
			this.textBox11 = new ModuleControls.SCTextBox();
			this.textBox10 = new ModuleControls.SCTextBox();
			this.textBox9 = new ModuleControls.SCTextBox();
			this.textBox8 = new ModuleControls.SCTextBox();
			this.textBox7 = new ModuleControls.SCTextBox();
			this.label40 = new System.Windows.Forms.Label();
			this.label39 = new System.Windows.Forms.Label();
			this.label38 = new System.Windows.Forms.Label();
			this.label37 = new System.Windows.Forms.Label();
			this.label36 = new System.Windows.Forms.Label();
			this.label35 = new System.Windows.Forms.Label();
			this.label34 = new System.Windows.Forms.Label();
			this.scGroupBox1 = new ModuleControls.SCGroupBox();
			this.textBox4 = new ModuleControls.SCTextBox();
			this.textBox3 = new ModuleControls.SCTextBox();
			this.textBox2 = new ModuleControls.SCTextBox();
			this.textBox1 = new ModuleControls.SCTextBox();
			this.label29 = new System.Windows.Forms.Label();
			this.label28 = new System.Windows.Forms.Label();
			this.label27 = new System.Windows.Forms.Label();
			this.label26 = new System.Windows.Forms.Label();
			this.label25 = new System.Windows.Forms.Label();
			this.label24 = new System.Windows.Forms.Label();
			this.label23 = new System.Windows.Forms.Label();
			this.label22 = new System.Windows.Forms.Label();
			this.Message = new System.Windows.Forms.ColumnHeader();
			this.Value1 = new System.Windows.Forms.ColumnHeader();
			this.Value2 = new System.Windows.Forms.ColumnHeader();
			this.Value3 = new System.Windows.Forms.ColumnHeader();
			this.Value4 = new System.Windows.Forms.ColumnHeader();
			this.panel1.SuspendLayout();
			this.grpRecoverCount.SuspendLayout();
			this.scGroupBox3.SuspendLayout();
			this.scGroupBox2.SuspendLayout();
			this.scGroupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.AutoScroll = true;
			this.panel1.AutoScrollMargin = new System.Drawing.Size(10, 10);
			this.panel1.AutoScrollMinSize = new System.Drawing.Size(632, 672);
			this.panel1.Controls.Add(this.grpRecoverCount);
			this.panel1.Controls.Add(this.btnRead);
			this.panel1.Controls.Add(this.btnWrite);
			this.panel1.Controls.Add(this.btnPrint);
			this.panel1.Controls.Add(this.btnTrimData);
			this.panel1.Controls.Add(this.scListView1);
			this.panel1.Controls.Add(this.scGroupBox3);
			this.panel1.Controls.Add(this.scGroupBox2);
			this.panel1.Controls.Add(this.scGroupBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(632, 784);
			this.panel1.TabIndex = 3;
			// 
			// grpRecoverCount
			// 
			this.grpRecoverCount.BackgroundColor = System.Drawing.SystemColors.Control;
			this.grpRecoverCount.BackgroundGradientColor = System.Drawing.SystemColors.Control;
			this.grpRecoverCount.BackgroundGradientMode = ModuleControls.SCGroupBox.GroupBoxGradientMode.Vertical;
			this.grpRecoverCount.BorderColor = System.Drawing.Color.MediumBlue;
			this.grpRecoverCount.BorderThickness = 1F;
			this.grpRecoverCount.Controls.Add(this.btnClear);
			this.grpRecoverCount.Controls.Add(this.txtRecoverCount);
			this.grpRecoverCount.Controls.Add(this.label8);
			this.grpRecoverCount.CustomGroupBoxColor = System.Drawing.SystemColors.Control;
			this.grpRecoverCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.grpRecoverCount.GroupImage = null;
			this.grpRecoverCount.GroupTitle = "The Grouper";
			this.grpRecoverCount.Location = new System.Drawing.Point(8, 288);
			this.grpRecoverCount.Name = "grpRecoverCount";
			this.grpRecoverCount.PaintGroupBox = false;
			this.grpRecoverCount.RoundCorners = 10;
			this.grpRecoverCount.ShadowColor = System.Drawing.SystemColors.ControlDark;
			this.grpRecoverCount.ShadowControl = false;
			this.grpRecoverCount.ShadowThickness = 3;
			this.grpRecoverCount.Size = new System.Drawing.Size(288, 88);
			this.grpRecoverCount.spTextBox = false;
			this.grpRecoverCount.TabIndex = 9;
			this.grpRecoverCount.TabStop = false;
			// 
			// btnClear
			// 
			this.btnClear.Active = true;
			this.btnClear.ButtonStyle = ModuleControls.SCButton.ButtonStyles.Etched;
			this.btnClear.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold);
			this.btnClear.GradientStyle = ModuleControls.SCButton.GradientStyles.Solid;
			this.btnClear.HoverBorderColor = System.Drawing.Color.White;
			this.btnClear.HoverColorA = System.Drawing.Color.Gray;
			this.btnClear.HoverColorB = System.Drawing.Color.WhiteSmoke;
			this.btnClear.Location = new System.Drawing.Point(136, 48);
			this.btnClear.Name = "btnClear";
			this.btnClear.NormalBorderColor = System.Drawing.Color.DarkGray;
			this.btnClear.NormalColorA = System.Drawing.Color.Gray;
			this.btnClear.NormalColorB = System.Drawing.Color.White;
			this.btnClear.Size = new System.Drawing.Size(90, 28);
			this.btnClear.SmoothingQuality = ModuleControls.SCButton.SmoothingQualities.Best;
			this.btnClear.TabIndex = 9;
			this.btnClear.Text = "Clear";
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// txtRecoverCount
			// 
			this.txtRecoverCount.BorderColor = System.Drawing.Color.Blue;
			this.txtRecoverCount.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtRecoverCount.BorderWidth = 1;
			this.txtRecoverCount.InnerBorderColor = System.Drawing.Color.White;
			this.txtRecoverCount.Location = new System.Drawing.Point(128, 24);
			this.txtRecoverCount.Name = "txtRecoverCount";
			this.txtRecoverCount.ReadOnly = true;
			this.txtRecoverCount.TabIndex = 2;
			this.txtRecoverCount.Text = "textBox5";
			this.txtRecoverCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 16);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(104, 23);
			this.label8.TabIndex = 0;
			this.label8.Text = "Recover Count";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnRead
			// 
			this.btnRead.Active = true;
			this.btnRead.ButtonStyle = ModuleControls.SCButton.ButtonStyles.Etched;
			this.btnRead.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold);
			this.btnRead.GradientStyle = ModuleControls.SCButton.GradientStyles.Solid;
			this.btnRead.HoverBorderColor = System.Drawing.Color.White;
			this.btnRead.HoverColorA = System.Drawing.Color.Gray;
			this.btnRead.HoverColorB = System.Drawing.Color.WhiteSmoke;
			this.btnRead.Location = new System.Drawing.Point(184, 728);
			this.btnRead.Name = "btnRead";
			this.btnRead.NormalBorderColor = System.Drawing.Color.DarkGray;
			this.btnRead.NormalColorA = System.Drawing.Color.Gray;
			this.btnRead.NormalColorB = System.Drawing.Color.White;
			this.btnRead.Size = new System.Drawing.Size(90, 28);
			this.btnRead.SmoothingQuality = ModuleControls.SCButton.SmoothingQualities.Best;
			this.btnRead.TabIndex = 8;
			this.btnRead.Text = "Read";
			this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
			// 
			// btnWrite
			// 
			this.btnWrite.Active = true;
			this.btnWrite.ButtonStyle = ModuleControls.SCButton.ButtonStyles.Etched;
			this.btnWrite.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold);
			this.btnWrite.GradientStyle = ModuleControls.SCButton.GradientStyles.Solid;
			this.btnWrite.HoverBorderColor = System.Drawing.Color.White;
			this.btnWrite.HoverColorA = System.Drawing.Color.Gray;
			this.btnWrite.HoverColorB = System.Drawing.Color.WhiteSmoke;
			this.btnWrite.Location = new System.Drawing.Point(288, 728);
			this.btnWrite.Name = "btnWrite";
			this.btnWrite.NormalBorderColor = System.Drawing.Color.DarkGray;
			this.btnWrite.NormalColorA = System.Drawing.Color.Gray;
			this.btnWrite.NormalColorB = System.Drawing.Color.White;
			this.btnWrite.Size = new System.Drawing.Size(90, 28);
			this.btnWrite.SmoothingQuality = ModuleControls.SCButton.SmoothingQualities.Best;
			this.btnWrite.TabIndex = 7;
			this.btnWrite.Text = "Write";
			this.btnWrite.Click += new System.EventHandler(this.btnWrite_Click);
			// 
			// btnPrint
			// 
			this.btnPrint.Active = true;
			this.btnPrint.ButtonStyle = ModuleControls.SCButton.ButtonStyles.Etched;
			this.btnPrint.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold);
			this.btnPrint.GradientStyle = ModuleControls.SCButton.GradientStyles.Solid;
			this.btnPrint.HoverBorderColor = System.Drawing.Color.White;
			this.btnPrint.HoverColorA = System.Drawing.Color.Gray;
			this.btnPrint.HoverColorB = System.Drawing.Color.WhiteSmoke;
			this.btnPrint.Location = new System.Drawing.Point(432, 728);
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.NormalBorderColor = System.Drawing.Color.DarkGray;
			this.btnPrint.NormalColorA = System.Drawing.Color.Gray;
			this.btnPrint.NormalColorB = System.Drawing.Color.White;
			this.btnPrint.Size = new System.Drawing.Size(150, 28);
			this.btnPrint.SmoothingQuality = ModuleControls.SCButton.SmoothingQualities.Best;
			this.btnPrint.TabIndex = 6;
			this.btnPrint.Text = "Copy to Clipboard";
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			// 
			// btnTrimData
			// 
			this.btnTrimData.Active = true;
			this.btnTrimData.ButtonStyle = ModuleControls.SCButton.ButtonStyles.Etched;
			this.btnTrimData.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold);
			this.btnTrimData.GradientStyle = ModuleControls.SCButton.GradientStyles.Solid;
			this.btnTrimData.HoverBorderColor = System.Drawing.Color.White;
			this.btnTrimData.HoverColorA = System.Drawing.Color.Gray;
			this.btnTrimData.HoverColorB = System.Drawing.Color.WhiteSmoke;
			this.btnTrimData.Location = new System.Drawing.Point(8, 728);
			this.btnTrimData.Name = "btnTrimData";
			this.btnTrimData.NormalBorderColor = System.Drawing.Color.DarkGray;
			this.btnTrimData.NormalColorA = System.Drawing.Color.Gray;
			this.btnTrimData.NormalColorB = System.Drawing.Color.White;
			this.btnTrimData.Size = new System.Drawing.Size(140, 28);
			this.btnTrimData.SmoothingQuality = ModuleControls.SCButton.SmoothingQualities.Best;
			this.btnTrimData.TabIndex = 5;
			this.btnTrimData.Text = "Trim Data Clear";
			this.btnTrimData.Click += new System.EventHandler(this.btnTrimData_Click);
			// 
			// scListView1
			// 
			this.scListView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.scListView1.FullRowSelect = true;
			this.scListView1.GridLines = true;
			this.scListView1.Location = new System.Drawing.Point(8, 392);
			this.scListView1.Name = "scListView1";
			this.scListView1.Size = new System.Drawing.Size(580, 312);
			this.scListView1.TabIndex = 4;
			this.scListView1.View = System.Windows.Forms.View.Details;
			// 
			// scGroupBox3
			// 
			this.scGroupBox3.BackgroundColor = System.Drawing.SystemColors.Control;
			this.scGroupBox3.BackgroundGradientColor = System.Drawing.SystemColors.Control;
			this.scGroupBox3.BackgroundGradientMode = ModuleControls.SCGroupBox.GroupBoxGradientMode.Vertical;
			this.scGroupBox3.BorderColor = System.Drawing.Color.MediumBlue;
			this.scGroupBox3.BorderThickness = 1F;
			this.scGroupBox3.Controls.Add(this.label2);
			this.scGroupBox3.Controls.Add(this.label1);
			this.scGroupBox3.Controls.Add(this.textBox6);
			this.scGroupBox3.Controls.Add(this.label31);
			this.scGroupBox3.Controls.Add(this.label33);
			this.scGroupBox3.Controls.Add(this.label32);
			this.scGroupBox3.Controls.Add(this.textBox5);
			this.scGroupBox3.Controls.Add(this.label30);
			this.scGroupBox3.CustomGroupBoxColor = System.Drawing.SystemColors.Control;
			this.scGroupBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.scGroupBox3.GroupImage = null;
			this.scGroupBox3.GroupTitle = "The Grouper";
			this.scGroupBox3.Location = new System.Drawing.Point(8, 192);
			this.scGroupBox3.Name = "scGroupBox3";
			this.scGroupBox3.PaintGroupBox = false;
			this.scGroupBox3.RoundCorners = 10;
			this.scGroupBox3.ShadowColor = System.Drawing.SystemColors.ControlDark;
			this.scGroupBox3.ShadowControl = false;
			this.scGroupBox3.ShadowThickness = 3;
			this.scGroupBox3.Size = new System.Drawing.Size(288, 88);
			this.scGroupBox3.spTextBox = false;
			this.scGroupBox3.TabIndex = 2;
			this.scGroupBox3.TabStop = false;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(238, 57);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(20, 23);
			this.label2.TabIndex = 7;
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(238, 25);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(20, 23);
			this.label1.TabIndex = 6;
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox6
			// 
			this.textBox6.BorderColor = System.Drawing.Color.Blue;
			this.textBox6.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox6.BorderWidth = 1;
			this.textBox6.InnerBorderColor = System.Drawing.Color.White;
			this.textBox6.Location = new System.Drawing.Point(128, 61);
			this.textBox6.Name = "textBox6";
			this.textBox6.TabIndex = 3;
			this.textBox6.Text = "textBox6";
			this.textBox6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBox6.TextChanged += new System.EventHandler(this.OnText_Changed);
			// 
			// label31
			// 
			this.label31.Location = new System.Drawing.Point(8, 56);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(104, 23);
			this.label31.TabIndex = 1;
			this.label31.Text = "AO range limit (H)";
			this.label31.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label33
			// 
			this.label33.Location = new System.Drawing.Point(256, 57);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(24, 23);
			this.label33.TabIndex = 5;
			this.label33.Text = "%";
			this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label32
			// 
			this.label32.Location = new System.Drawing.Point(256, 25);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(24, 23);
			this.label32.TabIndex = 4;
			this.label32.Text = "%";
			this.label32.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBox5
			// 
			this.textBox5.BorderColor = System.Drawing.Color.Blue;
			this.textBox5.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox5.BorderWidth = 1;
			this.textBox5.InnerBorderColor = System.Drawing.Color.White;
			this.textBox5.Location = new System.Drawing.Point(128, 29);
			this.textBox5.Name = "textBox5";
			this.textBox5.TabIndex = 2;
			this.textBox5.Text = "textBox5";
			this.textBox5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBox5.TextChanged += new System.EventHandler(this.OnText_Changed);
			// 
			// label30
			// 
			this.label30.Location = new System.Drawing.Point(8, 24);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(104, 23);
			this.label30.TabIndex = 0;
			this.label30.Text = "AO range limit (L)";
			this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// scGroupBox2
			// 
			this.scGroupBox2.BackgroundColor = System.Drawing.SystemColors.Control;
			this.scGroupBox2.BackgroundGradientColor = System.Drawing.SystemColors.Control;
			this.scGroupBox2.BackgroundGradientMode = ModuleControls.SCGroupBox.GroupBoxGradientMode.Vertical;
			this.scGroupBox2.BorderColor = System.Drawing.Color.MediumBlue;
			this.scGroupBox2.BorderThickness = 1F;
			this.scGroupBox2.Controls.Add(this.textBox13);
			this.scGroupBox2.Controls.Add(this.textBox12);
			this.scGroupBox2.Controls.Add(this.textBox11);
			this.scGroupBox2.Controls.Add(this.textBox10);
			this.scGroupBox2.Controls.Add(this.textBox9);
			this.scGroupBox2.Controls.Add(this.textBox8);
			this.scGroupBox2.Controls.Add(this.textBox7);
			this.scGroupBox2.Controls.Add(this.label40);
			this.scGroupBox2.Controls.Add(this.label39);
			this.scGroupBox2.Controls.Add(this.label38);
			this.scGroupBox2.Controls.Add(this.label37);
			this.scGroupBox2.Controls.Add(this.label36);
			this.scGroupBox2.Controls.Add(this.label35);
			this.scGroupBox2.Controls.Add(this.label34);
			this.scGroupBox2.CustomGroupBoxColor = System.Drawing.SystemColors.Control;
			this.scGroupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.scGroupBox2.GroupImage = null;
			this.scGroupBox2.GroupTitle = "The Grouper";
			this.scGroupBox2.Location = new System.Drawing.Point(304, 8);
			this.scGroupBox2.Name = "scGroupBox2";
			this.scGroupBox2.PaintGroupBox = false;
			this.scGroupBox2.RoundCorners = 10;
			this.scGroupBox2.ShadowColor = System.Drawing.SystemColors.ControlDark;
			this.scGroupBox2.ShadowControl = false;
			this.scGroupBox2.ShadowThickness = 3;
			this.scGroupBox2.Size = new System.Drawing.Size(280, 272);
			this.scGroupBox2.spTextBox = false;
			this.scGroupBox2.TabIndex = 1;
			this.scGroupBox2.TabStop = false;
			// 
			// textBox13
			// 
			this.textBox13.BorderColor = System.Drawing.Color.Blue;
			this.textBox13.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox13.BorderWidth = 1;
			this.textBox13.InnerBorderColor = System.Drawing.Color.White;
			this.textBox13.Location = new System.Drawing.Point(144, 248);
			this.textBox13.Name = "textBox13";
			this.textBox13.ReadOnly = true;
			this.textBox13.TabIndex = 13;
			this.textBox13.Text = "textBox13";
			this.textBox13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// textBox12
			// 
			this.textBox12.BorderColor = System.Drawing.Color.Blue;
			this.textBox12.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox12.BorderWidth = 1;
			this.textBox12.InnerBorderColor = System.Drawing.Color.White;
			this.textBox12.Location = new System.Drawing.Point(144, 216);
			this.textBox12.Name = "textBox12";
			this.textBox12.ReadOnly = true;
			this.textBox12.TabIndex = 12;
			this.textBox12.Text = "textBox12";
			this.textBox12.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// textBox11
			// 
			this.textBox11.BorderColor = System.Drawing.Color.Blue;
			this.textBox11.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox11.BorderWidth = 1;
			this.textBox11.InnerBorderColor = System.Drawing.Color.White;
			this.textBox11.Location = new System.Drawing.Point(144, 176);
			this.textBox11.Name = "textBox11";
			this.textBox11.ReadOnly = true;
			this.textBox11.TabIndex = 11;
			this.textBox11.Text = "textBox11";
			this.textBox11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// textBox10
			// 
			this.textBox10.BorderColor = System.Drawing.Color.Blue;
			this.textBox10.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox10.BorderWidth = 1;
			this.textBox10.InnerBorderColor = System.Drawing.Color.White;
			this.textBox10.Location = new System.Drawing.Point(144, 139);
			this.textBox10.Name = "textBox10";
			this.textBox10.ReadOnly = true;
			this.textBox10.TabIndex = 10;
			this.textBox10.Text = "textBox10";
			this.textBox10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// textBox9
			// 
			this.textBox9.BorderColor = System.Drawing.Color.Blue;
			this.textBox9.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox9.BorderWidth = 1;
			this.textBox9.InnerBorderColor = System.Drawing.Color.White;
			this.textBox9.Location = new System.Drawing.Point(144, 102);
			this.textBox9.Name = "textBox9";
			this.textBox9.ReadOnly = true;
			this.textBox9.TabIndex = 9;
			this.textBox9.Text = "textBox9";
			this.textBox9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// textBox8
			// 
			this.textBox8.BorderColor = System.Drawing.Color.Blue;
			this.textBox8.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox8.BorderWidth = 1;
			this.textBox8.InnerBorderColor = System.Drawing.Color.White;
			this.textBox8.Location = new System.Drawing.Point(144, 65);
			this.textBox8.Name = "textBox8";
			this.textBox8.ReadOnly = true;
			this.textBox8.TabIndex = 8;
			this.textBox8.Text = "textBox8";
			this.textBox8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// textBox7
			// 
			this.textBox7.BorderColor = System.Drawing.Color.Blue;
			this.textBox7.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox7.BorderWidth = 1;
			this.textBox7.InnerBorderColor = System.Drawing.Color.White;
			this.textBox7.Location = new System.Drawing.Point(144, 28);
			this.textBox7.Name = "textBox7";
			this.textBox7.ReadOnly = true;
			this.textBox7.TabIndex = 7;
			this.textBox7.Text = "textBox7";
			this.textBox7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label40
			// 
			this.label40.Location = new System.Drawing.Point(16, 240);
			this.label40.Name = "label40";
			this.label40.Size = new System.Drawing.Size(64, 23);
			this.label40.TabIndex = 6;
			this.label40.Text = "TAmin";
			this.label40.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label39
			// 
			this.label39.Location = new System.Drawing.Point(16, 208);
			this.label39.Name = "label39";
			this.label39.Size = new System.Drawing.Size(64, 23);
			this.label39.TabIndex = 5;
			this.label39.Text = "TAmax";
			this.label39.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label38
			// 
			this.label38.Location = new System.Drawing.Point(16, 176);
			this.label38.Name = "label38";
			this.label38.Size = new System.Drawing.Size(64, 23);
			this.label38.TabIndex = 4;
			this.label38.Text = "TSmin";
			this.label38.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label37
			// 
			this.label37.Location = new System.Drawing.Point(16, 135);
			this.label37.Name = "label37";
			this.label37.Size = new System.Drawing.Size(64, 23);
			this.label37.TabIndex = 3;
			this.label37.Text = "TSmax";
			this.label37.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label36
			// 
			this.label36.Location = new System.Drawing.Point(16, 98);
			this.label36.Name = "label36";
			this.label36.Size = new System.Drawing.Size(64, 23);
			this.label36.TabIndex = 2;
			this.label36.Text = "SPmax";
			this.label36.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label35
			// 
			this.label35.Location = new System.Drawing.Point(16, 61);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(64, 23);
			this.label35.TabIndex = 1;
			this.label35.Text = "DPmin";
			this.label35.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label34
			// 
			this.label34.Location = new System.Drawing.Point(16, 24);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(64, 23);
			this.label34.TabIndex = 0;
			this.label34.Text = "DPmax";
			this.label34.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// scGroupBox1
			// 
			this.scGroupBox1.BackgroundColor = System.Drawing.SystemColors.Control;
			this.scGroupBox1.BackgroundGradientColor = System.Drawing.SystemColors.Control;
			this.scGroupBox1.BackgroundGradientMode = ModuleControls.SCGroupBox.GroupBoxGradientMode.Vertical;
			this.scGroupBox1.BorderColor = System.Drawing.Color.MediumBlue;
			this.scGroupBox1.BorderThickness = 1F;
			this.scGroupBox1.Controls.Add(this.textBox4);
			this.scGroupBox1.Controls.Add(this.textBox3);
			this.scGroupBox1.Controls.Add(this.textBox2);
			this.scGroupBox1.Controls.Add(this.textBox1);
			this.scGroupBox1.Controls.Add(this.label29);
			this.scGroupBox1.Controls.Add(this.label28);
			this.scGroupBox1.Controls.Add(this.label27);
			this.scGroupBox1.Controls.Add(this.label26);
			this.scGroupBox1.Controls.Add(this.label25);
			this.scGroupBox1.Controls.Add(this.label24);
			this.scGroupBox1.Controls.Add(this.label23);
			this.scGroupBox1.Controls.Add(this.label22);
			this.scGroupBox1.CustomGroupBoxColor = System.Drawing.SystemColors.Control;
			this.scGroupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.scGroupBox1.GroupImage = null;
			this.scGroupBox1.GroupTitle = "The Grouper";
			this.scGroupBox1.Location = new System.Drawing.Point(8, 8);
			this.scGroupBox1.Name = "scGroupBox1";
			this.scGroupBox1.PaintGroupBox = false;
			this.scGroupBox1.RoundCorners = 10;
			this.scGroupBox1.ShadowColor = System.Drawing.SystemColors.ControlDark;
			this.scGroupBox1.ShadowControl = false;
			this.scGroupBox1.ShadowThickness = 3;
			this.scGroupBox1.Size = new System.Drawing.Size(288, 168);
			this.scGroupBox1.spTextBox = false;
			this.scGroupBox1.TabIndex = 0;
			this.scGroupBox1.TabStop = false;
			// 
			// textBox4
			// 
			this.textBox4.BorderColor = System.Drawing.Color.Blue;
			this.textBox4.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox4.BorderWidth = 1;
			this.textBox4.InnerBorderColor = System.Drawing.Color.White;
			this.textBox4.Location = new System.Drawing.Point(128, 140);
			this.textBox4.Name = "textBox4";
			this.textBox4.ReadOnly = true;
			this.textBox4.TabIndex = 11;
			this.textBox4.Text = "textBox4";
			this.textBox4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// textBox3
			// 
			this.textBox3.BorderColor = System.Drawing.Color.Blue;
			this.textBox3.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox3.BorderWidth = 1;
			this.textBox3.InnerBorderColor = System.Drawing.Color.White;
			this.textBox3.Location = new System.Drawing.Point(128, 103);
			this.textBox3.Name = "textBox3";
			this.textBox3.ReadOnly = true;
			this.textBox3.TabIndex = 10;
			this.textBox3.Text = "textBox3";
			this.textBox3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// textBox2
			// 
			this.textBox2.BorderColor = System.Drawing.Color.Blue;
			this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox2.BorderWidth = 1;
			this.textBox2.InnerBorderColor = System.Drawing.Color.White;
			this.textBox2.Location = new System.Drawing.Point(128, 66);
			this.textBox2.Name = "textBox2";
			this.textBox2.ReadOnly = true;
			this.textBox2.TabIndex = 9;
			this.textBox2.Text = "textBox2";
			this.textBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// textBox1
			// 
			this.textBox1.BorderColor = System.Drawing.Color.Blue;
			this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox1.BorderWidth = 1;
			this.textBox1.InnerBorderColor = System.Drawing.Color.White;
			this.textBox1.Location = new System.Drawing.Point(128, 29);
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.TabIndex = 8;
			this.textBox1.Text = "textBox1";
			this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label29
			// 
			this.label29.Location = new System.Drawing.Point(248, 135);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(24, 23);
			this.label29.TabIndex = 7;
			this.label29.Text = "Hz";
			this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label28
			// 
			this.label28.Location = new System.Drawing.Point(248, 98);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(24, 23);
			this.label28.TabIndex = 6;
			this.label28.Text = "Hz";
			this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label27
			// 
			this.label27.Location = new System.Drawing.Point(248, 61);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(24, 23);
			this.label27.TabIndex = 5;
			this.label27.Text = "Hz";
			this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label26
			// 
			this.label26.Location = new System.Drawing.Point(248, 24);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(24, 23);
			this.label26.TabIndex = 4;
			this.label26.Text = "Hz";
			this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label25
			// 
			this.label25.Location = new System.Drawing.Point(16, 135);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(72, 23);
			this.label25.TabIndex = 3;
			this.label25.Text = "Fta";
			this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label24
			// 
			this.label24.Location = new System.Drawing.Point(16, 98);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(72, 23);
			this.label24.TabIndex = 2;
			this.label24.Text = "Fts";
			this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(16, 61);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(72, 23);
			this.label23.TabIndex = 1;
			this.label23.Text = "Fr";
			this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(16, 24);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(72, 23);
			this.label22.TabIndex = 0;
			this.label22.Text = "Fc";
			this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// Message
			// 
			this.Message.Text = "Message";
			this.Message.Width = 275;
			// 
			// Value1
			// 
			this.Value1.Text = "Value1";
			this.Value1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.Value1.Width = 75;
			// 
			// Value2
			// 
			this.Value2.Text = "Value2";
			this.Value2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.Value2.Width = 75;
			// 
			// Value3
			// 
			this.Value3.Text = "Value3";
			this.Value3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.Value3.Width = 75;
			// 
			// Value4
			// 
			this.Value4.Text = "Value4";
			this.Value4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.Value4.Width = 75;
			// 
			// ctlEJAService
			// 
			this.Controls.Add(this.panel1);
			this.Name = "ctlEJAService";
			this.Size = new System.Drawing.Size(632, 784);
			this.panel1.ResumeLayout(false);
			this.grpRecoverCount.ResumeLayout(false);
			this.scGroupBox3.ResumeLayout(false);
			this.scGroupBox2.ResumeLayout(false);
			this.scGroupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}

using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ModuleControls;
using BelneDor;

namespace LorreLor
{
	/// <summary>
	/// Service 2 page: one row per parameter the reader uploads (detailed device information,
	/// internal data, auto recover count and, for the EJX910, flow data), with buttons for the
	/// reads, the recover count clear, a memory read at a typed address and a copy of the whole
	/// list to the clipboard.
	/// </summary>
	public class ctlService2Panel : System.Windows.Forms.UserControl
	{
		#region Variable Declarations
		protected ParList m_parList;
		protected mainEJXReader m_deviceReader;
		private bool bIsEJX910;
		/// <summary>
		/// Row of each shown parameter, by NameID.
		/// </summary>
		private Hashtable m_rowLookup;

		private System.Windows.Forms.Panel panel1;
		private ModuleControls.SCListView scListView1;
		private System.Windows.Forms.ColumnHeader colParameter;
		private System.Windows.Forms.ColumnHeader colValue;
		private ModuleControls.SCGroupBox grpMemory;
		private System.Windows.Forms.Label lblAddress;
		private System.Windows.Forms.Label lblLength;
		private System.Windows.Forms.Label lblData;
		private ModuleControls.SCTextBox txtAddress;
		private ModuleControls.SCTextBox txtLength;
		private ModuleControls.SCTextBox txtData;
		private ModuleControls.SCButton btnMemRead;
		private ModuleControls.SCButton btnRead;
		private ModuleControls.SCButton btnReadInternal;
		private ModuleControls.SCButton btnReadFlow;
		private ModuleControls.SCButton btnClear;
		private ModuleControls.SCButton btnCopy;
		private System.ComponentModel.Container components = null;
		#endregion

		#region Constructor and Destructor
		public ctlService2Panel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			m_rowLookup = new Hashtable();

			txtAddress.Text = "000000";
			txtLength.Text = "4";
			txtData.Text = "";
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
		#endregion

		#region General Methods
		/// <summary>
		/// Must be called once before the panel is used: subscribes to the reader's events and
		/// lists the parameters of the reader's list under their section headings. The memory
		/// read fields are shown in their own group, not in the list.
		/// </summary>
		public void Initialize(ParList argParList, mainEJXReader argReader)
		{
			m_parList = argParList;
			m_deviceReader = argReader;
			m_deviceReader.commStateChange += new OnCommStateChange(btnEnable_Disable);
			m_deviceReader.updateParam += new OnUpdateParam(ParamUpdateHandler);
			bIsEJX910 = (m_deviceReader is EJX910Reader);
			// Only the EJX910 reader has the flow data read.
			btnReadFlow.Visible = bIsEJX910;

			scListView1.Items.Clear();
			m_rowLookup.Clear();
			for (int i = 0; i < m_parList.Size; i++)
			{
				ParInfo pInfo = m_parList[i];
				if (pInfo.NameID.StartsWith("read_memory_"))
					continue;
				string header = GetSectionHeader(pInfo.NameID);
				if (header != null)
					scListView1.Items.Add(new ListViewItem(new string[] {header, ""}));
				ListViewItem item = new ListViewItem(new string[] {pInfo.Label, "---"});
				item.Tag = pInfo.NameID;
				scListView1.Items.Add(item);
				m_rowLookup[pInfo.NameID] = item;
			}
		}

		/// <summary>
		/// Heading of the section that starts at the given parameter, or null inside a section.
		/// </summary>
		protected string GetSectionHeader(string nameID)
		{
			switch (nameID)
			{
				case "style_no":
					return "Detailed Device Information";
				case "fc":
					return "Internal Data";
				case "recover_count":
					return "Auto Recover Count";
				case "primary_device":
					return "Flow";
				default:
					return null;
			}
		}

		public void ParamUpdateHandler(object sender, ReaderEventArgs msg)
		{
			ParInfo itemParInfo = (ParInfo) msg.Message;

			UpdateParamDisplay(itemParInfo.NameID, itemParInfo);
		}

		public void UpdateParamDisplay(string nameID, ParInfo pInfo)
		{
			if (pInfo == null)
				return;
			// The memory read shows only the data the device returned.
			if (nameID == "read_memory_data")
			{
				txtData.Text = GetDisplayString(pInfo);
				return;
			}
			ListViewItem item = (ListViewItem) m_rowLookup[nameID];
			if (item == null)
				return;
			item.SubItems[1].Text = GetDisplayString(pInfo);
		}

		/// <summary>
		/// Text of a value: dates as a date, 32-bit words in hex, other values in their display
		/// format (for example ":0.00"), and floats without a format as Float2String gives them.
		/// </summary>
		protected string GetDisplayString(ParInfo pInfo)
		{
			string dispStr = "";
			if (pInfo.Value == null)
				return dispStr;
			switch (pInfo.Type)
			{
				case TValueType.VALTYPE_DATE:
					DTMDataConverter.DateDisplayValue(Convert.ToUInt32(pInfo.Value), ref dispStr);
					break;
				case TValueType.VALTYPE_UINT32:
					dispStr = String.Format("{0:X8}", pInfo.Value);
					break;
				case TValueType.VALTYPE_SINGLE:
					if (pInfo.DisplayFormat != "")
						dispStr = String.Format("{0" + pInfo.DisplayFormat + "}", pInfo.Value);
					else
						dispStr = DTMDataConverter.Float2String((float)pInfo.Value);
					break;
				default:
					dispStr = pInfo.Value.ToString();
					break;
			}
			return dispStr;
		}
		#endregion

		#region GUI Methods
		/// <summary>
		/// The reader reports its state as the message: idle enables every button, any other
		/// state disables them until the action ends.
		/// </summary>
		private void btnEnable_Disable(object sender, AsyncStatusEventArgs e)
		{
			bool bIdle = (Convert.ToByte(e.Message) == (byte)EnumService2State.SVCSTATE_IDLE);
			btnRead.Enabled = bIdle;
			btnReadInternal.Enabled = bIdle;
			btnReadFlow.Enabled = bIdle;
			btnClear.Enabled = bIdle;
			btnMemRead.Enabled = bIdle;
			btnCopy.Enabled = bIdle;
		}

		private void btnRead_Click(object sender, System.EventArgs e)
		{
			if (m_deviceReader != null)
				m_deviceReader.UploadAllParameters();
		}

		private void btnReadInternal_Click(object sender, System.EventArgs e)
		{
			if (m_deviceReader != null)
				m_deviceReader.RequestReadInternalData();
		}

		private void btnReadFlow_Click(object sender, System.EventArgs e)
		{
			if (m_deviceReader != null)
				m_deviceReader.RequestReadFlowData();
		}

		private void btnClear_Click(object sender, System.EventArgs e)
		{
			if (m_deviceReader != null)
				m_deviceReader.OnClick_Clear(0);
		}

		/// <summary>
		/// Reads the memory at the typed address (hex, up to 3 bytes) for the typed length (1 to 4
		/// bytes). Text that does not parse, or a length outside 1 to 4, sends nothing.
		/// </summary>
		private void btnMemRead_Click(object sender, System.EventArgs e)
		{
			if (m_deviceReader == null)
				return;
			int address;
			int length;
			if (!int.TryParse(txtAddress.Text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out address) ||
				address < 0 || address > 0xFFFFFF)
				return;
			if (!int.TryParse(txtLength.Text, out length) || length < 1 || length > 4)
				return;

			m_parList.GetItemByID("read_memory_addr").EditValue = address;
			m_parList.GetItemByID("read_memory_len").EditValue = length;
			txtData.Text = "";
			m_deviceReader.OnClick_Read();
		}

		delegate void CopyClipboardDelegate(object sender, System.EventArgs e);

		/// <summary>
		/// Copies the whole list, with a dated heading and one "label, value" line per parameter,
		/// to the clipboard.
		/// </summary>
		private void btnCopy_Click(object sender, System.EventArgs e)
		{
			// Clipboard access must run on the UI thread.
			if (this.InvokeRequired)
			{
				BeginInvoke(new CopyClipboardDelegate(btnCopy_Click), new object[] {sender, e});
				return;
			}
			try
			{
				IDataObject ido = new DataObject();
				ido.SetData(DataFormats.Text, true, CreateTextData());
				Clipboard.SetDataObject(ido, true);
			}
			catch (Exception)
			{
				return;
			}
		}

		/// <summary>
		/// The text that Copy to Clipboard puts on the clipboard.
		/// </summary>
		public string CreateTextData()
		{
			string deviceName = bIsEJX910 ? "EJX910(HART)" : "EJX(HART)";
			string printStr = string.Format(deviceName + " - Diagnosis Information  {0:00}/{1:00}/{2:d} {3:d}:{4:d}:{5:d}\r\n\r\n",
				DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Year,
				DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
			foreach (ListViewItem item in scListView1.Items)
			{
				// Heading rows carry no parameter.
				if (item.Tag == null)
					printStr += String.Format("\r\n------------ {0} ------------\r\n", item.Text);
				else
					printStr += String.Format("{0,-15:s}\t, {1:s}\r\n", item.Text, item.SubItems[1].Text);
			}
			return printStr;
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
			this.scListView1 = new ModuleControls.SCListView();
			this.colParameter = new System.Windows.Forms.ColumnHeader();
			this.colValue = new System.Windows.Forms.ColumnHeader();
			this.grpMemory = new ModuleControls.SCGroupBox();
			this.lblAddress = new System.Windows.Forms.Label();
			this.lblLength = new System.Windows.Forms.Label();
			this.lblData = new System.Windows.Forms.Label();
			this.txtAddress = new ModuleControls.SCTextBox();
			this.txtLength = new ModuleControls.SCTextBox();
			this.txtData = new ModuleControls.SCTextBox();
			this.btnMemRead = new ModuleControls.SCButton();
			this.btnRead = new ModuleControls.SCButton();
			this.btnReadInternal = new ModuleControls.SCButton();
			this.btnReadFlow = new ModuleControls.SCButton();
			this.btnClear = new ModuleControls.SCButton();
			this.btnCopy = new ModuleControls.SCButton();
			this.panel1.SuspendLayout();
			this.grpMemory.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.AutoScroll = true;
			this.panel1.AutoScrollMargin = new System.Drawing.Size(10, 10);
			this.panel1.AutoScrollMinSize = new System.Drawing.Size(536, 848);
			this.panel1.Controls.Add(this.scListView1);
			this.panel1.Controls.Add(this.grpMemory);
			this.panel1.Controls.Add(this.btnRead);
			this.panel1.Controls.Add(this.btnReadInternal);
			this.panel1.Controls.Add(this.btnReadFlow);
			this.panel1.Controls.Add(this.btnClear);
			this.panel1.Controls.Add(this.btnCopy);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(552, 864);
			this.panel1.TabIndex = 0;
			// 
			// scListView1
			// 
			this.scListView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.colParameter,
																						  this.colValue});
			this.scListView1.FullRowSelect = true;
			this.scListView1.Location = new System.Drawing.Point(8, 8);
			this.scListView1.Name = "scListView1";
			this.scListView1.Size = new System.Drawing.Size(528, 632);
			this.scListView1.TabIndex = 0;
			this.scListView1.View = System.Windows.Forms.View.Details;
			// 
			// colParameter
			// 
			this.colParameter.Text = "Parameter";
			this.colParameter.Width = 260;
			// 
			// colValue
			// 
			this.colValue.Text = "Value";
			this.colValue.Width = 240;
			// 
			// grpMemory
			// 
			this.grpMemory.Controls.Add(this.lblAddress);
			this.grpMemory.Controls.Add(this.txtAddress);
			this.grpMemory.Controls.Add(this.lblLength);
			this.grpMemory.Controls.Add(this.txtLength);
			this.grpMemory.Controls.Add(this.lblData);
			this.grpMemory.Controls.Add(this.txtData);
			this.grpMemory.Controls.Add(this.btnMemRead);
			this.grpMemory.Location = new System.Drawing.Point(8, 648);
			this.grpMemory.Name = "grpMemory";
			this.grpMemory.Size = new System.Drawing.Size(528, 104);
			this.grpMemory.TabIndex = 1;
			this.grpMemory.TabStop = false;
			this.grpMemory.Text = "Read Memory";
			// 
			// lblAddress
			// 
			this.lblAddress.Location = new System.Drawing.Point(16, 24);
			this.lblAddress.Name = "lblAddress";
			this.lblAddress.Size = new System.Drawing.Size(112, 20);
			this.lblAddress.Text = "Address (Hex)";
			// 
			// txtAddress
			// 
			this.txtAddress.Location = new System.Drawing.Point(16, 48);
			this.txtAddress.Name = "txtAddress";
			this.txtAddress.Size = new System.Drawing.Size(112, 22);
			this.txtAddress.TabIndex = 0;
			// 
			// lblLength
			// 
			this.lblLength.Location = new System.Drawing.Point(144, 24);
			this.lblLength.Name = "lblLength";
			this.lblLength.Size = new System.Drawing.Size(96, 20);
			this.lblLength.Text = "Length (1-4)";
			// 
			// txtLength
			// 
			this.txtLength.Location = new System.Drawing.Point(144, 48);
			this.txtLength.Name = "txtLength";
			this.txtLength.Size = new System.Drawing.Size(96, 22);
			this.txtLength.TabIndex = 1;
			// 
			// lblData
			// 
			this.lblData.Location = new System.Drawing.Point(256, 24);
			this.lblData.Name = "lblData";
			this.lblData.Size = new System.Drawing.Size(120, 20);
			this.lblData.Text = "Data (Hex)";
			// 
			// txtData
			// 
			this.txtData.Location = new System.Drawing.Point(256, 48);
			this.txtData.Name = "txtData";
			this.txtData.ReadOnly = true;
			this.txtData.Size = new System.Drawing.Size(120, 22);
			this.txtData.TabIndex = 2;
			// 
			// btnMemRead
			// 
			this.btnMemRead.Location = new System.Drawing.Point(400, 44);
			this.btnMemRead.Name = "btnMemRead";
			this.btnMemRead.Size = new System.Drawing.Size(112, 28);
			this.btnMemRead.TabIndex = 3;
			this.btnMemRead.Text = "Read";
			this.btnMemRead.Click += new System.EventHandler(this.btnMemRead_Click);
			// 
			// btnRead
			// 
			this.btnRead.Location = new System.Drawing.Point(8, 768);
			this.btnRead.Name = "btnRead";
			this.btnRead.Size = new System.Drawing.Size(120, 28);
			this.btnRead.TabIndex = 2;
			this.btnRead.Text = "Read";
			this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
			// 
			// btnReadInternal
			// 
			this.btnReadInternal.Location = new System.Drawing.Point(136, 768);
			this.btnReadInternal.Name = "btnReadInternal";
			this.btnReadInternal.Size = new System.Drawing.Size(128, 28);
			this.btnReadInternal.TabIndex = 3;
			this.btnReadInternal.Text = "Internal Data";
			this.btnReadInternal.Click += new System.EventHandler(this.btnReadInternal_Click);
			// 
			// btnReadFlow
			// 
			this.btnReadFlow.Location = new System.Drawing.Point(272, 768);
			this.btnReadFlow.Name = "btnReadFlow";
			this.btnReadFlow.Size = new System.Drawing.Size(120, 28);
			this.btnReadFlow.TabIndex = 4;
			this.btnReadFlow.Text = "Flow Data";
			this.btnReadFlow.Click += new System.EventHandler(this.btnReadFlow_Click);
			// 
			// btnClear
			// 
			this.btnClear.Location = new System.Drawing.Point(8, 808);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(184, 28);
			this.btnClear.TabIndex = 5;
			this.btnClear.Text = "Clear Recover Count";
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// btnCopy
			// 
			this.btnCopy.Location = new System.Drawing.Point(376, 808);
			this.btnCopy.Name = "btnCopy";
			this.btnCopy.Size = new System.Drawing.Size(160, 28);
			this.btnCopy.TabIndex = 6;
			this.btnCopy.Text = "Copy to Clipboard";
			this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
			// 
			// ctlService2Panel
			// 
			this.Controls.Add(this.panel1);
			this.Name = "ctlService2Panel";
			this.Size = new System.Drawing.Size(552, 864);
			this.grpMemory.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}

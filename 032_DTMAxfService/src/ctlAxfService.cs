/*
 * Builds, at run time, a scrolling panel of parameter rows for the service module and copies their
 * shown values to the clipboard. Initialize turns each PardisGroup of the given list into a
 * rounded group box whose rows hold a label, a text box or drop-down list, an optional unit label
 * and a status picture, records each row as an ActXItemEntry in m_ActXItemList, and hooks the
 * value controls to the base page's focus, change and key handlers. It expects m_DataSet to be set
 * beforehand and builds only once. Enter in a value control picks the write menu from the name of
 * its group box before the base handler runs.
 */
using System;
using BelneDor;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using SDKTYPELIBLib;
using ModuleBaseActiveX;
using ModuleControls;

namespace DTMAxfService
{
	/// <summary>
	/// Summary description for ctlAxfService.
	/// </summary>
	public class ctlAxfService : baseActiveXPage
	{
		/// <summary>
		/// Running maximum of measured label widths: it starts at 150 and only grows, and each
		/// label takes the width current when it is created, which also fixes where that row's
		/// value column starts.
		/// </summary>
		protected int Current_Label_Width = 150;
        private const int CONST_VALUE_WIDTH = 90;
        private const int CONST_UNIT_WIDTH = 70;
        private const int CONST_STATUS_WIDTH = 20; 
        private const int CONST_CONTL_HEIGHT = 20;
        /// <summary>
        /// Horizontal gap at the start of each row and before the status picture.
        /// </summary>
        private const int CONST_SPERATOR = 12;
        private const int CONST_NARROW_SEPERATOR = 5;
		/// <summary>
		/// Set at the end of Initialize so that repeat calls return at once.
		/// </summary>
		private bool m_bInitialized = false;
		private System.Windows.Forms.Panel panel1;
        private ModuleControls.SCButton btnCopy;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ctlAxfService()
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
            // 
            // ctlAxfService
            // 
            this.Name = "ctlAxfService";
            this.Size = new System.Drawing.Size(568, 616);

        }
        #endregion

        public void Initialize(SDKTYPELIBLib.ISDKManager pSDKManager, BelneDor.SdkActXParList argParList,
            ArrayList argActXItemList, ArrayList argLblList)
        {
            // m_DataSet must be set by the caller before this call, even though it is assigned
            // again below from argParList.
            if (m_bInitialized) return;
            if (m_DataSet == null) return;
            if (m_ActXItemList == null)
            {
                m_ActXItemList = new ArrayList();
            }

            // Docked to fill and auto-scrolling, so groups taller than the page can be scrolled;
            // the name "panel1" is what the host's DPI rescaling looks for.
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.AutoScroll = true;
            this.panel1.AutoScrollMargin = new System.Drawing.Size(10, 10);
            this.panel1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(470, 700);
            this.panel1.TabIndex = 1;
            this.panel1.Click += new System.EventHandler(this.panel1_Click);
            this.panel1.Dock = DockStyle.Fill;

            this.m_SDKManager = pSDKManager;
            this.m_DataSet = argParList;
            this.m_LabelList = argLblList;

            this.SuspendLayout();

            ParInfo infoPar;
            int i = 0;

            ActXItemEntry itemEntry;
            // Used to measure label text in the panel font so the label column fits the widest
            // label met so far.
            Graphics g = Graphics.FromHwnd(this.Handle);
            //main area
            foreach (object objArea in argActXItemList)
            {
                if (objArea is PardisGroup)
                {
                    // Row top inside the group, starting 25 below the group's top to leave room
                    // for its title; each row adds 32.
                    int yp = 25;
                    int xp = CONST_SPERATOR;
                    PardisGroup area = (PardisGroup)objArea;

                    string label = "";
                    // The group title is the label whose ID equals the area name; with no match
                    // the title stays empty.
                    foreach (LabelInfo labelInfo in m_LabelList)
                    {
                        if (labelInfo.ID == area.Name)
                        {
                            label = labelInfo.Data;
                            break;
                        }
                    }
                    
                    //groupbox
                    SCGroupBox gp = new SCGroupBox();
                    gp.BackgroundColor = Color.Transparent;
                    // The group name equals the area name, which OnEnter_Press uses to choose the
                    // write menu.
                    gp.Name = area.Name;
                    gp.BorderColor = Color.MediumBlue;
                    gp.RoundCorners = 10;
                    gp.ShadowControl = false;
                    gp.Text = label;
                    gp.SuspendLayout();

                    //struct area
                    foreach (ActXItemID subItem in area)
                    {                        
                        infoPar = m_DataSet.GetItemByID(subItem.ParNameID);
                        // Parameters missing from the data set get no row.
                        if (infoPar == null) continue;

                        //label
                        xp = CONST_SPERATOR;
                        Label lbl = new Label();
                        lbl.Name = "lbl" + subItem.ParNameID;
                        lbl.Location = new System.Drawing.Point(xp, yp);
                        lbl.Text = argParList.GetItemByID(subItem.ParNameID).Label;
                        SizeF textSize = g.MeasureString(lbl.Text, panel1.Font);
                        Size cur_Label_Size = textSize.ToSize();
                        if (cur_Label_Size.Width > Current_Label_Width)
                            Current_Label_Width = cur_Label_Size.Width;
                        lbl.Size = new System.Drawing.Size(Current_Label_Width, CONST_CONTL_HEIGHT);
                       
                        // With a label width of 150 the value control starts at 12 + 150 + 5 =
                        // 167.
                        xp += Current_Label_Width;

                        TextBox txt = null;
                        ComboBox comboBox = null;
                        Label lblUnit = null;
                        // VT_V2 parameters and those without the write-only flag get a text box;
                        // write-only parameters of any other variable type get a drop-down list of
                        // enum captions.
                        if (infoPar.VariableType == TVariableType.VT_V2 ||
                            (infoPar.Status & TStatusType.ST_WRITEONLY) == 0)
                        {
                            //textbox
                            txt = new SCTextBox();
                            txt.Location = new System.Drawing.Point(xp+CONST_NARROW_SEPERATOR, yp);
                        txt.Name = "txt" + subItem.ParNameID;
                            // Non-VT_V2 values get a 90-wide box. Floating-point VT_V2 values get
                            // 90 + 70 / 2 + 1 = 126 and no unit label; other VT_V2 values get 90
                            // plus a 70-wide unit label just after the box.
                            if (infoPar.VariableType != TVariableType.VT_V2)
                            {
                                txt.Size = new System.Drawing.Size(CONST_VALUE_WIDTH, CONST_CONTL_HEIGHT);
                            }
                            else
                            {
                                if ((infoPar.Type == TValueType.VT_DOUBLE) ||
                                    (infoPar.Type == TValueType.VT_FLOAT))
                                {
                                    txt.Size = new Size(CONST_VALUE_WIDTH + CONST_UNIT_WIDTH / 2 + 1, CONST_CONTL_HEIGHT);
                                }
                                else
                                {
                                    txt.Size = new System.Drawing.Size(CONST_VALUE_WIDTH, CONST_CONTL_HEIGHT);

                                    lblUnit = new System.Windows.Forms.Label();
                                    lblUnit.Location = new System.Drawing.Point(txt.Location.X + CONST_VALUE_WIDTH + CONST_NARROW_SEPERATOR, yp);
                                    lblUnit.Name = "unit" + subItem.ParNameID;
                                    lblUnit.Size = new System.Drawing.Size(CONST_UNIT_WIDTH, CONST_CONTL_HEIGHT);
                                }
                            }

                            // Only write-only parameters are editable; every other text box is
                            // read-only.
                            if ((infoPar.Status & TStatusType.ST_WRITEONLY) == TStatusType.ST_WRITEONLY)
                                txt.ReadOnly = false;
                            else
                            txt.ReadOnly = true;

                            txt.BorderStyle = BorderStyle.None;
                            txt.ForeColor = Color.Black;
                        }
                        else
                        {
                             //combobox
                            comboBox = new System.Windows.Forms.ComboBox();
                            comboBox.Location = new System.Drawing.Point(xp + CONST_NARROW_SEPERATOR, yp);
                            comboBox.Name = "cmb" + subItem.ParNameID;
                            comboBox.Size = new System.Drawing.Size(107, 20);
                            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;

                            EnumRange enumRange = infoPar.EnumRange;
                            if (enumRange != null)
                            {
                                for (int j = 0; j < enumRange.Count; j++)
                                {
                                    comboBox.Items.Add(enumRange.GetCaptionByIndex(j));
                                }

                                // Selects the first enum entry; an empty range selects nothing.
                                if (comboBox.Items.Count > 0)
                                    comboBox.SelectedIndex = 0;
                            }
                        }

                        //status
                        xp += 170;
                        // The status picture is placed 170 past the label's end plus 17, whatever
                        // width the value control has; with a 150 label, xp goes from 162 to 332,
                        // the picture starts at 349 and the row ends at 369.
                        PictureBox status = new PictureBox();
                        status.Location = new System.Drawing.Point(xp + CONST_SPERATOR + CONST_NARROW_SEPERATOR, yp);
                        status.Name = "status" + subItem.ParNameID;
                        status.Size = new System.Drawing.Size(CONST_STATUS_WIDTH, CONST_STATUS_WIDTH);
                        xp = status.Location.X + CONST_STATUS_WIDTH;

                        //add to the array
                        itemEntry = new ActXItemEntry(subItem.ParNameID);
                        // The entry ties the parameter ID to its label, value, unit and status
                        // controls; btnCopy_Click reads the value control back through it.
                        itemEntry.LabelResID = lbl;
                        itemEntry.StatusResID = status;

                        gp.Controls.Add(lbl);
                        if (txt != null)
                        {
                            gp.Controls.Add(txt);
                            itemEntry.ValResID = txt;

                            // Text boxes and drop-down lists share the base page's handlers for
                            // leaving the field, editing and pressing Enter.
                            txt.LostFocus += new EventHandler(OnCtrl_LostFocus);
                            txt.TextChanged += new EventHandler(OnTextBox_TextChanged);
                            txt.KeyPress += new KeyPressEventHandler(OnEnter_Press);
                        }
                        else if (comboBox != null)
                        {
                            gp.Controls.Add(comboBox);
                            itemEntry.ValResID = comboBox;

                            comboBox.LostFocus += new EventHandler(OnCtrl_LostFocus);
                            comboBox.SelectedIndexChanged += new EventHandler(OnComboBox_SelChanged);
                            comboBox.KeyPress += new KeyPressEventHandler(OnEnter_Press);
                        }

                        if (lblUnit != null)
                        {
                            gp.Controls.Add(lblUnit);
                            itemEntry.UnitResID = lblUnit;
                        }

                        gp.Controls.Add(status);

                        gp.spTextBox = true;
                        m_ActXItemList.Add(itemEntry);

                        yp += 32;
                    }
                    // Groups stack down the panel at x = 24 with i as the next group's top; each
                    // is as wide as its last row's end plus 5 and as tall as its final yp. Three
                    // rows give 25 + 3 * 32 = 121, so the next group starts 121 + 24 = 145 lower.
                    gp.Location = new System.Drawing.Point(24, i);
                    gp.Size = new System.Drawing.Size(xp + CONST_NARROW_SEPERATOR, yp);
                    gp.ResumeLayout(false);

                    //group panel
                    this.panel1.Controls.Add(gp);

                    i += yp + 24;
                }//if item
            }//for i

            this.btnCopy = new ModuleControls.SCButton();
            this.btnCopy.Active = true;
            this.btnCopy.ButtonStyle = ModuleControls.SCButton.ButtonStyles.FadeGlowing;
            this.btnCopy.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold);
            this.btnCopy.GradientStyle = ModuleControls.SCButton.GradientStyles.Horizontal;
            this.btnCopy.HoverBorderColor = System.Drawing.Color.WhiteSmoke;
            this.btnCopy.HoverColorA = System.Drawing.Color.Gray;
            this.btnCopy.HoverColorB = System.Drawing.Color.White;
            // Placed 12 below the last group.
            this.btnCopy.Location = new System.Drawing.Point(130, i + CONST_SPERATOR);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.NormalBorderColor = System.Drawing.Color.DarkGray;
            this.btnCopy.NormalColorA = System.Drawing.Color.Gray;
            this.btnCopy.NormalColorB = System.Drawing.Color.WhiteSmoke;
            this.btnCopy.Size = new System.Drawing.Size(150, 28);
            this.btnCopy.SmoothingQuality = ModuleControls.SCButton.SmoothingQualities.Higher;
            this.btnCopy.Text = "Copy to Clipboard";
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            this.panel1.Controls.Add(btnCopy);

            Controls.Add(panel1);
            
            this.ResumeLayout(false);

            this.m_bInitialized = true;
        }

        protected override void OnEnter_Press(object sender, KeyPressEventArgs e)
        {
            // Only Enter (carriage return) is handled; other keys return without reaching the base
            // handler.
            if (e.KeyChar != '\r')
                return;

            if (m_ActXItemList == null)
                return;
            if(m_DataSet == null)
                return;

	    	if (sender is Control)
	    	{
		    	Control cntrl = (Control)sender;
				// Value controls sit directly in their group box, so the parent's name, the area
				// name set in Initialize, selects the menu; controls in any other group ignore
				// Enter.
				if(cntrl.Parent.Name == "gp_board_const_label")
					m_strWriteMenu = "board_const_menu";
				else if(cntrl.Parent.Name == "gp_maintenance_label")
					m_strWriteMenu = "maintenance_menu";
				else if(cntrl.Parent.Name == "gp_engineering_label")
					m_strWriteMenu = "engineering_menu";
				else
					return;		            
	    	}
	    	// A sender that is not a Control reaches the base handler with m_strWriteMenu
	    	// unchanged.
	    	base.OnEnter_Press(sender, e);

        }

        private delegate
            void CopyClipboardDelegate(object sender, System.EventArgs e);

        private void btnCopy_Click(object sender, System.EventArgs e)
        {
            // Clipboard access and control text need the control's own thread, so calls from
            // elsewhere are re-posted with BeginInvoke.
            if (this.InvokeRequired)
            {
                CopyClipboardDelegate d =
                    new CopyClipboardDelegate(this.btnCopy_Click);
                this.BeginInvoke(d, new object[] { sender, e });
                return;
            }

            if (m_DataSet == null) return;

            IDataObject data = new DataObject();
            string szData = "";
            BelneDor.ParInfo infoPar;
            BelneDor.ActXItemEntry itemEntry;
            // Builds one text block with one or more lines per row, in m_ActXItemList order, each
            // starting with the label left-aligned in 15 characters and a tab.
            for (int i = 0; i < m_ActXItemList.Count; i++)
            {
                itemEntry = (BelneDor.ActXItemEntry)m_ActXItemList[i];
                infoPar = m_DataSet.GetItemByID(itemEntry.NameID);
                if (infoPar == null) continue;

                // VT_V3 values are written as four hex digits, then one line per enum entry
                // telling whether its bits are set in the value: 0x0005 with entries 1, 2 and 4
                // gives True, False, True.
                if (infoPar.VariableType == BelneDor.TVariableType.VT_V3)
                {
                    szData += string.Format("{0,-15:s}\t, 0x{1:X4}\r\n", infoPar.Label, infoPar.Value);

                    BelneDor.EnumRange enumRange = infoPar.EnumRange;
                    for (int j = 0; j < enumRange.Count; j++)
                    {

                        if ((enumRange.GetValueByIndex(j) & infoPar.Value2Int64()) > 0)
                            szData += string.Format("{0,-15:s}\t  {1,-35:s}, {2:s}\r\n",
                                "", enumRange.GetCaptionByIndex(j), "True");
                        else
                            szData += string.Format("{0,-15:s}\t  {1,-35:s}, {2:s}\r\n",
                                "", enumRange.GetCaptionByIndex(j), "False");


                    }//for j
                }
                else if (infoPar.Unit != string.Empty)
                {
                    // Other rows use the text the value control shows rather than the stored
                    // value, with the unit appended when one is defined.
                    szData += string.Format("{0,-15:s}\t, {1,-13:s}, {2:s}\r\n",
                        infoPar.Label, itemEntry.ValResID.Text, infoPar.Unit);
                }
                else
                {
                    szData += string.Format("{0,-15:s}\t, {1,-13:s}\r\n",
                        infoPar.Label, itemEntry.ValResID.Text);
                }
            }

            try
            {
                // Any exception while setting the clipboard is caught and ignored, leaving its
                // content unchanged; passing true to SetDataObject keeps the text after the
                // application exits.
                data.SetData(DataFormats.Text, true, szData);
                Clipboard.SetDataObject(data, true);
            }
            catch (System.Exception)
            {
            }
        }

        private void panel1_Click(object sender, System.EventArgs e)
        {
            // Clicking empty panel space moves focus off the current value control, which raises
            // that control's LostFocus handler.
            this.panel1.Focus();
        }
    }
}

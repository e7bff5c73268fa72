/*
 * Builds a read-only, scrollable view of device parameters and keeps it updated. Initialize walks
 * the item list and turns each PardisGroup into a bordered group box. Each item in a group gets a
 * caption label, with a read-only text box and a unit label below it, and the three controls are
 * recorded in an ActXItemEntry. m_ActXItemList holds those entries and is the lookup state shared
 * by every later call. DisplayParameterByID and UpdateParamDisplay find an entry by name ID and
 * write a formatted float or an enumeration caption into it. When validity changes, rows are
 * hidden and ReOrganizeViewList packs the visible ones upward inside each group.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BelneDor; // IActXDisplayParameter interface
using SDKTYPELIBLib;
using ModuleControls;

namespace ElteNex {
    public class ctlParameterView : System.Windows.Forms.UserControl, IActXDisplayParameter {

        #region Fields, Constants

        // 值栏宽度
        private const int CONST_VALUE_WIDTH = 90;
        // 单位栏宽度
        private const int CONST_UNIT_WIDTH = 120;

        // 控件高度
        private const int CONST_CONTL_HEIGHT = 20;
        // 间隔
        private const int CONST_SPERATOR = 12;
        // 间隔
        private const int CONST_NARROW_SEPERATOR = 5;

        // Variables
        private ISDKManager m_SDKManager;

        // Collections
        private SdkActXParList m_ParCollection;     // Parameter collection
        /// <summary>
        /// LabelInfo entries whose ID is matched against group names to find each group box's
        /// caption; set by Initialize.
        /// </summary>
        private ArrayList m_LabelList;

        /// <summary>
        /// Entries are appended in creation order, and an entry's position here is the nCtrlIndex
        /// passed to the Display methods.
        /// </summary>
        private ArrayList m_ActXItemList;           // An ArrayList of ActXItemEntry objects

        // True if ActXParameterView is initialized successfully
        private bool m_bInitialized;

        private System.Windows.Forms.Panel panel1;
        private ModuleControls.SCGroupBox groupBox1;
        private System.ComponentModel.Container components;

        /// <summary>
        /// Read only while Initialize creates labels, so a change takes effect only if made before
        /// that call.
        /// </summary>
        protected int Current_Label_Width = 200;
        #endregion Fields, Constants

        public ctlParameterView() : base() {
            InitializeComponent();
            // variables initialization
            m_bInitialized = false;

            // Created here rather than in Initialize, so display calls made before Initialize find
            // no entry and return.
            m_ActXItemList = new ArrayList();
            panel1.Paint += new PaintEventHandler(panel1_Paint);
        }

        /// <summary>
        /// The parameter list and SDK manager are only dereferenced, not disposed; modDeviceStatus
        /// disposes the list itself in its Disconnect.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            if (m_ParCollection != null)
                m_ParCollection = null;
            if (m_SDKManager != null)
                m_SDKManager = null;
            base.Dispose(disposing);
        }

        #region init component
        private void InitializeComponent() {
            this.groupBox1 = new ModuleControls.SCGroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.BackgroundColor = System.Drawing.SystemColors.Control;
            this.groupBox1.BackgroundGradientColor = System.Drawing.SystemColors.Control;
            this.groupBox1.BackgroundGradientMode = ModuleControls.SCGroupBox.GroupBoxGradientMode.BackwardDiagonal;
            this.groupBox1.BorderColor = System.Drawing.Color.MediumBlue;
            this.groupBox1.BorderThickness = 1F;
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.CustomGroupBoxColor = System.Drawing.SystemColors.Control;
            this.groupBox1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.GroupImage = null;
            this.groupBox1.GroupTitle = "The Grouper";
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.PaintGroupBox = false;
            this.groupBox1.RoundCorners = 10;
            this.groupBox1.ShadowColor = System.Drawing.SystemColors.ControlDark;
            this.groupBox1.ShadowControl = false;
            this.groupBox1.ShadowThickness = 3;
            this.groupBox1.Size = new System.Drawing.Size(280, 277);
            this.groupBox1.spTextBox = false;
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.AutoScrollMargin = new System.Drawing.Size(0, 10);
            this.panel1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panel1.Location = new System.Drawing.Point(7, 14);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(270, 255);
            this.panel1.TabIndex = 1;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // ctlParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ctlParameterView";
            this.Size = new System.Drawing.Size(280, 277);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region IActXDisplayParameter Member
        /// <summary>
        /// Drops the data references but keeps the built controls and m_bInitialized, so a later
        /// Initialize call returns without rebuilding.
        /// </summary>
        public void Disconnect() {
            m_ParCollection = null;
            m_SDKManager = null;
        }

        /// <summary>
        /// Returns a new Arial font, keeping only the size of the input, sized to undo the screen
        /// DPI and reapply the auto-scale width factor. For example, 9pt at 144 DPI with an
        /// auto-scale width of 144 gives 9 / 1.5 * 1.5 = 9, while a width of 96 gives 9 / 1.5 = 6.
        /// It relies on m_DpiX, which Initialize sets before its first call.
        /// </summary>
        private System.Drawing.Font ChangeFontSize(System.Drawing.Font f) {
            float widthScale;
            widthScale = this.CurrentAutoScaleDimensions.Width == 0 ? 1 : this.CurrentAutoScaleDimensions.Width / 96;
            return new System.Drawing.Font("Arial", f.Size / (m_DpiX / 96) * widthScale);
        }
        /// <summary>
        /// Screen DPI captured in Initialize from a Graphics created on this control's window
        /// handle; zero until then.
        /// </summary>
        private float m_DpiX;
        private float m_DpiY;

        /// <summary>
        /// Runs once: the m_bInitialized guard makes repeated calls no-ops even if different lists
        /// are passed.
        /// </summary>
        public void Initialize(ISDKManager pSDKManager, SdkActXParList argParList, ArrayList argActXItemList, ArrayList argLblList) {
            if (m_bInitialized)
                return;
            m_SDKManager = pSDKManager;
            m_ParCollection = argParList;
            m_LabelList = argLblList;

            //Suspend layout during initialization to prevent DPI auto scaling
            this.SuspendLayout();

            // Running top of the next group box inside panel1, in unscaled 96-DPI units.
            int nTop = 0;
            ActXItemEntry nEntry;

            // Reading Handle forces the window handle to be created if it does not exist yet.
            Graphics graphics = Graphics.FromHwnd(this.Handle);
            m_DpiX = graphics.DpiX;
            m_DpiY = graphics.DpiY;


            // Items that are not PardisGroup are ignored.
            foreach (object item in argActXItemList) {
                if (item is PardisGroup) {
                    // Row position inside the group box, starting 25 below its top to leave room
                    // for the title.
                    int nCtlTop = 25;
                    PardisGroup subGroup = (PardisGroup)item;
                    // The caption stays empty when no LabelInfo ID matches, and the first match
                    // wins.
                    string grpText = "";
                    foreach (LabelInfo i in m_LabelList) {
                        if (i.ID == subGroup.Name) {
                            grpText = i.Data;
                            break;
                        }
                    }

                    SCGroupBox grpBox = new SCGroupBox();
                    grpBox.BackgroundColor = System.Drawing.Color.Transparent;
                    grpBox.Name = subGroup.Name;
                    grpBox.BorderColor = System.Drawing.Color.MediumBlue;
                    grpBox.RoundCorners = 10;
                    grpBox.ShadowControl = false;
                    grpBox.Text = grpText;
                    grpBox.SuspendLayout();
                    grpBox.Paint += new PaintEventHandler(grpBox_Paint);

                    foreach (ActXItemID subItem in subGroup) {
                        Label lblID = new Label();
                        lblID.Name = "lbl" + subItem.ParNameID;
                        lblID.Location = new System.Drawing.Point(CONST_SPERATOR, nCtlTop);
                        lblID.Size = new System.Drawing.Size(Current_Label_Width, CONST_CONTL_HEIGHT);
                        lblID.Font = ChangeFontSize(lblID.Font);

                        TextBox valID = new SCTextBox();
                        valID.Location = new System.Drawing.Point(CONST_SPERATOR, nCtlTop + CONST_NARROW_SEPERATOR + CONST_CONTL_HEIGHT);
                        valID.Name = "txt" + subItem.ParNameID;
                        valID.Size = new System.Drawing.Size(CONST_VALUE_WIDTH, CONST_CONTL_HEIGHT);
                        valID.ReadOnly = true;
                        valID.BorderStyle = BorderStyle.None;
                        valID.ForeColor = System.Drawing.Color.Black;
                        valID.BackColor = System.Drawing.SystemColors.Control;
                        valID.Parent = grpBox;

                        Label unitID = new Label();
                        // X of 107 puts the unit just right of the 90-wide value box.
                        unitID.Location = new System.Drawing.Point(107, nCtlTop + CONST_NARROW_SEPERATOR + CONST_CONTL_HEIGHT);  // 90 + 12 + 5
                        unitID.Name = "unit" + subItem.ParNameID;
                        unitID.Size = new System.Drawing.Size(CONST_UNIT_WIDTH, CONST_CONTL_HEIGHT);
                        unitID.Font = ChangeFontSize(unitID.Font);
                        unitID.TextAlign = ContentAlignment.MiddleLeft;


                        grpBox.Controls.Add(lblID);
                        grpBox.Controls.Add(valID);
                        grpBox.Controls.Add(unitID);

                        grpBox.spTextBox = true;

                        // The entry is keyed by ParNameID. If an ID is repeated, lookups only ever
                        // reach the first entry with it.
                        nEntry = new ActXItemEntry(subItem.ParNameID);
                        nEntry.LabelResID = lblID;
                        nEntry.ValResID = valID;
                        nEntry.UnitResID = unitID;

                        m_ActXItemList.Add(nEntry);
                        // Row pitch is 12 + 20 * 2 + 5 = 57, so a group of three items ends with
                        // nCtlTop = 25 + 3 * 57 = 196.
                        nCtlTop += CONST_SPERATOR + CONST_CONTL_HEIGHT * 2 + CONST_NARROW_SEPERATOR;
                    }
                    grpBox.Location = new System.Drawing.Point(0, nTop);
                    // Width is 12 * 3 + 90 + 120 = 246; height is the final row position, e.g. 196
                    // for three rows.
                    grpBox.Size = new System.Drawing.Size(CONST_SPERATOR * 3 + CONST_VALUE_WIDTH + CONST_UNIT_WIDTH, nCtlTop);
                    grpBox.ResumeLayout(false);
                    panel1.Controls.Add(grpBox);

                    // The next group starts 24 below this one, e.g. 196 + 24 = 220 after a
                    // three-row group at 0.
                    nTop += nCtlTop + 24; //10 + 10 + 4
                }
            }
            // Scaling is applied once after every group exists; panel1 holds the group boxes, and
            // the method recurses into their rows.
            magPosition(panel1.Controls);
            this.ResumeLayout(false);
            m_bInitialized = true;
        }
        /// <summary>
        /// Multiplies control positions and sizes by CurrentAutoScaleDimensions / 96 and recurses
        /// into group boxes and ArrayLists. For example, at a factor of 1.25 a label at (12, 25)
        /// moves to (15, 31), since the int cast truncates 31.25.
        /// </summary>
        private void magPosition(System.Collections.IEnumerable controls) {
            float widthScale, heightScale;
            widthScale = this.CurrentAutoScaleDimensions.Width == 0 ? 1 : this.CurrentAutoScaleDimensions.Width / 96;
            heightScale = this.CurrentAutoScaleDimensions.Height == 0 ? 1 : this.CurrentAutoScaleDimensions.Height / 96;

            // A factor of exactly 1, or a zero dimension treated as 1, leaves every control as
            // laid out.
            if (widthScale == 1 && heightScale == 1) {
                return;
            }

            foreach (var ctl in controls) {
                if (ctl is SCGroupBox) {
                    SCGroupBox groupBox = (SCGroupBox)ctl;
                    groupBox.Location = new Point((int)(groupBox.Location.X * widthScale), (int)(groupBox.Location.Y * heightScale));
                    groupBox.Size = new Size((int)(groupBox.Size.Width * widthScale), (int)(groupBox.Size.Height * heightScale));
                    magPosition(groupBox.Controls);
                    continue;
                }
                if (ctl is ArrayList) {
                    ArrayList tmpArrayList = (ArrayList)ctl;
                    magPosition(tmpArrayList);
                    continue;
                }
                // For an ActXItemEntry only the locations of its three controls are scaled; their
                // sizes are left as they are.
                if (ctl is ActXItemEntry) {
                    ActXItemEntry itemEntry = (ActXItemEntry)ctl;
                    itemEntry.LabelResID.Location = new Point((int)(itemEntry.LabelResID.Location.X * widthScale), (int)(itemEntry.LabelResID.Location.Y * heightScale));
                    itemEntry.ValResID.Location = new Point((int)(itemEntry.ValResID.Location.X * widthScale), (int)(itemEntry.ValResID.Location.Y * heightScale));
                    itemEntry.UnitResID.Location = new Point((int)(itemEntry.UnitResID.Location.X * widthScale), (int)(itemEntry.UnitResID.Location.Y * heightScale));
                    continue;
                }
                // Anything not matched above must be a Control, or the cast throws
                // InvalidCastException.
                Control control = (Control)ctl;
                control.Location = new Point((int)(control.Location.X * widthScale), (int)(control.Location.Y * heightScale));

                // Text boxes keep their height and only widen.
                if (ctl is TextBox) {
                    control.Size = new Size((int)(control.Size.Width * widthScale ), control.Size.Height);
                } else {
                    control.Size = new Size((int)(control.Size.Width * widthScale), (int)(control.Size.Height * heightScale));
                }
                
            }
            this.Invalidate();
        }
        // enumeration items in com
        public void DisplayParameterByID(string nameID, Object varNewValue) {
            // Linear search by name ID; with no match, the update is dropped.
            int nCtrlIndex = -1;
            for (int i = 0; i < m_ActXItemList.Count; i++) {
                if (((ActXItemEntry)m_ActXItemList[i]).NameID == nameID) {
                    nCtrlIndex = i;
                    break;
                }
            }
            if (nCtrlIndex < 0)
                return;

            // The value must be a ParInfo, or the cast throws. Only float and enumerated types are
            // shown; any other type leaves the display unchanged.
            ParInfo pInfo = (ParInfo)varNewValue;
            if (pInfo.VariableType == TVariableType.VT_FLOAT)
                DisplayValueByIndex(nCtrlIndex, pInfo);
            else if (pInfo.VariableType == TVariableType.VT_ENUMERATED)
                DisplayValEnumByIndex(nCtrlIndex, pInfo);
        }

        /// <summary>
        /// Maps the integer value to a list index for a combo box, or to a caption for a text box.
        /// </summary>
        protected void DisplayValEnumByIndex(int nCtrlIndex, ParInfo pInfo) {
            if (nCtrlIndex < 0)
                return;
            if (pInfo.VariableType == TVariableType.VT_FLOAT)
                return;

            ActXItemEntry nEntry = (ActXItemEntry)m_ActXItemList[nCtrlIndex];
            // Combo Box
            if (nEntry != null && nEntry.ValResID is ComboBox) {
                ComboBox cb = (ComboBox)nEntry.ValResID;
                cb.SelectedIndex = pInfo.EnumRange.GetIndexByValue(pInfo.Value2Int64());
            }
            else if (nEntry != null && nEntry.ValResID is TextBox) {
                // A null caption leaves the previously shown text in place.
                string captionName = pInfo.EnumRange.GetCaptionByValue(pInfo.Value2Int64());
                if (captionName != null)
                    nEntry.ValResID.Text = captionName;
            }
        }

        /// <summary>
        /// Builds a composite format from DisplayFormat, e.g. ":F2" gives "{0:F2}", which shows
        /// 3.14159 as "3.14". DisplayFormat must therefore be empty or start with a format
        /// separator, or String.Format throws FormatException.
        /// </summary>
        public void DisplayValueByIndex(int nCtrlIndex, ParInfo pInfo) {
            if (nCtrlIndex < 0)
                return;
            ActXItemEntry nEntry = (ActXItemEntry)m_ActXItemList[nCtrlIndex];
            if (nEntry != null) {
                nEntry.ValResID.Text = String.Format("{0" + pInfo.DisplayFormat + "}", pInfo.Value);
                nEntry.UnitResID.Text = pInfo.Unit;
            }
        }

        /// <summary>
        /// Acts on observeItem: 11 sets the caption to the label plus a colon, 1 or 10 refresh a
        /// float or enumerated value, 3 refreshes only floats, and 5 sets row visibility from
        /// Validity and repacks. Any other code changes nothing.
        /// </summary>
        public void UpdateParamDisplay(string nameID, object varNewValue, int observeItem) {
            ParInfo pInfo = ((ParInfo)varNewValue);
            if ((pInfo is DDArray) || (pInfo is DDCollection))   // avoid calculating Array or collection type of data
                return;

            ActXItemEntry nEntry = null;
            int nCtrlIndex = -1;
            for (int i = 0; i < m_ActXItemList.Count; i++) {
                nEntry = (ActXItemEntry)m_ActXItemList[i];
                if (nEntry.NameID == nameID) {
                    nCtrlIndex = i;
                    break;
                }
            }
            if (nCtrlIndex < 0)
                return;

            //Modify whether to display parameter or not depending on Validity of ParInfo. 
            if (observeItem == 11 &&
                nEntry!=null &&
                nEntry.LabelResID != null) {
                nEntry.LabelResID.Text = pInfo.Label+":";
            }
            if (observeItem == 1 ||
                observeItem == 10) {
                if (pInfo.VariableType == TVariableType.VT_FLOAT)
                    DisplayValueByIndex(nCtrlIndex, pInfo);
                else if (pInfo.VariableType == TVariableType.VT_ENUMERATED)
                    DisplayValEnumByIndex(nCtrlIndex, pInfo);
            }
            if (observeItem == 3 &&
                pInfo.VariableType == TVariableType.VT_FLOAT)
                DisplayValueByIndex(nCtrlIndex, pInfo);
            // Hiding rows alone would leave gaps, so every visibility change is followed by a full
            // repack.
            if (observeItem == 5) {
                if (nEntry != null) {
                    nEntry.LabelResID.Visible = pInfo.Validity;
                    nEntry.ValResID.Visible = pInfo.Validity;
                    nEntry.UnitResID.Visible = pInfo.Validity;
                    ReOrganizeViewList();
                }
            }
        }

        /// <summary>
        /// Packs valid rows upward within each group box, starting from the current position of
        /// that group's first entry, and leaves invalid rows where they are. Each valid row
        /// advances by 57 times the scale factor. For example, rows at 25, 82 and 139 with the
        /// middle one invalid put the third row at 82. It needs at least one entry, since it reads
        /// index 0 unguarded, and m_ParCollection must still be set.
        /// </summary>
        public void ReOrganizeViewList() {
            ActXItemEntry nEntry = null;
            int nDisplayNum = 0;
            ParInfo pInfo;
            float widthScale, heightScale;
            widthScale = this.CurrentAutoScaleDimensions.Width == 0 ? 1 : this.CurrentAutoScaleDimensions.Width / 96;
            heightScale = this.CurrentAutoScaleDimensions.Height == 0 ? 1 : this.CurrentAutoScaleDimensions.Height / 96;
            nEntry = (ActXItemEntry)m_ActXItemList[0];
            int nLablTop = nEntry.LabelResID.Location.Y;
            int nValueTop = nEntry.ValResID.Location.Y;
            Control grpParent = nEntry.LabelResID.Parent;

            groupBox1.SuspendLayout();
            for (int i = 0; i < m_ActXItemList.Count; i++) {
                nEntry = (ActXItemEntry)m_ActXItemList[i];
                // Validity comes from the parameter collection by ID, not from the value passed to
                // UpdateParamDisplay.
                pInfo = ((ParList)m_ParCollection).GetItemByID(nEntry.NameID);
                // Each group box repacks from the position of its own first entry.
                if (nEntry.LabelResID.Parent != grpParent) {
                    grpParent = nEntry.LabelResID.Parent;
                    nLablTop = nEntry.LabelResID.Location.Y;
                    nValueTop = nEntry.ValResID.Location.Y;
                }
                if (pInfo.Validity == true) {
                    nEntry.LabelResID.Location = new System.Drawing.Point(nEntry.LabelResID.Location.X, nLablTop);
                    nEntry.ValResID.Location = new System.Drawing.Point(nEntry.ValResID.Location.X, nValueTop);
                    nEntry.UnitResID.Location = new System.Drawing.Point(nEntry.UnitResID.Location.X, nValueTop);

                    nLablTop += (int)((CONST_SPERATOR + CONST_CONTL_HEIGHT * 2 + CONST_NARROW_SEPERATOR) * widthScale);
                    nValueTop += (int)((CONST_SPERATOR + CONST_CONTL_HEIGHT * 2 + CONST_NARROW_SEPERATOR) * heightScale);
                    nDisplayNum++;
                }
            }

            groupBox1.ResumeLayout(false);
        }
        #endregion IActXDisplayParameter Member

        private void panel1_Paint(object sender, PaintEventArgs e) {
        }
        private void grpBox_Paint(object sender, PaintEventArgs e) {
        }
    } // class ctlParameterView
} // namespace ElteNex

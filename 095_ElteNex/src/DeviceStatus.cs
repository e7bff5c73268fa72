/*
 * Shows a device's status bits as a tree of errors and warnings, with blinking icons, row colours,
 * a list of alarm texts and an overall status banner. Initialize captions a master tree from the
 * first node of a PardisTreeView and registers its parameter names. Parameter updates flip the
 * sign of each leaf's BitIndex to mark a bit active and roll the worst severity up to parent
 * nodes. RedrawTreeView then rebuilds the visible treStatus from that master through the filter. A
 * one-second timer switches between two icon phases, while paint, selection and mouse handlers add
 * colour overlays and help tooltips.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Utility;
using System.Reflection;
using BelneDor;
using ModuleControls;
using SDKTYPELIBLib;

namespace ElteNex
{
	/// <summary>
	/// Summary description for DeviceStatus.
	/// </summary>
    public class DeviceStatus : System.Windows.Forms.UserControl, IActXDisplayParameter
	{
        /// <summary>
        /// Holds the blink timer and the tooltip, so disposing it in Dispose also stops the
        /// blinking.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ISDKManager  m_SDKManager;
        /// <summary>
        /// Parameter list used for bit captions, alarm texts and tooltip help; it is set by
        /// Initialize and cleared by Disconnect.
        /// </summary>
        private SdkActXParList m_ParCollection;
        /// <summary>
        /// LabelInfo entries whose Data becomes the caption of a label node with a matching
        /// ParNameID.
        /// </summary>
        private ArrayList m_LabelList;
        /// <summary>
        /// Label list from the last MakeTempTree call; InitSubTreeTemp prefers it over m_LabelList
        /// once it is set.
        /// </summary>
        private ArrayList m_TempLabelList;
        /// <summary>
        /// One ActXItemEntry per parameter name in the tree; update calls find a parameter here by
        /// name before touching the tree.
        /// </summary>
        private ArrayList m_ActXItemList;
        private ModuleControls.SCTreeView treStatus;
        /// <summary>
        /// One-element array whose element is the master tree that every update and redraw reads;
        /// Initialize must fill it before any redraw, update or filter change, or m_tnCopy[0] is
        /// null.
        /// </summary>
        private System.Windows.Forms.TreeNode[] m_tnCopy;
        /// <summary>
        /// Decides through FilterLeafNode which leaf nodes are copied into the visible tree.
        /// </summary>
        public NodeFilter filter;
        /// <summary>
        /// Node the cursor was over on the previous mouse move, so the tooltip is reset only when
        /// the cursor reaches another node.
        /// </summary>
        private System.Windows.Forms.TreeNode lastMouseNode;
        private System.Windows.Forms.Timer timerStatus;
        private System.Windows.Forms.Label labelErrors;
        private ModuleControls.SCTextBox labelErrorsDesc;
        /// <summary>
        /// Comma-separated alarm texts, emptied by RedrawTreeView and filled by UpdateViewSubTree
        /// while it builds visible nodes.
        /// </summary>
        private string m_errorString;
        private System.Windows.Forms.ToolTip toolTip1;
		private ModuleControls.SCLabelGradient lblStatusTotal;
		private Color m_statusColor = Color.Transparent;
		private ModuleControls.SCGroupBox DiagnosticGroupBox;
		private ModuleControls.SCLabelGradient lblNoError;
		/// <summary>
		/// Blink phase, either 0 or 1; OnTimer flips it after each pass, and BlinkSubTree uses it
		/// to pick the first or second blink icon.
		/// </summary>
		private int m_timerState;
		
		public DeviceStatus()
		{
			InitializeComponent();
            
            m_ActXItemList = new ArrayList();
            m_tnCopy = new TreeNode[1];
            m_timerState = 0;
            m_errorString = "";
            // By default the filter shows both normal and warning entries, so onFilterFlagChanged
            // redraws only when a checkbox differs from these values.
            filter = new NodeFilter();
            filter.ShowNormal = true;
            filter.ShowWarning = true;

            // The custom Paint handler draws the red and yellow overlays on top-level rows.
            treStatus.Paint += new PaintEventHandler(treStatus_Paint);
		}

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
            // Drops the references to the parameter list and SDK manager, and then disposes the
            // tree explicitly and nulls it before the base class disposes the rest.
            if (m_ParCollection != null)
                m_ParCollection = null;
            if (m_SDKManager != null)
                m_SDKManager = null;
            if (treStatus != null)
            {
                treStatus.Dispose();
                treStatus = null;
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
            this.components = new System.ComponentModel.Container();
            this.timerStatus = new System.Windows.Forms.Timer(this.components);
            this.labelErrors = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lblStatusTotal = new ModuleControls.SCLabelGradient();
            this.DiagnosticGroupBox = new ModuleControls.SCGroupBox();
            this.lblNoError = new ModuleControls.SCLabelGradient();
            this.treStatus = new ModuleControls.SCTreeView();
            this.labelErrorsDesc = new ModuleControls.SCTextBox();
            this.DiagnosticGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // timerStatus
            // 
            this.timerStatus.Interval = 1000;
            this.timerStatus.Tick += new System.EventHandler(this.OnTimer);
            // 
            // labelErrors
            // 
            this.labelErrors.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelErrors.Location = new System.Drawing.Point(10, 432);
            this.labelErrors.Name = "labelErrors";
            this.labelErrors.Size = new System.Drawing.Size(48, 16);
            this.labelErrors.TabIndex = 3;
            this.labelErrors.Text = "Errors:";
            this.labelErrors.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStatusTotal
            // 
            this.lblStatusTotal.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatusTotal.GradientColorTwo = System.Drawing.Color.LimeGreen;
            this.lblStatusTotal.Location = new System.Drawing.Point(290, 3);
            this.lblStatusTotal.Name = "lblStatusTotal";
            this.lblStatusTotal.Size = new System.Drawing.Size(290, 34);
            this.lblStatusTotal.TabIndex = 10;
            this.lblStatusTotal.Text = "Status : Normal";
            this.lblStatusTotal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DiagnosticGroupBox
            // 
            this.DiagnosticGroupBox.BackgroundColor = System.Drawing.SystemColors.Control;
            this.DiagnosticGroupBox.BackgroundGradientColor = System.Drawing.SystemColors.Control;
            this.DiagnosticGroupBox.BackgroundGradientMode = ModuleControls.SCGroupBox.GroupBoxGradientMode.Horizontal;
            this.DiagnosticGroupBox.BorderColor = System.Drawing.Color.MediumBlue;
            this.DiagnosticGroupBox.BorderThickness = 1F;
            this.DiagnosticGroupBox.Controls.Add(this.lblNoError);
            this.DiagnosticGroupBox.Controls.Add(this.treStatus);
            this.DiagnosticGroupBox.CustomGroupBoxColor = System.Drawing.SystemColors.Control;
            this.DiagnosticGroupBox.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DiagnosticGroupBox.GroupImage = null;
            this.DiagnosticGroupBox.GroupTitle = "The Grouper";
            this.DiagnosticGroupBox.Location = new System.Drawing.Point(296, 35);
            this.DiagnosticGroupBox.Name = "DiagnosticGroupBox";
            this.DiagnosticGroupBox.PaintGroupBox = false;
            this.DiagnosticGroupBox.RoundCorners = 10;
            this.DiagnosticGroupBox.ShadowColor = System.Drawing.SystemColors.ControlDark;
            this.DiagnosticGroupBox.ShadowControl = false;
            this.DiagnosticGroupBox.ShadowThickness = ((byte)(3));
            this.DiagnosticGroupBox.Size = new System.Drawing.Size(280, 386);
            this.DiagnosticGroupBox.spTextBox = false;
            this.DiagnosticGroupBox.TabIndex = 11;
            this.DiagnosticGroupBox.TabStop = false;
            this.DiagnosticGroupBox.Text = "Diagnostic List";
            // 
            // lblNoError
            // 
            this.lblNoError.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedOuter;
            this.lblNoError.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNoError.GradientColorTwo = System.Drawing.Color.LimeGreen;
            this.lblNoError.Location = new System.Drawing.Point(56, 170);
            this.lblNoError.Name = "lblNoError";
            this.lblNoError.Size = new System.Drawing.Size(200, 48);
            this.lblNoError.TabIndex = 7;
            this.lblNoError.Text = "No Error";
            this.lblNoError.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // treStatus
            // 
            this.treStatus.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.treStatus.FullRowSelect = true;
            this.treStatus.Location = new System.Drawing.Point(10, 27);
            this.treStatus.Name = "treStatus";
            this.treStatus.Size = new System.Drawing.Size(262, 347);
            this.treStatus.TabIndex = 6;
            this.treStatus.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.onSelChanging);
            this.treStatus.MouseMove += new System.Windows.Forms.MouseEventHandler(this.onMouseMove);
            // 
            // labelErrorsDesc
            // 
            this.labelErrorsDesc.BackColor = System.Drawing.SystemColors.Control;
            this.labelErrorsDesc.BorderColor = System.Drawing.Color.Blue;
            this.labelErrorsDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.labelErrorsDesc.BorderWidth = 1;
            this.labelErrorsDesc.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelErrorsDesc.InnerBorderColor = System.Drawing.Color.White;
            this.labelErrorsDesc.Location = new System.Drawing.Point(70, 432);
            this.labelErrorsDesc.Name = "labelErrorsDesc";
            this.labelErrorsDesc.ReadOnly = true;
            this.labelErrorsDesc.Size = new System.Drawing.Size(505, 14);
            this.labelErrorsDesc.TabIndex = 2;
            // 
            // DeviceStatus
            // 
            this.Controls.Add(this.lblStatusTotal);
            this.Controls.Add(this.DiagnosticGroupBox);
            this.Controls.Add(this.labelErrorsDesc);
            this.Controls.Add(this.labelErrors);
            this.Name = "DeviceStatus";
            this.Size = new System.Drawing.Size(590, 460);
            this.DiagnosticGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// Drops the references to the SDK manager and parameter list. After this, the tooltip
        /// lookup, the alarm_display reload and any new captioning need Initialize to run again,
        /// because they dereference these fields.
        /// </summary>
        public void Disconnect()
        {
            m_ParCollection = null;
            m_SDKManager = null;

        }

        /// <summary>
        /// Sets up the control from the first PardisTreeView in the item list. It stores the SDK
        /// references, builds the icon list, takes the master tree, captions it and shows it. It
        /// also registers every parameter name that tree reports, points each entry at treStatus
        /// and starts the blink timer.
        /// </summary>
        public void Initialize(ISDKManager pSDKManager, SdkActXParList argParList, ArrayList argActXItemList, ArrayList argLblList)
        {
            m_SDKManager = pSDKManager;
            m_ParCollection = argParList;
            m_LabelList = argLblList;

            PardisTreeView uiTreeView;
            ImageList treeImage;
            Icon icon;
            ActXItemEntry tmpActXItemEntry;
            foreach (Object item in argActXItemList)
            {
                if (item is PardisTreeView)
                {
                    uiTreeView = (PardisTreeView)item;
                    treStatus.BeginUpdate();

                    // ImageList indices follow the order in which the icons are added (0 to 4).
                    // ImageIndex values elsewhere come from ImageTreeviewIndex.ImageColor, so the
                    // two orders must match.
                    treeImage = new ImageList();
                    icon = new Icon(
                                Assembly.GetExecutingAssembly().GetManifestResourceStream("ElteNex.Icon.DevStatusNormal.ico")
                                );
                    treeImage.Images.Add(icon);
                    icon = new Icon(
                                Assembly.GetExecutingAssembly().GetManifestResourceStream("ElteNex.Icon.DevStatusBlink1.ico")
                                );
                    treeImage.Images.Add(icon);
                    icon = new Icon(
                                Assembly.GetExecutingAssembly().GetManifestResourceStream("ElteNex.Icon.DevStatusBlink2.ico")
                                );
                    treeImage.Images.Add(icon);
                    icon = new Icon(
                                Assembly.GetExecutingAssembly().GetManifestResourceStream("ElteNex.Icon.DevWarnBlink1.ico")
                                );
                    treeImage.Images.Add(icon);
                    icon = new Icon(
                                Assembly.GetExecutingAssembly().GetManifestResourceStream("ElteNex.Icon.DevWarnBlink2.ico")
                                );
                    treeImage.Images.Add(icon);

                    treStatus.ImageList = treeImage;

                    // Only the first node lands in m_tnCopy, and that node becomes the master
                    // tree. Its children are the rows shown, but the node itself is not shown.
                    uiTreeView.Nodes.CopyTo(m_tnCopy);

                    // Captions and images must be set on the master before anything is cloned from
                    // it, because InitSubTree reads m_ParCollection and m_LabelList, which were
                    // assigned just above.
                    InitSubTree(m_tnCopy[0]);

                    foreach (TreeNode tn in m_tnCopy[0].Nodes)
                    {
                        treStatus.Nodes.Add((TreeNode)tn.Clone());
                    }
                    treStatus.EndUpdate();
                    
                    // RedrawTreeView clears treStatus and rebuilds it from the master through the
                    // filter, so it replaces the clones added just above.
                    this.RedrawTreeView();

                    foreach (string nameID in uiTreeView.GetParamNames())
                    {
                        tmpActXItemEntry = new ActXItemEntry(nameID);

                        m_ActXItemList.Add(tmpActXItemEntry);
                    }
                }
            }
            // Every entry is pointed at treStatus, which is the value DisplayBitEnumByIndex checks
            // before it updates the tree.
            foreach (ActXItemEntry tmpAXE in m_ActXItemList)
            {
                tmpAXE.LabelResID = null;
                tmpAXE.ValResID = treStatus;
            }
            //Initialize timer - to start with
            timerStatus.Enabled = true;
        }

        /// <summary>
        /// Prepares a subtree for display by recursion and sets every node's image to NORMAL. A
        /// leaf in the error or warning bit category gets its caption from the parameter list for
        /// its bit, and a label branch takes the Data of the first LabelInfo whose ID matches. With
        /// no match, the text is left as it was. Every Tag must be an ActXItemID.
        /// </summary>
        protected void InitSubTree(TreeNode tn)
        {
            if (tn.Nodes.Count == 0)
            {
                tn.ImageIndex = ((int)ImageTreeviewIndex.ImageColor.NORMAL);

                //empty node should never exist!!
                ActXItemID ActXTag = (ActXItemID)tn.Tag;

                if (ActXTag.Category == TStatusCategory.tscSdkEnumBitError
                    || ActXTag.Category == TStatusCategory.tscSdkEnumBitWarning)
                {
                    //Get bitindex caption from eventlog

                    tn.Text = m_ParCollection.GetParamBitCaption(ActXTag.ParNameID, ActXTag.BitIndex);
                }
            }
            else
            {
                // Children are handled first, and the branch's own image and label caption follow.
                foreach (TreeNode ndChild in tn.Nodes)
                    InitSubTree(ndChild);
                tn.ImageIndex = ((int)ImageTreeviewIndex.ImageColor.NORMAL);
                
                ActXItemID ActXTag = (ActXItemID)tn.Tag;
                if (ActXTag.Category == TStatusCategory.tscSdkLabel)
                {
                    foreach (LabelInfo lb in m_LabelList)
                    {
                        if (lb.ID == ActXTag.ParNameID)
                        {
                            tn.Text = lb.Data;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true if any leaf in the subtree belongs to the given parameter. For each such
        /// leaf, it sets the category to the plain error or warning form when the parameter's enum
        /// range contains the absolute bit value, and to the matching Active form when it does not.
        /// UpdateTagSubTree later skips leaves in the Active forms.
        /// </summary>
        protected bool NodeValidityUpdate(TreeNode tn, ParInfo pInfo)
        {
            if (tn.Nodes.Count == 0)
            {
                //End Node
                ActXItemID tagInfo = (ActXItemID)tn.Tag;

                if (tagInfo.ParNameID == pInfo.NameID)
                {
                    // Math.Abs is used because an active bit is stored as a negative BitIndex.
                    if(pInfo.EnumRange.ContainsValue(Math.Abs(tagInfo.BitIndex)))
                    {
                        //Visible Node
                        if (tagInfo.Category == TStatusCategory.tscSdkEnumBitErrorActive)
                            tagInfo.Category = TStatusCategory.tscSdkEnumBitError;
                        if (tagInfo.Category == TStatusCategory.tscSdkEnumBitWarningActive)
                            tagInfo.Category = TStatusCategory.tscSdkEnumBitWarning;

                        // The changed tag is stored back on the node, because the cast gives a
                        // local copy if ActXItemID is a value type.
                        tn.Tag = tagInfo;
                    }
                    else
                    {
                        //Invisible Node
                        if (tagInfo.Category == TStatusCategory.tscSdkEnumBitError)
                            tagInfo.Category = TStatusCategory.tscSdkEnumBitErrorActive;
                        if (tagInfo.Category == TStatusCategory.tscSdkEnumBitWarning)
                            tagInfo.Category = TStatusCategory.tscSdkEnumBitWarningActive;

                        tn.Tag = tagInfo;
                    }
                    return true;
                }
                else
                    return false;
            }
            else
            {
                //Intermediate Node - dig for first value
                bool value = false;

                // The |= operator does not short-circuit, so every child is visited even after one
                // has matched.
                foreach (TreeNode child in tn.Nodes)
                    value |= NodeValidityUpdate(child, pInfo);

                return (value);
            }
        }

        /// <summary>
        /// Builds a filtered copy of a branch for treStatus. A node with no children returns null.
        /// A label child recurses, other children are kept only if the filter accepts them, and the
        /// copy is returned only if at least one child survives. As a side effect, each visible
        /// leaf with an active bit adds its alarm text to m_errorString.
        /// </summary>
        protected TreeNode UpdateViewSubTree(TreeNode tn)
        {
            if (tn == null)
                return null;

            //Node checking
            if (tn.Nodes.Count == 0)
                return null; //We must have at least one Child! Even if noone of them meet the criteria!

            // The tag is read even though it is unused here; a non-ActXItemID tag makes this cast
            // throw.
            ActXItemID _tag = (ActXItemID)tn.Tag;

            //New Node object
            TreeNode retNd = new TreeNode();

            //Setting proper properties
            retNd.Tag = tn.Tag;
            retNd.ImageIndex = tn.ImageIndex;
            retNd.BackColor = tn.BackColor;

            //Setting default text
            retNd.Text = tn.Text;

            //Clearing all child nodes
            retNd.Nodes.Clear();

            //adding child nodes subject to Settings
            foreach (TreeNode child in tn.Nodes)
            {
                TreeNode newNd = null;
                ActXItemID childTag = (ActXItemID)child.Tag;
                // Label children are treated as branches, so a label whose visible descendants are
                // all filtered out disappears from the view.
                if (childTag.Category == TStatusCategory.tscSdkLabel)
                {
                    newNd = UpdateViewSubTree(child); // leaf or intermediary - anyhow the end_node will be tested!
                }
                else
                {
                    // Non-label children are treated as leaves and copied without their own
                    // children.
                    bool boolFilterResult = filter.FilterLeafNode(childTag);

                    //Bit-related End_Node filtering (for every enum bit) 
                    //Any status / warning, when Enum value belongs to the Child: to be shown!
                    if (boolFilterResult)
                    {
                        //Visible Node
                        newNd = new TreeNode();
                        newNd.Tag = child.Tag;
                        newNd.Text = child.Text;
                        newNd.ImageIndex = child.ImageIndex;
                        newNd.BackColor = child.BackColor;

                        //Error or warning string#bit mergee
                        if (childTag.BitIndex < 0)
                        {
                            // A negative BitIndex marks an active bit, so its enum entry is looked
                            // up by the absolute value to find the alarm text.
                            ParInfo pInfo = m_ParCollection.GetItemByID(childTag.ParNameID);
                            object obj = pInfo.EnumRange.GetItemByValue(Math.Abs(childTag.BitIndex));
                            if (obj is EnumAlmCapHlpTuple)
                            {
                                EnumAlmCapHlpTuple tmpAlarmEntry = (EnumAlmCapHlpTuple)obj;
                                if (tmpAlarmEntry.Alarm != "")
                                {
                                    // The separator goes in only once the string has text. For
                                    // example, alarms A and B give " A" and then " A, B".
                                    if (m_errorString != "")
                                        m_errorString += ",";

                                    m_errorString += " " + tmpAlarmEntry.Alarm;
                                }
                            }
                        }
                    }
                    else
                    {
                        //Invisible Node - this subbranch will not be shown...
                        newNd = null; //End_Node visibility on retNode level!
                    }
                }

                if(newNd != null)
                    retNd.Nodes.Add(newNd); //add child node to Node list
            }

            // Returning null lets the caller drop branches that have nothing to show, such as a
            // label whose children were all filtered out.
            if (retNd.Nodes.Count > 0)
                //If at least one child need to be shown from tn - return with retVal
                return (retNd);
            else
                //If no child need to be shown from tn - return with null
                return (null);
        }

        /// <summary>
        /// Updates the active marks in the master tree from a new value of the given parameter, and
        /// returns true if any tag below changed. A leaf whose bit is now set changes BitIndex from
        /// positive to negative, and a negative one whose bit is now clear turns positive again.
        /// For example, BitIndex 4 with value 6 gives 4 &amp; 6 = 4, so the tag becomes -4. Leaves
        /// in the Normal category, or in an Active category, never change.
        /// </summary>
        protected bool UpdateTagSubTree(TreeNode tn, ParInfo pInfo)
        {
            ActXItemID t = (ActXItemID)tn.Tag;
            if (tn.Nodes.Count == 0)
            {
                //Final bit check here
                if ((t.Category == TStatusCategory.tscSdkEnumBitErrorActive) || (t.Category == TStatusCategory.tscSdkEnumBitWarningActive))
                {
                    //Error Bit Only! - not needed to be checked
                    return (false);
                }
                else if (t.ParNameID == pInfo.NameID && t.BitIndex > 0 && ((Math.Abs(t.BitIndex) & pInfo.Value2Int64()) != 0) && t.Category != TStatusCategory.tscSdkEnumBitNormal) //bit is active
                {
                    // The sign of BitIndex is the only record of whether a bit is active, and the
                    // blink, view, tooltip and severity code all read it.
                    t.BitIndex = -t.BitIndex;
                    tn.Tag = t;
                    return (true);
                }
                else if (t.ParNameID == pInfo.NameID && t.BitIndex < 0 && ((Math.Abs(t.BitIndex) & pInfo.Value2Int64()) == 0) && t.Category != TStatusCategory.tscSdkEnumBitNormal)
                {
                    //Bit currently not active, but the Tag still contains a valid !(0 or negative) BitIndex for warn/err...
                    t.BitIndex = Math.Abs(t.BitIndex); //restoring the positive value here
                    tn.Tag = t;
                    return (true);
                }
                return false;
            }
            else
            {
                bool retVal = false;
                // The |= operator visits every child, so all leaves of the parameter are updated
                // and not just the first one that changes.
                foreach (TreeNode child in tn.Nodes)
                {
                    retVal |= UpdateTagSubTree(child, pInfo);
                }

                // The worst severity among the children is taken from two kinds of child: label
                // children contribute the severity they store in BitIndex, and active leaves
                // contribute the integer value of their category.
                long max = 0;
                // Colours are recomputed only when something below changed, so an unchanged branch
                // keeps its colour and stored severity.
                if (retVal)
                {
                    foreach (TreeNode child in tn.Nodes)
                    {
                        ActXItemID childTag = (ActXItemID)child.Tag;

                        if (childTag.Category == TStatusCategory.tscSdkLabel && childTag.BitIndex > max)
                        {
                            max = childTag.BitIndex;
                        }
                        else if (childTag.BitIndex < 0 && (int)childTag.Category > max)
                        {
                            max = (Int32)(childTag.Category);
                        }
                    }

                    // For example, a label child storing 2 and an active leaf whose category
                    // converts to 3 give max 3, so the node turns Red. With no active children,
                    // max stays 0 and the node takes the tree's background colour.
                    if (max == 3)
                    {
                        tn.BackColor = Color.Red;
                    }
                    else if (max == 2)
                    {
                        tn.BackColor = Color.Yellow;
                    }
                    else
                    {
                        tn.BackColor = treStatus.BackColor;
                    }

                    // The severity is stored in BitIndex so that the parent's pass and
                    // BlinkSubTree can read it; the master root's BackColor also sets the status
                    // banner in RedrawTreeView.
                    t.BitIndex = max;
                    tn.Tag = t;
                }
                return (retVal);
            }
        }

        /// <summary>
        /// Handles a parameter pushed by name. Nothing happens unless the name is registered and
        /// the value is an enum ParInfo. varNewValue must be a ParInfo, or the cast throws.
        /// </summary>
        public void DisplayParameterByID(string nameID, object varNewValue)
        {
            int foundActXIndex = -1;
            // The loop has no break, so with duplicate names the last matching index is kept.
            for (int i = 0; i < m_ActXItemList.Count; i++)
            {
                if (((ActXItemEntry)m_ActXItemList[i]).NameID == nameID)
                    foundActXIndex = i;
            }
            if (foundActXIndex < 0)
                return;

            ParInfo pInfo = (ParInfo)varNewValue;

            if (pInfo.VariableType == TVariableType.ptEnum)
            {
                DisplayBitEnumByIndex(foundActXIndex, pInfo);
            }
        }

        /// <summary>
        /// The index only selects and checks the entry; the update itself scans the whole master
        /// tree for leaves of pInfo.NameID, and it redraws only if a tag changed.
        /// </summary>
        public void DisplayBitEnumByIndex(int nIndex, ParInfo pInfo)
        {
            if (nIndex < 0 || nIndex >= m_ActXItemList.Count)
                return;

            ActXItemEntry actXItemListIndex = (ActXItemEntry) m_ActXItemList[nIndex];

            if (actXItemListIndex.ValResID == treStatus)
            {
                bool boolValueUpdate = UpdateTagSubTree(m_tnCopy[0], pInfo);

                if (boolValueUpdate)
                    RedrawTreeView();
            }
        }

        //These two functions are coming from SdkGlobalVar - GlobalModule - IDD
        public void UpdateParamDisplay(string nameID, object varNewValue, int observeItem)
        {
            // Handles a parameter update from the global module. The alarm_display name reloads
            // captions even when it is not registered. Registered names then either set a label
            // text or update the bit tree, depending on observeItem.
            ParInfo pInfo = (ParInfo)varNewValue;

            int foundActXIndex = -1;
            ActXItemEntry actXItem = null;

            // This loop breaks, so the first entry with the name is used.
            for (int i = 0; i < m_ActXItemList.Count; i++)
            {
                actXItem = (ActXItemEntry)m_ActXItemList[i];
                if (actXItem.NameID == nameID)
                {
                    foundActXIndex = i;
                    break;
                }
            }

            // This branch reloads only the captions. It reads the DeviceStatus definition file
            // named by the value; for value 1 it tries the NE107 variant first. It then rebuilds
            // the visible nodes from the renamed master tree. The two trees must have the same
            // shape, and the first file found is used.
            if (nameID == "alarm_display")
            {
                ArrayList fileList = new ArrayList();

                // pInfo.Value must hold a boxed Byte, because unboxing to Byte fails for any other
                // boxed type.
                if (((Byte)pInfo.Value) == 0)
                {
                    // GetAllFiles lists the top folder's matches first and then those of
                    // subfolders, depth first, so fileList[0] comes from the top folder when it
                    // has a match. If no file matches at all, fileList[0] throws
                    // ArgumentOutOfRangeException.
                    GetAllFiles(m_SDKManager.DDInformation.DataPath, @"DeviceStatus_*.xml", ref fileList);
                }
                else if (((Byte)pInfo.Value) == 1)
                {
                    GetAllFiles(m_SDKManager.DDInformation.DataPath, @"NE107_DeviceStatus_*.xml", ref fileList);
                    if (fileList.Count == 0)
                        GetAllFiles(m_SDKManager.DDInformation.DataPath, @"DeviceStatus_*.xml", ref fileList);
                }
                else
                {
                    GetAllFiles(m_SDKManager.DDInformation.DataPath, @"DeviceStatus_*.xml", ref fileList);
                }

                // The schema path is built from the same data folder in which the definition files
                // are searched.
                CXMLReader xmlReader_treeview = new CXMLReader(m_SDKManager.DDInformation.DataPath + "\\SdkModuleConf_schema.xsd");

                xmlReader_treeview.Open((string)fileList[0]);

                xmlReader_treeview.Read();

                SdkActXParList m_ParCollection_tmp = (SdkActXParList)xmlReader_treeview.GetParList();
                PardisArea uiCurrentArea = xmlReader_treeview.GetPardisListNext();
                
                TreeView new_treeview = new TreeView();

                // Each area named tree_view renames the master tree in turn, so if there are
                // several, the captions of the last one remain.
                while (uiCurrentArea != null)
                {
                    if (uiCurrentArea.Name == "tree_view")
                    {
                        new_treeview = this.MakeTempTree(m_ParCollection_tmp, uiCurrentArea, xmlReader_treeview.GetLabelList());
                    }
                    uiCurrentArea = xmlReader_treeview.GetPardisListNext();
                }

                this.RedrawTreeView();
            }

            // Only registered names go past this point; a name that is not registered returns
            // after any alarm_display reload.
            if (foundActXIndex < 0)
                return;

            // A label text is written only when the entry has a label control assigned; Initialize
            // leaves it null.
            if (observeItem == 11 && actXItem.LabelResID != null)   //valLabel
            {
                actXItem.LabelResID.Text = pInfo.Label;
            }

            // Bit updates go through the same path as DisplayParameterByID, but only when
            // observeItem is 1.
            if (observeItem == 1 && pInfo.VariableType == TVariableType.ptEnum)
            {
                DisplayBitEnumByIndex(foundActXIndex, pInfo);
            }
        }

        //'blink the red and normal image
        private void BlinkSubTree(TreeNode tn)
        {
            // Sets the icon of each node in a visible subtree for the current blink phase. An
            // active error or warning leaf gets blink image 1 in phase 0 and image 2 in phase 1.
            // An inactive leaf returns to NORMAL, and an active leaf in another category keeps its
            // icon. A label branch blinks by the severity that UpdateTagSubTree stored in its
            // BitIndex.
            if (tn.Nodes.Count == 0)
            {
                //empty node should never exist!!
                ActXItemID ActXTag = (ActXItemID)tn.Tag;

                //Test second level static bitmask with BitIndex information
                if (ActXTag.BitIndex < 0) //If there is an active Bit
                {
                    if (ActXTag.Category == TStatusCategory.tscSdkEnumBitError && m_timerState == 0)
                    {
                        tn.ImageIndex = (int)ImageTreeviewIndex.ImageColor.DEV_STAT_BLINK1;
                    }
                    else if (ActXTag.Category == TStatusCategory.tscSdkEnumBitError && m_timerState == 1)
                    {
                        tn.ImageIndex = (int)ImageTreeviewIndex.ImageColor.DEV_STAT_BLINK2;
                    }
                    else if (ActXTag.Category == TStatusCategory.tscSdkEnumBitWarning && m_timerState == 0)
                    {
                        tn.ImageIndex = (int)ImageTreeviewIndex.ImageColor.DEV_WARN_BLINK1;
                    }
                    else if (ActXTag.Category == TStatusCategory.tscSdkEnumBitWarning && m_timerState == 1)
                    {
                        tn.ImageIndex = (int)ImageTreeviewIndex.ImageColor.DEV_WARN_BLINK2;
                    }

                    return;
                }
                else if (tn.ImageIndex != (int)ImageTreeviewIndex.ImageColor.NORMAL)
                {
                    // The image is written only when it differs, which avoids needless changes to
                    // nodes that are already normal.
                    tn.ImageIndex = (int)ImageTreeviewIndex.ImageColor.NORMAL;
                    return;
                }
            }
            else
            {
                // Leaves are handled before the branch, and only label branches change their own
                // icon; other branches keep the one they have.
                foreach (TreeNode ndChild in tn.Nodes)
                    BlinkSubTree(ndChild);

                ActXItemID ActXTag = (ActXItemID)tn.Tag;

                if (ActXTag.Category == TStatusCategory.tscSdkLabel)
                {
                    // The stored severity is compared with the integer values of the error and
                    // warning categories, the same numbers UpdateTagSubTree copies from its active
                    // leaves.
                    if (ActXTag.BitIndex == (int)TStatusCategory.tscSdkEnumBitError && m_timerState == 0)
                    {
                        tn.ImageIndex = (int)ImageTreeviewIndex.ImageColor.DEV_STAT_BLINK1;
                    }
                    else if (ActXTag.BitIndex == (int)TStatusCategory.tscSdkEnumBitError && m_timerState == 1)
                    {
                        tn.ImageIndex = (int)ImageTreeviewIndex.ImageColor.DEV_STAT_BLINK2;
                    }
                    else if (ActXTag.BitIndex == (int)TStatusCategory.tscSdkEnumBitWarning && m_timerState == 0)
                    {
                        tn.ImageIndex = (int)ImageTreeviewIndex.ImageColor.DEV_WARN_BLINK1;
                    }
                    else if (ActXTag.BitIndex == (int)TStatusCategory.tscSdkEnumBitWarning && m_timerState == 1)
                    {
                        tn.ImageIndex = (int)ImageTreeviewIndex.ImageColor.DEV_WARN_BLINK2;
                    }
                    else if(tn.ImageIndex != (int)ImageTreeviewIndex.ImageColor.NORMAL)
                    {
                        tn.ImageIndex = (int)ImageTreeviewIndex.ImageColor.NORMAL;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the text of every node in the second tree onto the node at the same position in
        /// the first tree, walking both trees together. The loop count comes from the first tree,
        /// so the second tree must have at least as many children at each level.
        /// </summary>
        private void RenameSubTree(TreeNode child, TreeNode subchild)
        {
            if (child.Nodes.Count == 0)
            {
                child.Text = subchild.Text;
            }
            else
            {
                // Label nodes take the new caption too.
                child.Text = subchild.Text;
                IEnumerator enum_child = child.Nodes.GetEnumerator();
                IEnumerator enum_subchild = subchild.Nodes.GetEnumerator();

                // The first MoveNext places each enumerator on the first child before Current is
                // read. Each turn of the loop then advances both.
                enum_child.MoveNext();
                enum_subchild.MoveNext();

                int childNumber = child.Nodes.Count;

                for (int selector = 0; selector < childNumber; selector++)
                {
                    this.RenameSubTree((TreeNode)enum_child.Current, (TreeNode)enum_subchild.Current);
                    enum_child.MoveNext();
                    enum_subchild.MoveNext();
                }
            }
        }

        /// <summary>
        /// Builds a tree from the first PardisTreeView in a newly read definition, and captions it
        /// with that definition's parameters and labels. It copies its captions by position onto
        /// the children of the master tree, then returns clones of the new nodes in a fresh
        /// SCTreeView. If no PardisTreeView is present, the returned tree is empty and the master
        /// is unchanged.
        /// </summary>
        public TreeView MakeTempTree(SdkActXParList argParList, ArrayList argActXItemList, ArrayList argLblList)
        {
            SdkActXParList m_ParCollection_tmp = argParList;
            
            TreeView new_treeview = new SCTreeView();

            PardisTreeView uiTreeView;

            TreeNode[] new_m_tnCopy = new TreeNode[1];

            foreach (Object item in argActXItemList)
            {
                if (item is PardisTreeView)
                {
                    uiTreeView = (PardisTreeView)item;
                    new_treeview.BeginUpdate();

                    uiTreeView.Nodes.CopyTo(new_m_tnCopy);

                    // The field is set before InitSubTreeTemp runs, because that method reads the
                    // label list from the field, and the field keeps this list afterwards.
                    m_TempLabelList = argLblList;
                    InitSubTreeTemp(new_m_tnCopy[0], m_ParCollection_tmp);

                    // The master's children and the new tree's children are matched by position,
                    // with the count taken from the master, so both trees need the same shape.
                    IEnumerator enum1 = m_tnCopy[0].Nodes.GetEnumerator();
                    IEnumerator enum2 = new_m_tnCopy[0].Nodes.GetEnumerator();

                    enum1.MoveNext();
                    enum2.MoveNext();

                    int childNumber = m_tnCopy[0].Nodes.Count;

                    for (int selector = 0; selector < childNumber; selector++)
                    {
                        this.RenameSubTree((TreeNode)enum1.Current, (TreeNode)enum2.Current);
                        enum1.MoveNext();
                        enum2.MoveNext();
                    }

                    // Clones go into the returned tree, while the master keeps its own nodes with
                    // the renamed texts.
                    foreach (TreeNode tn in new_m_tnCopy[0].Nodes)
                    {
                        new_treeview.Nodes.Add((TreeNode)tn.Clone());
                    }
                }
            }
            return (new_treeview);
        }

        /// <summary>
        /// Does the same as InitSubTree, except that bit captions come from the given parameter
        /// list and label captions come from m_TempLabelList, falling back to m_LabelList when it
        /// is null.
        /// </summary>
        protected void InitSubTreeTemp(TreeNode tn, SdkActXParList m_ParCollection_tmp)
        {
            if (tn.Nodes.Count == 0)
            {
                tn.ImageIndex = ((int)ImageTreeviewIndex.ImageColor.NORMAL);

                //empty node should never exist!!
                ActXItemID ActXTag = (ActXItemID)tn.Tag;

                if (ActXTag.Category == TStatusCategory.tscSdkEnumBitError
                    || ActXTag.Category == TStatusCategory.tscSdkEnumBitWarning)
                {
                    //Get bitindex caption from eventlog
                    tn.Text = m_ParCollection_tmp.GetParamBitCaption(ActXTag.ParNameID, ActXTag.BitIndex);
                }
            }
            else
            {
                foreach (TreeNode ndChild in tn.Nodes)
                    InitSubTreeTemp(ndChild, m_ParCollection_tmp);

                tn.ImageIndex = ((int)ImageTreeviewIndex.ImageColor.NORMAL);

                ActXItemID ActXTag = (ActXItemID)tn.Tag;

                if (ActXTag.Category == TStatusCategory.tscSdkLabel)
                {
                    foreach (LabelInfo lb in (m_TempLabelList != null ? m_TempLabelList : m_LabelList))
                    {
                        if (lb.ID == ActXTag.ParNameID)
                        {
                            tn.Text = lb.Data;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds to files the paths of all files matching the pattern in folder and in every folder
        /// below it, at any depth, and appends to what the list already holds. Order within one
        /// folder is whatever Directory.GetFiles returns.
        /// </summary>
        public static void GetAllFiles(string folder, string searchPattern, ref ArrayList files)
        {
            //Check the files in current folder and add to the list
            string[] currentFiles = Directory.GetFiles(folder, searchPattern);
            // The current folder's matches are added before the method recurses, which puts files
            // from the top folder ahead of those from subfolders.
            files.AddRange(currentFiles);

            //Check for all directories for sub-directories
            string[] directories = Directory.GetDirectories(folder);

            //If directory count is = 0 we are out of the recursive loop because there aren't any more folders to list
            //IF directory count > 0 we loop again and again to all levels of the folders
            foreach (string dir in directories)
            {
                GetAllFiles(dir, searchPattern, ref files);
            }
        }

        public void onFilterFlagChanged(object sender, CheckErrorWarningEventArgs msg)
        {
            // The tree is redrawn only when a checkbox state differs from the current filter.
            if (filter.ShowNormal != msg.isCheckNormal || filter.ShowWarning != msg.isCheckWarning)
            {
                filter.ShowNormal = msg.isCheckNormal;
                filter.ShowWarning = msg.isCheckWarning;
                this.RedrawTreeView();
            }
        }

        /// <summary>
        /// Rebuilds the visible tree from the master through the filter, and shows the No Error
        /// label when nothing passes. It expands the first two top-level nodes, collapses the rest,
        /// and refreshes the alarm text line. It then sets the status banner from the master root's
        /// colour, which UpdateTagSubTree sets to Red or Yellow.
        /// </summary>
        protected void RedrawTreeView()
        {
            // The string is cleared first because UpdateViewSubTree only appends alarm texts to
            // it.
            m_errorString = "";
            treStatus.BeginUpdate();
            treStatus.Nodes.Clear();

            TreeNode newNd;
            foreach (TreeNode nd in m_tnCopy[0].Nodes)
            {
                newNd = this.UpdateViewSubTree(nd);

                if (newNd != null)
                {
                    treStatus.Nodes.Add(newNd);
                    // New nodes get the icon of the current blink phase at once, rather than
                    // waiting up to one timer tick.
                    this.BlinkSubTree(newNd);
                }
            }
            treStatus.EndUpdate();

            if (treStatus.Nodes.Count == 0)
            {
                this.treStatus.Visible = false;
                this.lblNoError.Visible = true;
            }
            else
            {
                lblNoError.Visible = false;
                this.treStatus.Visible = true;
                // For example, with four top-level nodes, the first two are expanded and the other
                // two are collapsed.
                for (int i = 0; i < treStatus.Nodes.Count; i++)
                {
                    if (i < 2)
                        treStatus.Nodes[i].Expand();
                    else
                        treStatus.Nodes[i].Collapse();
                }
            }
            this.labelErrorsDesc.Text = m_errorString;
            // The banner follows the root's colour, which is the worst severity over the whole
            // master, including entries the filter hides.
            TreeNode tn = m_tnCopy[0];
			
			if (tn.BackColor == Color.Red)
			{
				this.lblStatusTotal.Text = "Status : Error";
                lblStatusTotal.GradientColorTwo = Color.Red;
			}
			else if (tn.BackColor == Color.Yellow)
			{
				this.lblStatusTotal.Text = "Status : Warning";
				lblStatusTotal.GradientColorTwo = Color.Yellow;
			}
			else
			{
				this.lblStatusTotal.Text = "Status : Normal";
				this.lblStatusTotal.GradientColorTwo = Color.LimeGreen;
			}
        }

        /// <summary>
        /// Runs every 1000 ms. It sets the icons of the visible nodes for the current phase and
        /// then flips the phase, so the icons alternate on each tick.
        /// </summary>
        private void OnTimer(object sender, System.EventArgs e)
        {
            foreach (TreeNode tn in treStatus.Nodes)
            {
                BlinkSubTree(tn);
            }

            // 1 - m_timerState switches the phase between 0 and 1.
            m_timerState = 1 - m_timerState;
        }

        /// <summary>
        /// Shows the help text of the status entry under the cursor as a tooltip, and turns the
        /// tooltip off over empty space or over entries with no alarm entry. A node with a null Tag
        /// leaves the tooltip as it was.
        /// </summary>
        private void onMouseMove(object sender, MouseEventArgs e)
        {
            TreeNode tn = treStatus.GetNodeAt(e.X, e.Y);

            if (tn != null)
            {
                if (tn.Tag != null)
                {
                    ActXItemID id = (ActXItemID)tn.Tag;
                    // The node's ParNameID is looked up in the parameter list, so this needs
                    // Initialize to have run and Disconnect not to have been called since.
                    ParInfo pInfo = m_ParCollection.GetItemByID(id.ParNameID);

                    if (pInfo == null)
                    {
                        toolTip1.SetToolTip(treStatus, "");
                        toolTip1.Active = false;
                    }
                    else
                    {
                        // Math.Abs is used because active bits hold a negative BitIndex, while the
                        // enum entry is keyed by the positive bit value.
                        object enumErrorEntry = pInfo.EnumRange.GetItemByValue(Math.Abs(id.BitIndex));

                        if (enumErrorEntry is EnumAlmCapHlpTuple)
                        {
                            EnumAlmCapHlpTuple tmpAlarmEntry = (EnumAlmCapHlpTuple)enumErrorEntry;
                            string apple = tmpAlarmEntry.Help;
                            // The two characters backslash and n in the help text become real line
                            // breaks.
                            apple = apple.Replace(@"\n", Environment.NewLine);

                            // The tooltip is set only when the cursor has moved to another node,
                            // so moving within one node does not reset it.
                            if (tn != lastMouseNode)
                            {
                                this.treStatus.Invalidate();

                                toolTip1.SetToolTip(treStatus, apple);
                                toolTip1.Active = true;
                            }
                        }
                        else
                        {
                            toolTip1.SetToolTip(treStatus, "");
                            toolTip1.Active = false;
                        }
                    }
                }
            }
            else
            {
                toolTip1.SetToolTip(treStatus, "");
                toolTip1.Active = false;
            }
            // Updated on every move, including moves over empty space, so returning to the same
            // node counts as a change.
            lastMouseNode = tn;
        }

        /// <summary>
        /// Draws the colour cues for top-level rows that are Red or Yellow. It puts a translucent
        /// tint (alpha 64) over the node's text bounds, then fills the rest of the row in the solid
        /// colour from the end of the text to the control's width. Child rows get no overlay.
        /// </summary>
        private void treStatus_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            Color nodeColor;

            TreeNodeCollection childs = this.treStatus.Nodes;
            foreach (TreeNode child in childs)
            {
                if (child != null)
                {
                    nodeColor = child.BackColor;

                    if (nodeColor == Color.Red || nodeColor == Color.Yellow)
                    {
                        Color color2;
                        color2 = Color.Transparent;

                        if (nodeColor == Color.Red)
                        {
                            // The translucent red lets the node text remain readable under the
                            // tint.
                            color2 = Color.FromArgb(64, 255, 0, 0);
                        }
                        if (nodeColor == Color.Yellow)
                        {
                            color2 = Color.FromArgb(64, 237, 237, 0);
                        }
                        g.FillRectangle(
                            new SolidBrush(color2),
                            child.Bounds.X,
                            child.Bounds.Y,
                            child.Bounds.Width,
                            child.Bounds.Height);

                        // The filled width is the control's full width, wider than what remains of
                        // the row, and the excess falls outside the tree's visible area.
                        g.FillRectangle(
                            new SolidBrush(nodeColor),
                            child.Bounds.X + child.Bounds.Width,
                            child.Bounds.Y,
                            this.Width,
                            child.Bounds.Height);
                    }
                }
            }
        }

        /// <summary>
        /// Runs after a node is selected. It repaints the tree so the overlays are redrawn, and it
        /// gives the selected node the same icon it shows when not selected, so its blink state
        /// stays visible.
        /// </summary>
        private void onSelChanging(object sender, TreeViewEventArgs e)
        {
            treStatus.Invalidate();
            if (e.Node != null)
                e.Node.SelectedImageIndex = e.Node.ImageIndex;
        }
	}
}

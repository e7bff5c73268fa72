/*
 * A user control that shows whether the device is write protected and lets the user either send a
 * new password or enable writing. Initialize stores the parent module, SDK manager and parameter
 * list and collects the correction items; the public m_deviceReader and m_UserRole fields are used
 * by OnClicked and CheckButton but are not set here. UpdateParamDisplay reacts to write_protect
 * updates by switching the label, lock image, help text and the button's Tag, and OnClicked picks
 * its dialog and write path from that Tag. CheckButton activates the button unless the user role
 * check reports an observer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using BelneDor;
using SDKTYPELIBLib;
using System.Collections;
using ModuleControls;
using ModuleBaseActiveX;

namespace DTMCalibModule
{
    public class WPStartPage : UserControl, IActXDisplayParameter
    {
        private SdkActXParList m_ParCollection;
        /// <summary>
        /// Holds one ActXItemEntry per correction item in menu order; UpdateParamDisplay searches
        /// it by NameID and OnClicked uses entry index 2.
        /// </summary>
        private ArrayList m_ActXItemList;
        private string m_writeMenu;
        private ISDKManager m_SDKManager;
        private modWriteProtect m_modParent;
        public DeviceReader m_deviceReader;
        public clsUserRoleControl m_UserRole;
        private ModuleControls.SCRichTextBox richTxtMessage;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbl_Status;
        private ModuleControls.SCGroupBox groupBox1;
        private ModuleControls.SCButton btnNewPassword;
        private System.Drawing.Image imgLock;
        private System.Drawing.Image imgUnLock;
        private System.Windows.Forms.PictureBox picLock;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Help texts shown as the rich text box's lines; MsgNewPassword goes with status No and
        /// MsgEnableWrite with status Yes.
        /// </summary>
        string[] MsgEnableWrite = new string[] {"When the 8 characters are entered in "+
                                                 "the Enable Write, it will be possible to "+
                                                 "change parameters during a 10 minute period."};
        string[] MsgNewPassword = new string[] {"Write protect status is set to YES when 8 characters are entered "
                                                 +"in the New Password.\n",
                                                 "To keep the Write Protect status to NO, enter 8 spaces in the "
                                                 +"New Password field."};

        public WPStartPage()
        {
            InitializeComponent();
            // ActX Item defintion
            m_ActXItemList = new ArrayList();
            m_writeMenu = "";

            this.richTxtMessage.WordWrap = true;
            // The page starts in the unprotected state: label No, unlock image and the
            // new-password text, matching the button's initial Tag.
            this.richTxtMessage.Lines = MsgNewPassword;
            MessageHighLight();

            imgLock = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("DTMCalibModule.Icon.Lock.bmp"));
            imgUnLock = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("DTMCalibModule.Icon.Unlock.bmp"));
            picLock.Image = imgUnLock;
        }

        /// <summary>
        /// Makes every case-sensitive occurrence of each keyword bold blue. Find selects a match
        /// and returns its index, or -1, so the font and color set right after it apply to that
        /// selection; searching resumes just past the previous match. Example: for "8" in
        /// MsgNewPassword the first Find hits "8 characters", the loop then finds "8 spaces" and
        /// the next Find returns -1, ending the loop.
        /// </summary>
        private void MessageHighLight()
        {
            //  Setup the font for the keywords
            Font selectFont = new Font("Verdana", 10, FontStyle.Bold);

            // Declare entries and set the entries' default value
            string[] entryfilters = new string[] { "New Password", "NO", "YES", "Enable Write", "8", "10" };
            int pos = -1;
            int lastpos = -1;
            // Because of MatchCase, the keyword "NO" does not match the word "No".
            RichTextBoxFinds findopt = RichTextBoxFinds.MatchCase;

            // Setup text color
            foreach (string entry in entryfilters)
            {
                pos = richTxtMessage.Find(entry, 0, findopt);
                richTxtMessage.SelectionFont = selectFont;
                richTxtMessage.SelectionColor = System.Drawing.Color.Blue;

                if (pos >= 0)
                    lastpos = pos + entry.Length;

                while (pos >= 0)
                {
                    pos = richTxtMessage.Find(entry, lastpos, findopt);
                    richTxtMessage.SelectionFont = selectFont;
                    richTxtMessage.SelectionColor = System.Drawing.Color.Blue;
                    lastpos = pos + entry.Length;
                }
            }


        }

        #region Windows Form Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnNewPassword = new ModuleControls.SCButton();
            this.groupBox1 = new ModuleControls.SCGroupBox();
            this.picLock = new System.Windows.Forms.PictureBox();
            this.lbl_Status = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.richTxtMessage = new ModuleControls.SCRichTextBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLock)).BeginInit();
            this.SuspendLayout();
            // 
            // btnNewPassword
            // 
            this.btnNewPassword.Active = true;
            this.btnNewPassword.ButtonStyle = ModuleControls.SCButton.ButtonStyles.RoundedButton;
            this.btnNewPassword.Enabled = false;
            this.btnNewPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNewPassword.GradientStyle = ModuleControls.SCButton.GradientStyles.NormalButton;
            this.btnNewPassword.HoverBorderColor = System.Drawing.Color.DarkGray;
            this.btnNewPassword.HoverColorA = System.Drawing.Color.Gray;
            this.btnNewPassword.HoverColorB = System.Drawing.Color.WhiteSmoke;
            this.btnNewPassword.Location = new System.Drawing.Point(136, 331);
            this.btnNewPassword.Name = "btnNewPassword";
            this.btnNewPassword.NormalBorderColor = System.Drawing.Color.DarkGray;
            this.btnNewPassword.NormalColorA = System.Drawing.Color.Gray;
            this.btnNewPassword.NormalColorB = System.Drawing.Color.White;
            this.btnNewPassword.Size = new System.Drawing.Size(200, 40);
            this.btnNewPassword.SmoothingQuality = ModuleControls.SCButton.SmoothingQualities.High;
            this.btnNewPassword.TabIndex = 0;
            this.btnNewPassword.Tag = "strEnterNewPassword";
            this.btnNewPassword.Text = "Enter new password";
            this.btnNewPassword.Click += new System.EventHandler(this.OnClicked);
            // 
            // groupBox1
            // 
            this.groupBox1.BackgroundColor = System.Drawing.SystemColors.Control;
            this.groupBox1.BackgroundGradientColor = System.Drawing.SystemColors.Control;
            this.groupBox1.BackgroundGradientMode = ModuleControls.SCGroupBox.GroupBoxGradientMode.None;
            this.groupBox1.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.groupBox1.BorderThickness = 1F;
            this.groupBox1.Controls.Add(this.picLock);
            this.groupBox1.Controls.Add(this.lbl_Status);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.CustomGroupBoxColor = System.Drawing.Color.White;
            this.groupBox1.GroupImage = null;
            this.groupBox1.GroupTitle = "The Grouper";
            this.groupBox1.Location = new System.Drawing.Point(21, 237);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.PaintGroupBox = false;
            this.groupBox1.RoundCorners = 10;
            this.groupBox1.ShadowColor = System.Drawing.SystemColors.GrayText;
            this.groupBox1.ShadowControl = true;
            this.groupBox1.ShadowThickness = 7;
            this.groupBox1.Size = new System.Drawing.Size(437, 88);
            this.groupBox1.spTextBox = false;
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            // 
            // picLock
            // 
            this.picLock.Location = new System.Drawing.Point(383, 28);
            this.picLock.Name = "picLock";
            this.picLock.Size = new System.Drawing.Size(32, 32);
            this.picLock.TabIndex = 2;
            this.picLock.TabStop = false;
            // 
            // lbl_Status
            // 
            this.lbl_Status.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Status.Location = new System.Drawing.Point(296, 19);
            this.lbl_Status.Name = "lbl_Status";
            this.lbl_Status.Size = new System.Drawing.Size(88, 54);
            this.lbl_Status.TabIndex = 1;
            this.lbl_Status.Text = "No";
            this.lbl_Status.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(25, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(242, 54);
            this.label1.TabIndex = 0;
            this.label1.Text = "Write Protect";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // richTxtMessage
            // 
            this.richTxtMessage.BackColor = System.Drawing.SystemColors.Control;
            this.richTxtMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTxtMessage.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richTxtMessage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.richTxtMessage.Location = new System.Drawing.Point(21, 33);
            this.richTxtMessage.Name = "richTxtMessage";
            this.richTxtMessage.ReadOnly = true;
            this.richTxtMessage.Size = new System.Drawing.Size(437, 205);
            this.richTxtMessage.TabIndex = 1;
            this.richTxtMessage.Text = "Write Protect message";
            // 
            // WPStartPage
            // 
            this.Controls.Add(this.btnNewPassword);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.richTxtMessage);
            this.Name = "WPStartPage";
            this.Size = new System.Drawing.Size(480, 376);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picLock)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Must run before OnClicked, which uses the stored SDK manager and parameter list. Only
        /// items with the correction category enter m_ActXItemList, in the order they appear in
        /// argActXItemList; view items and any other category are skipped.
        /// </summary>
        public void Initialize(modWriteProtect modParent, SdkActXParList argParList, PardisArea argActXItemList)
        {
            m_modParent = modParent;
            m_SDKManager = modParent.m_SDKManager;
            m_ParCollection = argParList;

            m_writeMenu = argActXItemList.WriteMenu;

            foreach (object Item in argActXItemList)
            {
                if (Item is ActXItemID)
                {
                    // Observer
                    ActXItemID id = (ActXItemID)Item;
                    if (id.Category == TStatusCategory.TSCAT_VIEW)
                        continue;

                    // ActiveX
                    if (id.Category == TStatusCategory.TSCAT_CORRECTION)
                    {
                        ActXItemEntry activeXItem = new ActXItemEntry(id.ParNameID);
                        m_ActXItemList.Add(activeXItem);
                    }

                }
            }
        }

        /// <summary>
        /// Does nothing unless the SDK allows private dialogs. The Tag, set by UpdateParamDisplay,
        /// decides the path: in new-password mode the uppercased entry becomes the EditValue of
        /// new_password and DeviceReader sends it; in enable-write mode it is written to the third
        /// correction item through m_writeMenu, and a successful write deactivates the button. A
        /// null result from either dialog writes nothing.
        /// </summary>
        private void OnClicked(object sender, EventArgs e)
        {
            ISDKUserInteraction ISDKUI = (ISDKUserInteraction)m_SDKManager;
            if (ISDKUI.PrivateDialogEnabled())
            {
                if (this.btnNewPassword.Tag.ToString() == "strEnterNewPassword")
                {
                    KeyInPassword dlg = new KeyInPassword(m_modParent);
                    dlg.ShowDialog(this);
                    string password = dlg.GetPassword();
                    dlg.Dispose();
                    if (password != null)
                    {
                        password = password.ToUpper();
                        ParInfo par = m_ParCollection.GetItemByID("new_password");
                        par.EditValue = password;
                        m_deviceReader.OnEnterNewPassword();
                    }

                }

                if (this.btnNewPassword.Tag.ToString() == "strEnableWrite")
                {
                    EnableWrite dlg = new EnableWrite(m_modParent);
                    dlg.ShowDialog(this);
                    string password = dlg.GetPassword();
                    dlg.Dispose();

                    if (password != null)
                    {
                        // Requires at least three correction items from Initialize; the third
                        // one's NameID is taken as the parameter that receives the enable-write
                        // password.
                        string nameID = ((ActXItemEntry)(m_ActXItemList[2])).NameID;
                        password = password.ToUpper();
                        bool sucessfull = m_ParCollection.WriteParamByID(m_writeMenu, nameID, password);
                        if (sucessfull)
                            this.btnNewPassword.Active = false;
                    }
                }
            }
        }

        
        #region IActXDisplayParameter Members

        public void DisplayParameterByID(string nameID, object varNewValue)
        {
        }
        /// <summary>
        /// varNewValue must be a ParInfo. Updates for IDs not collected as correction items are
        /// ignored.
        /// </summary>
        public void UpdateParamDisplay(string nameID, object varNewValue, int observeItem)
        {
            ParInfo newParVal = (ParInfo)varNewValue;

            // Find the item index - the Active control uses the index of the active
            // items for the paint routines - one below one, not as the NameID entries
            int activeItemsIndex = -1;
            // Loop over list of active items
            ActXItemEntry aItem = null;
            for (int i = 0; i < m_ActXItemList.Count; i++)
            {
                aItem = (ActXItemEntry)(m_ActXItemList[i]);


                if (aItem.NameID == nameID)
                {
                    activeItemsIndex = i;
                    break;
                }
            } // end for all list entries

            if (activeItemsIndex < 0) return;  // isn't present on the menu
            
            // Value is unboxed as byte, so it must be stored as a byte. A change is applied only
            // when the label differs: value 1 while the label reads No switches to Yes, the lock
            // image and enable-write mode; a repeated update of 1 changes nothing, but CheckButton
            // still runs.
            if (observeItem == 1 && nameID == "write_protect")
            {
                if ((byte)newParVal.Value == 1 && this.lbl_Status.Text != "Yes")
                {  
                    this.lbl_Status.Text = "Yes";
                    this.richTxtMessage.Lines = MsgEnableWrite;
                    MessageHighLight();
                    picLock.Image = imgLock;
                    btnNewPassword.Tag = "strEnableWrite";
                    btnNewPassword.Text = "Enable write";
                }
                else if ((byte)newParVal.Value == 0 && this.lbl_Status.Text != "No")
                {
                    this.lbl_Status.Text = "No";
                    this.richTxtMessage.Lines = MsgNewPassword;
                    MessageHighLight();                 
                    picLock.Image = imgUnLock;
                    btnNewPassword.Tag = "strEnterNewPassword";
                    btnNewPassword.Text = "Enter new password";
                }
                CheckButton();
            }

            if (observeItem == 4)
            {
                // Status bit 2048 set triggers a fresh check of the button's active state.
                if (((int)newParVal.Status & 2048) != 0)
                {
                    CheckButton();
                }
            }

        }
        
        #endregion

        /// <summary>
        /// Observers get an inactive button; any other role activates it, which also undoes the
        /// deactivation after a successful enable-write.
        /// </summary>
        public void CheckButton()
        {
            if (m_UserRole.checkObserverRole())
            {
                this.btnNewPassword.Active = false;
            }
            else
            {
                this.btnNewPassword.Active = true;
            }

        }

        /// <summary>
        /// Re-evaluates the button whenever the user role changes.
        /// </summary>
        public void OnUserRoleChange(object sender, AsyncStatusEventArgs msg)
        {
            CheckButton();
        }
    }
}

/*
 * Hosts a write-protection module as a COM-visible user control. Initialize links a start page to
 * a parameter list read from an XML configuration and to a device reader that receives results
 * from the HART command manager. Two modal dialogs collect passwords. EnableWrite asks for one
 * 8-character password, and KeyInPassword asks for a new one twice and accepts it only if both
 * entries match. In both dialogs the password stays null after cancel, after invalid input, or
 * when the window is closed without OK, and callers read it through GetPassword.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Configuration.Install;
using BelneDor;

namespace DTMCalibModule
{
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;

	/** 
	 * 433D6E47-9D60-4879-B3FE-CCDE5E13E7C9
	 */
	public class LocalDefinitions 
	{
		/** 
		 * 433D6E47-9D60-4879-B3FE-CCDE5E13E7C9
		 */
		public const string DTM_CLASSID = "433D6E47-9D60-4879-B3FE-CCDE5E13E7C9";
		/** 
		 * DTMCalibModule.modWriteProtect
		 */
		public const string DTM_PROGID = "DTMCalibModule.modWriteProtect";
	}

	/// <summary>
	/// The class id and prog id come from LocalDefinitions, so COM registration and any code using
	/// these constants stay in step.
	/// </summary>
	[System.Runtime.InteropServices.Guid(
		LocalDefinitions.DTM_CLASSID), 
	System.Runtime.InteropServices.ComVisible(true), 
	System.Runtime.InteropServices.ProgId(LocalDefinitions.DTM_PROGID)]
	public class modWriteProtect : ModuleBaseActiveX.baseModuleMain
	{

		/// <summary>
		/// Built from the configuration file in Initialize and null until then.
		/// </summary>
		private BelneDor.SdkActXParList m_actXParList;
		private WPStartPage wpStartPage;

		private DeviceReader m_deviceReader;
	
		// The aysnc status object (to get status from SDK API calls)
		protected BelneDor.AsyncStatus m_SDKAsyncStatus;

		// The Hart command manager object
		protected SDKTYPELIBLib.ISDKModule m_comModuleSDK;

		// The HART module object (created by the com module manager)
		protected BelneDor.EJXHartCmm m_comModule;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent must run first because it creates wpStartPage, which the next lines
		/// use.
		/// </summary>
		public modWriteProtect()
		{
			InitializeComponent();

			wpStartPage.m_UserRole = m_UserRole;

			// The start page shares the base class's user role object and gets its change events,
			// so role switches reach the page.
			m_UserRole.userRoleChange +=
				new ModuleBaseActiveX.UserRoleHandler(wpStartPage.OnUserRoleChange);


		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null ) 
			{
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
			this.wpStartPage = new DTMCalibModule.WPStartPage();
			this.SuspendLayout();
			// 
			// wpStartPage
			// 
			this.wpStartPage.Location = new System.Drawing.Point(8, 8);
			this.wpStartPage.Name = "wpStartPage";
			this.wpStartPage.Size = new System.Drawing.Size(480, 376);
			this.wpStartPage.TabIndex = 0;
			// 
			// modWriteProtect
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
					this.wpStartPage});
			this.Name = "modWriteProtect";
			this.Size = new System.Drawing.Size(496, 392);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Reads the module's configuration (parameter list and write menu), gives the start page its
		/// list and the device reader that sends the new password, and observes the parameters.
		/// </summary>
		public override void Initialize(string moduleID, int lFunctionId, string bstrInitialization, SDKTYPELIBLib.ISDKManager pSDKManager)
		{
			// Runs first, because the steps below use m_SDKManager, m_moduleID, m_lFunctionId and
			// m_bstrInitialization.
			base.Initialize(moduleID, lFunctionId, bstrInitialization, pSDKManager);

			// The schema and the configuration file named by the initialization string both sit in
			// the DD data folder.
			CXMLReader reader = new CXMLReader(m_SDKManager.DDInformation.DataPath + "\\SdkModuleConf_schema.xsd");
			reader.Open(m_SDKManager.DDInformation.DataPath + "\\" + m_bstrInitialization);
			reader.Read();
			m_actXParList = (SdkActXParList)reader.GetParList();

			m_SDKAsyncStatus = new AsyncStatus();
			// The same object is used through its concrete type and through the ISDKModule
			// interface.
			m_comModule = new EJXHartCmm(m_SDKAsyncStatus);
			m_comModuleSDK = m_comModule;
			m_comModuleSDK.Initialize(m_moduleID, (int)m_lFunctionId, m_bstrInitialization, m_SDKManager);

			m_deviceReader = new DeviceReader();
			m_deviceReader.PopulateParamList(m_actXParList);
			m_deviceReader.Initialize(m_comModuleSDK, m_comModule);
			// Routes each async result from the command manager to the device reader.
			m_SDKAsyncStatus.asyncResult += new AsyncResultHandler(m_deviceReader.SDKAsyncStatus_asyncResult);

			wpStartPage.m_deviceReader = m_deviceReader;
			// The reader is assigned before the page's Initialize, and the page also gets the next
			// pardis list from the configuration reader.
			wpStartPage.Initialize(this, m_actXParList, reader.GetPardisListNext());

			// The list gets the manager, then a device-access parameter set, and only then the
			// start page as listener.
			m_actXParList.SDKManager = m_SDKManager;
			m_actXParList.InitParamSet(SDKTYPELIBLib.enumSDKAccessType.enumSDKAccessType_Device);
			m_actXParList.AttachListener(wpStartPage);
		}
	} // main class



	//-------------------------------------------------

	/// <summary>
	/// Summary description for EnableWrite.
	/// </summary>
	public class EnableWrite : System.Windows.Forms.Form
	{
		/// <summary>
		/// Both dialogs check this length, and the warning and label texts repeat the number 8, so
		/// change them together.
		/// </summary>
		protected const int NUM_OF_VALIDCHARS = 8;

		protected const string PASSWORD_WARNING = "Password requires exactly 8 characters.";
		protected const string PASSWORD_WRONG = "Wrong Password";

		/// <summary>
		/// Null until OK accepts an 8-character entry.
		/// </summary>
		private string m_password;

		private System.Windows.Forms.Label label1;
		private ModuleControls.SCButton btn_ok;
		private ModuleControls.SCButton btn_cancel;
		private System.Windows.Forms.TextBox confirmPassWord;

		private System.ComponentModel.Container components = null;
		private modWriteProtect m_modParent;

		public EnableWrite(modWriteProtect modParent)
		{
			InitializeComponent();

			m_password = null;
			m_modParent = modParent;
			// Replaces the designer's placeholder text so the box starts empty.
			confirmPassWord.Text = "";

		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.confirmPassWord = new System.Windows.Forms.TextBox();
			this.btn_ok = new ModuleControls.SCButton();
			this.btn_cancel = new ModuleControls.SCButton();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(40, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(192, 32);
			this.label1.TabIndex = 0;
			this.label1.Text = "Enter the password (8 characters) to enable writing parameters.";
			// 
			// confirmPassWord
			// 
			this.confirmPassWord.Location = new System.Drawing.Point(48, 64);
			this.confirmPassWord.Name = "confirmPassWord";
			this.confirmPassWord.PasswordChar = '*';
			this.confirmPassWord.Size = new System.Drawing.Size(176, 20);
			this.confirmPassWord.TabIndex = 1;
			this.confirmPassWord.Text = "textBox1";
			this.confirmPassWord.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.On_KeyPress);
			// 
			// btn_ok
			// 
			this.btn_ok.Active = true;
			this.btn_ok.ButtonStyle = ModuleControls.SCButton.ButtonStyles.lsStandard;
			this.btn_ok.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btn_ok.GradientStyle = ModuleControls.SCButton.GradientStyles.gsBackwardDiagonal;
			this.btn_ok.HoverBorderColor = System.Drawing.Color.White;
			this.btn_ok.HoverColorA = System.Drawing.Color.Gray;
			this.btn_ok.HoverColorB = System.Drawing.Color.WhiteSmoke;
			this.btn_ok.Location = new System.Drawing.Point(56, 96);
			this.btn_ok.Name = "btn_ok";
			this.btn_ok.NormalBorderColor = System.Drawing.Color.DarkGray;
			this.btn_ok.NormalColorA = System.Drawing.Color.Gray;
			this.btn_ok.NormalColorB = System.Drawing.Color.White;
			this.btn_ok.Size = new System.Drawing.Size(75, 28);
			this.btn_ok.SmoothingQuality = ModuleControls.SCButton.SmoothingQualities.HighSpeed;
			this.btn_ok.TabIndex = 2;
			this.btn_ok.Text = "OK";
			this.btn_ok.Click += new System.EventHandler(this.OnOK);
			// 
			// btn_cancel
			// 
			this.btn_cancel.Active = true;
			this.btn_cancel.ButtonStyle = ModuleControls.SCButton.ButtonStyles.lsStandard;
			this.btn_cancel.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btn_cancel.GradientStyle = ModuleControls.SCButton.GradientStyles.gsBackwardDiagonal;
			this.btn_cancel.HoverBorderColor = System.Drawing.Color.White;
			this.btn_cancel.HoverColorA = System.Drawing.Color.Gray;
			this.btn_cancel.HoverColorB = System.Drawing.Color.WhiteSmoke;
			this.btn_cancel.Location = new System.Drawing.Point(144, 96);
			this.btn_cancel.Name = "btn_cancel";
			this.btn_cancel.NormalBorderColor = System.Drawing.Color.DarkGray;
			this.btn_cancel.NormalColorA = System.Drawing.Color.Gray;
			this.btn_cancel.NormalColorB = System.Drawing.Color.White;
			this.btn_cancel.Size = new System.Drawing.Size(75, 28);
			this.btn_cancel.SmoothingQuality = ModuleControls.SCButton.SmoothingQualities.HighSpeed;
			this.btn_cancel.TabIndex = 3;
			this.btn_cancel.Text = "Cancel";
			this.btn_cancel.Click += new System.EventHandler(this.OnClick_Cancel);
			// 
			// EnableWrite
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(280, 134);
			this.Controls.Add(this.btn_cancel);
			this.Controls.Add(this.btn_ok);
			this.Controls.Add(this.confirmPassWord);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "EnableWrite";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Enable Write";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Returns null if the user cancelled, entered a wrong length, or closed the window without
		/// OK.
		/// </summary>
		public string GetPassword()
		{
			return m_password;
		} // GetPassword

		private void OnOK(object sender, System.EventArgs e)
		{
			string u = confirmPassWord.Text;
			m_password = u;

			// This cast needs the parent module's SDK manager, so the module must be initialized
			// before the dialog opens.
			SDKTYPELIBLib.ISDKUserInteraction ui=(SDKTYPELIBLib.ISDKUserInteraction)m_modParent.m_SDKManager;

			// For example, "abc" has length 3, so the password is cleared, a warning is shown, and
			// the dialog stays open for another try.
			if (m_password.Length != NUM_OF_VALIDCHARS)
			{
				m_password = null;
				ui.MessageBox(this.m_modParent.m_moduleID,PASSWORD_WARNING,SDKTYPELIBLib.enumSDKMessageBoxTypes.SDKMSGBOX_Warning,SDKTYPELIBLib.enumSDKMessageBoxButtonGroup.SDKMSGBOX_OkCancel,SDKTYPELIBLib.enumSDKMessageBoxButton.SDKMSGBTN_OK);
				return;
			}


			Close();
		} // OnOK

		private void OnClick_Cancel(object sender, System.EventArgs e)
		{
			m_password = null;
			Close();
		} // OnClick_Cancel

		private void On_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Pressing Enter in the text box takes the same path as clicking OK.
			if(e.KeyChar=='\r')
				OnOK(sender,e);
		}
	
	} // EnableWrite Class

	//------------------------------------------------
	/// <summary>
	/// Summary description for KeyInPassword.
	/// </summary>
	public class KeyInPassword : System.Windows.Forms.Form
	{
		/// <summary>
		/// Has the same length as EnableWrite.
		/// </summary>
		protected const int NUM_OF_VALIDCHARS = 8;

		protected const string PASSWORD_WARNING = "Password requires exactly 8 characters.";
		protected const string PASSWORD_NOMATCH = "Password does not match. Please try again.";
		protected const string PASSWORD_WRONG = "Wrong Password";
		protected const string PASSWORD_CAPTION = "Enter Password";


		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private ModuleControls.SCButton btn_OK;
		private ModuleControls.SCButton btn_cancel;
		private System.Windows.Forms.TextBox newPassWord;
		private System.Windows.Forms.TextBox confirmPassWord;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Holds the confirmed new password only after both entries pass. Otherwise it is null.
		/// </summary>
		private string m_password;
		private modWriteProtect m_modParent;

		public KeyInPassword(modWriteProtect modParent)
		{
			InitializeComponent();

			m_modParent=modParent;
			m_password = null;
			// Clears both designer placeholders.
			newPassWord.Text = "";
			confirmPassWord.Text = "";
		}

		protected override void Dispose( bool disposing ){
			if( disposing ){
				if( components != null ) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent(){
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.newPassWord = new System.Windows.Forms.TextBox();
			this.confirmPassWord = new System.Windows.Forms.TextBox();
			this.btn_OK = new ModuleControls.SCButton();
			this.btn_cancel = new ModuleControls.SCButton();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Enter new password :";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(136, 23);
			this.label2.TabIndex = 1;
			this.label2.Text = "Re-enter new password :";
			// 
			// newPassWord
			// 
			this.newPassWord.Location = new System.Drawing.Point(152, 24);
			this.newPassWord.Name = "newPassWord";
			this.newPassWord.PasswordChar = '*';
			this.newPassWord.Size = new System.Drawing.Size(120, 20);
			this.newPassWord.TabIndex = 2;
			this.newPassWord.Text = "textBox1";
			this.newPassWord.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.On_KeyPress);
			// 
			// confirmPassWord
			// 
			this.confirmPassWord.Location = new System.Drawing.Point(152, 56);
			this.confirmPassWord.Name = "confirmPassWord";
			this.confirmPassWord.PasswordChar = '*';
			this.confirmPassWord.Size = new System.Drawing.Size(120, 20);
			this.confirmPassWord.TabIndex = 3;
			this.confirmPassWord.Text = "textBox2";
			this.confirmPassWord.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.On_KeyPress);
			// 
			// btn_OK
			// 
			this.btn_OK.Active = true;
			this.btn_OK.ButtonStyle = ModuleControls.SCButton.ButtonStyles.lsStandard;
			this.btn_OK.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btn_OK.GradientStyle = ModuleControls.SCButton.GradientStyles.gsBackwardDiagonal;
			this.btn_OK.HoverBorderColor = System.Drawing.Color.White;
			this.btn_OK.HoverColorA = System.Drawing.Color.Gray;
			this.btn_OK.HoverColorB = System.Drawing.Color.WhiteSmoke;
			this.btn_OK.Location = new System.Drawing.Point(48, 96);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.NormalBorderColor = System.Drawing.Color.DarkGray;
			this.btn_OK.NormalColorA = System.Drawing.Color.Gray;
			this.btn_OK.NormalColorB = System.Drawing.Color.White;
			this.btn_OK.Size = new System.Drawing.Size(75, 28);
			this.btn_OK.SmoothingQuality = ModuleControls.SCButton.SmoothingQualities.HighSpeed;
			this.btn_OK.TabIndex = 4;
			this.btn_OK.Text = "OK";
			this.btn_OK.Click += new System.EventHandler(this.OnOK);
			// 
			// btn_cancel
			// 
			this.btn_cancel.Active = true;
			this.btn_cancel.ButtonStyle = ModuleControls.SCButton.ButtonStyles.lsStandard;
			this.btn_cancel.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btn_cancel.GradientStyle = ModuleControls.SCButton.GradientStyles.gsBackwardDiagonal;
			this.btn_cancel.HoverBorderColor = System.Drawing.Color.White;
			this.btn_cancel.HoverColorA = System.Drawing.Color.Gray;
			this.btn_cancel.HoverColorB = System.Drawing.Color.WhiteSmoke;
			this.btn_cancel.Location = new System.Drawing.Point(160, 96);
			this.btn_cancel.Name = "btn_cancel";
			this.btn_cancel.NormalBorderColor = System.Drawing.Color.DarkGray;
			this.btn_cancel.NormalColorA = System.Drawing.Color.Gray;
			this.btn_cancel.NormalColorB = System.Drawing.Color.White;
			this.btn_cancel.Size = new System.Drawing.Size(75, 28);
			this.btn_cancel.SmoothingQuality = ModuleControls.SCButton.SmoothingQualities.HighSpeed;
			this.btn_cancel.TabIndex = 5;
			this.btn_cancel.Text = "Cancel";
			this.btn_cancel.Click += new System.EventHandler(this.OnClick_cancel);
			// 
			// KeyInPassword
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(296, 134);
			this.Controls.Add(this.btn_cancel);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.confirmPassWord);
			this.Controls.Add(this.newPassWord);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "KeyInPassword";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New Password";
			this.ResumeLayout(false);

		}

		public string GetPassword()
		{
			return m_password;
		} // GetPassword

		private void OnOK(object sender, System.EventArgs e)
		{
			string p1 = newPassWord.Text;
			string p2 = confirmPassWord.Text;
			int len1 = p1.Length;
			int len2 = p2.Length;

			SDKTYPELIBLib.ISDKUserInteraction ui=(SDKTYPELIBLib.ISDKUserInteraction)m_modParent.m_SDKManager;

			// Both lengths are checked before the entries are compared. Entries of 8 and 7
			// characters get the length warning, not the mismatch message.
			if ((len1 != NUM_OF_VALIDCHARS) || (len2 != NUM_OF_VALIDCHARS)) {
				m_password = null;
				ui.MessageBox(this.m_modParent.m_moduleID,PASSWORD_WARNING,SDKTYPELIBLib.enumSDKMessageBoxTypes.SDKMSGBOX_Warning,SDKTYPELIBLib.enumSDKMessageBoxButtonGroup.SDKMSGBOX_OkCancel,SDKTYPELIBLib.enumSDKMessageBoxButton.SDKMSGBTN_OK);
				return;
			}

			// String equality here is ordinal and case-sensitive, so "Abcdefgh" and "abcdefgh" do
			// not match.
			if (p1 == p2) {
				m_password = p2;
				Close();
				return;
			} else {
				// On a mismatch the dialog stays open with both boxes unchanged.
				m_password = null;
				ui.MessageBox(m_modParent.m_moduleID,PASSWORD_NOMATCH,SDKTYPELIBLib.enumSDKMessageBoxTypes.SDKMSGBOX_Warning,SDKTYPELIBLib.enumSDKMessageBoxButtonGroup.SDKMSGBOX_OkCancel,SDKTYPELIBLib.enumSDKMessageBoxButton.SDKMSGBTN_OK);
			}
		} // OnOK

		private void OnClick_cancel(object sender, System.EventArgs e)
		{
			// Discards any earlier value so GetPassword returns null.
			m_password = null;
			Close();
		} // OnClick_Cancel

		/// <summary>
		/// Both text boxes share this handler, so Enter in either one validates both.
		/// </summary>
		private void On_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r')
				OnOK(sender,e);
		}
	} // class KeyInPassword

}

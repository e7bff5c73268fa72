/*
 * Hosts a COM-visible ActiveX user control whose form shows a status bar, with a docked panel kept
 * hidden. Registration adds the ActiveX-specific keys under the class's CLSID, and unregistration
 * removes that whole tree. Reader events report progress and completion as status bar text, while
 * Initialize2 gates startup on a base-class check before user validation.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using BelneDor;
using Microsoft.Win32;
using ModuleBaseActiveX;

namespace LorreLor
{
	[Guid("3E732BE8-823C-49f8-8358-AE546D75C155")]
	[ProgId("LorreLor.modEJXService2")]
	[ComVisible(true)]
	public partial class modEJXService2 : baseServiceModuleMain
	{
		#region control variables
		/// <summary>
		/// The new modifier hides the base field of the same name, so code working through the base
		/// type reads the base field, not this one.
		/// </summary>
		public new BelneDor.AsyncStatus m_SDKAsyncStatus;
		protected ParList m_parList;
		protected mainEJXReader m_deviceReader;
		private ctlService2Panel ctlService2Panel1;
		private System.Windows.Forms.StatusBar statusBar;
		private System.ComponentModel.Container components = null;
		#endregion

		#region ctor/initialization
		public modEJXService2()
		{
			// The panel only exists after InitializeComponent, so hiding it must come afterwards.
			InitializeComponent();
			//incase we want to show custom status bar
			ctlService2Panel1.Visible = false;
			m_parList = new ParList();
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
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ctlService2Panel1 = new ctlService2Panel();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.SuspendLayout();
			// 
			// ctlService2Panel1
			// 
			this.ctlService2Panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctlService2Panel1.Location = new System.Drawing.Point(0, 0);
			this.ctlService2Panel1.Name = "ctlService2Panel1";
			this.ctlService2Panel1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 16);
			this.ctlService2Panel1.Size = new System.Drawing.Size(552, 880);
			this.ctlService2Panel1.TabIndex = 2;
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 864);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(552, 16);
			this.statusBar.TabIndex = 1;
			// 
			// modEJXService2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.ctlService2Panel1);
			this.Name = "modEJXService2";
			this.Size = new System.Drawing.Size(552, 880);
			this.ResumeLayout(false);
		}
		#endregion
		#endregion

		#region COM registration functions
		[ComRegisterFunction]
		private static void ComRegister(System.Type t)
		{
			string KeyName = @"CLSID\" + t.GUID.ToString("B");

			using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(KeyName, true))
			{
				// The Control subkey marks the class as an ActiveX control for containers.
				key.CreateSubKey("Control").Close();
				using (RegistryKey subKey1 = key.CreateSubKey("MiscStatus"))
					subKey1.SetValue("", "131457" );
				using( RegistryKey subKey2 = key.CreateSubKey("TypeLib") )
					subKey2.SetValue("", Marshal.GetTypeLibGuidForAssembly(t.Assembly).ToString("B") );

				using( RegistryKey versionKey = key.CreateSubKey("Version") )
				{
					Version v = t.Assembly.GetName().Version;
					string version = String.Format("{0}.{1}", v.Major, v.Minor);
					if (version == "0.0")
						version = "1.0";

					versionKey.SetValue("", version);
				}
			}
		}

		[ComUnregisterFunction]
		private static void ComUnregister(System.Type t)
		{
			string KeyName = @"CLSID\" + t.GUID.ToString("B");
			// Deletes every subkey written by ComRegister along with the CLSID key itself.
			Registry.ClassesRoot.DeleteSubKeyTree(KeyName);
		}
		#endregion
		#region PHT Extended library specific EXTERNAL functions

		
		//read finished
		public void ReadFinishHandler(object sender, ReaderEventArgs msg)
		{
			// The message text must parse as an integer. 0 shows "Done.", -1 shows the error text,
			// and any other value leaves the status bar unchanged.
			int nMsgState = Convert.ToInt32(msg.Message.ToString());

			if (nMsgState == 0)
			{
				statusBar.Text = "Done.";
			}

			//communication error occured
			else if (nMsgState == -1)
			{
				statusBar.Text = "Communication error occured during uploading. Please try again.";
			}
		}

		//stataus updating
		public void StatusUpdateHandler(object sender, ReaderEventArgs msg)
		{
			statusBar.Text = msg.Message.ToString();
		}

		public override void Initialize2()
		{
			// When the check fails, user validation is skipped and InitNormalFlow is never handed
			// over.
			if (!base.CheckButton())
				return;
			// check workstate
			base.ValidateUser(InitNormalFlow, null);
		 
		}
		#endregion
	}
}

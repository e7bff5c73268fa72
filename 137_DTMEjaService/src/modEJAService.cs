/*
 * COM-visible Windows Forms control that hosts the EJA service panel above a status bar and
 * updates the bar from reader events. Its static COM register and unregister functions add or
 * remove extra control keys under its CLSID. Initialize2 passes InitNormalFlow to user validation
 * as the completion callback. magPosition rescales the positions of named controls when the scale
 * is not 96 DPI.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using ModuleBaseActiveX;
using ModuleControls;
using BelneDor;

namespace DTMEjaService
{
	[Guid("A09DDF85-60EB-4fee-A927-7AE742EE1418")]
	[ProgId("DTMEjaService.modEJAService")]
	[ComVisible(true)]
	public partial class modEJAService : baseServiceModuleMain
	{
		public AsyncStatus m_SDKAsyncStatus;
		protected ParList m_parList;
		protected EJAReader m_deviceReader;
		private StatusBar statusBar;
		private ctlEJAService ctlEJAService;
		private Container components;

		public modEJAService()
		{
			InitializeComponent();
			m_parList = new ParList();
			// The service panel starts hidden.
			this.ctlEJAService.Visible = false;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		[ComRegisterFunction]
		private static void ComRegister(Type t)
		{
			// Key of the form CLSID\{guid}; the "B" format writes the GUID in braces.
			string keyName = "CLSID\\" + t.GUID.ToString("B");
			using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(keyName, true))
			{
				// An empty Control subkey marks the class as an ActiveX control for hosts that
				// list controls.
				key.CreateSubKey("Control").Close();

				using (RegistryKey subkey = key.CreateSubKey("MiscStatus"))
				{
					subkey.SetValue("", "131457");
				}

				using (RegistryKey subkey = key.CreateSubKey("TypeLib"))
				{
					Guid libid = Marshal.GetTypeLibGuidForAssembly(t.Assembly);
					subkey.SetValue("", libid.ToString("B"));
				}

				using (RegistryKey subkey = key.CreateSubKey("Version"))
				{
					Version ver = t.Assembly.GetName().Version;
					// The Version key holds major.minor; an assembly whose version is 0.0 is
					// registered as 1.0.
					string version = string.Format("{0}.{1}", ver.Major, ver.Minor);
					if (version == "0.0")
						version = "1.0";
					subkey.SetValue("", version);
				}
			}
		}

		[ComUnregisterFunction]
		private static void ComUnregister(Type t)
		{
			string keyName = "CLSID\\" + t.GUID.ToString("B");
			// Removes the whole CLSID key, including the subkeys ComRegister added.
			Registry.ClassesRoot.DeleteSubKeyTree(keyName);
		}

		private void InitializeComponent()
		{
			this.statusBar = new StatusBar();
			this.ctlEJAService = new ctlEJAService();
			this.SuspendLayout();
			// 
			// statusBar
			// 
			this.statusBar.Location = new Point(0, 674);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new Size(616, 22);
			this.statusBar.TabIndex = 0;
			// 
			// ctlEJAService
			// 
			this.ctlEJAService.Dock = DockStyle.Fill;
			this.ctlEJAService.Location = new Point(0, 0);
			this.ctlEJAService.Name = "ctlEJAService";
			this.ctlEJAService.Size = new Size(616, 674);
			this.ctlEJAService.TabIndex = 1;
			// 
			// modEJAService
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.Controls.Add(this.ctlEJAService);
			this.Controls.Add(this.statusBar);
			this.Name = "modEJAService";
			this.Size = new Size(616, 696);
			this.ResumeLayout(false);
		}

		public void ReadFinishHandler(object sender, ReaderEventArgs msg)
		{
			// The message carries a numeric result: 0 shows Done, -1 shows the error text, and any
			// other number leaves the status bar unchanged. Non-numeric text makes Convert.ToInt32
			// throw.
			int result = Convert.ToInt32(msg.Message.ToString());
			if (result == 0)
			{
				statusBar.Text = "Done.";
			}
			else if (result == -1)
			{
				statusBar.Text = "Communication error occured during uploading. Please try again.";
			}
		}

		public void StatusUpdateHandler(object sender, ReaderEventArgs msg)
		{
			string cap = msg.Message.ToString();
			statusBar.Text = cap;
		}

		public override void Initialize2()
		{
			// Nothing starts when CheckButton returns false.
			if (!CheckButton())
				return;

			base.ValidateUser(new baseServiceModuleMain.ValidateUserCompleteDelegate(InitNormalFlow), null);
		}

		private void magPosition(IEnumerable controls)
		{
			// Scale relative to 96 DPI, e.g. 144 DPI gives 1.5 and moves a control at (10, 20) to
			// (15, 30); a zero dimension counts as 1.
			float scaleX = (this.CurrentAutoScaleDimensions.Width != 0) ? this.CurrentAutoScaleDimensions.Width / 96f : 1f;
			float scaleY = (this.CurrentAutoScaleDimensions.Height != 0) ? this.CurrentAutoScaleDimensions.Height / 96f : 1f;

			if (scaleX == 1f && scaleY == 1f)
				return;

			IEnumerator it = controls.GetEnumerator();
			while (it.MoveNext())
			{
				if (it.Current is Panel)
				{
					Panel panel = (Panel)it.Current;
					// Switching the enumerator walks panel1's children in place of the remaining
					// top-level controls.
					if (panel.Name == "panel1")
						it = panel.Controls.GetEnumerator();
				}
				else if (it.Current is SCListView)
				{
					Control listView = (Control)it.Current;
					if (listView.Name == "scListView1")
						listView.Location = new Point((int)(listView.Location.X * scaleX), (int)(listView.Location.Y * scaleY));
				}
				else if (it.Current is SCButton)
				{
					Control button = (Control)it.Current;
					// Only these four named buttons are moved; their sizes are not scaled.
					if (button.Name == "btnRead" || button.Name == "btnWrite" || button.Name == "btnPrint" || button.Name == "btnTrimData")
						button.Location = new Point((int)(button.Location.X * scaleX), (int)(button.Location.Y * scaleY));
				}
			}

			this.Invalidate();
		}
	}
}

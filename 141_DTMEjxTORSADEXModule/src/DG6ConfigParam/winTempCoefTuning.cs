/*
 * Derives a flange temperature coefficient from a temperature the user enters and two device
 * temperatures, and keeps a table of per-parameter thresholds. The caller sets captions with
 * InitDisplay, then calls Initalize, which reads the device temperatures and blocks in ShowDialog.
 * Afterwards OKButtonClicked and FlgTempCoef give the result. Each text change is parsed, so OK is
 * enabled only while the entry is a valid number. clsThresholdData holds one ThresholdData per
 * parameter ID and returns a value by level number.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using BelneDor;
using ModuleControls;
namespace DTMEjxTORSADEXModule.DG6ConfigParam
{
	/// <summary>
	/// Summary description for winFlgTempCoeffficientTuningDialog.
	/// </summary>
	public class winTempCoefTuning : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private ModuleControls.SCTextBox scTextBox24;
		private ModuleControls.SCTextBox scTextBox20;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;

		/// <summary>
		/// Set true only after a successful OK computation; Cancel and Initalize reset it to false.
		/// </summary>
		bool bOk;
		float fFlgTempCoef;
		/// <summary>
		/// fFT is the entered flange temperature; fCT and fAT are the two device temperatures read
		/// in Initalize.
		/// </summary>
		float fFT, fCT, fAT;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
        //============================================================>>
        public winTempCoefTuning()
        {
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
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.scTextBox24 = new ModuleControls.SCTextBox();
			this.scTextBox20 = new ModuleControls.SCTextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(320, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Input the actual measured value of flange  temperature";
			// 
			// scTextBox24
			// 
			this.scTextBox24.BorderColor = System.Drawing.Color.Black;
			this.scTextBox24.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.scTextBox24.BorderWidth = 1;
			this.scTextBox24.InnerBorderColor = System.Drawing.Color.White;
			this.scTextBox24.Location = new System.Drawing.Point(88, 50);
			this.scTextBox24.Name = "scTextBox24";
			this.scTextBox24.ReadOnly = true;
			this.scTextBox24.Size = new System.Drawing.Size(56, 13);
			this.scTextBox24.TabIndex = 53;
			this.scTextBox24.Text = "scTextBox24";
			// 
			// scTextBox20
			// 
			this.scTextBox20.BorderColor = System.Drawing.Color.Transparent;
			this.scTextBox20.BorderWidth = 1;
			this.scTextBox20.InnerBorderColor = System.Drawing.Color.Transparent;
			this.scTextBox20.Location = new System.Drawing.Point(16, 48);
			this.scTextBox20.Name = "scTextBox20";
			this.scTextBox20.Size = new System.Drawing.Size(64, 20);
			this.scTextBox20.TabIndex = 52;
			this.scTextBox20.Text = "0.00";
			this.scTextBox20.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// button1
			// 
			this.button1.Enabled = false;
			this.button1.Location = new System.Drawing.Point(176, 48);
			this.button1.Name = "button1";
			this.button1.TabIndex = 54;
			this.button1.Text = "strOK";
			this.button1.Click += new System.EventHandler(this.OkBtnClick);
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new System.Drawing.Point(256, 48);
			this.button2.Name = "button2";
			this.button2.TabIndex = 55;
			this.button2.Text = "strCancel";
			this.button2.Click += new System.EventHandler(this.CancelBtnClick);
			// 
			// winTempCoefTuning
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.button2;
			this.ClientSize = new System.Drawing.Size(346, 80);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.scTextBox24);
			this.Controls.Add(this.scTextBox20);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "winTempCoefTuning";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "winFlgTempCoeffficientTuningDialog";
			this.ResumeLayout(false);

		}
		#endregion

		public void Initalize(SdkActXParList argParList)
		{
			// The device ID picks the source of fCT: ID 81 reads snsr_temp_value, and any other ID
			// reads cap_temp_value.
			long nDevice = argParList.SDKManager.DDInformation.DeviceID;

			fFT = 0;
			scTextBox20.Text = fFT.ToString();
			button1.Enabled = true;
			bOk = false;

			scTextBox20.KeyPress += new KeyPressEventHandler(this.scTextBoxKeyPress);
			scTextBox20.TextChanged+=new EventHandler(this.scTextBoxTextChanged);
			
			ParInfo theParInfo;
			if (nDevice == 81)
				theParInfo = argParList.GetItemByID("snsr_temp_value");
			else
				theParInfo = argParList.GetItemByID("cap_temp_value");

			fCT = Convert.ToSingle(theParInfo.Value);
			theParInfo = argParList.GetItemByID("amp_temp_value");
			fAT = Convert.ToSingle(theParInfo.Value);
			
			// Blocks until the dialog closes, so the caller reads the results only after Initalize
			// returns.
			ShowDialog();

			return;
		}

		/// <summary>
		/// Must run before Initalize, since Initalize blocks in ShowDialog; IDs not listed here are
		/// ignored.
		/// </summary>
		public void InitDisplay(ArrayList arrLabelList, string strUnit)
		{
			scTextBox24.Text = strUnit;
			foreach(LabelInfo theInfo in arrLabelList)
			{
				if (theInfo.ID == "win_FlfTempCoef")
					Text = theInfo.Data;
				else if (theInfo.ID == "lbl_FlfTempCoef")
					label1.Text = theInfo.Data;
				else if (theInfo.ID == "btn_Ok")
					button1.Text = theInfo.Data;
				else if (theInfo.ID == "btn_Cancel")
				{
					button2.Text = theInfo.Data;
				}
			}
			return;
		}
		public bool OKButtonClicked
		{
			get
			{
				return bOk;
			}
		}
		public float FlgTempCoef
		{
			get
			{
				return fFlgTempCoef;
			}
		}
		private void OkBtnClick(object sender, System.EventArgs e)
		{
			try
			{
				// If the text fails to parse, the exception is swallowed and the dialog stays open
				// with bOk unchanged.
				float fVal = Convert.ToSingle(scTextBox20.Text);
				fFT = fVal;
				// The coefficient is |fFT - fCT| / |fCT - fAT|: fFT 25, fCT 30 and fAT 20 give 5 /
				// 10 = 0.5; a spread under 0.1 yields 0 instead of dividing by a near-zero value.
				if (Math.Abs(fCT - fAT) < 0.1)
					fFlgTempCoef = 0;
				else
					fFlgTempCoef = Math.Abs(fFT - fCT) / Math.Abs(fCT - fAT);
				bOk = true;
				Close();
			}
			catch {}
		}
		private void CancelBtnClick(object sender, System.EventArgs e)
		{
			bOk = false;
			Close();
		}

		private void scTextBoxKeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter acts as OK only while the text parses, because the TextChanged handler sets
			// button1.Enabled.
			if (e.KeyChar == '\r')
				if ((button1.Enabled))
					OkBtnClick(sender, new System.EventArgs());
		}

		private void scTextBoxLostFocus(object sender, System.EventArgs e)
		{
			ModuleControls.SCTextBox t = (ModuleControls.SCTextBox)sender;
			t.Text = fFT.ToString();
			t.ForeColor = Color.Black;
		}

		private void scTextBoxTextChanged(object sender, System.EventArgs e)
		{
			ModuleControls.SCTextBox t = (ModuleControls.SCTextBox)sender;

			try
			{
				// The parsed value is discarded; only success or failure matters, and failure
				// turns the text red and disables OK.
				Convert.ToSingle(t.Text);
				t.ForeColor = System.Drawing.Color.Black;
				button1.Enabled = true;
			}
			catch
			{
				t.ForeColor = System.Drawing.Color.Red;
				button1.Enabled = false;
			}
		}
	}

	public class clsThresholdData
	{
		/// <summary>
		/// Maps each parameter ID to its ThresholdData; the first entry added for an ID is kept.
		/// </summary>
		Hashtable htThresholdData;
        //============================================================>>
		public string strSupportedModel;
        //============================================================>>
		public string strName;

		public clsThresholdData()
		{
			htThresholdData = new Hashtable();
		}

		public void AddThresholdData(string strParNameID, float fHigh, float fMedium, float fLow)
		{
			ThresholdData theData = new ThresholdData();
			theData.fHigh = fHigh;
			theData.fMedium = fMedium;
			theData.fLow = fLow;
			theData.strParNameID = strParNameID;
			if (!htThresholdData.ContainsKey(theData.strParNameID))
				htThresholdData.Add(theData.strParNameID, theData);

			return;
		}
		/// <summary>
		/// The strings are parsed with the current culture, and a bad value throws before anything
		/// is stored.
		/// </summary>
		public void AddThresholdData(string strParNameID, string strHigh, string strMedium, string strLow)
		{
			ThresholdData theData = new ThresholdData();
			theData.fHigh = Convert.ToSingle(strHigh);
			theData.fMedium = Convert.ToSingle(strMedium);
			theData.fLow = Convert.ToSingle(strLow);
			theData.strParNameID = strParNameID;
			if (!htThresholdData.ContainsKey(theData.strParNameID))
				htThresholdData.Add(theData.strParNameID, theData);

			return;
		}
		public float GetThresholdData(Object objKey, long nType)
		{
			float fRet = 0;
			if (htThresholdData.ContainsKey(objKey))
			{
				ThresholdData theData = (ThresholdData)htThresholdData[objKey];
				// Level 1 gives high, 2 medium and 3 low; any other level, or an unknown key,
				// returns 0.
				switch(nType)
				{
					case 1:
						fRet = theData.fHigh;
						break;
					case 2:
						fRet = theData.fMedium;
						break;
					case 3:
						fRet = theData.fLow;
						break;                        
				}
			}
			return fRet;
		}
		public System.Collections.ICollection GetKeys()
		{
			return htThresholdData.Keys;
		}
		public bool ValidateModel(string strModel)
		{
			bool bValid = false;
			try
			{
				// Entries are matched exactly and case-sensitively without trimming, so "A, B"
				// does not match "B"; a null list throws and is caught, which leaves the result
				// false.
				foreach (string p in strSupportedModel.Split(new Char[] {','}))
				{
					if (p == strModel)
					{
						bValid = true;
						break;
					}
				}
			}
			catch 
			{
			}

			return bValid;
		}
	}
} // end of namespace DTMEjxTORSADEXModule.DG6ConfigParam

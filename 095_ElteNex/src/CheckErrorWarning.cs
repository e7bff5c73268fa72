/*
 * A user control with three state rows (normal, warning, error), each a check box beside a label
 * carrying an image; the error box is created disabled and checked. The constructor copies each
 * label image into a bitmap and paints its pure white pixels in the control's BackColor. A change
 * to the normal or warning box raises checkErrorWarningHandler with both current states.
 * Unchecking warning also unchecks and disables normal. Clicking an enabled label toggles its box,
 * so label clicks reach subscribers through the same CheckedChanged path.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace ElteNex
{
	/// <summary>
	/// Summary description for CheckErrorWarning.
	/// </summary>
	public class CheckErrorWarning : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Backing delegate for checkErrorWarningHandler; it stays null until someone subscribes
		/// and is cleared again in Dispose.
		/// </summary>
		private CheckErrorWarningEventHandler m_CheckerrorwarningHandler;
		private System.Windows.Forms.CheckBox checkBoxNormal;
		private System.Windows.Forms.CheckBox checkBoxWarning;
		private System.Windows.Forms.Label lblWarningState;
		private System.Windows.Forms.Label lblNormalState;
		private System.Windows.Forms.CheckBox checkBoxError;
		private System.Windows.Forms.Label lblErrorState;
		private ModuleControls.SCGroupBox groupBoxView;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CheckErrorWarning()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// The resource image is wrapped in a new Bitmap so there is an editable copy for
			// TrasparentImage to rewrite; that copy then replaces the label image, and the same
			// three steps repeat for each label.
			Image image = (Image)this.lblNormalState.Image;
			Bitmap bitmap = new Bitmap(image);
			TrasparentImage(ref bitmap);
			this.lblNormalState.Image = bitmap;
			image = (Image)this.lblWarningState.Image;
			bitmap = new Bitmap(image);
			TrasparentImage(ref bitmap);
			this.lblWarningState.Image = bitmap;
			image = (Image)this.lblErrorState.Image;
			bitmap = new Bitmap(image);
			TrasparentImage(ref bitmap);
			this.lblErrorState.Image = bitmap;
		}

		public event CheckErrorWarningEventHandler checkErrorWarningHandler
		{
			add
			{
				this.m_CheckerrorwarningHandler += value;
			}
			remove
			{
				this.m_CheckerrorwarningHandler -= value;
			}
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
			// Dropping the subscribers here releases the control's references to them.
			m_CheckerrorwarningHandler=null;
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckErrorWarning));
            this.groupBoxView = new ModuleControls.SCGroupBox();
            this.checkBoxError = new System.Windows.Forms.CheckBox();
            this.checkBoxNormal = new System.Windows.Forms.CheckBox();
            this.checkBoxWarning = new System.Windows.Forms.CheckBox();
            this.lblErrorState = new System.Windows.Forms.Label();
            this.lblNormalState = new System.Windows.Forms.Label();
            this.lblWarningState = new System.Windows.Forms.Label();
            this.groupBoxView.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxView
            // 
            this.groupBoxView.BackgroundColor = System.Drawing.SystemColors.Control;
            this.groupBoxView.BackgroundGradientColor = System.Drawing.SystemColors.Control;
            this.groupBoxView.BackgroundGradientMode = ModuleControls.SCGroupBox.GroupBoxGradientMode.BottomToTop;
            this.groupBoxView.BorderColor = System.Drawing.Color.MediumBlue;
            this.groupBoxView.BorderThickness = 1F;
            this.groupBoxView.Controls.Add(this.checkBoxError);
            this.groupBoxView.Controls.Add(this.checkBoxNormal);
            this.groupBoxView.Controls.Add(this.checkBoxWarning);
            this.groupBoxView.Controls.Add(this.lblErrorState);
            this.groupBoxView.Controls.Add(this.lblNormalState);
            this.groupBoxView.Controls.Add(this.lblWarningState);
            this.groupBoxView.CustomGroupBoxColor = System.Drawing.Color.White;
            this.groupBoxView.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxView.GroupImage = null;
            this.groupBoxView.GroupTitle = "The Grouper";
            this.groupBoxView.Location = new System.Drawing.Point(0, -4);
            this.groupBoxView.Name = "groupBoxView";
            this.groupBoxView.PaintGroupBox = false;
            this.groupBoxView.RoundCorners = 10;
            this.groupBoxView.ShadowColor = System.Drawing.Color.DarkGray;
            this.groupBoxView.ShadowControl = false;
            this.groupBoxView.ShadowThickness = 3;
            this.groupBoxView.Size = new System.Drawing.Size(280, 96);
            this.groupBoxView.spTextBox = false;
            this.groupBoxView.TabIndex = 8;
            this.groupBoxView.TabStop = false;
            this.groupBoxView.Text = "View";
            // 
            // checkBoxError
            // 
            this.checkBoxError.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxError.Checked = true;
            this.checkBoxError.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxError.Enabled = false;
            this.checkBoxError.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxError.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.checkBoxError.Location = new System.Drawing.Point(75, 69);
            this.checkBoxError.Name = "checkBoxError";
            this.checkBoxError.Size = new System.Drawing.Size(16, 16);
            this.checkBoxError.TabIndex = 15;
            this.checkBoxError.UseVisualStyleBackColor = false;
            // 
            // checkBoxNormal
            // 
            this.checkBoxNormal.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxNormal.Checked = true;
            this.checkBoxNormal.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxNormal.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxNormal.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.checkBoxNormal.Location = new System.Drawing.Point(75, 19);
            this.checkBoxNormal.Name = "checkBoxNormal";
            this.checkBoxNormal.Size = new System.Drawing.Size(16, 16);
            this.checkBoxNormal.TabIndex = 9;
            this.checkBoxNormal.UseVisualStyleBackColor = false;
            this.checkBoxNormal.CheckedChanged += new System.EventHandler(this.checkBoxNormal_CheckedChanged);
            // 
            // checkBoxWarning
            // 
            this.checkBoxWarning.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxWarning.Checked = true;
            this.checkBoxWarning.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxWarning.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxWarning.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.checkBoxWarning.Location = new System.Drawing.Point(75, 44);
            this.checkBoxWarning.Name = "checkBoxWarning";
            this.checkBoxWarning.Size = new System.Drawing.Size(16, 16);
            this.checkBoxWarning.TabIndex = 10;
            this.checkBoxWarning.UseVisualStyleBackColor = false;
            this.checkBoxWarning.CheckedChanged += new System.EventHandler(this.checkBoxWarning_CheckedChanged);
            // 
            // lblErrorState
            // 
            this.lblErrorState.BackColor = System.Drawing.Color.Transparent;
            this.lblErrorState.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblErrorState.Image = ((System.Drawing.Image)(resources.GetObject("lblErrorState.Image")));
            this.lblErrorState.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblErrorState.Location = new System.Drawing.Point(95, 64);
            this.lblErrorState.Name = "lblErrorState";
            this.lblErrorState.Size = new System.Drawing.Size(176, 24);
            this.lblErrorState.TabIndex = 14;
            this.lblErrorState.Text = "       Error State";
            this.lblErrorState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblNormalState
            // 
            this.lblNormalState.BackColor = System.Drawing.Color.Transparent;
            this.lblNormalState.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblNormalState.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.lblNormalState.Image = ((System.Drawing.Image)(resources.GetObject("lblNormalState.Image")));
            this.lblNormalState.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblNormalState.Location = new System.Drawing.Point(95, 16);
            this.lblNormalState.Name = "lblNormalState";
            this.lblNormalState.Size = new System.Drawing.Size(176, 24);
            this.lblNormalState.TabIndex = 12;
            this.lblNormalState.Text = "       Normal State";
            this.lblNormalState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblNormalState.Click += new System.EventHandler(this.lblNormalState_Click);
            // 
            // lblWarningState
            // 
            this.lblWarningState.BackColor = System.Drawing.Color.Transparent;
            this.lblWarningState.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.lblWarningState.Image = ((System.Drawing.Image)(resources.GetObject("lblWarningState.Image")));
            this.lblWarningState.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblWarningState.Location = new System.Drawing.Point(95, 40);
            this.lblWarningState.Name = "lblWarningState";
            this.lblWarningState.Size = new System.Drawing.Size(179, 24);
            this.lblWarningState.TabIndex = 13;
            this.lblWarningState.Text = "       Warning State";
            this.lblWarningState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblWarningState.Click += new System.EventHandler(this.lblWarningState_Click);
            // 
            // CheckErrorWarning
            // 
            this.Controls.Add(this.groupBoxView);
            this.Name = "CheckErrorWarning";
            this.Size = new System.Drawing.Size(280, 96);
            this.groupBoxView.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Walks every pixel and replaces only exact white with BackColor; for example
		/// (255,255,255) changes but (254,255,255) stays. The cost grows with width × height
		/// GetPixel/SetPixel calls.
		/// </summary>
		private void TrasparentImage(ref Bitmap bitmap)
		{
			int nColumns = bitmap.Width;
			int nRows = bitmap.Height;
			for (int i=0; i<nColumns; i++)
				for (int j=0; j<nRows; j++)
				{
					Color cr = bitmap.GetPixel(i, j);
					if (cr.R == 255 && cr.B == 255 && cr.G == 255)
					{
						bitmap.SetPixel(i,j,this.BackColor);
					}
				}
		}

		private void CheckErrorWarning_callBack(object sender, EventArgs e)
		{
			// With no subscriber, check box changes raise nothing. The arguments read both check
			// boxes at the moment of the call.
			if(this.m_CheckerrorwarningHandler != null)
			{
				CheckErrorWarningEventArgs args = new CheckErrorWarningEventArgs(checkBoxNormal.Checked,checkBoxWarning.Checked);
				this.m_CheckerrorwarningHandler(sender, args);
			}
		}

		private void checkBoxNormal_CheckedChanged(object sender, EventArgs e)
		{
			CheckErrorWarning_callBack(sender, e);
		}

		private void checkBoxWarning_CheckedChanged(object sender, EventArgs e)
		{
			// Warning gates normal. If normal was checked, setting it false here first raises
			// checkBoxNormal_CheckedChanged, so subscribers get a call from checkBoxNormal before
			// this one. Re-checking warning re-enables normal but leaves it unchecked.
			if (checkBoxWarning.Checked == true)
			{
				checkBoxNormal.Enabled = true;
			}
			else
			{
				checkBoxNormal.Enabled = false;
				checkBoxNormal.Checked = false;
			}
			CheckErrorWarning_callBack(sender, e);
		}

		private void lblNormalState_Click(object sender, EventArgs e)
		{
			// Toggling Checked raises CheckedChanged, so a label click acts exactly like a click
			// on the box; while the box is disabled the click is ignored.
			if (checkBoxNormal.Enabled)
			{
				checkBoxNormal.Checked = !(checkBoxNormal.Checked);
			}
		}

		private void lblWarningState_Click(object sender, EventArgs e)
		{
			if (checkBoxWarning.Enabled)
			{
				checkBoxWarning.Checked = !(checkBoxWarning.Checked);
			}
		}
	}
}

/*
 * A modal dialog asks for a password and returns it through GetPassword. OK or Enter copies the
 * masked text box into m_password and closes with DialogResult.OK. Cancel sets m_password to null
 * and closes with DialogResult.Cancel, so callers should check the result first.
 */
using ModuleControls;
using System.Drawing;
using System.Windows.Forms;

namespace ModuleBaseActiveX
{
    public class baseServicePassword : Form
    {
        private string m_password;

        private Label label1;

        private SCButton button1;
        private SCButton button2;

        private TextBox txtPassWord;
        private System.ComponentModel.Container components;

        public baseServicePassword()
        {
            this.InitializeComponent();
            // m_password stays null until OK or Enter, so GetPassword returns null after Cancel or
            // any other close.
            this.m_password = null;
            // Clears the "textBox1" text that InitializeComponent puts in the box.
            this.txtPassWord.Text = "";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }
        
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.txtPassWord = new TextBox();
            this.button1 = new SCButton();
            this.button2 = new SCButton();
            this.SuspendLayout();
            this.label1.Font = new Font("Verdana", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.label1.Location = new Point(32, 32);
            this.label1.Name = "label1";
            this.label1.Size = new Size(80, 19);
            this.label1.TabIndex = 0;
            this.label1.Text = "Password :";
            this.txtPassWord.Font = new Font("Verdana", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.txtPassWord.Location = new Point(144, 30);
            this.txtPassWord.Name = "txtPassWord";
            this.txtPassWord.PasswordChar = '*';
            this.txtPassWord.Size = new Size(120, 21);
            this.txtPassWord.TabIndex = 1;
            this.txtPassWord.Text = "textBox1";
            this.txtPassWord.KeyPress += new KeyPressEventHandler(this.OnKeyPress);
            this.button1.Active = true;
            this.button1.ButtonStyle = SCButton.ButtonStyles.Gradient;
            this.button1.Font = new Font("Verdana", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.button1.GradientStyle = SCButton.GradientStyles.Vertical;
            this.button1.HoverBorderColor = Color.White;
            this.button1.HoverColorA = Color.Gray;
            this.button1.HoverColorB = Color.WhiteSmoke;
            this.button1.Location = new Point(56, 81);
            this.button1.Name = "button1";
            this.button1.NormalBorderColor = Color.DarkGray;
            this.button1.NormalColorA = Color.Gray;
            this.button1.NormalColorB = Color.White;
            this.button1.Size = new Size(75, 26);
            this.button1.SmoothingQuality = SCButton.SmoothingQualities.High;
            this.button1.TabIndex = 2;
            this.button1.Text = "OK";
            this.button1.Click += new System.EventHandler(this.OnClick_OK);
            this.button2.Active = true;
            this.button2.ButtonStyle = SCButton.ButtonStyles.Gradient;
            this.button2.Font = new Font("Verdana", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.button2.GradientStyle = SCButton.GradientStyles.Vertical;
            this.button2.HoverBorderColor = Color.White;
            this.button2.HoverColorA = Color.Gray;
            this.button2.HoverColorB = Color.WhiteSmoke;
            this.button2.Location = new Point(168, 81);
            this.button2.Name = "button2";
            this.button2.NormalBorderColor = Color.DarkGray;
            this.button2.NormalColorA = Color.Gray;
            this.button2.NormalColorB = Color.White;
            this.button2.Size = new Size(75, 26);
            this.button2.SmoothingQuality = SCButton.SmoothingQualities.High;
            this.button2.TabIndex = 3;
            this.button2.Text = "Cancel";
            this.button2.Click += new System.EventHandler(this.OnClick_Cancel);
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(294, 132);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.txtPassWord);
            this.Controls.Add(this.label1);
            this.Name = "baseServicePassword";
            this.Text = "Enter Password";
            this.Layout += new LayoutEventHandler(this.OnFrm_Layout);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        
        public string GetPassword()
        {
            return this.m_password;
        }

        private void OnClick_OK(object sender, System.EventArgs e)
        {
            this.ReturnPassword();
        }

        private void OnClick_Cancel(object sender, System.EventArgs e)
        {
            this.m_password = null;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void OnFrm_Layout(object sender, LayoutEventArgs e)
        {
            // Recentres the form on every layout pass, moving only its location: a form 300 wide
            // on a 1920-wide screen goes to x = 960 - 150 = 810.
            this.SetBounds(Screen.GetBounds(this).Width / 2 - this.Width / 2, Screen.GetBounds(this).Height / 2 - this.Height / 2, this.Width, this.Height, BoundsSpecified.Location);
        }

        private void ReturnPassword()
        {
            this.m_password = this.txtPassWord.Text;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter submits; other keys type normally.
            if (e.KeyChar != '\r')
                return;
            this.ReturnPassword();
        }
    }
}

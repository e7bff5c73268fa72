/*
 * Shows a masked text box with OK and Cancel; OK (or Enter) copies the typed text into m_password
 * and closes with DialogResult.OK, while Cancel (or Escape) sets it to null and closes with
 * DialogResult.Cancel, after which GetPassword reads it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ServicePasswordControl
{
    // Password entry dialog shown by ServiceSecurity.ValidateUser; it only collects the text typed by the user.
    public class ServicePassword : Form
    {
        private string m_password;

        private Label label1;
        private Button btnOK;
        private Button btnCancel;
        private TextBox txtPassWord;

        public ServicePassword()
        {
            this.InitializeComponent();
            this.m_password = (string)null;
            this.txtPassWord.Text = "";
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.txtPassWord = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.label1.Location = new Point(32, 32);
            this.label1.Name = "label1";
            this.label1.Size = new Size(80, 19);
            this.label1.TabIndex = 0;
            this.label1.Text = "Password :";
            this.txtPassWord.Location = new Point(144, 30);
            this.txtPassWord.Name = "txtPassWord";
            this.txtPassWord.PasswordChar = '*';
            this.txtPassWord.Size = new Size(120, 21);
            this.txtPassWord.TabIndex = 1;
            this.btnOK.Location = new Point(56, 81);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 26);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.OnClick_OK);
            this.btnCancel.Location = new Point(168, 81);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 26);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.OnClick_Cancel);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(294, 132);
            this.Controls.Add((Control)this.btnCancel);
            this.Controls.Add((Control)this.btnOK);
            this.Controls.Add((Control)this.txtPassWord);
            this.Controls.Add((Control)this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ServicePassword";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Enter Password";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public string GetPassword()
        {
            // Null until OK is clicked and again after Cancel; OK with an empty box gives an empty
            // string, not null.
            return this.m_password;
        }

        private void OnClick_OK(object sender, System.EventArgs e)
        {
            this.m_password = this.txtPassWord.Text;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void OnClick_Cancel(object sender, System.EventArgs e)
        {
            this.m_password = (string)null;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}

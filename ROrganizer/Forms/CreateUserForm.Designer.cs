using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ROrganizer.Forms
{
	partial class CreateUserForm
	{
		private IContainer components;
		private PictureBox pbCaptcha;
		private TextBox tbUsername;
		private TextBox tbPassword;
		private TextBox tbCode;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			pbCaptcha = new PictureBox();
			tbUsername = new TextBox();
			tbPassword = new TextBox();
			tbCode = new TextBox();
			var lblUsername = new Label();
			var lblPassword = new Label();
			var lblCode = new Label();
			var btnOk = new Button();
			var btnCancel = new Button();
			SuspendLayout();
			pbCaptcha.BorderStyle = BorderStyle.FixedSingle;
			pbCaptcha.Location = new Point(8, 8);
			pbCaptcha.Size = new Size(302, 59);
			pbCaptcha.SizeMode = PictureBoxSizeMode.Zoom;
			lblCode.AutoSize = true;
			lblCode.Location = new Point(8, 79);
			lblCode.Text = "Code:";
			tbCode.Location = new Point(110, 75);
			tbCode.Size = new Size(200, 23);
			lblUsername.AutoSize = true;
			lblUsername.Location = new Point(8, 108);
			lblUsername.Text = "User name:";
			tbUsername.Location = new Point(110, 104);
			tbUsername.Size = new Size(200, 23);
			lblPassword.AutoSize = true;
			lblPassword.Location = new Point(8, 137);
			lblPassword.Text = "Password:";
			tbPassword.Location = new Point(110, 133);
			tbPassword.Size = new Size(200, 23);
			tbPassword.UseSystemPasswordChar = true;
			btnOk.Location = new Point(154, 166);
			btnOk.Size = new Size(75, 25);
			btnOk.Text = "OK";
			btnOk.Click += OnOk;
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(235, 166);
			btnCancel.Size = new Size(75, 25);
			btnCancel.Text = "Cancel";
			AcceptButton = btnOk;
			CancelButton = btnCancel;
			ClientSize = new Size(318, 199);
			Controls.AddRange(new Control[] { pbCaptcha, lblCode, tbCode, lblUsername, tbUsername, lblPassword, tbPassword, btnOk, btnCancel });
			Font = new Font("Segoe UI", 9F);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Create account";
			ResumeLayout(false);
			PerformLayout();
		}
	}
}

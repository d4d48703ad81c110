using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ROrganizer.Forms
{
	partial class CredentialsForm
	{
		private IContainer components;
		private TextBox tbUsername;
		private TextBox tbPassword;
		private LinkLabel llCreateAccount;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			tbUsername = new TextBox();
			tbPassword = new TextBox();
			llCreateAccount = new LinkLabel();
			var lblUsername = new Label();
			var lblPassword = new Label();
			var btnOk = new Button();
			var btnCancel = new Button();
			SuspendLayout();
			lblUsername.AutoSize = true;
			lblUsername.Location = new Point(8, 12);
			lblUsername.Text = "User name:";
			tbUsername.Location = new Point(100, 8);
			tbUsername.Size = new Size(200, 23);
			lblPassword.AutoSize = true;
			lblPassword.Location = new Point(8, 41);
			lblPassword.Text = "Password:";
			tbPassword.Location = new Point(100, 37);
			tbPassword.Size = new Size(200, 23);
			tbPassword.UseSystemPasswordChar = true;
			llCreateAccount.AutoSize = true;
			llCreateAccount.Location = new Point(8, 77);
			llCreateAccount.Text = "Create account";
			llCreateAccount.LinkClicked += OnCreateAccount;
			btnOk.DialogResult = DialogResult.OK;
			btnOk.Location = new Point(144, 72);
			btnOk.Size = new Size(75, 25);
			btnOk.Text = "OK";
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(225, 72);
			btnCancel.Size = new Size(75, 25);
			btnCancel.Text = "Cancel";
			AcceptButton = btnOk;
			CancelButton = btnCancel;
			ClientSize = new Size(308, 105);
			Controls.AddRange(new Control[] { lblUsername, tbUsername, lblPassword, tbPassword, llCreateAccount, btnOk, btnCancel });
			Font = new Font("Segoe UI", 9F);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Credentials";
			ResumeLayout(false);
			PerformLayout();
		}
	}
}

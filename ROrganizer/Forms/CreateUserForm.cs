/*
 * Loads a captcha image from the gateway when the form loads. On OK it sends the captcha with the
 * typed name, password and code. On failure it shows a message and fetches a new captcha, which
 * clears the code; on success the dialog closes with OK.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ROrganizer.Client;
using ROrganizer.Forms.Core;

namespace ROrganizer.Forms
{
	internal partial class CreateUserForm : Form
	{
		private HashCaptcha captcha;

		public CreateUserForm()
		{
			InitializeComponent();
			Icon = Program.MainIcon;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			this.ExecuteAndWatch<HashGateway>(LoadCaptcha, new HashGateway());
		}

		private void LoadCaptcha(HashGateway gateway)
		{
			captcha = gateway.GetCaptcha();
			pbCaptcha.Image = Image.FromStream(new MemoryStream(captcha.Image));
			tbCode.Clear();
		}

		private void CreateUser(HashGateway gateway)
		{
			if (gateway.CreateUser(captcha, tbUsername.Text, tbPassword.Text, tbCode.Text))
			{
				DialogResult = DialogResult.OK;
				return;
			}

			MessageBox.Show(this, "The account was not created: check the code and try another user name.", Text);
			LoadCaptcha(gateway);
		}

		private void OnOk(object sender, EventArgs e)
		{
			this.ExecuteAndWatch<HashGateway>(CreateUser, new HashGateway());
		}
	}
}

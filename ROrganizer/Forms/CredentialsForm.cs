/*
 * Collects a user name and password into HashCredentials. The create-account link is shown only
 * when allowed and opens the create-user dialog.
 */
using System.Windows.Forms;
using ROrganizer.Client;

namespace ROrganizer.Forms
{
	internal partial class CredentialsForm : Form
	{
		public CredentialsForm(bool allowCreateAccount)
		{
			InitializeComponent();
			Icon = Program.MainIcon;

			llCreateAccount.Visible = allowCreateAccount;
		}

		public HashCredentials GetCredentials()
		{
			return new HashCredentials(tbUsername.Text, tbPassword.Text);
		}

		private void OnCreateAccount(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ViewManager.ShowCreateUser(this);
		}
	}
}

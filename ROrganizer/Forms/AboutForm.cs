/*
 * Shows the controller's version and passes the link and button clicks to the controller through
 * ExecuteAndWatch, which shows any exception in an error box.
 */
using System.Windows.Forms;
using ROrganizer.Controllers;
using ROrganizer.Forms.Core;

namespace ROrganizer.Forms
{
	internal partial class AboutForm : Form
	{
		private readonly AboutFormController controller;

		public AboutForm()
		{
			this.controller = new AboutFormController();

			InitializeComponent();
			Icon = Program.MainIcon;

			lblVersion.Text = "Version " + controller.GetVersion();
		}

		private void OnHomepage(object sender, LinkLabelLinkClickedEventArgs e)
		{
			this.ExecuteAndWatch<AboutFormController>(x => x.OpenHomepage(), controller);
		}

		private void OnSupport(object sender, LinkLabelLinkClickedEventArgs e)
		{
			this.ExecuteAndWatch<AboutFormController>(x => x.OpenSupport(), controller);
		}

		private void OnFeedback(object sender, System.EventArgs e)
		{
			// SendFeedback receives the form itself as its argument.
			this.ExecuteAndWatch<AboutForm>(controller.SendFeedback, this);
		}
	}
}

/*
 * Sends the typed message by opening a mailto link with the text escaped into its body, then
 * closes with OK. If opening the link fails, ExecuteAndWatch shows the error and the dialog stays
 * open.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using ROrganizer.Forms.Core;

namespace ROrganizer.Forms
{
	internal partial class FeedbackForm : Form
	{
		public FeedbackForm()
		{
			InitializeComponent();
			Icon = Program.MainIcon;
		}

		private void Send(string text)
		{
			Process.Start("mailto:support@rorganizer.example?body=" + Uri.EscapeDataString(text));
			DialogResult = DialogResult.OK;
		}

		private void OnSend(object sender, EventArgs e)
		{
			this.ExecuteAndWatch<string>(Send, tbMessage.Text);
		}
	}
}

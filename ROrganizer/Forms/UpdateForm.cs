/*
 * Runs the update steps through UpdateFormController and shows its progress. Each step box is
 * enabled and pre-checked from the constructor's arguments, except refresh, which starts
 * unchecked. Controller notifications go through SynchronizeInvocation, and controls change only
 * when it returns true. Closing unsubscribes, cancels any cancellable work and returns OK when the
 * controller reports changes.
 */
using System;
using System.Windows.Forms;
using ROrganizer.Controllers;
using ROrganizer.Forms.Core;

namespace ROrganizer.Forms
{
	internal partial class UpdateForm : Form
	{
		private readonly UpdateFormController controller;

		public UpdateForm(bool hashFiles, bool queryLinks, bool downloadTitles, bool refreshTitles)
		{
			// Controller errors are passed to OnException, which shows them in a message box owned
			// by this form.
			this.controller = new UpdateFormController(e => OnException(this, e));

			InitializeComponent();
			Icon = Program.MainIcon;

			cbHashFiles.Enabled = cbHashFiles.Checked = hashFiles;
			cbQueryLinks.Enabled = cbQueryLinks.Checked = queryLinks;
			cbDownloadTitles.Enabled = cbDownloadTitles.Checked = downloadTitles;
			// Refresh may be enabled but is never pre-checked.
			cbRefreshTitles.Enabled = refreshTitles;

			controller.Changed += OnStateChanged;
			UpdateState();
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			// Unsubscribing first keeps state changes from the cancel away from this form's
			// controls.
			controller.Changed -= OnStateChanged;
			if (controller.CanCancel())
				controller.Cancel();

			// OK tells the caller that the repositories changed.
			DialogResult = controller.IsChanged ? DialogResult.OK : DialogResult.Cancel;
		}

		private void UpdateState()
		{
			// The step boxes and Start stay disabled while work runs.
			btnStart.Enabled = gbSteps.Enabled = !controller.IsWorking;
			btnCancel.Enabled = controller.CanCancel();
		}

		private void OnStateChanged(object sender, EventArgs e)
		{
			// The handler passes itself to SynchronizeInvocation and touches the progress bar only
			// when that returns true.
			if (this.SynchronizeInvocation<EventArgs>(OnStateChanged, sender, e))
			{
				pbProgress.Value = controller.Progress;
				UpdateState();
			}
		}

		private void OnException(object sender, Exception e)
		{
			if (this.SynchronizeInvocation<Exception>(OnException, sender, e))
				MessageBox.Show(this, e.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private void OnStart(object sender, EventArgs e)
		{
			// Flags go in step order: hash, query, download, refresh.
			controller.Start(new[] { cbHashFiles.Checked, cbQueryLinks.Checked, cbDownloadTitles.Checked, cbRefreshTitles.Checked });
		}

		private void OnCancel(object sender, EventArgs e)
		{
			controller.Cancel();
		}
	}
}

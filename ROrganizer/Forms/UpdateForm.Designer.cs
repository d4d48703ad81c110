using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ROrganizer.Forms
{
	partial class UpdateForm
	{
		private IContainer components;
		private GroupBox gbSteps;
		private CheckBox cbHashFiles;
		private CheckBox cbQueryLinks;
		private CheckBox cbDownloadTitles;
		private CheckBox cbRefreshTitles;
		private ProgressBar pbProgress;
		private Button btnStart;
		private Button btnCancel;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			gbSteps = new GroupBox();
			cbHashFiles = new CheckBox();
			cbQueryLinks = new CheckBox();
			cbDownloadTitles = new CheckBox();
			cbRefreshTitles = new CheckBox();
			pbProgress = new ProgressBar();
			btnStart = new Button();
			btnCancel = new Button();
			var btnClose = new Button();
			gbSteps.SuspendLayout();
			SuspendLayout();
			cbHashFiles.AutoSize = true;
			cbHashFiles.Location = new Point(12, 22);
			cbHashFiles.Text = "Hash the folders' new files";
			cbQueryLinks.AutoSize = true;
			cbQueryLinks.Location = new Point(12, 47);
			cbQueryLinks.Text = "Look links up on the service";
			cbDownloadTitles.AutoSize = true;
			cbDownloadTitles.Location = new Point(12, 72);
			cbDownloadTitles.Text = "Download missing titles";
			cbRefreshTitles.AutoSize = true;
			cbRefreshTitles.Location = new Point(12, 97);
			cbRefreshTitles.Text = "Refresh every linked title";
			gbSteps.Controls.AddRange(new Control[] { cbHashFiles, cbQueryLinks, cbDownloadTitles, cbRefreshTitles });
			gbSteps.Location = new Point(8, 8);
			gbSteps.Size = new Size(324, 127);
			gbSteps.Text = "Steps";
			pbProgress.Location = new Point(8, 143);
			pbProgress.Size = new Size(324, 20);
			btnStart.Location = new Point(95, 171);
			btnStart.Size = new Size(75, 25);
			btnStart.Text = "Start";
			btnStart.Click += OnStart;
			btnCancel.Location = new Point(176, 171);
			btnCancel.Size = new Size(75, 25);
			btnCancel.Text = "Cancel";
			btnCancel.Click += OnCancel;
			btnClose.DialogResult = DialogResult.Cancel;
			btnClose.Location = new Point(257, 171);
			btnClose.Size = new Size(75, 25);
			btnClose.Text = "Close";
			CancelButton = btnClose;
			ClientSize = new Size(340, 204);
			Controls.AddRange(new Control[] { gbSteps, pbProgress, btnStart, btnCancel, btnClose });
			Font = new Font("Segoe UI", 9F);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Update";
			gbSteps.ResumeLayout(false);
			gbSteps.PerformLayout();
			ResumeLayout(false);
		}
	}
}

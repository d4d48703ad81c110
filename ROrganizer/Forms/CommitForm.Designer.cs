using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ROrganizer.Forms
{
	partial class CommitForm
	{
		private IContainer components;
		private ListView lvChanges;
		private ProgressBar pbProgress;
		private Button btnCommit;
		private Button btnCancel;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			lvChanges = new ListView();
			pbProgress = new ProgressBar();
			btnCommit = new Button();
			btnCancel = new Button();
			var chTitle = new ColumnHeader();
			var chHash = new ColumnHeader();
			var btnClose = new Button();
			SuspendLayout();
			chTitle.Text = "Title";
			chTitle.Width = 260;
			chHash.Text = "Hash";
			chHash.Width = 270;
			lvChanges.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lvChanges.CheckBoxes = true;
			lvChanges.Columns.AddRange(new[] { chTitle, chHash });
			lvChanges.FullRowSelect = true;
			lvChanges.Location = new Point(8, 8);
			lvChanges.Size = new Size(560, 300);
			lvChanges.View = View.Details;
			lvChanges.ItemChecked += OnItemChecked;
			pbProgress.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			pbProgress.Location = new Point(8, 318);
			pbProgress.Size = new Size(317, 25);
			btnCommit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnCommit.Location = new Point(331, 318);
			btnCommit.Size = new Size(75, 25);
			btnCommit.Text = "Commit";
			btnCommit.Click += OnCommit;
			btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnCancel.Location = new Point(412, 318);
			btnCancel.Size = new Size(75, 25);
			btnCancel.Text = "Cancel";
			btnCancel.Click += OnCancel;
			btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnClose.DialogResult = DialogResult.Cancel;
			btnClose.Location = new Point(493, 318);
			btnClose.Size = new Size(75, 25);
			btnClose.Text = "Close";
			CancelButton = btnClose;
			ClientSize = new Size(576, 351);
			Controls.AddRange(new Control[] { lvChanges, pbProgress, btnCommit, btnCancel, btnClose });
			Font = new Font("Segoe UI", 9F);
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Commit changes";
			ResumeLayout(false);
			PerformLayout();
		}
	}
}

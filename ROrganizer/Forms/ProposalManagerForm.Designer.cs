using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ROrganizer.Forms
{
	partial class ProposalManagerForm
	{
		private IContainer components;
		private ListView lvProposals;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			lvProposals = new ListView();
			var chUser = new ColumnHeader();
			var chLink = new ColumnHeader();
			var chTitle = new ColumnHeader();
			var chAdded = new ColumnHeader();
			var btnAccept = new Button();
			var btnClose = new Button();
			SuspendLayout();
			chUser.Text = "User";
			chUser.Width = 110;
			chLink.Text = "Link";
			chLink.Width = 80;
			chTitle.Text = "Title";
			chTitle.Width = 240;
			chAdded.Text = "Added";
			chAdded.Width = 120;
			lvProposals.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lvProposals.CheckBoxes = true;
			lvProposals.Columns.AddRange(new[] { chUser, chLink, chTitle, chAdded });
			lvProposals.FullRowSelect = true;
			lvProposals.Location = new Point(8, 8);
			lvProposals.Size = new Size(580, 300);
			lvProposals.View = View.Details;
			btnAccept.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnAccept.Location = new Point(432, 318);
			btnAccept.Size = new Size(75, 25);
			btnAccept.Text = "Accept";
			btnAccept.Click += OnAccept;
			btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnClose.DialogResult = DialogResult.Cancel;
			btnClose.Location = new Point(513, 318);
			btnClose.Size = new Size(75, 25);
			btnClose.Text = "Close";
			CancelButton = btnClose;
			ClientSize = new Size(596, 351);
			Controls.AddRange(new Control[] { lvProposals, btnAccept, btnClose });
			Font = new Font("Segoe UI", 9F);
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Proposals";
			ResumeLayout(false);
		}
	}
}

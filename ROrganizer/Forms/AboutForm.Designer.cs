using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ROrganizer.Forms
{
	partial class AboutForm
	{
		private IContainer components;
		private Label lblVersion;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			lblVersion = new Label();
			var lblName = new Label();
			var llHomepage = new LinkLabel();
			var llSupport = new LinkLabel();
			var btnFeedback = new Button();
			var btnOk = new Button();
			SuspendLayout();
			lblName.AutoSize = true;
			lblName.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
			lblName.Location = new Point(8, 8);
			lblName.Text = "ROrganizer";
			lblVersion.AutoSize = true;
			lblVersion.Location = new Point(8, 36);
			llHomepage.AutoSize = true;
			llHomepage.Location = new Point(8, 62);
			llHomepage.Text = "Homepage";
			llHomepage.LinkClicked += OnHomepage;
			llSupport.AutoSize = true;
			llSupport.Location = new Point(8, 84);
			llSupport.Text = "Support";
			llSupport.LinkClicked += OnSupport;
			btnFeedback.Location = new Point(8, 112);
			btnFeedback.Size = new Size(100, 25);
			btnFeedback.Text = "Feedback...";
			btnFeedback.Click += OnFeedback;
			btnOk.DialogResult = DialogResult.OK;
			btnOk.Location = new Point(177, 112);
			btnOk.Size = new Size(75, 25);
			btnOk.Text = "OK";
			AcceptButton = btnOk;
			CancelButton = btnOk;
			ClientSize = new Size(260, 145);
			Controls.AddRange(new Control[] { lblName, lblVersion, llHomepage, llSupport, btnFeedback, btnOk });
			Font = new Font("Segoe UI", 9F);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "About";
			ResumeLayout(false);
			PerformLayout();
		}
	}
}

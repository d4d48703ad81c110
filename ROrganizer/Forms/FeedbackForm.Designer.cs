using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ROrganizer.Forms
{
	partial class FeedbackForm
	{
		private IContainer components;
		private TextBox tbMessage;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			tbMessage = new TextBox();
			var btnSend = new Button();
			var btnCancel = new Button();
			SuspendLayout();
			tbMessage.Location = new Point(8, 8);
			tbMessage.Multiline = true;
			tbMessage.ScrollBars = ScrollBars.Vertical;
			tbMessage.Size = new Size(380, 200);
			btnSend.Location = new Point(232, 216);
			btnSend.Size = new Size(75, 25);
			btnSend.Text = "Send";
			btnSend.Click += OnSend;
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(313, 216);
			btnCancel.Size = new Size(75, 25);
			btnCancel.Text = "Cancel";
			CancelButton = btnCancel;
			ClientSize = new Size(396, 249);
			Controls.AddRange(new Control[] { tbMessage, btnSend, btnCancel });
			Font = new Font("Segoe UI", 9F);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Feedback";
			ResumeLayout(false);
		}
	}
}

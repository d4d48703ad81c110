using System.ComponentModel;
using System.Windows.Forms;

namespace ROrganizer.Forms
{
	partial class FileDetailsForm
	{
		private IContainer components;
		private TextBox tbInfo;
		private TextBox tbLink;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.tbInfo = new System.Windows.Forms.TextBox();
			this.tbLink = new System.Windows.Forms.TextBox();
			var lbLink = new System.Windows.Forms.Label();
			var btnOK = new System.Windows.Forms.Button();
			var btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.tbInfo.Location = new System.Drawing.Point(8, 8);
			this.tbInfo.Multiline = true;
			this.tbInfo.Name = "tbInfo";
			this.tbInfo.ReadOnly = true;
			this.tbInfo.TabStop = false;
			this.tbInfo.Size = new System.Drawing.Size(456, 110);
			lbLink.AutoSize = true;
			lbLink.Location = new System.Drawing.Point(8, 130);
			lbLink.Text = "IMDb link (title number):";
			this.tbLink.Location = new System.Drawing.Point(160, 127);
			this.tbLink.Name = "tbLink";
			this.tbLink.Size = new System.Drawing.Size(304, 23);
			btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			btnOK.Location = new System.Drawing.Point(280, 160);
			btnOK.Size = new System.Drawing.Size(88, 25);
			btnOK.Text = "OK";
			btnOK.Click += this.OnOK;
			btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnCancel.Location = new System.Drawing.Point(376, 160);
			btnCancel.Size = new System.Drawing.Size(88, 25);
			btnCancel.Text = "Cancel";
			this.AcceptButton = btnOK;
			this.CancelButton = btnCancel;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(472, 193);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.tbInfo, lbLink, this.tbLink, btnOK, btnCancel });
			this.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FileDetailsForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "File details";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
